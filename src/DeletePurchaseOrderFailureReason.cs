namespace TrackIt.Business.Purchasing
{
    /// <summary>
    /// Reasons why a purchase order could not be deleted.
    /// </summary>
    public enum DeletePurchaseOrderFailureReason : int
    {
        /// <summary>
        /// No failure.
        /// </summary>
        None = 0,

        /// <summary>
        /// The purchase order is locked.
        /// </summary>
        Locked = 1,

        /// <summary>
        /// The purchase order was not found.
        /// </summary>
        NotFound = 2,
    }//DeletePurchaseOrderFailureReason
}//namespace
