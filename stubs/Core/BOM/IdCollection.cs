// Stand-in for the product's id list (TrackIt.Core.BOM), which is not available here.
using System.Collections.Generic;

namespace TrackIt.Core.BOM
{
    /// <summary>
    /// A list of object ids.
    /// </summary>
    public class IdCollection : List<int>
    {
    }
}
