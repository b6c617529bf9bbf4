// Stand-in for the product's line-item summary (TrackIt.Core.BOM.Purchasing), which is not available here.
namespace TrackIt.Core.BOM.Purchasing
{
    /// <summary>
    /// A short view of a line item.
    /// </summary>
    public class LineItemInfo
    {
        public int Id { get; set; }

        public string PurchaseOrderNumber { get; set; }

        public string Description { get; set; }
    }
}
