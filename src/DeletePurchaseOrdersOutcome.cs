/*
 * Maps integer keys to DeletePurchaseOrderFailureReason values and adds no members of its own.
 */
using System.Collections.Generic;

namespace TrackIt.Business.Purchasing
{
    public class DeletePurchaseOrdersOutcome : Dictionary<int, DeletePurchaseOrderFailureReason>
    {
    }
}
