/*
 * Turns an exception, an error code and a message into an error JSON for the caller. ToString and
 * ToJson both build on ToJsonString, which wraps plain text as an errors object whose fieldName is
 * the exception type name from ExceptionTypeConvert. ToJson also replaces the message for some
 * codes and can attach the original content.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Authentication;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace valvivex.bradelix
{
    [ComVisible(false)]
    [Guid("F88240F6-044E-4483-AD66-3112011BDAA3")]
    internal class InnerExceptionInfo : IDisposable
    {
        /// <summary>
        /// A trace switch named after this class in lower case, with a default value of "1".
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(InnerExceptionInfo).Name.ToLowerInvariant(), String.Format("Protokoluje rozhraní {0}", typeof(InnerExceptionInfo)), "1");

        public bool Disposing { get; private set; }

        private int ErrorCode { get; set; }

        private Exception Inner { get; set; }

        public string DefaultMessage { get; }

        public string OriginalContent { get; private set; }

        public InnerExceptionInfo(Exception exception, int errorCode, string defaultMessage, string originalContent = null)
        {
            ErrorCode = errorCode;
            Inner = exception;
            DefaultMessage = defaultMessage;
            OriginalContent = originalContent;
        }

        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;

            Inner = null;
        }

        public string ToString()
        {
            return ToJsonString(DefaultMessage);
        }

        private string ToJsonString(string originalMessage)
        {
            // Text that already starts with "{" is treated as JSON and returned unchanged.
            if (originalMessage.StartsWith("{")) //JSON
                return originalMessage;

            JObject json;
            try
            {
                json = new JObject(
                    new JProperty("errors",
                        new JObject(
                            new JProperty("fieldName", ExceptionType()),
                            new JProperty("message", originalMessage)
                        )
                    )
                );
            }
            catch
            {
                // If building the JObject throws, the same shape is assembled as plain text.
                return "{\"errors\": { \"fieldName\": \"" + ExceptionType() + "\", \"message\": \"" + originalMessage + "\"}}";
            }

            return json?.ToString();
        }

        public JObject ToJson()
        {
            JObject json = null;

            if (!string.IsNullOrEmpty(DefaultMessage))
            {
                string message = DefaultMessage;

                // přeložit chyby HttpWebResponse
                if (ErrorCode == 408) message = "Server je aktuálně přetížený. Opakujte akci později.";
                if (ErrorCode == 404) message = "Server je aktuálně nedostupný. Opakujte akci později.";

                // The 404 check runs before this remap, so code 4040 keeps the original message
                // while being reported as 404. Code 4041 becomes 400 with no message, so ToJson
                // returns null.
                if (ErrorCode == 4040) ErrorCode = 404;
                if (ErrorCode == 4041) { ErrorCode = 400; message = null; }

                if (!string.IsNullOrEmpty(message))
                {
                    message = ToJsonString(message);
                    // Only text that looks like a JSON object or array is parsed; a parse failure
                    // is swallowed and leaves json null.
                    if ((message.StartsWith("{") && message.EndsWith("}"))
                        || (message.StartsWith("[") && message.EndsWith("]")))
                    {
                        try
                        {
                            json = JObject.Parse(message);
                            if (!string.IsNullOrEmpty(OriginalContent) && json["errors"] != null)
                            {
                                // Root is the whole parsed object, so originalContent is set
                                // beside errors at the top level, and the second assignment
                                // replaces the empty object with the string.
                                json["errors"].Root["originalContent"] = new JObject();
                                json["errors"].Root["originalContent"] = OriginalContent;
                            }
                        }
                        catch { }
                    }
                }
            }

            return json;
        }

        /// <summary>
        /// A new converter is created for each call, yields the type name of Inner, and is disposed
        /// afterwards.
        /// </summary>
        private string ExceptionType()
        {
            using (var convert = new ExceptionTypeConvert(Inner))
            {
                return convert.ExceptionType();
            }
        }
    }
}
