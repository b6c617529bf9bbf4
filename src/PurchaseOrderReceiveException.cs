/*
 * Declares an exception type under PurchasingException for failures while receiving a whole
 * purchase order. Each constructor forwards unchanged to the base, taking an ErrorCode with its
 * format parameters, a wrapped inner exception, or both.
 */
using System;
using System.Runtime.Serialization;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Business.Purchasing
{
    [Serializable]
    public class PurchaseOrderReceiveException : PurchasingException
    {
        public PurchaseOrderReceiveException()
            : base()
        {
        }

        public PurchaseOrderReceiveException(ErrorCode code, params object[] parameters) : base(code, parameters)
        {
        }

        public PurchaseOrderReceiveException(Exception wrappedException, ErrorCode code, params object[] parameters)
            : base(wrappedException, code, parameters)
        {
        }

        public PurchaseOrderReceiveException(Exception wrappedException)
            : base(wrappedException)
        {
        }

        /// <summary>
        /// A [Serializable] exception needs this constructor so it can be rebuilt from its
        /// serialized data.
        /// </summary>
        protected PurchaseOrderReceiveException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
