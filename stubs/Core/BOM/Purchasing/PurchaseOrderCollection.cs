// Stand-in for the product's list of purchase orders (TrackIt.Core.BOM.Purchasing), which is not available here.
using System.Collections.Generic;

namespace TrackIt.Core.BOM.Purchasing
{
    /// <summary>
    /// A list of purchase orders.
    /// </summary>
    public class PurchaseOrderCollection : List<PurchaseOrder>
    {
    }
}
