// Stand-in for the product's securable operation (TrackIt.Core.Security), which is not available here.
namespace TrackIt.Core.Security
{
    /// <summary>
    /// An operation of a security domain that a user may be granted.
    /// </summary>
    public class SecurableOperation
    {
        public SecurableOperation(string domain, string name, string displayText, SecurableOperationPermission permission)
        {
            Domain = domain;
            Name = name;
            DisplayText = displayText;
            Permission = permission;
        }

        public string Domain { get; }

        public string Name { get; }

        public string DisplayText { get; }

        public SecurableOperationPermission Permission { get; }
    }
}
