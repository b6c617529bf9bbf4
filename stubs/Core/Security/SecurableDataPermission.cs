// Stand-in for the product's data permissions (TrackIt.Core.Security), which are not available here.
namespace TrackIt.Core.Security
{
    /// <summary>
    /// What may be done to data.
    /// </summary>
    public enum SecurableDataPermission
    {
        Add,
        Delete,
        Modify,
        View
    }
}
