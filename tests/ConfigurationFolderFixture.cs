using System;
using System.IO;
using TrackIt.Core.Configuration;

namespace TrackIt.Business.Purchasing.Tests
{
    /// <summary>
    /// Points the configuration store at a temporary copy of the shipped settings, never at the
    /// files in src/.
    /// </summary>
    public class ConfigurationFolderFixture : IDisposable
    {
        private static readonly string ShippedFolder = Path.Combine(AppContext.BaseDirectory, "Configuration");

        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "TrackIt.Purchasing.Tests." + Guid.NewGuid().ToString("N"));

        public ConfigurationFolderFixture()
        {
            ConfigurationFactory.ConfigurationFolder = Folder;
            Reset();
        }

        /// <summary>
        /// Lays the shipped settings down again, undoing what a test saved.
        /// </summary>
        public void Reset()
        {
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
            Directory.CreateDirectory(Folder);
            foreach (string file in Directory.GetFiles(ShippedFolder))
            {
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            }
        }

        public void Dispose()
        {
            ConfigurationFactory.ConfigurationFolder = ShippedFolder;
            Directory.Delete(Folder, true);
        }
    }
}
