// Stand-in for the product's software-licence business object (TrackIt.Core.BOM.SoftwareLicensing), which is not available here.
namespace TrackIt.Core.BOM.SoftwareLicensing
{
    /// <summary>
    /// Seats of a software title bought under a purchase order.
    /// </summary>
    public class SoftwareLicense
    {
        public int Id { get; set; }

        public int TitleId { get; set; }

        public string PurchaseOrderNumber { get; set; }

        public int Quantity { get; set; }
    }
}
