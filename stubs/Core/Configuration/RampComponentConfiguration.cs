// Stand-in for the product's component configuration (TrackIt.Core.Configuration), which is not available here.
namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// A component's sections: &lt;component&gt;.ini, its remote one &lt;component&gt;.remote.ini and its
    /// default &lt;component&gt;.default.ini. A missing one reads null.
    /// </summary>
    public static class RampComponentConfiguration
    {
        public static ConfigurationSection GetComponentConfiguration(string componentName)
        {
            return Read(componentName + ".ini");
        }

        public static ConfigurationSection GetComponentRemoteConfiguration(string componentName)
        {
            return Read(componentName + ".remote.ini");
        }

        public static ConfigurationSection GetComponentConfigurationDefault(string componentName)
        {
            return Read(componentName + ".default.ini");
        }

        public static void SaveComponentConfiguration(string componentName, ConfigurationSection section)
        {
            Write(componentName + ".ini", section);
        }

        public static void SaveComponentRemoteConfiguration(string componentName, ConfigurationSection section)
        {
            Write(componentName + ".remote.ini", section);
        }

        private static ConfigurationSection Read(string fileName)
        {
            using (Configuration configuration = ConfigurationFactory.GetInstance())
            {
                return configuration.GetRootSection(new ConfigurationLocator(fileName));
            }
        }

        private static void Write(string fileName, ConfigurationSection section)
        {
            using (Configuration configuration = ConfigurationFactory.GetInstance())
            {
                configuration.SetSection(new ConfigurationLocator(fileName), section);
            }
        }
    }
}
