// Stand-in for the product's configuration error codes (TrackIt.Core.Configuration), which are not available here.
using System;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Error codes of the configuration.
    /// </summary>
    [Serializable]
    public sealed class ConfigurationErrorCode : ErrorCode
    {
        private ConfigurationErrorCode(string code)
            : base(code)
        {
        }

        [DefaultErrorMessage("The configuration could not be loaded: {0}")]
        public static readonly ConfigurationErrorCode ConfigurationBoostrapError = new ConfigurationErrorCode("Core.Configuration.001");
    }
}
