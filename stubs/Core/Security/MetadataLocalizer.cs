// Stand-in for the product's metadata text store (TrackIt.Core.Security), which is not available here:
// it holds no texts and answers the metadata id as text.
namespace TrackIt.Core.Security
{
    /// <summary>
    /// Looks up display texts by metadata id.
    /// </summary>
    public class MetadataLocalizer
    {
        public string this[int metadataId]
        {
            get { return metadataId.ToString(); }
        }
    }
}
