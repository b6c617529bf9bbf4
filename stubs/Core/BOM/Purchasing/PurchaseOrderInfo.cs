// Stand-in for the product's purchase-order summary (TrackIt.Core.BOM.Purchasing), which is not available here.
namespace TrackIt.Core.BOM.Purchasing
{
    /// <summary>
    /// A short view of a purchase order.
    /// </summary>
    public class PurchaseOrderInfo
    {
        public int Id { get; set; }

        public string PurchaseOrderNumber { get; set; }

        public string Vendor { get; set; }
    }
}
