// Stand-in for the product's configuration store (TrackIt.Core.Configuration), which is not available here.
using System;
using System.IO;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// One use of the store; each section is the file its locator names.
    /// </summary>
    public class Configuration : IDisposable
    {
        private readonly string _folder;

        internal Configuration(string folder)
        {
            _folder = folder;
        }

        /// <summary>
        /// The section, or null when it has no file.
        /// </summary>
        public ConfigurationSection GetRootSection(ConfigurationLocator locator)
        {
            string path = Path.Combine(_folder, locator.FileName);
            if (!File.Exists(path))
            {
                return null;
            }
            return new ConfigurationSection { ConfigurationData = new ConfigurationData { Content = File.ReadAllBytes(path) } };
        }

        public void SetSection(ConfigurationLocator locator, ConfigurationSection section)
        {
            Directory.CreateDirectory(_folder);
            File.WriteAllBytes(Path.Combine(_folder, locator.FileName), section.ConfigurationData.Content);
        }

        public void Dispose()
        {
        }
    }
}
