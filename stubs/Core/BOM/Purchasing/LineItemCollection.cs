// Stand-in for the product's list of line items (TrackIt.Core.BOM.Purchasing), which is not available here.
using System.Collections.Generic;

namespace TrackIt.Core.BOM.Purchasing
{
    /// <summary>
    /// A list of line items.
    /// </summary>
    public class LineItemCollection : List<LineItem>
    {
    }
}
