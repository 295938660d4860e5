using System;
using System.Runtime.Serialization;
using VALVIVEX.Tools.Properties;

namespace VALVIVEX.Tools.Exceptions
{
    /// <summary>
    /// The exception that is thrown when user has canceleg some action.
    /// </summary>
    [Serializable]
    public class UserCancelledException : UserException
    {
        /// <summary>
        /// Falls back to the localized resource text for a cancel made by the user.
        /// </summary>
        public UserCancelledException()
            : this(Resources.ACTION_CANCELLED_ON_USER_REQUEST)
        {
        }

        public UserCancelledException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Needed so that the exception can be rebuilt when it is deserialized.
        /// </summary>
        protected UserCancelledException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
