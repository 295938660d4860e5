/*
 * Defines a serializable exception that stores an ErrorCodes value in the exception's Data
 * dictionary under "ErrorCode" and reads it back through a typed property.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Serialization;

namespace VALVIVEX.Tools.Alcatraz
{
    #region Serializable class implementation
    [Serializable]
    public class AlcatrazException : Exception
    {
        public AlcatrazException(ErrorCodes errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            // Because the code lives in Data, the serialization constructor restores it through
            // the base class alone.
            Data["ErrorCode"] = errorCode;
        }

        protected AlcatrazException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context) { }

        public ErrorCodes ErrorCode { get { return (ErrorCodes)Data["ErrorCode"]; } }
    }
    #endregion
}
