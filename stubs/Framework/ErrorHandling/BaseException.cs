// Stand-in for the product's base exception (TrackIt.Framework.ErrorHandling), which is not available here.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace TrackIt.Framework.ErrorHandling
{
    /// <summary>
    /// An exception carrying an error code and its parameters. Its message is the code's default
    /// message formatted with the parameters.
    /// </summary>
    [Serializable]
    public class BaseException : Exception
    {
        public BaseException()
        {
        }

        public BaseException(ErrorCode code, params object[] parameters)
            : this(null, code, parameters)
        {
        }

        public BaseException(Exception wrappedException, ErrorCode code, params object[] parameters)
            : base(null, wrappedException)
        {
            Code = code;
            Parameters = parameters ?? new object[0];
        }

        public BaseException(Exception wrappedException)
            : base(wrappedException?.Message, wrappedException)
        {
        }

        protected BaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ErrorCode Code { get; }

        public object[] Parameters { get; } = new object[0];

        public override string Message
        {
            get
            {
                if (Code == null)
                {
                    return base.Message;
                }
                // The default message sits on the public static field that holds this very code.
                DefaultErrorMessageAttribute attribute = Code.GetType()
                    .GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                    .Where(codeField => ReferenceEquals(codeField.GetValue(null), Code))
                    .Select(codeField => codeField.GetCustomAttribute<DefaultErrorMessageAttribute>())
                    .FirstOrDefault(found => found != null);
                return attribute == null ? Code.Code : string.Format(attribute.Message, Parameters);
            }
        }
    }
}
