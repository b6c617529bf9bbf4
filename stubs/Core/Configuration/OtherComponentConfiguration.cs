// Stand-in for the product's other-settings base class (TrackIt.Core.Configuration), which is not available here.
namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Further settings of a component.
    /// </summary>
    public class OtherComponentConfiguration
    {
        protected OtherComponentConfiguration(string componentName)
        {
        }
    }
}
