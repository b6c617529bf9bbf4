// Stand-in for the product's error-message attribute (TrackIt.Framework.ErrorHandling), which is not available here.
using System;

namespace TrackIt.Framework.ErrorHandling
{
    /// <summary>
    /// The default message of the error code held by the field it marks; a format string for the
    /// exception's parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DefaultErrorMessageAttribute : Attribute
    {
        public DefaultErrorMessageAttribute(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
