// Stand-in for the product's list of purchase-order summaries (TrackIt.Core.BOM.Purchasing), which is not available here.
using System.Collections.Generic;

namespace TrackIt.Core.BOM.Purchasing
{
    /// <summary>
    /// A list of purchase-order summaries.
    /// </summary>
    public class PurchaseOrderInfoCollection : List<PurchaseOrderInfo>
    {
    }
}
