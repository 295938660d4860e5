/*
 * Maps an exception to a fixed type name and a negative numeric code by testing it against a chain
 * of known exception types from the base library, Newtonsoft.Json and the XML, data, configuration
 * and networking namespaces. Each instance holds one exception. ExceptionType runs the chain and
 * stores the code as a side effect, and the ErrorCode getter reruns the chain before answering, so
 * either member can be read first. Codes are not ordered by their position in the chain, and a
 * type that no branch assigns keeps the code at -1.
 */
using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Authentication;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Schema;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace valvivex.isin
{
    /// <summary>
    /// Hidden from COM, with a fixed class GUID and no generated class interface.
    /// </summary>
    [ComVisible(false), Guid("2D108949-BFF0-4D52-9D1C-F0439A416DA4"), ClassInterface(ClassInterfaceType.None)]
    internal class ExceptionTypeConvert : IDisposable
    {
        public int ErrorCode
        {
            get
            {
                // Classifying again here fills the code even when the caller never called
                // ExceptionType; for the same Exc every call yields the same value.
                ExceptionType();
                return errorCode;
            }
            private set => errorCode = value;
        }
            
        private Exception Exc { get; set; }

        /// <summary>
        /// Stays -1 when no branch assigns a code: a WebException, or a type outside the chain that
        /// is not a SystemException.
        /// </summary>
        private int errorCode = -1;

        public ExceptionTypeConvert(Exception exception)
        {
            // The exception is kept as given; a null here makes ExceptionType throw once it
            // reaches the final GetType call.
            Exc = exception;
        }

        /// <summary>
        /// The first matching 'is' test wins, and 'is' also matches derived types, so every
        /// subclass must be tested above its base class; moving a base class up would hand its
        /// subclasses the base code.
        /// </summary>
        public string ExceptionType()
        {
            string result;
            // A WebException gets its name but no code, so ErrorCode stays -1.
            if (Exc is WebException)
                result = "WebException";
            else if (Exc is ApplicationException)
            {
                result = "ApplicationException";
                ErrorCode = -2;
            }
            else if (Exc is ArgumentNullException)
            {
                result = "ArgumentNullException";
                // Checked above ArgumentException, its base, so an ArgumentNullException yields -4
                // rather than -3.
                ErrorCode = -4;
            }
            else if (Exc is CultureNotFoundException)
            {
                result = "CultureNotFoundException";
                // CultureNotFoundException and InvalidAsynchronousStateException both derive from
                // ArgumentException, so they also sit above the -3 branch.
                ErrorCode = -27;
            }
            else if (Exc is System.ComponentModel.InvalidAsynchronousStateException)
            {
                result = "InvalidAsynchronousStateException";
                ErrorCode = -51;
            }
            else if (Exc is ArgumentException)
            {
                result = "ArgumentException";
                ErrorCode = -3;
            }
            else if (Exc is JsonException && !(Exc is JsonSerializationException) && !(Exc is JsonWriterException) && !(Exc is JsonSchemaException))
            {
                // Only JsonException types other than the three subclasses with their own branches
                // further down end here with -5, for example a JsonReaderException.
                result = "JsonException";
                ErrorCode = -5;
            }
            else if (Exc is NullReferenceException)
            {
                result = "NullReferenceException";
                ErrorCode = -6;
            }
            else if (Exc is UriFormatException)
            {
                result = "UriFormatException";
                // UriFormatException derives from FormatException and must stay above the -7
                // branch.
                ErrorCode = -20;
            }
            else if (Exc is FormatException)
            {
                result = "FormatException";
                ErrorCode = -7;
            }
            else if (Exc is HttpListenerException)
            {
                result = "HttpListenerException";
                ErrorCode = -8;
            }
            else if (Exc is IndexOutOfRangeException)
            {
                result = "IndexOutOfRangeException";
                ErrorCode = -9;
            }
            else if (Exc is JsonSerializationException)
            {
                result = "JsonSerializationException";
                ErrorCode = -10;
            }
            else if (Exc is JsonWriterException)
            {
                result = "JsonWriterException";
                ErrorCode = -11;
            }
            else if (Exc is NotSupportedException)
            {
                result = "NotSupportedException";
                ErrorCode = -12;
            }
            else if (Exc is ObjectDisposedException)
            {
                result = "ObjectDisposedException";
                // ObjectDisposedException is an InvalidOperationException; tested here, it gets
                // -13 instead of the -49 further down.
                ErrorCode = -13;
            }
            else if (Exc is OutOfMemoryException)
            {
                result = "OutOfMemoryException";
                ErrorCode = -14;
            }
            else if (Exc is OverflowException)
            {
                result = "OverflowException";
                ErrorCode = -15;
            }
            else if (Exc is StackOverflowException)
            {
                result = "StackOverflowException";
                ErrorCode = -16;
            }
            else if (Exc is TaskCanceledException)
            {
                result = "TaskCanceledException";
                // TaskCanceledException derives from OperationCanceledException, so it is tested
                // first and gets -18; other cancellations get -52.
                ErrorCode = -18;
            }
            else if (Exc is OperationCanceledException)
            {
                result = "OperationCanceledException";
                ErrorCode = -52;
            }
            else if (Exc is TimeoutException)
            {
                result = "TimeoutException";
                ErrorCode = -19;
            }
            else if (Exc is AuthenticationException)
            {
                result = "AuthenticationException";
                ErrorCode = -21;
            }
            else if (Exc is COMException)
            {
                result = "COMException";
                ErrorCode = -22;
            }
            else if (Exc is ConfigurationErrorsException)
            {
                result = "ConfigurationErrorsException";
                // ConfigurationErrorsException derives from ConfigurationException, which is
                // tested right after it.
                ErrorCode = -23;
            }
            else if (Exc is ConfigurationException)
            {
                result = "ConfigurationException";
                ErrorCode = -24;
            }
            else if (Exc is ConstraintException)
            {
                result = "ConstraintException";
                // ConstraintException and ReadOnlyException are DataExceptions; any other
                // DataException has no branch and falls through to the SystemException code -17.
                ErrorCode = -25;
            }
            else if (Exc is ReadOnlyException)
            {
                result = "ReadOnlyException";
                ErrorCode = -26;
            }
            else if (Exc is DirectoryNotFoundException)
            {
                result = "DirectoryNotFoundException";
                // DirectoryNotFoundException and the file and stream exceptions below all derive
                // from IOException, which is tested only after them, so only an IOException with
                // no more specific branch gets -36.
                ErrorCode = -28;
            }
            else if (Exc is XmlException)
            {
                result = "XmlException";
                ErrorCode = -29;
            }
            else if (Exc is System.Xml.XPath.XPathException)
            {
                result = "XPathException";
                ErrorCode = -30;
            }
            else if (Exc is XsltException)
            {
                result = "XsltException";
                ErrorCode = -31;
            }
            else if (Exc is XmlSchemaInferenceException)
            {
                result = "XmlSchemaInferenceException";
                // XmlSchemaInferenceException derives from XmlSchemaException, so it comes first
                // and takes -34, although that number follows -32 and -33.
                ErrorCode = -34;
            }
            else if (Exc is XmlSchemaException)
            {
                result = "XmlSchemaException";
                ErrorCode = -32;
            }
            else if (Exc is XmlSyntaxException)
            {
                result = "XmlSyntaxException";
                ErrorCode = -33;
            }
            else if (Exc is SerializationException)
            {
                result = "SerializationException";
                ErrorCode = -35;
            }
            else if (Exc is FileLoadException)
            {
                result = "FileLoadException";
                ErrorCode = -37;
            }
            else if (Exc is FileNotFoundException)
            {
                result = "FileNotFoundException";
                ErrorCode = -38;
            }
            else if (Exc is BadImageFormatException)
            {
                result = "BadImageFormatException";
                ErrorCode = -39;
            }
            else if (Exc is EndOfStreamException)
            {
                result = "EndOfStreamException";
                ErrorCode = -40;
            }
            else if (Exc is IOException)
            {
                result = "IOException";
                ErrorCode = -36;
            }
            else if (Exc is RankException)
            {
                result = "RankException";
                ErrorCode = -41;
            }
            else if (Exc is ProtocolViolationException)
            {
                result = "ProtocolViolationException";
                ErrorCode = -42;
            }
            else if (Exc is SocketException)
            {
                result = "SocketException";
                ErrorCode = -43;
            }
            else if (Exc is WebSocketException)
            {
                result = "WebSocketException";
                ErrorCode = -44;
            }
            else if (Exc is MissingManifestResourceException)
            {
                result = "MissingManifestResourceException";
                ErrorCode = -45;
            }
            else if (Exc is JsonSchemaException)
            {
                result = "JsonSchemaException";
                ErrorCode = -46;
            }
            else if (Exc is JsonWriterException)
            {
                result = "JsonWriterException";
                ErrorCode = -47;
            }
            else if (Exc is ArrayTypeMismatchException)
            {
                result = "ArrayTypeMismatchException";
                ErrorCode = -48;
            }
            else if (Exc is InvalidOperationException)
            {
                result = "InvalidOperationException";
                // Reached only by InvalidOperationException types not caught earlier, since
                // ObjectDisposedException has already matched with -13.
                ErrorCode = -49;
            }
            else if (Exc is System.InvalidProgramException)
            {
                result = "InvalidProgramException";
                ErrorCode = -50;
            }
            else if (Exc is SystemException)
            {
                // Any SystemException not matched above stops here with -17.
                result = "SystemException";
                ErrorCode = -17;
            }
            else
                result = Exc.GetType().ToString();

            // For a type that is neither listed nor a SystemException, such as a custom exception
            // derived straight from Exception, result holds the full type name including its
            // namespace and the code stays -1.
            return result;
        }

        public void Dispose()
        {
            // After Exc is cleared, ExceptionType and the ErrorCode getter throw a
            // NullReferenceException at the final GetType, so read both before disposing.
            Exc = null;
        }
    }
}
