/*
 * Runs the purchasing component end to end through xUnit facts that share the test base's
 * Component, Session, Database and helpers. Each fact sets up rows through the component or a
 * data-access class, then checks results, locks, security refusals and observer calls. Several
 * facts act as a second user through a separate DBSession over the same Database, so both users
 * see the same rows and row locks. The expected user of Session is "alice", as the lock assertions
 * show.
 */
using System;
using Moq;
using TrackIt.Core.BOM.Purchasing;
using TrackIt.Core.BOM.SoftwareLicensing;
using TrackIt.Core.Credential;
using TrackIt.Core.DataAccess;
using TrackIt.Framework.ErrorHandling;
using Xunit;

namespace TrackIt.Business.Purchasing.Tests
{
    public class ComponentTests : PurchasingTestBase
    {
        public ComponentTests(ConfigurationFolderFixture configuration) : base(configuration)
        {
        }

        [Fact]
        public void FactoryStartsAWorkingComponent()
        {
            // Credentials granting only ViewPurchaseOrder are enough here, because the remote
            // instance is used only to read an order.
            Purchasing remote = PurchasingFactory.GetInstance(new SecurityCredentials("alice", PurchasingSecurableOperations.ViewPurchaseOrder), "localhost", 8080);
            PurchaseOrder order = CreateOrder("1", "Acme");

            // The test expects the component under test to be the server-side implementation,
            // while the factory hands out a separate instance that reads the same store.
            Assert.IsType<PurchasingSERVER>(Component);
            Assert.Equal("Acme", remote.GetPurchaseOrder(Session, order.Id).Vendor);
            var information = PurchasingFactory.GetInstanceInformation();
            Assert.Equal("Purchasing", information.ComponentName);
            Assert.Equal(Environment.MachineName, information.MachineName);
            Assert.Equal(Environment.ProcessId, information.ProcessId);
        }

        [Fact]
        public void PurchaseOrderRecordsAreCreatedReadAndPersisted()
        {
            PurchaseOrder order = Component.CreatePurchaseOrder(Session, new PurchaseOrder { PurchaseOrderNumber = "7", Vendor = "Acme" });
            // A second order with the same number "7" is accepted, so order numbers need not be
            // unique; the count checks below depend on this.
            Component.CreatePurchaseOrder(Session, new PurchaseOrder { PurchaseOrderNumber = "7", Vendor = "Globex" });

            Assert.True(order.Id > 0);
            // The order returned by the first create already carries an id above zero, so creating
            // it again is expected to throw rather than store a duplicate row.
            Assert.Throws<AlreadyCreatedException>(() => Component.CreatePurchaseOrder(Session, order));
            // Passing true locks the order for the session user while reading it, which is why
            // LockedBy reads "alice".
            PurchaseOrder locked = Component.GetPurchaseOrder(Session, order.Id, true);
            Assert.Equal("alice", locked.LockedBy);
            locked.Vendor = "Acme Ltd";
            Component.PersistPurchaseOrder(Session, locked);
            // Persisting is expected to release the caller's lock and clear LockedBy on the very
            // object passed in, not just in the store.
            Assert.Null(locked.LockedBy);
            PurchaseOrder stored = Component.GetPurchaseOrder(Session, order.Id);
            Assert.Equal("Acme Ltd", stored.Vendor);
            Assert.Null(stored.LockedBy);
            PurchaseOrderInfo info = Component.GetPurchaseOrderInfo(Session, order.Id);
            Assert.Equal("Acme Ltd", info.Vendor);
            Assert.Equal(order.Id, Component.Convert(Session, info).Id);
            Assert.Equal(2, Component.GetAllPurchaseOrders(Session).Count);
            Assert.Equal(2, Component.GetAllPurchaseOrderInfos(Session).Count);
            Assert.Equal(2, Component.GetPurchaseOrderByNumber(Session, "7").Count);
            // An id that was never created gives null rather than an exception.
            Assert.Null(Component.GetPurchaseOrder(Session, 99));
        }

        [Fact]
        public void LineItemRecordsAreCreatedReadAndPersisted()
        {
            PurchaseOrder order = CreateOrder("8", "Acme", new LineItem { Description = "Laptop", Quantity = 1 });
            // This line item belongs to order "9", not "8", so the lookup by order number at the
            // end finds only the laptop, while the "get all" calls count both items.
            LineItem other = Component.CreateLineItem(Session, new LineItem { PurchaseOrderNumber = "9", Description = "Mouse" });

            LineItem lineItem = Assert.Single(order.LineItems);
            Assert.Equal("Laptop", lineItem.Description);
            lineItem.Quantity = 3;
            Component.PersistLineItem(Session, lineItem);
            Assert.Equal(3, Component.GetLineItem(Session, lineItem.Id).Quantity);
            LineItemInfo info = Component.GetLineItemInfo(Session, other.Id);
            Assert.Equal("Mouse", info.Description);
            Assert.Equal("9", Component.Convert(Session, info).PurchaseOrderNumber);
            Assert.Equal(2, Component.GetAllLineItems(Session).Count);
            Assert.Equal(2, Component.GetAllLineItemInfos(Session).Count);
            Assert.Equal(lineItem.Id, Assert.Single(Component.GetLineItems(Session, "8")).Id);
        }

        [Fact]
        public void AnotherUsersLockRefusesLockAndPersistUntilReleased()
        {
            PurchaseOrder order = CreateOrder("1", "Acme");
            DBSession bobSession = new DBSession(Database, "bob");
            Purchasing bob = Connect("bob");
            // Each user reads a separate copy, so a lock taken through one copy shows on the other
            // only after that user's own lock call returns.
            PurchaseOrder alicesCopy = Component.GetPurchaseOrder(Session, order.Id);
            PurchaseOrder bobsCopy = bob.GetPurchaseOrder(bobSession, order.Id);

            Assert.True(Component.LockPurchaseOrder(Session, alicesCopy));
            Assert.NotNull(alicesCopy.LockedVersion);
            // The lock call reports the existing holder instead of taking over the lock, so bob's
            // copy shows "alice" while its LockedVersion stays null because bob holds no lock.
            Assert.False(bob.LockPurchaseOrder(bobSession, bobsCopy));
            Assert.Equal("alice", bobsCopy.LockedBy);
            Assert.Null(bobsCopy.LockedVersion);
            PurchasingException refused = Assert.Throws<PurchasingException>(() => bob.PersistPurchaseOrder(bobSession, bobsCopy));
            Assert.Same(PurchasingErrorCode.LockedPurchaseOrder, refused.Code);
            // Unlocking succeeds only for the lock's owner, so bob cannot release alice's lock.
            Assert.False(bob.UnlockPurchaseOrder(bobSession, bobsCopy));

            Assert.True(Component.UnlockPurchaseOrder(Session, alicesCopy));
            // Once alice has unlocked, the row is free and bob's lock succeeds.
            Assert.True(bob.LockPurchaseOrder(bobSession, bobsCopy));
            Assert.Equal("bob", bobsCopy.LockedBy);
        }

        [Fact]
        public void CallsNotGrantedTheOperationAreRefused()
        {
            Purchasing viewer = PurchasingFactory.GetInstance(new SecurityCredentials("viewer", PurchasingSecurableOperations.ViewPurchaseOrder));
            Purchasing anonymous = PurchasingFactory.GetInstance(null);

            viewer.GetAllPurchaseOrders(Session);
            PurchasingException refused = Assert.Throws<PurchasingException>(() => viewer.CreatePurchaseOrder(Session, new PurchaseOrder()));
            Assert.Same(ErrorCode.AccessDenied, refused.Code);
            // The message comes from the AccessDenied code's default format with the domain and
            // the refused operation as parameters: "Purchasing" and "Add" give this exact text.
            Assert.Equal("Access denied: the Purchasing operation Add is not granted.", refused.Message);
            // Reading with a lock needs more than the View grant, so the locking read is refused
            // too.
            Assert.Throws<PurchasingException>(() => viewer.GetPurchaseOrder(Session, 1, true));
            Assert.Same(ErrorCode.AccessDenied, Assert.Throws<PurchasingException>(() => anonymous.GetAllPurchaseOrders(Session)).Code);
        }

        [Fact]
        public void FindSoftwareLicensesFindsTheLicencesOfAnOrderNumber()
        {
            SoftwareLicenseDAO.CreateAndLoad(Session, new SoftwareLicense { PurchaseOrderNumber = "5", Quantity = 10 });
            SoftwareLicenseDAO.CreateAndLoad(Session, new SoftwareLicense { PurchaseOrderNumber = "6", Quantity = 3 });

            // Only the licence filed under number "5" matches, so the single result carries
            // quantity 10 and the licence under "6" is left out.
            Assert.Equal(10, Assert.Single(Component.FindSoftwareLicenses(Session, "5")).Quantity);
        }

        [Fact]
        public void ObserverIsToldBeforeAndAfterEachCall()
        {
            Mock<AbstractPurchasingObserver> observer = new Mock<AbstractPurchasingObserver>();
            PurchaseOrder order = new PurchaseOrder { Shipping = 5m };
            decimal totalBefore = -1m, totalAfter = -1m;
            // The callbacks capture the total at each hook; with Shipping 5 and no line items, the
            // total is expected to be 0 before the calculation and 5 after.
            observer.Setup(o => o.PreCalculateTotal(order)).Callback(() => totalBefore = order.Total);
            observer.Setup(o => o.PostCalculateTotal(order)).Callback(() => totalAfter = order.Total);
            Component.Observer = observer.Object;
            Purchasing viewer = PurchasingFactory.GetInstance(new SecurityCredentials("viewer", PurchasingSecurableOperations.ViewPurchaseOrder));
            viewer.Observer = observer.Object;

            Component.CalculateTotal(order);
            // The viewer is refused the delete, yet the test expects the pre-delete hook to run
            // once and the post-delete hook never, so the pre hook fires before the access check
            // and the refusal stops the call.
            Assert.Same(ErrorCode.AccessDenied, Assert.Throws<PurchasingException>(() => viewer.DeletePurchaseOrder(Session, order)).Code);

            observer.Verify(o => o.PreCalculateTotal(order), Times.Once());
            observer.Verify(o => o.PostCalculateTotal(order), Times.Once());
            Assert.Equal(0m, totalBefore);
            Assert.Equal(5m, totalAfter);
            observer.Verify(o => o.PreDeletePurchaseOrder(Session, order), Times.Once());
            observer.Verify(o => o.PostDeletePurchaseOrder(It.IsAny<DBSession>(), It.IsAny<PurchaseOrder>()), Times.Never());
        }

        [Fact]
        public void OnInitChangesTheCallerAndDisposeEndsTheComponent()
        {
            Component.Observer = new Mock<AbstractPurchasingObserver>().Object;

            Component.OnInit(new SecurityCredentials("viewer", PurchasingSecurableOperations.ViewPurchaseOrder));
            Component.GetAllPurchaseOrders(Session);
            PurchasingException refused = Assert.Throws<PurchasingException>(() => Component.CreatePurchaseOrder(Session, new PurchaseOrder()));
            Assert.Same(ErrorCode.AccessDenied, refused.Code);
            // OnReinit replaces the credentials that OnInit set, so a caller granted
            // AddPurchaseOrder can now create orders.
            Component.OnReinit(new SecurityCredentials("maker", PurchasingSecurableOperations.AddPurchaseOrder));
            Assert.True(Component.CreatePurchaseOrder(Session, new PurchaseOrder()).Id > 0);

            Component.Dispose();
            Assert.Null(Component.Observer);
            // After Dispose the observer is cleared and further calls fail with
            // NullReferenceException, so a disposed component must not be reused.
            Assert.Throws<NullReferenceException>(() => Component.GetAllPurchaseOrders(Session));
        }
    }
}
