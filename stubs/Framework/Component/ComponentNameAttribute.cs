// Stand-in for the product's component attributes (TrackIt.Framework.Component), which are not available here.
using System;

namespace TrackIt.Framework.Component
{
    /// <summary>
    /// The name a component class is known by.
    /// </summary>
    public class ComponentNameAttribute : Attribute
    {
        public ComponentNameAttribute(string value)
        {
        }
    }
}
