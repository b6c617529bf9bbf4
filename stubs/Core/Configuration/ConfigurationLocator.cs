// Stand-in for the product's configuration locator (TrackIt.Core.Configuration), which is not available here.
namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Names a section of the store: its file.
    /// </summary>
    public class ConfigurationLocator
    {
        internal ConfigurationLocator(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }
}
