// Stand-in for the product's credentials (TrackIt.Core.Credential), which come from its sign-in service:
// the host hands them in with the operations the user is granted.
using System.Collections.Generic;
using TrackIt.Core.Security;

namespace TrackIt.Core.Credential
{
    /// <summary>
    /// A signed-in user and the operations granted to it.
    /// </summary>
    public class SecurityCredentials
    {
        private readonly List<SecurableOperation> _granted;

        public SecurityCredentials(string userName, params SecurableOperation[] granted)
        {
            UserName = userName;
            _granted = new List<SecurableOperation>(granted);
        }

        public string UserName { get; }

        public bool IsGranted(SecurableOperation operation)
        {
            return _granted.Exists(op => op.Domain == operation.Domain && op.Name == operation.Name && op.Permission == SecurableOperationPermission.Grant);
        }
    }
}
