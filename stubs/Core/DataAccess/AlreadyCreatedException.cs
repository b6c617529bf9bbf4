// Stand-in for the product's data-access exception (TrackIt.Core.DataAccess), which is not available here.
using System;

namespace TrackIt.Core.DataAccess
{
    /// <summary>
    /// Creating an object that already has an id.
    /// </summary>
    [Serializable]
    public class AlreadyCreatedException : Exception
    {
        public AlreadyCreatedException(string typeName, int id)
            : base(typeName + " " + id + " has already been created.")
        {
        }
    }
}
