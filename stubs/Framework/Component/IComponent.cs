// Stand-in for the product's component contract (TrackIt.Framework.Component), which is not available here.
using System;

namespace TrackIt.Framework.Component
{
    /// <summary>
    /// A business component that the host loads and disposes.
    /// </summary>
    public interface IComponent : IDisposable
    {
    }
}
