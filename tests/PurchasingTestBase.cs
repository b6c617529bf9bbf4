using System.Linq;
using TrackIt.Core.BOM.Purchasing;
using TrackIt.Core.Credential;
using TrackIt.Core.DataAccess;
using Xunit;

namespace TrackIt.Business.Purchasing.Tests
{
    /// <summary>
    /// A fresh copy of the shipped settings, a new in-memory database, and the component as the
    /// factory builds it for "alice", who is granted every Purchasing operation.
    /// </summary>
    [Collection("Configuration")]
    public abstract class PurchasingTestBase
    {
        protected PurchasingTestBase(ConfigurationFolderFixture configuration)
        {
            Configuration = configuration;
            configuration.Reset();
            Session = new DBSession(Database, "alice");
            Component = Connect("alice");
        }

        protected ConfigurationFolderFixture Configuration { get; }

        protected Database Database { get; } = new Database();

        protected DBSession Session { get; }

        protected Purchasing Component { get; }

        protected static Purchasing Connect(string userName)
        {
            return PurchasingFactory.GetInstance(new SecurityCredentials(userName, PurchasingSecurableOperations.Instance.Operations.ToArray()));
        }

        /// <summary>
        /// Creates an order under the number, with the line items under the same number.
        /// </summary>
        protected PurchaseOrder CreateOrder(string number, string vendor, params LineItem[] lineItems)
        {
            PurchaseOrder order = Component.CreatePurchaseOrder(Session, new PurchaseOrder { PurchaseOrderNumber = number, Vendor = vendor });
            foreach (LineItem lineItem in lineItems)
            {
                lineItem.PurchaseOrderNumber = number;
                Component.CreateLineItem(Session, lineItem);
            }
            return Component.GetPurchaseOrder(Session, order.Id);
        }
    }
}
