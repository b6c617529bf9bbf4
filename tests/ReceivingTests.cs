/*
 * Checks how line items are received: counts that add up, refusals on closed orders, licences made
 * for software items, and receiving a whole order at once. An item counts as software when its
 * MasterItemId matches a SoftwareTitle stored through SoftwareTitleDAO. Receiving such an item
 * then needs a licence count and a lock on that title, and a lock held by bob's session forces a
 * failure. Each failing case also checks that nothing was left half done.
 */
using System;
using TrackIt.Core.BOM.Purchasing;
using TrackIt.Core.BOM.SoftwareLicensing;
using TrackIt.Core.DataAccess;
using Xunit;

namespace TrackIt.Business.Purchasing.Tests
{
    public class ReceivingTests : PurchasingTestBase
    {
        public ReceivingTests(ConfigurationFolderFixture configuration) : base(configuration)
        {
        }

        [Fact]
        public void ReceiveAddsToTheReceivedCount()
        {
            // Receive adds to the stored count instead of replacing it: 2 and then 1 give 3.
            LineItem lineItem = Assert.Single(CreateOrder("1", "Acme", new LineItem { Quantity = 5 }).LineItems);

            Component.Receive(Session, lineItem, 2);
            Component.Receive(Session, lineItem, 1);

            Assert.Equal(3, Component.GetLineItem(Session, lineItem.Id).QuantityReceived);
        }

        [Fact]
        public void ReceiveAgainstAClosedOrderIsRefused()
        {
            PurchaseOrder order = CreateOrder("1", "Acme", new LineItem { Quantity = 5 });
            // A received date closes the order, and it is saved before the receive is tried.
            order.ReceivedDate = DateTime.Today;
            Component.PersistPurchaseOrder(Session, order);

            var refused = Assert.Throws<LineItemReceiveException>(() => Component.Receive(Session, order.LineItems[0], 1));

            Assert.Same(PurchasingErrorCode.PurchaseOrderIsClosed, refused.Code);
        }

        [Fact]
        public void ReceivingASoftwareItemCreatesItsLicences()
        {
            SoftwareTitle title = SoftwareTitleDAO.CreateAndLoad(Session, new SoftwareTitle { Name = "Office", MasterItemId = 42 });
            // Only the first item shares MasterItemId 42 with the title; the second is a plain
            // item.
            PurchaseOrder order = CreateOrder("1", "Acme", new LineItem { MasterItemId = 42, Quantity = 3, LicenseCount = 5 }, new LineItem { Quantity = 1 });

            Component.Receive(Session, order.LineItems[0], 3);

            Assert.True(Component.IsAssociatedWithTitle(Session, order.LineItems[0]));
            Assert.Equal(new[] { title.Id }, Component.FindAssociatedTitleIds(Session, order.LineItems[0]));
            Assert.False(Component.IsAssociatedWithTitle(Session, order.LineItems[1]));
            Assert.Empty(Component.FindAssociatedTitleIds(Session, order.LineItems[1]));
            SoftwareLicense license = Assert.Single(Component.FindSoftwareLicenses(Session, "1"));
            // The licence quantity is units received times licences per unit, 3 x 5 = 15, and the
            // licence is filed under the order's number.
            Assert.Equal(15, license.Quantity);
            Assert.Equal(title.Id, license.TitleId);
        }

        [Fact]
        public void ReceivingASoftwareItemNeedsALicenceCountAndTheTitle()
        {
            SoftwareTitle title = SoftwareTitleDAO.CreateAndLoad(Session, new SoftwareTitle { Name = "Office", MasterItemId = 42 });
            // The first software item has no LicenseCount, and the second has one.
            PurchaseOrder order = CreateOrder("1", "Acme", new LineItem { MasterItemId = 42, Quantity = 3 }, new LineItem { MasterItemId = 42, Quantity = 3, LicenseCount = 2 });

            var noCount = Assert.Throws<LineItemReceiveException>(() => Component.Receive(Session, order.LineItems[0], 1));
            // Bob's lock on the title makes the second receive fail, and the exception carries the
            // title's name and bob's name as its parameters.
            SoftwareTitleDAO.Lock(new DBSession(Database, "bob"), title);
            var titleLocked = Assert.Throws<LineItemReceiveException>(() => Component.Receive(Session, order.LineItems[1], 1));

            Assert.Same(PurchasingErrorCode.NoLicenseCountError, noCount.Code);
            Assert.Same(PurchasingErrorCode.CouldNotLockSoftwareTitle, titleLocked.Code);
            Assert.Equal(new object[] { "Office", "bob" }, titleLocked.Parameters);
            // Neither failed receive leaves a licence or a received count behind.
            Assert.Empty(Component.FindSoftwareLicenses(Session, "1"));
            Assert.All(Component.GetLineItems(Session, "1"), lineItem => Assert.Equal(0, lineItem.QuantityReceived));
        }

        [Fact]
        public void ReceiveAllItemsOfALockedOrderReceivesEverythingAndClosesIt()
        {
            // The 1 already received out of 4 is topped up to the full 4, not added to.
            PurchaseOrder order = CreateOrder("1", "Acme", new LineItem { Quantity = 4, QuantityReceived = 1 }, new LineItem { Quantity = 2 });
            // Alice holds the lock here, and ReceiveAllItems releases it once the order is closed.
            Component.LockPurchaseOrder(Session, order);

            Component.ReceiveAllItems(Session, order);

            PurchaseOrder received = Component.GetPurchaseOrder(Session, order.Id);
            Assert.NotNull(received.ReceivedDate);
            Assert.Null(received.LockedBy);
            Assert.All(received.LineItems, lineItem => Assert.Equal(lineItem.Quantity, lineItem.QuantityReceived));
        }

        [Fact]
        public void ReceiveAllItemsByIdReceivesEverythingUnlessItFailsOrIsLocked()
        {
            SoftwareTitleDAO.CreateAndLoad(Session, new SoftwareTitle { Name = "Office", MasterItemId = 42 });
            PurchaseOrder good = CreateOrder("1", "Acme", new LineItem { Quantity = 4 });
            // This software item has no licence count, so receiving it fails partway through the
            // whole order.
            PurchaseOrder failing = CreateOrder("2", "Acme", new LineItem { MasterItemId = 42, Quantity = 1 });
            PurchaseOrder locked = CreateOrder("3", "Acme", new LineItem { Quantity = 1 });
            Connect("bob").LockPurchaseOrder(new DBSession(Database, "bob"), locked);

            Component.ReceiveAllItems(Session, good.Id);
            // The inner LineItemReceiveException comes back wrapped in a
            // PurchaseOrderReceiveException with the ReceiveAllError code.
            var failed = Assert.Throws<PurchaseOrderReceiveException>(() => Component.ReceiveAllItems(Session, failing.Id));
            // The by-id version refuses an order that another user has locked.
            var refused = Assert.Throws<PurchasingException>(() => Component.ReceiveAllItems(Session, locked.Id));

            PurchaseOrder received = Component.GetPurchaseOrder(Session, good.Id);
            Assert.NotNull(received.ReceivedDate);
            Assert.Null(received.LockedBy);
            Assert.Equal(4, received.LineItems[0].QuantityReceived);
            Assert.Same(PurchasingErrorCode.ReceiveAllError, failed.Code);
            Assert.IsType<LineItemReceiveException>(failed.InnerException);
            // The failing order stays open and unlocked.
            Assert.Null(Component.GetPurchaseOrder(Session, failing.Id).ReceivedDate);
            Assert.Null(Component.GetPurchaseOrder(Session, failing.Id).LockedBy);
            Assert.Same(PurchasingErrorCode.LockedPurchaseOrder, refused.Code);
            Assert.Null(Component.GetPurchaseOrder(Session, locked.Id).ReceivedDate);
        }
    }
}
