// Stand-in for the product's list of line-item summaries (TrackIt.Core.BOM.Purchasing), which is not available here.
using System.Collections.Generic;

namespace TrackIt.Core.BOM.Purchasing
{
    /// <summary>
    /// A list of line-item summaries.
    /// </summary>
    public class LineItemInfoCollection : List<LineItemInfo>
    {
    }
}
