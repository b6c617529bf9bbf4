/*
 * Reads and writes the one flag for automatic purchase order numbering, stored as an integer entry
 * in an INI-formatted system configuration section. The constructor loads the flag at once. The
 * property setter marks the key in ConfigurationUpdateFlags, and SaveChangesCore writes it back
 * only when it is marked. Both load and save copy the section's bytes into a temporary INI file,
 * work on that file through INIWrapper, and delete it in a finally block.
 */
using System;
using TrackIt.Core.Configuration;

namespace TrackIt.Business.Purchasing
{
    public class PurchaseOrderNumberingConfiguration : ConfigurationDataHandler
    {
        /// <summary>
        /// Cached on first use, so one locator is fetched per instance and reused by both load and
        /// save.
        /// </summary>
        private ConfigurationLocator _purchaseOrderNumberingConfigLocator;
        private ConfigurationLocator PurchaseOrderNumberingConfigLocator
        {
            get
            {
                if (_purchaseOrderNumberingConfigLocator == null)
                {
                    _purchaseOrderNumberingConfigLocator = ConfigurationLocatorFactory.GetSystemConfigurationLocator(_purchaseOrderNumberingConfigKey);
                }
                return _purchaseOrderNumberingConfigLocator;
            }
        }
        /// <summary>
        /// The locator key, the temporary file name, the INI section and the entry name are used
        /// together to find the stored value.
        /// </summary>
        private static readonly string _purchaseOrderNumberingConfigKey = "TrackItConfig";
        private static readonly string _purchaseOrderNumberingConfigFile = "TrackItConfig.cfg";
        private static readonly string _purchaseOrderNumberingConfigSectionName = "Config";
        private static readonly string _purchaseOrderNumberingConfigKeyName = "POAuto";
        private bool _autoIncrementPurchaseOrders;
        public bool AutoIncrementPurchaseOrders
        {
            get
            {
                return _autoIncrementPurchaseOrders;
            }
            set
            {
                // The key is marked only when the value really changes. Setting the flag back to
                // its loaded value leaves the earlier mark in place, so a save still writes it.
                if (_autoIncrementPurchaseOrders != value)
                {
                    _autoIncrementPurchaseOrders = value;
                    ConfigurationUpdateFlags[_purchaseOrderNumberingConfigKeyName] = true;
                }
            }
        }

        /// <summary>
        /// Each new instance reads the stored value straight away, so a fresh object always
        /// reflects the current configuration.
        /// </summary>
        public PurchaseOrderNumberingConfiguration() : base(String.Empty)
        {
            LoadPurchaseOrderNumberingConfigurationData();
        }

        private void LoadPurchaseOrderNumberingConfigurationData()
        {
            using (Configuration configuration = ConfigurationFactory.GetInstance())
            {
                var configurationSection = configuration.GetRootSection(PurchaseOrderNumberingConfigLocator);

                // When no section is found the flag keeps its default of false and nothing else is
                // read.
                if (configurationSection != null)
                {
                    var iniWrapper = TrackIt.Utility.Common.INIHandler.ConvertByteArrayToFile(_purchaseOrderNumberingConfigFile, configurationSection.ConfigurationData.Content);

                    try
                    {
                        string value = iniWrapper.GetINIValue(_purchaseOrderNumberingConfigSectionName, _purchaseOrderNumberingConfigKeyName);
                        // A missing or non-numeric value leaves autoIncrementFlag at 0, so the switch
                        // reads as off. Any nonzero number, such as 2 or -1, reads as on.
                        int.TryParse(value, out int autoIncrementFlag);
                        _autoIncrementPurchaseOrders = Convert.ToBoolean(autoIncrementFlag);
                    }
                    finally
                    {
                        // The finally block removes the temporary INI file even when reading the
                        // value throws.
                        if (iniWrapper != null)
                        {
                            iniWrapper.DeleteTemporaryINIFile();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The section is fetched again here rather than reused from the load. Entries that changed
        /// since the load are kept, and only this one key is overwritten.
        /// </summary>
        protected override void SaveChangesCore(ConfigurationSection latestComponentRootSection)
        {
            if (ConfigurationUpdateFlags[_purchaseOrderNumberingConfigKeyName])
            {
                using (Configuration configuration = ConfigurationFactory.GetInstance())
                {
                    var configurationSection = configuration.GetRootSection(PurchaseOrderNumberingConfigLocator);
                    if (configurationSection != null)
                    {
                        TrackIt.Utility.Common.INIWrapper iniWrapper = TrackIt.Utility.Common.INIHandler.ConvertByteArrayToFile(_purchaseOrderNumberingConfigFile, configurationSection.ConfigurationData.Content);

                        try
                        {
                            // The flag is stored as "1" or "0", which the loader parses back with
                            // int.TryParse and Convert.ToBoolean.
                            iniWrapper.WriteINIValue(_purchaseOrderNumberingConfigSectionName, _purchaseOrderNumberingConfigKeyName, Convert.ToInt32(_autoIncrementPurchaseOrders).ToString());
                            // The edited temporary file is turned back into bytes before the
                            // section is saved, because SetSection stores only the section's
                            // Content.
                            configurationSection.ConfigurationData.Content = TrackIt.Utility.Common.INIHandler.ConvertINIFileToByteArray(iniWrapper);

                            configuration.SetSection(PurchaseOrderNumberingConfigLocator, configurationSection);
                        }
                        finally
                        {
                            if (iniWrapper != null)
                            {
                                iniWrapper.DeleteTemporaryINIFile();
                            }
                        }
                    }
                }
            }
        }

        #region ConfigurationDataHandler Members

        public override ConfigurationDataHandler GetDefaultValues()
        {
            throw new NotSupportedException("The method or operation is not implemented for this type.");
        }

        #endregion
    }
}
