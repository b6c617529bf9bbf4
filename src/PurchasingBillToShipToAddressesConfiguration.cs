/*
 * Holds four ship-to and four bill-to address lines that are stored as string entries in the
 * Config section of an INI-formatted system configuration section. The constructor loads all eight
 * values at once. Each setter marks its own INI key in ConfigurationUpdateFlags when its value
 * changes. SaveChangesCore fetches the section again, writes only the marked keys into a temporary
 * INI file, and stores the section back only if at least one key was written. The temporary file
 * is deleted in a finally block after every load and save.
 */
using System;
using TrackIt.Core.Configuration;

namespace TrackIt.Business.Purchasing
{
    public class PurchasingBillToShipToAddressesConfiguration : ConfigurationDataHandler
    {
        #region Constants

        /// <summary>
        /// This locator key is the same one the numbering and sales tax classes use, so all three
        /// read and write entries in one shared system section.
        /// </summary>
        private static readonly string _billShipAddressesConfigKey = "TrackItConfig";
        private static readonly string _billShipAddressesConfigFileName = "TrackItConfig";
        private static readonly string _billShipAddressesConfigSectionName = "Config";

        /// <summary>
        /// These ship-to INI entry names double as the keys in ConfigurationUpdateFlags, which tie
        /// each property to the entry it saves.
        /// </summary>
        private static readonly string _shipToAddress1Key = "ShipTo1";
        private static readonly string _shipToAddress2Key = "ShipTo2";
        private static readonly string _shipToAddress3Key = "ShipTo3";
        private static readonly string _shipToAddress4Key = "ShipTo4";

        /// <summary>
        /// These bill-to entry names work the same way, and none of the eight names repeats, so
        /// each property marks and writes only its own entry.
        /// </summary>
        private static readonly string _billToAddress1Key = "BillTo1";
        private static readonly string _billToAddress2Key = "BillTo2";
        private static readonly string _billToAddress3Key = "BillTo3";
        private static readonly string _billToAddress4Key = "BillTo4";
        #endregion

        #region Instance Variables

        /// <summary>
        /// Filled in once by BillShipAddressesConfigLocator and then reused by both load and save.
        /// </summary>
        private ConfigurationLocator _billShipAddressesConfigLocator;

        /// <summary>
        /// These fields hold the text exactly as GetINIValue returned it at load, or as a setter
        /// last assigned it.
        /// </summary>
        private String _shipToAddress1;
        private String _shipToAddress2;
        private String _shipToAddress3;
        private String _shipToAddress4;

        private String _billToAddress1;
        private String _billToAddress2;
        private String _billToAddress3;
        private String _billToAddress4;

        #endregion

        #region Properties

        /// <summary>
        /// The locator is looked up lazily on first access and cached for the life of the instance.
        /// </summary>
        private ConfigurationLocator BillShipAddressesConfigLocator
        {
            get
            {
                if (_billShipAddressesConfigLocator == null)
                {
                    _billShipAddressesConfigLocator = ConfigurationLocatorFactory.GetSystemConfigurationLocator(_billShipAddressesConfigKey);
                }
                return _billShipAddressesConfigLocator;
            }
        }

        /// <summary>
        /// Maps to the ShipTo1 entry. String != compares by value, so assigning equal text does not
        /// mark the key, but changing null to an empty string does.
        /// </summary>
        public String ShipToAddress1
        {
            get
            {
                return _shipToAddress1;
            }
            set
            {
                // The key stays marked even if a later assignment restores the loaded text, so
                // SaveChangesCore still writes that key.
                if (_shipToAddress1 != value)
                {
                    _shipToAddress1 = value;
                    ConfigurationUpdateFlags[_shipToAddress1Key] = true;
                }
            }
        }
        /// <summary>
        /// Maps to the ShipTo2 entry. Only an assignment that changes the text marks the key for
        /// saving.
        /// </summary>
        public String ShipToAddress2
        {
            get
            {
                return _shipToAddress2;
            }
            set
            {
                if (_shipToAddress2 != value)
                {
                    _shipToAddress2 = value;
                    ConfigurationUpdateFlags[_shipToAddress2Key] = true;
                }
            }
        }
        /// <summary>
        /// Maps to the ShipTo3 entry. Only an assignment that changes the text marks the key for
        /// saving.
        /// </summary>
        public String ShipToAddress3
        {
            get
            {
                return _shipToAddress3;
            }
            set
            {
                if (_shipToAddress3 != value)
                {
                    _shipToAddress3 = value;
                    ConfigurationUpdateFlags[_shipToAddress3Key] = true;
                }
            }
        }
        /// <summary>
        /// Maps to the ShipTo4 entry. Only an assignment that changes the text marks the key for
        /// saving.
        /// </summary>
        public String ShipToAddress4
        {
            get
            {
                return _shipToAddress4;
            }
            set
            {
                if (_shipToAddress4 != value)
                {
                    _shipToAddress4 = value;
                    ConfigurationUpdateFlags[_shipToAddress4Key] = true;
                }
            }
        }
        /// <summary>
        /// Maps to the BillTo1 entry. Only an assignment that changes the text marks the key for
        /// saving.
        /// </summary>
        public String BillToAddress1
        {
            get
            {
                return _billToAddress1;
            }
            set
            {
                if (_billToAddress1 != value)
                {
                    _billToAddress1 = value;
                    ConfigurationUpdateFlags[_billToAddress1Key] = true;
                }
            }
        }
        /// <summary>
        /// Maps to the BillTo2 entry. Only an assignment that changes the text marks the key for
        /// saving.
        /// </summary>
        public String BillToAddress2
        {
            get
            {
                return _billToAddress2;
            }
            set
            {
                if (_billToAddress2 != value)
                {
                    _billToAddress2 = value;
                    ConfigurationUpdateFlags[_billToAddress2Key] = true;
                }
            }
        }
        /// <summary>
        /// Maps to the BillTo3 entry. Only an assignment that changes the text marks the key for
        /// saving.
        /// </summary>
        public String BillToAddress3
        {
            get
            {
                return _billToAddress3;
            }
            set
            {
                if (_billToAddress3 != value)
                {
                    _billToAddress3 = value;
                    ConfigurationUpdateFlags[_billToAddress3Key] = true;
                }
            }
        }
        /// <summary>
        /// Maps to the BillTo4 entry. Only an assignment that changes the text marks the key for
        /// saving.
        /// </summary>
        public String BillToAddress4
        {
            get
            {
                return _billToAddress4;
            }
            set
            {
                if (_billToAddress4 != value)
                {
                    _billToAddress4 = value;
                    ConfigurationUpdateFlags[_billToAddress4Key] = true;
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Loading in the constructor means the properties hold stored values as soon as the object
        /// exists, and no update flags are set yet.
        /// </summary>
        public PurchasingBillToShipToAddressesConfiguration() : base(String.Empty)
        {
            LoadPurchasingBillToShipToAddressesConfiguration();
        }

        #endregion

        #region Methods

        private void LoadPurchasingBillToShipToAddressesConfiguration()
        {
            using (Configuration configuration = ConfigurationFactory.GetInstance())
            {
                var configurationSection = configuration.GetRootSection(BillShipAddressesConfigLocator);
                // When the section is missing, all eight fields stay null.
                if (configurationSection != null)
                {
                    // The section content is written to a temporary INI file so that INIWrapper
                    // can read its entries by section and key.
                    var iniWrapper = TrackIt.Utility.Common.INIHandler.ConvertByteArrayToFile(_billShipAddressesConfigFileName, configurationSection.ConfigurationData.Content);

                    try
                    {
                        _shipToAddress1 = iniWrapper.GetINIValue(_billShipAddressesConfigSectionName, _shipToAddress1Key);
                        _shipToAddress2 = iniWrapper.GetINIValue(_billShipAddressesConfigSectionName, _shipToAddress2Key);
                        _shipToAddress3 = iniWrapper.GetINIValue(_billShipAddressesConfigSectionName, _shipToAddress3Key);
                        _shipToAddress4 = iniWrapper.GetINIValue(_billShipAddressesConfigSectionName, _shipToAddress4Key);

                        _billToAddress1 = iniWrapper.GetINIValue(_billShipAddressesConfigSectionName, _billToAddress1Key);
                        _billToAddress2 = iniWrapper.GetINIValue(_billShipAddressesConfigSectionName, _billToAddress2Key);
                        _billToAddress3 = iniWrapper.GetINIValue(_billShipAddressesConfigSectionName, _billToAddress3Key);
                        _billToAddress4 = iniWrapper.GetINIValue(_billShipAddressesConfigSectionName, _billToAddress4Key);
                    }
                    finally
                    {
                        // The finally block removes the temporary file even when a read throws
                        // partway through the eight values.
                        if (iniWrapper != null)
                        {
                            iniWrapper.DeleteTemporaryINIFile();
                        }
                    }
                }
            }
        }

        protected override void SaveChangesCore(ConfigurationSection latestComponentRootSection)
        {
            using (Configuration configuration = ConfigurationFactory.GetInstance())
            {
                // The section is fetched fresh at save time. Entries that others wrote after this
                // object loaded survive, and only the marked keys are overwritten.
                var configurationSection = configuration.GetRootSection(BillShipAddressesConfigLocator);
                if (configurationSection != null)
                {
                    var iniWrapper = TrackIt.Utility.Common.INIHandler.ConvertByteArrayToFile(_billShipAddressesConfigFileName, configurationSection.ConfigurationData.Content);

                    try
                    {
                        // Tracks whether any key was written. For example, if only BillToAddress2
                        // was assigned a new value, one entry is written and changed becomes true.
                        // If nothing was marked, the section is never stored again.
                        bool changed = false;

                        if (ConfigurationUpdateFlags[_shipToAddress1Key])
                        {
                            changed = true;
                            iniWrapper.WriteINIValue(_billShipAddressesConfigSectionName, _shipToAddress1Key, _shipToAddress1);
                        }

                        if (ConfigurationUpdateFlags[_shipToAddress2Key])
                        {
                            changed = true;
                            iniWrapper.WriteINIValue(_billShipAddressesConfigSectionName, _shipToAddress2Key, _shipToAddress2);
                        }

                        if (ConfigurationUpdateFlags[_shipToAddress3Key])
                        {
                            changed = true;
                            iniWrapper.WriteINIValue(_billShipAddressesConfigSectionName, _shipToAddress3Key, _shipToAddress3);
                        }

                        if (ConfigurationUpdateFlags[_shipToAddress4Key])
                        {
                            changed = true;
                            iniWrapper.WriteINIValue(_billShipAddressesConfigSectionName, _shipToAddress4Key, _shipToAddress4);
                        }

                        if (ConfigurationUpdateFlags[_billToAddress1Key])
                        {
                            changed = true;
                            iniWrapper.WriteINIValue(_billShipAddressesConfigSectionName, _billToAddress1Key, _billToAddress1);
                        }

                        if (ConfigurationUpdateFlags[_billToAddress2Key])
                        {
                            changed = true;
                            iniWrapper.WriteINIValue(_billShipAddressesConfigSectionName, _billToAddress2Key, _billToAddress2);
                        }

                        if (ConfigurationUpdateFlags[_billToAddress3Key])
                        {
                            changed = true;
                            iniWrapper.WriteINIValue(_billShipAddressesConfigSectionName, _billToAddress3Key, _billToAddress3);
                        }

                        if (ConfigurationUpdateFlags[_billToAddress4Key])
                        {
                            changed = true;
                            iniWrapper.WriteINIValue(_billShipAddressesConfigSectionName, _billToAddress4Key, _billToAddress4);
                        }

                        // Only the edited temporary file's bytes go back into Content, and
                        // SetSection then saves them under the same locator used for reading.
                        if (changed)
                        {
                            configurationSection.ConfigurationData.Content = TrackIt.Utility.Common.INIHandler.ConvertINIFileToByteArray(iniWrapper);

                            configuration.SetSection(BillShipAddressesConfigLocator, configurationSection);
                        }
                    }
                    finally
                    {
                        // The finally block removes the temporary file whether or not the save
                        // succeeded.
                        if (iniWrapper != null)
                        {
                            iniWrapper.DeleteTemporaryINIFile();
                        }
                    }
                }
            }
        }

        #endregion

        #region ConfigurationDataHandler Members

        public override ConfigurationDataHandler GetDefaultValues()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
