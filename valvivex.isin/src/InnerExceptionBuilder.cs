/*
 * Builds the nested errors JSON for an exception. ToJson rewrites certain codes and messages, then
 * has ToJsonString wrap the message under errors with the exception type name as fieldName, parses
 * that text back and can attach the original content. A message that already starts with a brace
 * passes through unchanged.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using valvivex.isin.Tools;
using System.Diagnostics;

namespace valvivex.isin
{
    [ComVisible(false), Guid("E285D567-958F-4F46-A2D1-8DA7B52BD0FB")]
    internal class InnerExceptionBuilder : IDisposable
    {
        // Disposing flag.
        /// <summary>
        /// get value true, if class is on Dispose()
        /// </summary>
        public bool Disposing { get; private set; }

        private int ErrorCode { get; set; }
        private Exception Inner { get; set; }
        public string DefaultMessage { get; }
        public string OriginalContent { get; private set; }
        /// <summary>
        /// The switch is named after the lowercased class name and is enabled by the default value
        /// "1" unless configuration overrides it.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(InnerExceptionBuilder).Name.ToLowerInvariant(), String.Format("Protokoluje rozhraní {0}", typeof(InnerExceptionBuilder)), "1");
        public InnerExceptionBuilder(Exception exception, int errorCode, string defaultMessage, string originalContent = null)
        {

            ErrorCode = errorCode;
            Inner = exception;
            DefaultMessage = defaultMessage;
            OriginalContent = originalContent;
        }

        //nepocitam ze budu v .net pouzivat konstruktor kde Finalni se zavola kdyz je null
        // Implement IDisposable.
        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;

            Inner = null;
        }
        /// <summary>
        /// Declared with new, so it hides object.ToString only when called through an
        /// InnerExceptionBuilder reference; called through object, the inherited method runs.
        /// </summary>
        public new string ToString()
        {
            return ToJsonString(DefaultMessage);
        }
        /// <summary>
        /// originalMessage must be non-null because StartsWith is called on it, and ToJson passes
        /// only non-empty text. If building the JObject throws, the catch returns the same errors
        /// layout assembled as text.
        /// </summary>
        private string ToJsonString(string originalMessage)
        {
            if (originalMessage.StartsWith("{")) return originalMessage;
            JObject result;
            try
            {
                result = new JObject(
                        new JProperty("errors",
                            new JProperty("fieldName", ExceptionType()),
                                new JObject(
                                    new JProperty("message", originalMessage))));
            }
            catch
            {
                return "{\"errors\": { \"fieldName\": \"" + ExceptionType() + "\", \"message\": \"" + originalMessage + "\"}}";
            }
            return result?.ToString();
        }

        public JObject ToJson()
        {
            JObject jObject = null;
            if (!String.IsNullOrEmpty(DefaultMessage))
            {
                String newMessage = DefaultMessage;
                // Codes are rewritten in place, in this order. 408 and 404 swap in fixed Czech
                // retry messages. 4040 becomes 404 but keeps its text, because the 404 test has
                // already run. 4041 becomes 400 and clears the message, so ToJson returns null.
                // Because ErrorCode changes, a second call on a 4040 instance sees 404 and swaps
                // the message.
                if (ErrorCode == 408)
                    newMessage = "Server je aktuálně přetížený. Opakujte akci později.";

                if (ErrorCode == 404)
                    newMessage = "Server je aktuálně nedostupný. Opakujte akci později.";

                if (ErrorCode == 4040)
                    ErrorCode = 404;

                if (ErrorCode == 4041)
                {
                    ErrorCode = 400;
                    newMessage = null;
                }

                if (!String.IsNullOrEmpty(newMessage))
                {
                    newMessage = ToJsonString(newMessage);
                    if (Helper.IsJson(newMessage))
                    {
                        try
                        {
                            jObject = JObject.Parse(newMessage);

                            if (Helper.IsNotNullOrEmpty(OriginalContent) && jObject["errors"] != null)
                            {
                                // Root of the errors token is the parsed object itself, so
                                // originalContent lands at the top level as a string; the empty
                                // object assigned first is replaced at once.
                                jObject["errors"].Root["originalContent"] = new JObject();
                                jObject["errors"].Root["originalContent"] = OriginalContent;
                            }
                        }
                        catch
                        {
                            //nic neni
                        }
                    }
                }
            }
            // jObject stays null for an empty DefaultMessage, a cleared message, text that is not
            // JSON, or a parse failure.
            return jObject;
        }




        private string ExceptionType()
        {
            // Uses a fresh converter on Inner, which Dispose clears, so ToJson and ToString must
            // run before disposing.
            var exceptionConvert = new ExceptionTypeConvert(Inner);
            using (exceptionConvert)
            {
                return exceptionConvert.ExceptionType();
            }
        }
    }
}
