// Stand-in for the product's configuration section (TrackIt.Core.Configuration), which is not available here.
namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// A section of the store.
    /// </summary>
    public class ConfigurationSection
    {
        public ConfigurationData ConfigurationData { get; set; }
    }
}
