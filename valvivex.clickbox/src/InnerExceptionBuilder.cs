/*
 * Produces the originalErrors part of an error report. The result is a JSON object built from a
 * chosen message, which is passed through when it already looks like JSON and is otherwise wrapped
 * as an errors object with the exception's type name as fieldName. The constructor picks the
 * message, ToJson adjusts it for a few special error codes, and ToJsonString does the shaping.
 */
using valvivex.clickbox.logger;
using Newtonsoft.Json.Linq;
using valvivex.clickbox.Tools;
using System;
using System.IO.IsolatedStorage;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using valvivex.Tools;

namespace valvivex.clickbox
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class InnerExceptionBuilder : IDisposable
    {
        #region private propertieas
        private int ErrorCode { get; set; }

        private Exception Inner { get; set; }
        #endregion

        #region public properties
        public string DefaultMessage { get; }
        #endregion

        #region constructors
        public InnerExceptionBuilder(Exception exception, int errorCode, string defaultMessage)
        {
            Logger.Method();
            ErrorCode = errorCode;
            // A null exception is logged and leaves DefaultMessage null, so ToJson later returns
            // null.
            if (exception == null)
            {
                Logger.Exception(new ArgumentNullException(Localization.GetResource("Exception.NullArgumeent", "exception")), true);
                return;
            }
            Inner = exception;
            // The default message is kept only when the exception message does not already contain
            // it; otherwise the inner exception's message is used, or none at all. ExceptionWriter
            // passes the exception's own message, so in that case DefaultMessage becomes the inner
            // exception's message or null.
            if (!exception.Message.Contains(defaultMessage))
                DefaultMessage = defaultMessage;
            else if (exception.InnerException != null)
                DefaultMessage = exception.InnerException.Message;
            Logger.Result();
        }
        #endregion

        #region public functions

        /// <summary>
        /// Convert current exception to Json format. Works only if it is in Json format.
        /// </summary>
        /// <returns></returns>
        public new string ToString()
        {
            // Declared with new, so this runs only through an InnerExceptionBuilder reference;
            // through an object reference the base ToString runs instead.
            return ToJsonString(DefaultMessage);
        }

        private string ToJsonString(string originalMessage)
        {
            if (originalMessage.IsNullOrEmpty())
                return new JObject().ToString();

            // Text starting with "{" is taken to be JSON already and returned unchanged.
            if (originalMessage.StartsWith("{"))
            {
                return originalMessage;
            }
            JObject jResult = null;
            try
            {
                using (var errors = new XmlSimpleBuilder("errors"))
                {
                    errors.Add("fieldName", ExceptionType());
                    errors.Add("message", originalMessage);
                    jResult = JsonTool.XmlToJson(errors.ToXmlDoc());
                }
            }
            catch
            {
                // Fallback used when the XML-to-JSON conversion fails: the same shape is assembled
                // by string concatenation.
                return "{\"errors\": { \"fieldName\": \"" + ExceptionType() + "\", \"message\": \"" + originalMessage + "\"}}";
            }
            return jResult.ToString();
        }

        /// <summary>
        /// Convert inner exceptions to JSon format
        /// </summary>
        /// <returns>JSon format</returns>
        public JObject ToJson()
        {
            JObject jResult = null;
            try
            {
                if (!DefaultMessage.IsNullOrEmpty())
                {
                    var message = DefaultMessage;

                    // Codes 408 and 404 replace the message with fixed text. 4040 is checked after
                    // 404, so it becomes 404 while keeping the original message. 4041 becomes 400
                    // with the message cleared, which gives a null result.
                    if (ErrorCode == 408)
                        message = "Server je aktuálně přetížený. Opakujte akci později.";
                    if (ErrorCode == 404)
                        message = "Server je aktuálně nedostupný. Opakujte akci později.";
                    if (ErrorCode == 4040)
                        ErrorCode = 404;
                    if (ErrorCode == 4041)
                    {
                        ErrorCode = 400;
                        message = null;
                    }
                    if(!message.IsNullOrEmpty())
                    {
                        message = ToJsonString(message);
                        if (message.StartsWith("{"))
                        {
                            try
                            {
                                // Output that cannot be parsed is dropped silently, leaving the
                                // result null.
                                jResult = JObject.Parse(message);
                            }
                            catch { }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Logger.Exception(e, false);
            }
            return jResult;
        }

        private string ExceptionType()
        {
            using (var converter = new ExceptionTypeConvert(Inner))
            {
                return converter.ExceptionType();
            }
        }
        #endregion

        #region IDisposable implementation
        public void Dispose()
        {
            Inner = null;
        }
        #endregion
    }
}
