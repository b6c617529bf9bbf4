// Stand-in for the product's configuration data (TrackIt.Core.Configuration), which is not available here.
namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// The stored bytes of a section.
    /// </summary>
    public class ConfigurationData
    {
        public byte[] Content { get; set; }
    }
}
