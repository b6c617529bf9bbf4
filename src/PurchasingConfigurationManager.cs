/*
 * Gives access to the purchasing configuration objects and saves component configuration under the
 * "TrackIt.Business.Purchasing" name. The deployment spec and OtherConfiguration are created once
 * and cached. The address, numbering and sales tax properties build a new object on every read.
 */
using System.Diagnostics;
using TrackIt.Core.Configuration;


namespace TrackIt.Business.Purchasing
{
    [DebuggerNonUserCode]
    public class PurchasingConfigurationManager
    {
        private ComponentDeploymentSpec _componentDeploymentSpec;
        /// <summary>
        /// Built lazily on first access and then returned unchanged for the life of this manager.
        /// </summary>
        public virtual ComponentDeploymentSpec DeploymentSpec
        {
            get
            {
                if (_componentDeploymentSpec == null)
                {
                    _componentDeploymentSpec = new ComponentDeploymentSpec("TrackIt.Business.Purchasing");
                }
                return _componentDeploymentSpec;
            }
        }

        /// <summary>
        /// Being internal, this constructor lets only code in the same assembly create a manager.
        /// </summary>
        internal PurchasingConfigurationManager(){}

        /// <summary>
        /// Each read builds a new object that loads fresh from configuration. Keep the returned
        /// instance to set values and save them, because a second read returns a separate object
        /// without those edits.
        /// </summary>
        public PurchasingBillToShipToAddressesConfiguration PurchasingBillToShipToAddressesConfiguration
        {
            get
            {
                return new PurchasingBillToShipToAddressesConfiguration();
            }
        }

        
        /// <summary>
        /// Like the address property, this returns a newly loaded instance on every access.
        /// </summary>
        public PurchaseOrderNumberingConfiguration PurchaseOrderNumberingConfiguration
        {
            get
            {
                return new PurchaseOrderNumberingConfiguration();
            }
        }

        /// <summary>
        /// Like the address property, this returns a newly loaded instance on every access.
        /// </summary>
        public PurchasingSalesTaxConfiguration PurchasingSalesTaxConfiguration
        {
            get
            {
                return new PurchasingSalesTaxConfiguration();
            }
        }

        private OtherPurchasingConfiguration _otherPurchasingConfiguration;
        /// <summary>
        /// Unlike the three properties above, this one is cached, so every caller shares the same
        /// instance and its unsaved changes.
        /// </summary>
        public virtual OtherPurchasingConfiguration OtherConfiguration
        {
            get
            {
                if (_otherPurchasingConfiguration == null)
                {
                    _otherPurchasingConfiguration = new OtherPurchasingConfiguration();
                }
                return _otherPurchasingConfiguration;
            }
        }

        public void SaveConfiguration(ConfigurationSection componentRootSection)
        {

            // Passes the same component name that DeploymentSpec uses, together with the caller's
            // root section.
            RampComponentConfiguration.SaveComponentConfiguration("TrackIt.Business.Purchasing", componentRootSection);
        }
    }
}
