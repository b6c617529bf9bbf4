namespace TrackIt.Business.Purchasing
{
    /// <summary>
    /// The in-process Purchasing component that <see cref="PurchasingFactory"/> loads: an interceptor
    /// with its own secure delegator, which does the real work.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    public class PurchasingSERVER : PurchasingInterceptor
    {
        #region Constructor

        /// <summary>
        /// Creates the component with a secure delegator of its own, since the delegator keeps state
        /// and must not be shared.
        /// </summary>
        public PurchasingSERVER()
        {
            SecureDelegator = new PurchasingSecureDelegator();
        }//constructor
        #endregion
    }//PurchasingSERVER
}//namespace
