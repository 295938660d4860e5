using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;

namespace valvivex.lib
{
    /// <summary>
    /// Interface pro rozhraní na zapsání informací o výjimce.
    /// </summary>
    public interface IExceptionWriter : IDisposable
    {
        /// <summary>
        /// Raised so a subscriber can rewrite the message shown to the user before it is displayed.
        /// </summary>
        event EventHandler<ExceptionMessageEvent> OnUserMessageModify;
        int? ErrorCode { get; }
        string ExceptionType { get; }
        Exception Exception { get; }
        string Content { get; }
        JObject ToJson();
        XmlDocument ToXml();
        void ToIStream(IStream toStream);
    }

    /// <summary>
    /// Interface pro rozhraní vládající objekty IExceptionWriter.
    /// </summary>
    public interface IExceptionWriterFactory : IDisposable
    {
        /// <summary>
        /// Each overload wraps one source of error; the string forms let callers report failures
        /// that arrive only as text.
        /// </summary>
        IExceptionWriter ExceptionWriter(Exception exception);
        IExceptionWriter ExceptionWriter(string exception);
        /// <summary>
        /// Takes the inner exception as separate text, for errors already flattened to strings.
        /// </summary>
        IExceptionWriter ExceptionWriter(string exception, string innerException);
    }
}
