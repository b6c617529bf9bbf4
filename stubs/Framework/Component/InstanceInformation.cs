// Stand-in for the product's instance information (TrackIt.Framework.Component), which is not available here.
namespace TrackIt.Framework.Component
{
    /// <summary>
    /// What a component instance tells of itself.
    /// </summary>
    public class InstanceInformation
    {
        public string ComponentName { get; set; }

        public string MachineName { get; set; }

        public int ProcessId { get; set; }
    }
}
