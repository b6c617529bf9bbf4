// Stand-in for the product's error-code type (TrackIt.Framework.ErrorHandling), which is not available here.
using System;

namespace TrackIt.Framework.ErrorHandling
{
    /// <summary>
    /// An error code; each code is a public static field carrying its default message in a
    /// <see cref="DefaultErrorMessageAttribute"/>.
    /// </summary>
    [Serializable]
    public class ErrorCode
    {
        protected ErrorCode(string code)
        {
            Code = code;
        }

        /// <summary>
        /// The code's text.
        /// </summary>
        public string Code { get; }

        [DefaultErrorMessage("The component could not be initialized.")]
        public static readonly ErrorCode ComponentInitializationError = new ErrorCode("Framework.001");

        /// <summary>
        /// {0} is the security domain and {1} the operation that was refused.
        /// </summary>
        [DefaultErrorMessage("Access denied: the {0} operation {1} is not granted.")]
        public static readonly ErrorCode AccessDenied = new ErrorCode("Framework.002");
    }
}
