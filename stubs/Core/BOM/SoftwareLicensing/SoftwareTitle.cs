// Stand-in for the product's software-title business object (TrackIt.Core.BOM.SoftwareLicensing), which is not available here.
namespace TrackIt.Core.BOM.SoftwareLicensing
{
    /// <summary>
    /// A software title, tied to the catalogue item it is bought as.
    /// </summary>
    public class SoftwareTitle
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int MasterItemId { get; set; }

        public string LockedBy { get; set; }
    }
}
