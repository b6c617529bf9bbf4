// Stand-in for the product's component attributes (TrackIt.Framework.Component), which are not available here.
using System;

namespace TrackIt.Framework.Component
{
    /// <summary>
    /// The kind of a component class.
    /// </summary>
    public class ComponentTypeAttribute : Attribute
    {
        public ComponentTypeAttribute(string value)
        {
        }
    }
}
