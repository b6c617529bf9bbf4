/*
 * Drives the Purchasing component from the command line, taking the vendor from the first
 * argument. It raises an order with configured defaults and adds two line items, then reloads,
 * locks, totals and persists it. It then receives every item, searches by vendor and prints both
 * the matches and a built e-mail. One session and one credentials object serve every call, and
 * later steps rely on the order the earlier ones leave behind.
 */
using System;
using System.Data;
using System.Linq;
using TrackIt.Core.BOM.Notification;
using TrackIt.Core.BOM.Purchasing;
using TrackIt.Core.Credential;
using TrackIt.Core.DataAccess;
using TrackIt.Core.Search;

namespace TrackIt.Business.Purchasing.Example
{
    /// <summary>
    /// Does the host's part: hands the component its credentials and a database session, then
    /// raises, receives, finds and mails one purchase order.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string vendor = args.Length > 0 ? args[0] : "Northwind Traders";
            Database database = new Database();
            SecurityCredentials credentials = new SecurityCredentials("host", PurchasingSecurableOperations.Instance.Operations.ToArray());
            // The session's user name comes from the credentials, because receiving all items
            // refuses an order whose lock holder differs from the session user.
            DBSession session = new DBSession(database, credentials.UserName);
            Purchasing purchasing = PurchasingFactory.GetInstance(credentials);

            PurchaseOrder order = purchasing.BuildPurchaseOrder(session, true);
            order.Vendor = vendor;
            order.Requestor = credentials.UserName;
            order.Shipping = 25m;
            purchasing.CreatePurchaseOrder(session, order);
            purchasing.CreateLineItem(session, new LineItem { PurchaseOrderNumber = order.PurchaseOrderNumber, Description = "Laptop", Quantity = 2, UnitPrice = 899.00m });
            purchasing.CreateLineItem(session, new LineItem { PurchaseOrderNumber = order.PurchaseOrderNumber, Description = "Docking station", Quantity = 2, UnitPrice = 149.50m });
            // Reloaded so that LineItems holds the two items just created, which CalculateTotal
            // sums: 2 × 899.00 + 2 × 149.50 = 2097.00 before shipping and tax.
            order = purchasing.GetPurchaseOrder(session, order.Id);
            purchasing.LockPurchaseOrder(session, order);
            purchasing.CalculateTotal(order);
            purchasing.PersistPurchaseOrder(session, order);

            purchasing.ReceiveAllItems(session, order.Id);

            SearchHandler search = purchasing.SearchPurchasing(session, vendor);
            DataTable results = purchasing.GetPurchasingSearchResults(session, search).Tables["PurchaseOrders"];
            Console.WriteLine("Search for \"" + vendor + "\":");
            Console.WriteLine(String.Join(" | ", results.Columns.Cast<DataColumn>().Select(column => column.ColumnName)));
            foreach (DataRow row in results.Rows)
            {
                Console.WriteLine(String.Join(" | ", row.ItemArray));
            }

            // Fetched again so the mail shows the received quantities and the received date.
            Message email = purchasing.BuildPurchaseOrderEmail(purchasing.GetPurchaseOrder(session, order.Id), "purchasing@example.com");
            Console.WriteLine();
            Console.WriteLine("To: " + email.To);
            Console.WriteLine("Subject: " + email.Subject);
            Console.Write(email.Body);
        }
    }
}
