// Stand-in for the product's component instance types (TrackIt.Framework.Component), which are not available here.
namespace TrackIt.Framework.Component
{
    /// <summary>
    /// Where a component instance runs.
    /// </summary>
    public enum ComponentInstanceType
    {
        REMOTE,
        SERVER
    }
}
