/*
 * Checks the text the Purchasing component builds for notifications and purchase order emails, and
 * the search that finds orders by their words and lists what it found. Each test starts from the
 * fresh in-memory database and settings the base class lays down, and makes its orders through
 * CreateOrder. In the search tests, the SearchHandler returned by SearchPurchasing is passed
 * straight into GetPurchasingSearchResults, so the ids it holds decide which rows come back and in
 * what order.
 */
using System;
using System.Data;
using System.Linq;
using TrackIt.Core.BOM.Notification;
using TrackIt.Core.BOM.Purchasing;
using TrackIt.Core.Search;
using Xunit;

namespace TrackIt.Business.Purchasing.Tests
{
    public class MessagesAndSearchTests : PurchasingTestBase
    {
        public MessagesAndSearchTests(ConfigurationFolderFixture configuration) : base(configuration)
        {
        }

        [Fact]
        public void NotificationListsTheLineItemsTheDatabaseHolds()
        {
            PurchaseOrder order = CreateOrder("12", "Acme", new LineItem { Description = "Laptop", Quantity = 2, UnitPrice = 899.5m });
            // Emptying the in-memory list means any line item in the body must have been read from
            // the database by the order's number.
            order.LineItems.Clear();

            Message message = Component.CreateNotificationMessageContent(Session, order);

            Assert.Contains("12", message.Subject);
            Assert.Contains("Vendor: Acme", message.Body);
            // The unit price 899.5 is shown as 899.50, with two decimals, and Received is 0
            // because nothing was received.
            Assert.Contains("Item: Laptop, Quantity: 2, Received: 0, Unit Price: 899.50", message.Body);
        }

        [Fact]
        public void PurchaseOrderEmailIsAddressedAndListsTheOrdersLineItems()
        {
            // This order is never saved, so the email is built from the object alone; Total is set
            // by hand here.
            PurchaseOrder order = new PurchaseOrder { PurchaseOrderNumber = "12", Vendor = "Acme", Total = 20m };
            order.LineItems.Add(new LineItem { Description = "Cable", Quantity = 4, UnitPrice = 5m });

            Message email = Component.BuildPurchaseOrderEmail(order, "buyer@example.com");

            Assert.Equal("buyer@example.com", email.To);
            Assert.Equal("Purchase Order 12", email.Subject);
            Assert.Contains("Item: Cable, Quantity: 4, Received: 0, Unit Price: 5.00", email.Body);
            Assert.Contains("Total: 20.00", email.Body);
            // A recipient made only of whitespace is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => Component.BuildPurchaseOrderEmail(order, " "));
        }

        [Fact]
        public void SearchFindsOrdersHoldingEveryWordInAnyCase()
        {
            PurchaseOrder match = CreateOrder("1", "Acme", new LineItem { Description = "Laptop" });
            CreateOrder("2", "Acme", new LineItem { Description = "Monitor" });
            CreateOrder("3", "Globex", new LineItem { Description = "Laptop" });

            // Matching ignores case, and an order must hold every word: order 2 lacks Laptop and
            // order 3 lacks Acme, which leaves only order 1.
            SearchHandler found = Component.SearchPurchasing(Session, "acme LAPTOP");
            // A blank query finds every order, here all three.
            SearchHandler all = Component.SearchPurchasing(Session, "  ");

            Assert.Equal("acme LAPTOP", found.Terms);
            Assert.Equal(new[] { match.Id }, found.ResultIds);
            Assert.Equal(3, all.ResultIds.Count);
        }

        [Fact]
        public void SearchResultsListTheFoundOrdersStillThere()
        {
            PurchaseOrder first = CreateOrder("1", "Acme");
            PurchaseOrder deleted = CreateOrder("2", "Acme");
            PurchaseOrder last = CreateOrder("3", "Acme");
            SearchHandler found = Component.SearchPurchasing(Session, "acme");
            // Reversing the ids in place gives 3, 2, 1, and the results keep this order rather
            // than the order of creation.
            found.ResultIds.Reverse();
            // The delete comes after the search, so the handler still holds a stale id; the
            // results skip it, and the rows come out as 3 then 1.
            Component.DeletePurchaseOrder(Session, deleted);

            DataTable table = Assert.Single(Component.GetPurchasingSearchResults(Session, found).Tables.Cast<DataTable>());

            Assert.Equal("PurchaseOrders", table.TableName);
            Assert.Equal(new[] { "Id", "PurchaseOrderNumber", "Vendor", "Requestor", "CreatedDate", "Total" }, table.Columns.Cast<DataColumn>().Select(column => column.ColumnName));
            Assert.Equal(new[] { last.Id, first.Id }, table.Rows.Cast<DataRow>().Select(row => (int)row["Id"]));
        }
    }
}
