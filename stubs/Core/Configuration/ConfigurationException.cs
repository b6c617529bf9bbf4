// Stand-in for the product's configuration exception (TrackIt.Core.Configuration), which is not available here.
using System;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// A configuration that cannot be used.
    /// </summary>
    [Serializable]
    public class ConfigurationException : BaseException
    {
        public ConfigurationException(ErrorCode code, params object[] parameters)
            : base(code, parameters)
        {
        }
    }
}
