/*
 * Holds the purchase order tax rate and the flag for taxing shipping, both stored as text entries
 * in an INI-formatted system configuration section. The constructor loads both values at once.
 * Each setter marks its key in ConfigurationUpdateFlags, and SaveChangesCore writes only the
 * marked keys into a temporary INI file. Unlike the address settings, this class always stores the
 * section again, even when nothing was marked.
 */
using System;
using TrackIt.Core.Configuration;

namespace TrackIt.Business.Purchasing
{
    public class PurchasingSalesTaxConfiguration : ConfigurationDataHandler
    {
        #region Constants

        /// <summary>
        /// This is the shared system section key that the numbering and address classes also use,
        /// so these two entries live next to theirs.
        /// </summary>
        private static readonly string _purchaseSalesTaxConfigKey = "TrackItConfig";
        private static readonly string _purchaseSalesTaxConfigFileName = "TrackIt";
        private static readonly string _purchaseSalesTaxSectionName = "Config";

        /// <summary>
        /// These entry names also serve as keys in ConfigurationUpdateFlags.
        /// </summary>
        private static readonly string _poTaxRateKey = "POTaxRate";
        private static readonly string _poTaxShippingKey = "POTaxShipping";

        #endregion

        #region Instance Variables

        private ConfigurationLocator _purchaseSalesTaxConfigLocator;

        /// <summary>
        /// Both fields keep their defaults of 0 and false when the section is missing or an entry
        /// does not parse.
        /// </summary>
        private double _poTaxRate;
        private bool _poTaxShipping;

        #endregion

        #region Properties
        /// <summary>
        /// The locator is looked up lazily on first access and cached for both load and save.
        /// </summary>
        private ConfigurationLocator PurchaseSalesTaxConfigLocator
        {
            get
            {
                if (_purchaseSalesTaxConfigLocator == null)
                {
                    _purchaseSalesTaxConfigLocator = ConfigurationLocatorFactory.GetSystemConfigurationLocator(_purchaseSalesTaxConfigKey);
                }
                return _purchaseSalesTaxConfigLocator;
            }
        }

        public double POTaxRate
        {
            get
            {
                return _poTaxRate;
            }
            set
            {
                // A double is compared exactly, so 0.1 + 0.2 counts as a change from 0.3 and marks
                // the key.
                if (_poTaxRate != value)
                {
                    _poTaxRate = value;
                    ConfigurationUpdateFlags[_poTaxRateKey] = true;
                }
            }
        }
        public bool POTaxShipping
        {
            get
            {
                return _poTaxShipping;
            }
            set
            {
                // The key is marked only on a real change, and it stays marked even if the value
                // is later set back.
                if(_poTaxShipping != value)
                {
                    _poTaxShipping = value;
                    ConfigurationUpdateFlags[_poTaxShippingKey] = true;
                }
            }
        }

        #endregion

        #region Constructors

        public PurchasingSalesTaxConfiguration() : base(String.Empty)
        {
            // Loading here means both properties hold stored values as soon as the object exists.
            LoadPurchasingSalesTaxConfiguration();
        }

        #endregion

        #region Methods

        private void LoadPurchasingSalesTaxConfiguration()
        {
            using (Configuration configuration = ConfigurationFactory.GetInstance())
            {
                var configurationSection = configuration.GetRootSection(PurchaseSalesTaxConfigLocator);
                if (configurationSection != null)
                {
                    var iniWrapper = TrackIt.Utility.Common.INIHandler.ConvertByteArrayToFile(_purchaseSalesTaxConfigFileName, configurationSection.ConfigurationData.Content);

                    try
                    {
                        // double.TryParse uses the current culture and writes 0 into the field
                        // when parsing fails. Text such as "abc" therefore leaves a rate of 0.
                        double.TryParse(iniWrapper.GetINIValue(_purchaseSalesTaxSectionName, _poTaxRateKey), out _poTaxRate);
                        // The shipping flag is stored as an integer. A missing or non-numeric
                        // entry gives 0, which means false, and any nonzero number such as 1 or 5
                        // means true.
                        int.TryParse(iniWrapper.GetINIValue(_purchaseSalesTaxSectionName, _poTaxShippingKey), out int taxShippingFlag);
                        _poTaxShipping = Convert.ToBoolean(taxShippingFlag);
                    }
                    finally
                    {
                        // The finally block removes the temporary file even when a read throws.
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
                // The section is fetched again at save time, so entries that others changed after
                // this object loaded are kept unless their key is marked here.
                var configurationSection = configuration.GetRootSection(PurchaseSalesTaxConfigLocator);
                if (configurationSection != null)
                {
                    var iniWrapper = TrackIt.Utility.Common.INIHandler.ConvertByteArrayToFile(_purchaseSalesTaxConfigFileName, configurationSection.ConfigurationData.Content);

                    try
                    {
                        if (ConfigurationUpdateFlags[_poTaxRateKey])
                        {
                            // ToString uses the current culture, the same one TryParse uses when
                            // loading. A rate of 8.25 is written as "8,25" under a culture that
                            // uses a decimal comma.
                            iniWrapper.WriteINIValue(_purchaseSalesTaxSectionName, _poTaxRateKey, _poTaxRate.ToString());
                        }

                        if (ConfigurationUpdateFlags[_poTaxShippingKey])
                        {
                            // The flag is written as "1" or "0", which matches how the loader
                            // parses it.
                            iniWrapper.WriteINIValue(_purchaseSalesTaxSectionName, _poTaxShippingKey, Convert.ToInt32(_poTaxShipping).ToString());
                        }
                        // These two steps run even when no key was marked, so the section is
                        // stored again on every save.
                        configurationSection.ConfigurationData.Content = TrackIt.Utility.Common.INIHandler.ConvertINIFileToByteArray(iniWrapper);

                        configuration.SetSection(PurchaseSalesTaxConfigLocator, configurationSection);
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
