// Stand-in for the product's deployment spec (TrackIt.Core.Configuration), which is not available here.
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// The classes that implement and observe a component, read from the [Deployment] section of
    /// its configuration.
    /// </summary>
    public class ComponentDeploymentSpec
    {
        public ComponentDeploymentSpec(string componentName)
        {
            ConfigurationSection section = RampComponentConfiguration.GetComponentConfiguration(componentName);
            if (section == null)
            {
                return;
            }
            INIWrapper iniWrapper = INIHandler.ConvertByteArrayToFile(componentName + ".ini", section.ConfigurationData.Content);
            try
            {
                ImplementationClass = iniWrapper.GetINIValue("Deployment", "ImplementationClass");
                ObserverClass = iniWrapper.GetINIValue("Deployment", "ObserverClass");
            }
            finally
            {
                iniWrapper.DeleteTemporaryINIFile();
            }
        }

        public string ImplementationClass { get; }

        public string ObserverClass { get; }
    }
}
