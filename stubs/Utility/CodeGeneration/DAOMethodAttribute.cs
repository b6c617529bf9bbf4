// Stand-in for the product's code-generation attribute (TrackIt.Utility.CodeGeneration), which is not available here.
using System;

namespace TrackIt.Utility.CodeGeneration
{
    /// <summary>
    /// Pairs a data-access method with the component member that exposes it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DAOMethodAttribute : Attribute
    {
        public DAOMethodAttribute(string domain, string daoMethod, string memberName)
        {
        }
    }
}
