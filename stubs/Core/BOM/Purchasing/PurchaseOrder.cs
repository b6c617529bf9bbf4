// Stand-in for the product's purchase-order business object (TrackIt.Core.BOM.Purchasing), which is not available here.
using System;

namespace TrackIt.Core.BOM.Purchasing
{
    /// <summary>
    /// A purchase order. Its line items are linked by its number.
    /// </summary>
    public class PurchaseOrder
    {
        /// <summary>
        /// 0 until the order is created.
        /// </summary>
        public int Id { get; set; }

        public string PurchaseOrderNumber { get; set; }

        public string Vendor { get; set; }

        public string Requestor { get; set; }

        public string BillTo { get; set; }

        public string ShipTo { get; set; }

        public DateTime? CreatedDate { get; set; }

        /// <summary>
        /// The order is open while this is null.
        /// </summary>
        public DateTime? ReceivedDate { get; set; }

        /// <summary>
        /// The sales-tax rate in percent.
        /// </summary>
        public decimal TaxRate { get; set; }

        public decimal Shipping { get; set; }

        public decimal Tax { get; set; }

        public decimal Total { get; set; }

        /// <summary>
        /// Filled when the order is retrieved.
        /// </summary>
        public LineItemCollection LineItems { get; set; } = new LineItemCollection();

        public string LockedBy { get; set; }

        public DateTime? LockedVersion { get; set; }
    }
}
