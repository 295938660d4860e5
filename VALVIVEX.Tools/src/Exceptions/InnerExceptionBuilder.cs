/*
 * Turns an exception's message into a small JSON error object shaped as
 * {"errors":{"fieldName":type,"message":text}}, built as XML and then converted. The constructor
 * picks the message: the given default, unless the exception's message already contains it, in
 * which case the inner exception's message is used. ToJson first lets the error code replace or
 * suppress that message; ToString returns the JSON text without that step.
 */
using System;
using System.Diagnostics;
using System.Xml.Linq;
using VALVIVEX.Tools.Helpers;
using Newtonsoft.Json.Linq;

namespace VALVIVEX.Tools.Exceptions
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]

    internal class InnerExceptionBuilder : IDisposable
    {
        internal static BooleanSwitch ssIntf =
            new BooleanSwitch(typeof(InnerExceptionBuilder).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(InnerExceptionBuilder)}",
                "1");

        private Exception Inner { get; set; }
        public string DefaultMessage { get; }
        /// <summary>
        /// This initial value is always replaced by the constructor argument, which may be null.
        /// </summary>
        private int? ErrorCode { get; set; } = 0;

        public InnerExceptionBuilder(Exception exception, int? errorCode, string defaultMessage)
        {
            WriteLog("+InnerExceptionBuilder", ".ctor");

            this.ErrorCode = errorCode;

            this.Inner = exception;
            // Example: with default "Save failed" and message "Save failed: disk full", the inner
            // message is used, or no message at all when there is no inner exception.
            if (!exception.Message.Contains(defaultMessage))
                this.DefaultMessage = defaultMessage;
            else if (exception.InnerException != null)
                this.DefaultMessage = exception.InnerException.Message;

            WriteLog("-InnerExceptionBuilder", "");
        }

        public new string ToString()
        {
            return this.ToJsonString(this.DefaultMessage);
        }

        private string ToJsonString(string originalMessage)
        {
            if (originalMessage.IsNullOrEmpty())
                return new JObject().ToString();

            // Text starting with "{" is taken to be JSON already and is returned unchanged,
            // without parsing.
            if (originalMessage.StartsWith("{"))
                return originalMessage;

            JObject o = null;

            try
            {
                XDocument d = new XDocument(
                    new XElement("errors"));
                d.Root.Add(new XElement("fieldName", this.ExceptionType()));
                d.Root.Add(new XElement("message", originalMessage));

                o = d.ToXmlDocument(false).XmlToJson();
            }
            catch
            {
                // Builds the same shape by string concatenation when the XML route fails.
                return "{\"errors\": { \"fieldName\": \"" + this.ExceptionType() + "\", \"message\": \"" + originalMessage + "\"}}";
            }

            return o.ToString();
        }

        public JObject ToJson()
        {
            JObject o = null;
            try
            {
                if (!this.DefaultMessage.IsNullOrEmpty())
                {
                    string Message = this.DefaultMessage;

                    // The code is changed in place. 4040 becomes 404 only after the 404 check, so
                    // its message is kept on this call but replaced on any later call. 4041
                    // becomes 400 with no message, so ToJson returns null.
                    if (this.ErrorCode == 408) Message = "Server je aktuálně přetížený. Opakujte akci později.";
                    if (this.ErrorCode == 404) Message = "Server je aktuálně nedostupný. Opakujte akci později.";
                    if (this.ErrorCode == 4040) this.ErrorCode = 404;
                    if (this.ErrorCode == 4041)
                    {
                        this.ErrorCode = 400;
                        Message = null;
                    }
                    

                    if (!Message.IsNullOrEmpty())
                    {
                        Message = ToJsonString(Message);

                        // A result that is not an object, or that fails to parse, leaves null. So
                        // do an empty message and any caught failure, which is logged.
                        if (Message.StartsWith("{"))
                        {
                            try { o = JObject.Parse(Message); } catch { }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                WriteLog("*ToJson", x);
            }

            return o;
        }

        private string ExceptionType()
        {
            using (ExceptionTypeConvert Convert = new ExceptionTypeConvert(this.Inner))
                return Convert.ExceptionType;
        }

        public void Dispose()
        {
            this.Inner = null;
        }

        internal void WriteLog(string ident, Exception ex)
        {
            // Unlike the other overload, this writes whatever the switch says, with the full
            // exception text.
            Trace.WriteLine(
                $"[valvivex.tools.ExceptionWriter.{ssIntf.DisplayName}]|{DateTime.Now:o}|{ident}|{ex}");
        }

        internal void WriteLog(string ident, string message = "")
        {
            Trace.WriteLineIf(ssIntf.Enabled,
                $"[valvivex.tools.ExceptionWriter.{ssIntf.DisplayName}]|{DateTime.Now:o}|{ident}|{message}");
        }
    }
}
