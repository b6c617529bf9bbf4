using Xunit;

namespace TrackIt.Business.Purchasing.Tests
{
    /// <summary>
    /// The tests that share the configuration folder, run one at a time.
    /// </summary>
    [CollectionDefinition("Configuration")]
    public class ConfigurationCollection : ICollectionFixture<ConfigurationFolderFixture>
    {
    }
}
