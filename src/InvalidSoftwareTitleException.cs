/*
 * Declares an exception type under PurchasingException for problems with a software title. Each
 * constructor passes its arguments unchanged to the base, so it can be raised with an ErrorCode
 * and its format parameters, around a wrapped exception, or with both.
 */
using System;
using TrackIt.Framework.ErrorHandling;
using System.Runtime.Serialization;


namespace TrackIt.Business.Purchasing
{
    [Serializable]
    public class InvalidSoftwareTitleException : PurchasingException
    {
        public InvalidSoftwareTitleException()
            : base()
        {
        }

        public InvalidSoftwareTitleException(ErrorCode code, params object[] parameters) : base(code, parameters)
        {
        }

        public InvalidSoftwareTitleException(Exception wrappedException, ErrorCode code, params object[] parameters)
            : base(wrappedException, code, parameters)
        {
        }

        public InvalidSoftwareTitleException(Exception wrappedException)
            : base(wrappedException)
        {
        }

        /// <summary>
        /// A [Serializable] exception needs this constructor so it can be rebuilt from its
        /// serialized data.
        /// </summary>
        protected InvalidSoftwareTitleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
