// Stand-in for the product's configuration locators (TrackIt.Core.Configuration), which are not available here.
namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Makes locators for sections of the store.
    /// </summary>
    public static class ConfigurationLocatorFactory
    {
        /// <summary>
        /// The shared system configuration section kept under the key: the file &lt;key&gt;.ini.
        /// </summary>
        public static ConfigurationLocator GetSystemConfigurationLocator(string key)
        {
            return new ConfigurationLocator(key + ".ini");
        }
    }
}
