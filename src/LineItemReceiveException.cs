/*
 * Declares an exception type under PurchasingException for failures while receiving a line item.
 * Each constructor forwards unchanged to the base, taking an ErrorCode with its message
 * parameters, a wrapped inner exception, or both together.
 */
using System;
using System.Runtime.Serialization;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Business.Purchasing
{
    [Serializable]
    public class LineItemReceiveException : PurchasingException
    {
        public LineItemReceiveException()
            : base()
        {
        }

        public LineItemReceiveException(ErrorCode code, params object[] parameters) : base(code, parameters)
        {
        }

        public LineItemReceiveException(Exception wrappedException, ErrorCode code, params object[] parameters)
            : base(wrappedException, code, parameters)
        {
        }

        public LineItemReceiveException(Exception wrappedException)
            : base(wrappedException)
        {
        }

        /// <summary>
        /// A [Serializable] exception needs this constructor so it can be rebuilt from its
        /// serialized data.
        /// </summary>
        protected LineItemReceiveException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
