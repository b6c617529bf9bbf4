// Stand-in for the product's securable-operations base class (TrackIt.Core.Security), which is not available here.
using System.Collections.Generic;

namespace TrackIt.Core.Security
{
    /// <summary>
    /// The list of a component's securable operations.
    /// </summary>
    public abstract class ComponentSecurableOperations
    {
        private readonly List<SecurableOperation> _operations = new List<SecurableOperation>();

        protected static MetadataLocalizer Localizer { get; } = new MetadataLocalizer();

        /// <summary>
        /// The operations in the order they were added.
        /// </summary>
        public IList<SecurableOperation> Operations
        {
            get { return _operations.AsReadOnly(); }
        }

        protected static SecurableOperation CreateOperation(string domain, string name, string displayText, SecurableOperationPermission permission)
        {
            return new SecurableOperation(domain, name, displayText, permission);
        }

        protected void AddOperation(SecurableOperation operation)
        {
            _operations.Add(operation);
        }
    }
}
