// Stand-in for the product's operation permissions (TrackIt.Core.Security), which are not available here.
namespace TrackIt.Core.Security
{
    /// <summary>
    /// Whether an operation is granted or denied.
    /// </summary>
    public enum SecurableOperationPermission
    {
        Grant,
        Deny
    }
}
