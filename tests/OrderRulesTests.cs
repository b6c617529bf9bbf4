/*
 * Checks the rules the Purchasing component applies to orders: how the next number is chosen, the
 * defaults a new order takes from saved settings, renumbering, totals with tax, copying, and
 * deleting under locks. Tests that change settings do so through Purchasing.ConfigurationManager
 * and call SaveChanges before they call the component. Tests about locks connect a second
 * component and session for "bob" on the same in-memory database, so alice's calls run into
 * another user's lock.
 */
using System;
using TrackIt.Core.BOM;
using TrackIt.Core.BOM.Purchasing;
using TrackIt.Core.BOM.SoftwareLicensing;
using TrackIt.Core.DataAccess;
using Xunit;

namespace TrackIt.Business.Purchasing.Tests
{
    public class OrderRulesTests : PurchasingTestBase
    {
        public OrderRulesTests(ConfigurationFolderFixture configuration) : base(configuration)
        {
        }

        [Fact]
        public void NextNumberFollowsTheHighestWholeNumber()
        {
            // With no orders in the database, the first number is 1.
            Assert.Equal(1, Component.GetNextPurchaseOrderNumber(Session));
            CreateOrder("7", "Acme");
            CreateOrder("12", "Acme");
            CreateOrder("900-A", "Acme");
            CreateOrder("99.5", "Acme");
            CreateOrder("-50", "Acme");

            // Only whole numbers count: 900-A and 99.5 are passed over, and -50 is below 12
            // whether or not it counts. The highest is therefore 12, and the next number is 13.
            Assert.Equal(13, Component.GetNextPurchaseOrderNumber(Session));
        }

        [Fact]
        public void BuildPurchaseOrderTakesTheConfiguredDefaults()
        {
            PurchasingBillToShipToAddressesConfiguration addresses = Purchasing.ConfigurationManager.PurchasingBillToShipToAddressesConfiguration;
            addresses.BillToAddress1 = "Head Office";
            addresses.BillToAddress3 = "Springfield";
            addresses.ShipToAddress1 = "Dock 4";
            addresses.SaveChanges();
            PurchasingSalesTaxConfiguration salesTax = Purchasing.ConfigurationManager.PurchasingSalesTaxConfiguration;
            // The rate is saved as the double 8.25 and comes out on the order as the decimal 8.25.
            salesTax.POTaxRate = 8.25;
            salesTax.SaveChanges();
            CreateOrder("4", "Acme");

            // Passing true fills in the defaults. The number follows the highest existing one, so
            // 4 gives 5, and the order is not saved, so Id stays 0.
            PurchaseOrder order = Component.BuildPurchaseOrder(Session, true);

            Assert.Equal(0, order.Id);
            Assert.Equal("5", order.PurchaseOrderNumber);
            Assert.Equal("Head Office" + Environment.NewLine + "Springfield", order.BillTo);
            Assert.Equal("Dock 4", order.ShipTo);
            Assert.Equal(8.25m, order.TaxRate);
            Assert.Equal(DateTime.Today, order.CreatedDate.Value.Date);
        }

        [Fact]
        public void BuildPurchaseOrderLeavesTheNumberOrEverythingBlank()
        {
            PurchaseOrderNumberingConfiguration numbering = Purchasing.ConfigurationManager.PurchaseOrderNumberingConfiguration;
            // With auto-increment off, even an order built with defaults gets no number.
            numbering.AutoIncrementPurchaseOrders = false;
            numbering.SaveChanges();

            PurchaseOrder unnumbered = Component.BuildPurchaseOrder(Session, true);
            // Passing false also leaves the created date and both addresses unset.
            PurchaseOrder blank = Component.BuildPurchaseOrder(Session, false);

            Assert.Null(unnumbered.PurchaseOrderNumber);
            Assert.NotNull(unnumbered.CreatedDate);
            Assert.Null(blank.CreatedDate);
            Assert.Null(blank.BillTo);
            Assert.Null(blank.ShipTo);
        }

        [Fact]
        public void SetPurchaseOrderNumberMovesLineItemsAndDeletesTheStaleOrder()
        {
            PurchaseOrder order = CreateOrder("10", "Acme", new LineItem { Description = "Laptop" });
            // A second order under 10 is the stale one that the renumbering deletes.
            CreateOrder("10", "Stale");
            // This licence sits under the old number, and the rename carries it over to 20.
            SoftwareLicenseDAO.CreateAndLoad(Session, new SoftwareLicense { PurchaseOrderNumber = "10", Quantity = 5 });
            PurchaseOrder single = CreateOrder("30", "Globex");

            // Alice locks the order first; the check at the end shows the renumbering releases the
            // lock.
            Component.LockPurchaseOrder(Session, order);
            // The new number goes on the object, and the old number is passed as the last
            // argument.
            order.PurchaseOrderNumber = "20";
            // The call returns true here, where another order under the old number was deleted. It
            // returns false for an order that was alone under its number. Both orders are renamed.
            Assert.True(Component.SetPurchaseOrderNumber(Session, order, "10"));
            single.PurchaseOrderNumber = "31";
            Assert.False(Component.SetPurchaseOrderNumber(Session, single, "30"));

            // Nothing remains under 10: the stale order is gone and the renamed order now sits
            // under 20.
            Assert.Empty(Component.GetPurchaseOrderByNumber(Session, "10"));
            Assert.Equal("Laptop", Assert.Single(Component.GetPurchaseOrder(Session, order.Id).LineItems).Description);
            Assert.Single(Component.FindSoftwareLicenses(Session, "20"));
            Assert.Equal("Globex", Assert.Single(Component.GetPurchaseOrderByNumber(Session, "31")).Vendor);
            Assert.Null(Component.GetPurchaseOrder(Session, order.Id).LockedBy);
        }

        /// <summary>
        /// The subtotal is 2 x 10 + 1 x 5.50 = 25.50. Taxing only that at 8 percent gives 2.04, and
        /// the total is 25.50 + 10 shipping + 2.04 = 37.54. Taxing shipping as well gives 8 percent
        /// of 35.50, which is 2.84, and a total of 38.34.
        /// </summary>
        [Theory]
        [InlineData(false, 2.04, 37.54)]
        [InlineData(true, 2.84, 38.34)]
        public void CalculateTotalTaxesShippingOnlyWhenConfigured(bool taxShipping, decimal tax, decimal total)
        {
            PurchasingSalesTaxConfiguration salesTax = Purchasing.ConfigurationManager.PurchasingSalesTaxConfiguration;
            salesTax.POTaxShipping = taxShipping;
            salesTax.SaveChanges();
            PurchaseOrder order = CreateOrder("1", "Acme", new LineItem { Quantity = 2, UnitPrice = 10m }, new LineItem { Quantity = 1, UnitPrice = 5.50m });
            // TaxRate is a percentage, so 8 means 8 percent; these values live only in memory, and
            // CalculateTotal reads them there.
            order.TaxRate = 8m;
            order.Shipping = 10m;

            Component.CalculateTotal(order);

            Assert.Equal(tax, order.Tax);
            Assert.Equal(total, order.Total);
        }

        [Fact]
        public void CopyPurchaseOrderMakesNewlyNumberedCopies()
        {
            // The source has one unit received and a received date, so the copies show that both
            // are reset.
            PurchaseOrder source = CreateOrder("5", "Acme", new LineItem { Description = "Laptop", Quantity = 2, QuantityReceived = 1, UnitPrice = 900m });
            source.ReceivedDate = DateTime.Today;
            Component.PersistPurchaseOrder(Session, source);

            // Copies can be made from an id or from a loaded order. Their numbers continue from
            // the highest, 5: this call makes 6 and 7, and the next one makes 8.
            IdCollection withItems = Component.CopyPurchaseOrder(Session, source.Id, 2, true);
            // The source is locked by the same user before the second copy is made, and the copy
            // still goes through.
            Component.LockPurchaseOrder(Session, source);
            // Passing false leaves out the line items.
            IdCollection withoutItems = Component.CopyPurchaseOrder(Session, source, 1, false);

            PurchaseOrder first = Component.GetPurchaseOrder(Session, withItems[0]);
            Assert.Equal(new[] { "6", "7" }, new[] { first.PurchaseOrderNumber, Component.GetPurchaseOrder(Session, withItems[1]).PurchaseOrderNumber });
            Assert.Equal("Acme", first.Vendor);
            Assert.Null(first.ReceivedDate);
            LineItem copied = Assert.Single(first.LineItems);
            Assert.Equal(2, copied.Quantity);
            Assert.Equal(0, copied.QuantityReceived);
            PurchaseOrder bare = Component.GetPurchaseOrder(Session, Assert.Single(withoutItems));
            Assert.Equal("8", bare.PurchaseOrderNumber);
            Assert.Empty(bare.LineItems);
            // A count of 0 makes no copy and returns an empty collection.
            Assert.Empty(Component.CopyPurchaseOrder(Session, source.Id, 0, true));
            // The four orders are the source and its three copies.
            Assert.Equal(4, Component.GetAllPurchaseOrders(Session).Count);
        }

        [Fact]
        public void DeletePurchaseOrderRemovesTheOrderAndItsLineItems()
        {
            PurchaseOrder order = CreateOrder("3", "Acme", new LineItem { Description = "Laptop" });

            Component.DeletePurchaseOrder(Session, order);

            Assert.Null(Component.GetPurchaseOrder(Session, order.Id));
            // The line items under the order's number are deleted with it, so none are left at
            // all.
            Assert.Empty(Component.GetAllLineItems(Session));
        }

        [Fact]
        public void DeletingAnOrderAnotherUserLockedIsRefusedOrReported()
        {
            PurchaseOrder deleted = CreateOrder("1", "Acme");
            PurchaseOrder locked = CreateOrder("2", "Globex");
            // Bob locks the order through his own component and session on the same database.
            Connect("bob").LockPurchaseOrder(new DBSession(Database, "bob"), locked);

            // Deleting a single locked order throws, while the batch version reports each id
            // instead.
            PurchasingException refused = Assert.Throws<PurchasingException>(() => Component.DeletePurchaseOrder(Session, locked));
            // The batch carries on past its failures: the first order is deleted, 99 is reported
            // as not found, and the locked order is skipped.
            DeletePurchaseOrdersOutcome outcome = Component.DeletePurchaseOrders(Session, new IdCollection { deleted.Id, 99, locked.Id });

            Assert.Same(PurchasingErrorCode.LockedPurchaseOrder, refused.Code);
            Assert.Equal(DeletePurchaseOrderFailureReason.None, outcome[deleted.Id]);
            Assert.Equal(DeletePurchaseOrderFailureReason.NotFound, outcome[99]);
            Assert.Equal(DeletePurchaseOrderFailureReason.Locked, outcome[locked.Id]);
            Assert.Equal("Globex", Assert.Single(Component.GetAllPurchaseOrders(Session)).Vendor);
        }
    }
}
