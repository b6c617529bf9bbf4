// Stand-in for the product's component attributes (TrackIt.Framework.Component), which are not available here.
using System;

namespace TrackIt.Framework.Component
{
    /// <summary>
    /// How a component member is exposed, for example "visible".
    /// </summary>
    public class ComponentMethodTypeAttribute : Attribute
    {
        public ComponentMethodTypeAttribute(string value)
        {
        }
    }
}
