/*
 * Base exception for the purchasing area, derived from BaseException. Each constructor forwards
 * unchanged, so the three purchasing exception types above can be raised with an ErrorCode and its
 * parameters, an inner exception, or both.
 */
using TrackIt.Framework.ErrorHandling;
using System.Runtime.Serialization;
using System.Diagnostics;
using System;

namespace TrackIt.Business.Purchasing
{
    [Serializable]
    [DebuggerNonUserCode]
    public class PurchasingException : BaseException
    {
        public PurchasingException() { }
        public PurchasingException(ErrorCode code, params object[] parameters) :
            base(code, parameters) { }
        public PurchasingException(Exception wrappedException, ErrorCode code, params object[] parameters) :
            base(wrappedException, code, parameters) { }
        public PurchasingException(Exception wrappedException) : base(wrappedException) { }
        /// <summary>
        /// A [Serializable] exception needs this constructor so it can be rebuilt from its
        /// serialized data.
        /// </summary>
        protected PurchasingException(SerializationInfo info, StreamingContext context) :
            base(info, context) { }
    }
}
