// Stand-in for the product's search handler (TrackIt.Core.Search), which is not available here.
using TrackIt.Core.BOM;

namespace TrackIt.Core.Search
{
    /// <summary>
    /// A search's terms and the ids it found.
    /// </summary>
    public class SearchHandler
    {
        public string Terms { get; set; }

        public IdCollection ResultIds { get; set; } = new IdCollection();
    }
}
