// Stand-in for the product's configuration store (TrackIt.Core.Configuration), which is not available here:
// a folder of files, one file a section.
using System;
using System.IO;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Gives access to the configuration store.
    /// </summary>
    public static class ConfigurationFactory
    {
        /// <summary>
        /// The store's folder: Configuration/ beside the running assemblies unless pointed
        /// elsewhere.
        /// </summary>
        public static string ConfigurationFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Configuration");

        public static Configuration GetInstance()
        {
            return new Configuration(ConfigurationFolder);
        }
    }
}
