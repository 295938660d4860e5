/*
 * Maps an exception to a type name and a negative numeric code. ExceptionType walks one if/else
 * chain of type tests and sets the code as a side effect. The ErrorCode getter reruns that chain
 * on each read before returning the code. Because "is" also matches subclasses, each derived type
 * must be tested before its base, so the order of the branches decides the result. Moving a base
 * type higher would hand its subclasses the base's code.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Net;
using System.Configuration;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security;
using System.Security.Authentication;
using System.Runtime.Serialization;
using System.Net.Sockets;
using System.Net.WebSockets;
using Newtonsoft.Json;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.nia
{
    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    class ExceptionTypeConvert : IDisposable
    {
        /// <summary>
        /// Starts at -1, the code for an unmapped non-system exception. A WebException keeps this
        /// value because its branch sets no code.
        /// </summary>
        private int _errorCode = -1;

        public int ErrorCode
        {
            get
            {
                // Running the chain here means ErrorCode is correct even if the caller never asked
                // for the name first.
                ExceptionType();
                return _errorCode;
            }
            private set
            {
                _errorCode = value;
            }

        }

        private Exception exc { get; set; }

        #region Constructor
        public ExceptionTypeConvert(Exception exception)
        {
            this.exc = exception;
        }
        #endregion

        #region Public methods
        public string ExceptionType()
        {
            string result = "Exception";
            // A null exception returns "Exception" and leaves whatever code was set last.
            if (this.exc == null) return result;
            // WebException derives from InvalidOperationException, so testing it first keeps it
            // out of the -49 branch.
            if (this.exc is WebException) { result = "WebException"; }

            #region System
            else if (this.exc is ApplicationException)
            {
                result = "ApplicationException";
                ErrorCode = -2;
            }
            else if (this.exc is System.ArgumentNullException)
            {
                // ArgumentNullException and CultureNotFoundException derive from ArgumentException
                // and must stay above that branch; a null argument gives -4, not -3.
                result = "ArgumentNullException";
                ErrorCode = -4;
            }
            else if (this.exc is CultureNotFoundException)
            {
                result = "CultureNotFoundException";
                ErrorCode = -27;
            }
            else if (this.exc is InvalidAsynchronousStateException)
            {
                result = "InvalidAsynchronousStateException";
                ErrorCode = -51;
            }
            else if (this.exc is System.ArgumentException)
            {
                result = "ArgumentException";
                ErrorCode = -3;
            }
            else if (this.exc is Newtonsoft.Json.JsonException && !(this.exc is Newtonsoft.Json.JsonSerializationException) && !(this.exc is Newtonsoft.Json.JsonWriterException) && !(this.exc is Newtonsoft.Json.Schema.JsonSchemaException))
            {
                // The three excluded Json.NET subclasses fall through to their own branches
                // further down, at -10, -11 and -46. Other JsonException types, such as a reader
                // error, get -5.
                result = "JsonException";
                ErrorCode = -5;
            }
            else if (this.exc is System.NullReferenceException)
            {
                result = "NullReferenceException";
                ErrorCode = -6;
            }
            else if (this.exc is UriFormatException)
            {
                // UriFormatException derives from FormatException, so it is tested first and gets
                // -20 rather than -7.
                result = "UriFormatException";
                ErrorCode = -20;
            }
            else if (this.exc is System.FormatException)
            {
                result = "FormatException";
                ErrorCode = -7;
            }
            else if (this.exc is HttpListenerException)
            {
                result = "HttpListenerException";
                ErrorCode = -8;
            }
            else if (this.exc is System.IndexOutOfRangeException)
            {
                result = "IndexOutOfRangeException";
                ErrorCode = -9;
            }
            else if (this.exc is Newtonsoft.Json.JsonSerializationException)
            {
                result = "JsonSerializationException";
                ErrorCode = -10;
            }
            else if (this.exc is Newtonsoft.Json.JsonWriterException)
            {
                result = "JsonWriterException";
                ErrorCode = -11;
            }
            else if (this.exc is NotSupportedException)
            {
                result = "NotSupportedException";
                ErrorCode = -12;
            }
            else if (this.exc is OutOfMemoryException)
            {
                result = "OutOfMemoryException";
                ErrorCode = -14;
            }
            else if (this.exc is OverflowException)
            {
                result = "OverflowException";
                ErrorCode = -15;
            }
            else if (this.exc is System.StackOverflowException)
            {
                result = "StackOverflowException";
                ErrorCode = -16;
            }
            else if (this.exc is TaskCanceledException)
            {
                // TaskCanceledException derives from OperationCanceledException and must come
                // before it: a cancelled task gives -18, a plain cancellation -52.
                result = "TaskCanceledException";
                ErrorCode = -18;
            }
            else if (this.exc is OperationCanceledException)
            {
                // OperationCanceledException derives from SystemException, so it has to be tested
                // before the SystemException branch. Its code, -52, is out of sequence.
                result = "OperationCanceledException";
                ErrorCode = -52;
            }
            else if (this.exc is TimeoutException)
            {
                result = "TimeoutException";
                ErrorCode = -19;
            }
            else if (this.exc is System.Security.Authentication.AuthenticationException)
            {
                result = "AuthenticationException";
                ErrorCode = -21;
            }
            else if (this.exc is System.Runtime.InteropServices.COMException)
            {
                result = "COMException";
                ErrorCode = -22;
            }
            else if (this.exc is System.Configuration.ConfigurationErrorsException)
            {
                // ConfigurationErrorsException derives from ConfigurationException, so -23 is
                // tested before -24.
                result = "ConfigurationErrorsException";
                ErrorCode = -23;
            }
            else if (this.exc is System.Configuration.ConfigurationException)
            {
                result = "ConfigurationException";
                ErrorCode = -24;
            }

            else if (this.exc is System.Data.ConstraintException)
            {
                result = "ConstraintException";
                ErrorCode = -25;
            }
            else if (this.exc is System.Data.ReadOnlyException)
            {
                result = "ReadOnlyException";
                ErrorCode = -26;
            }
            #endregion
            #region IO
            else if (this.exc is DirectoryNotFoundException)
            {
                // DirectoryNotFoundException, FileLoadException, FileNotFoundException and
                // EndOfStreamException all derive from IOException, so they are tested before the
                // general -36 branch.
                result = "DirectoryNotFoundException";
                ErrorCode = -28;
            }
            else if (this.exc is FileLoadException)
            {
                result = "FileLoadException";
                ErrorCode = -37;
            }
            else if (this.exc is FileNotFoundException)
            {
                result = "FileNotFoundException";
                ErrorCode = -38;
            }
            else if (this.exc is BadImageFormatException)
            {
                // BadImageFormatException is not an IOException; it only sits in the IO group, and
                // its place in the order does not affect the other IO codes.
                result = "BadImageFormatException";
                ErrorCode = -39;
            }
            else if (this.exc is EndOfStreamException)
            {
                result = "EndOfStreamException";
                ErrorCode = -40;
            }
            else if (this.exc is System.IO.IOException)
            {
                result = "IOException";
                ErrorCode = -36;
            }
            else if (this.exc is RankException)
            {
                result = "RankException";
                ErrorCode = -41;
            }

            #endregion
            #region NET
            else if (this.exc is ProtocolViolationException)
            {
                result = "ProtocolViolationException";
                ErrorCode = -42;
            }
            else if (this.exc is SocketException)
            {
                result = "SocketException";
                ErrorCode = -43;
            }
            else if (this.exc is WebSocketException)
            {
                result = "WebSocketException";
                ErrorCode = -44;
            }

            #endregion
            #region XML
            else if (this.exc is XmlException)
            {
                result = "XmlException";
                ErrorCode = -29;
            }
            else if (this.exc is XPathException)
            {
                result = "XPathException";
                ErrorCode = -30;
            }
            else if (this.exc is System.Xml.Xsl.XsltException)
            {
                result = "XsltException";
                ErrorCode = -31;
            }
            else if (this.exc is XmlSchemaInferenceException)
            {
                // XmlSchemaInferenceException derives from XmlSchemaException, so -34 is tested
                // before -32.
                result = "XmlSchemaInferenceException";
                ErrorCode = -34;
            }
            else if (this.exc is XmlSchemaException)
            {
                result = "XmlSchemaException";
                ErrorCode = -32;
            }
            else if (this.exc is XmlSyntaxException)
            {
                result = "XmlSyntaxException";
                ErrorCode = -33;
            }
            else if (this.exc is System.Runtime.Serialization.SerializationException)
            {
                result = "SerializationException";
                ErrorCode = -35;
            }
            #endregion
            #region Resources
            else if (this.exc is MissingManifestResourceException)
            {
                result = "MissingManifestResourceException";
                ErrorCode = -45;
            }
            else if (this.exc is Newtonsoft.Json.Schema.JsonSchemaException)
            {
                result = "JsonSchemaException";
                ErrorCode = -46;
            }
            else if (this.exc is JsonWriterException)
            {
                result = "JsonWriterException";
                ErrorCode = -47;
            }
            #endregion
            #region Runtime
            else if (this.exc is ArrayTypeMismatchException)
            {
                // Runtime codes are -48 to -50.
                result = "ArrayTypeMismatchException";
                ErrorCode = -48;
            }
            else if (this.exc is InvalidOperationException)
            {
                // Exceptions derived from InvalidOperationException that no earlier branch
                // matches, such as ObjectDisposedException, land here with -49.
                result = "InvalidOperationException";
                ErrorCode = -49;
            }
            else if (this.exc is InvalidProgramException)
            {
                result = "InvalidProgramException";
                ErrorCode = -50;
            }
            #endregion
            else if (this.exc is SystemException)
            {
                // Catch-all for the remaining system exceptions. An InvalidCastException, for
                // example, gives "SystemException" and -17, not its own name.
                result = "SystemException";
                ErrorCode = -17;
            }
            else
            {
                // Reached only by exceptions outside every tested type and outside
                // SystemException, such as a custom exception derived straight from Exception. The
                // result is its namespace-qualified type name.
                result = exc.GetType().ToString();
                ErrorCode = -1;
            }
            return result;
        }
        #endregion

        #region Disposable
        public void Dispose()
        {
            // Once exc is cleared, later ExceptionType calls return "Exception" and leave the code
            // unchanged.
            exc = null;
        }
        #endregion

    }
}
