// Stand-in for the product's line-item business object (TrackIt.Core.BOM.Purchasing), which is not available here.
namespace TrackIt.Core.BOM.Purchasing
{
    /// <summary>
    /// A line of a purchase order, linked to it by its number.
    /// </summary>
    public class LineItem
    {
        public int Id { get; set; }

        public string PurchaseOrderNumber { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The catalogue item; 0 for none.
        /// </summary>
        public int MasterItemId { get; set; }

        public int Quantity { get; set; }

        public int QuantityReceived { get; set; }

        public decimal UnitPrice { get; set; }

        /// <summary>
        /// Software licence seats per item.
        /// </summary>
        public int LicenseCount { get; set; }
    }
}
