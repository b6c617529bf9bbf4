// Stand-in for the product's settings base class (TrackIt.Core.Configuration), which is not available here.
namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// A settings object that records which keys changed and saves them.
    /// </summary>
    public abstract class ConfigurationDataHandler
    {
        private readonly string _componentName;

        protected ConfigurationDataHandler(string componentName)
        {
            _componentName = componentName;
        }

        protected ConfigurationUpdateFlags ConfigurationUpdateFlags { get; } = new ConfigurationUpdateFlags();

        /// <summary>
        /// Saves the changed keys, then clears the flags.
        /// </summary>
        public void SaveChanges()
        {
            SaveChangesCore(string.IsNullOrEmpty(_componentName) ? null : RampComponentConfiguration.GetComponentConfiguration(_componentName));
            ConfigurationUpdateFlags.Clear();
        }

        protected abstract void SaveChangesCore(ConfigurationSection latestComponentRootSection);

        public abstract ConfigurationDataHandler GetDefaultValues();
    }
}
