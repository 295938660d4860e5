/*
 * Classifies an exception into a type name and a negative numeric error code, for the error
 * reports built by ExceptionWriter and InnerExceptionBuilder. ExceptionType walks a chain of type
 * tests in which the first match wins. A derived type must therefore be tested before its base or
 * excluded from the base's test, and SystemException comes last as a catch-all. The ErrorCode
 * getter re-runs ExceptionType on every read, so the code matches the wrapped exception even if
 * ExceptionType was never called. Types without a branch return their full type name and keep the
 * current code, which starts at -1.
 */
using valvivex.clickbox.logger;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.ComponentModel;
using Newtonsoft.Json.Schema;

namespace valvivex.clickbox
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class ExceptionTypeConvert : IDisposable
    {
        /// <summary>
        /// Reading this property classifies the exception again; only ExceptionType uses the
        /// private setter.
        /// </summary>
        public int ErrorCode
        {
            get
            {
                ExceptionType();
                return _errorCode;
            }
            private set
            {
                _errorCode = value;
            }
        }

        /// <summary>
        /// Only stores the exception; classification happens later, in ExceptionType or on an
        /// ErrorCode read. A null exception is accepted and maps to -1001.
        /// </summary>
        public ExceptionTypeConvert(Exception exception)
        {
            this.exc = exception;
        }

        public string ExceptionType()
        {
            string result = "Exception";
            // A missing exception reports the generic name "Exception" with code -1001.
            if(exc == null)
            {
                ErrorCode = -1001;
                return result;
            }
            // A Win32Exception is taken from the exception itself or from one level down in
            // InnerException, and it wins over every other branch. For example, a wrapper whose
            // InnerException is a Win32Exception reports the inner exception's type name and
            // ErrorCode, not the wrapper's own type.
            var win32 = exc as Win32Exception ?? exc.InnerException as Win32Exception;
            if (win32 != null)
            {
                ErrorCode = win32.ErrorCode;
                // Returns the runtime type's short name, so a subclass of Win32Exception reports
                // its own name.
                return win32.GetType()?.Name ?? "Win32Exception";
            }
            else if (exc is WebException)
            {
                // WebException gets a name but no code, so ErrorCode keeps its current value, -1
                // on a fresh instance.
                result = "WebException";
            }
            else if (exc is ApplicationException)
            {
                result = "ApplicationException";
                ErrorCode = -1002;
            }
            else if (exc is CultureNotFoundException)
            {
                result = "CultureNotFoundException";
                ErrorCode = -1027;
            }
            else if (exc is InvalidAsynchronousStateException)
            {
                result = "InvalidAsynchronousStateException";
                ErrorCode = -1051;
            }
            else if (exc is ArgumentException && !(exc is ArgumentNullException))
            {
                result = "ArgumentException";
                ErrorCode = -1003;
            }
            else if (exc is ArgumentNullException)
            {
                result = "ArgumentNullException";
                ErrorCode = -1004;
            }
            else if (exc is JsonException && !(exc is JsonSerializationException || exc is JsonWriterException || exc is JsonSchemaException))
            {
                result = "JsonException";
                ErrorCode = -1005;
            }
            else if (exc is NullReferenceException)
            {
                result = "NullReferenceException";
                ErrorCode = -1006;
            }
            else if (exc is FormatException && !(exc is UriFormatException))
            {
                result = "FormatException";
                ErrorCode = -1007;
            }
            else if (exc is System.Net.HttpListenerException)
            {
                result = "HttpListenerException";
                ErrorCode = -1008;
            }
            else if (exc is IndexOutOfRangeException)
            {
                result = "IndexOutOfRangeException";
                ErrorCode = -1009;
            }
            else if (exc is JsonSerializationException)
            {
                result = "JsonSerializationException";
                ErrorCode = -1010;
            }
            else if (exc is JsonWriterException)
            {
                result = "JsonWriterException";
                ErrorCode = -1011;
            }
            else if (exc is NotSupportedException)
            {
                result = "NotSupportedException";
                ErrorCode = -1012;
            }
            else if (exc is OutOfMemoryException)
            {
                result = "OutOfMemoryException";
                ErrorCode = -1014;
            }
            else if (exc is OverflowException)
            {
                result = "OverflowException";
                ErrorCode = -1015;
            }
            else if (exc is StackOverflowException)
            {
                result = "StackOverflowException";
                ErrorCode = -1016;
            }
            else if (exc is OperationCanceledException && !(exc is TaskCanceledException))
            {
                result = "OperationCanceledException";
                ErrorCode = -1052;
            }
            else if (exc is TaskCanceledException)
            {
                result = "TaskCanceledException";
                ErrorCode = -1018;
            }
            else if (exc is TimeoutException)
            {
                result = "TimeoutException";
                ErrorCode = -1019;
            }
            else if (exc is UriFormatException)
            {
                result = "UriFormatException";
                ErrorCode = -1020;
            }
            else if (exc is AuthenticationException)
            {
                result = "AuthenticationException";
                ErrorCode = -1021;
            }
            else if (exc is COMException)
            {
                result = "COMException";
                ErrorCode = -1022;
            }
            else if (exc is ConfigurationErrorsException)
            {
                result = "ConfigurationErrorsException";
                ErrorCode = -1023;
            }
            else if (exc is ConfigurationException)
            {
                result = "ConfigurationException";
                ErrorCode = -1024;
            }
            else if (exc is ConstraintException)
            {
                result = "ConstraintException";
                ErrorCode = -1025;
            }
            else if (exc is ReadOnlyException)
            {
                result = "ReadOnlyException";
                ErrorCode = -1026;
            }
            else if (exc is DirectoryNotFoundException)
            {
                result = "DirectoryNotFoundException";
                ErrorCode = -1028;
            }
            else if (exc is XmlException)
            {
                result = "XmlException";
                ErrorCode = -1029;
            }
            else if (exc is XPathException)
            {
                result = "XPathException";
                ErrorCode = -1030;
            }
            else if (exc is XsltException)
            {
                result = "XsltException";
                ErrorCode = -1031;
            }
            else if (exc is XmlSchemaInferenceException)
            {
                result = "XmlSchemaInferenceException";
                ErrorCode = -1034;
            }
            else if (exc is XmlSchemaException)
            {
                result = "XmlSchemaException";
                ErrorCode = -1032;
            }
            else if (exc is XmlSyntaxException)
            {
                result = "XmlSyntaxException";
                ErrorCode = -1033;
            }
            else if (exc is SerializationException)
            {
                result = "SerializationException";
                ErrorCode = -1035;
            }
            else if (exc is IOException && !(exc is FileLoadException || exc is FileNotFoundException || exc is EndOfStreamException))
            {
                result = "IOException";
                ErrorCode = -1036;
            }
            else if (exc is FileLoadException)
            {
                result = "FileLoadException";
                ErrorCode = -1037;
            }
            else if (exc is FileNotFoundException)
            {
                result = "FileNotFoundException";
                ErrorCode = -1038;
            }
            else if (exc is BadImageFormatException)
            {
                result = "BadImageFormatException";
                ErrorCode = -1039;
            }
            else if (exc is EndOfStreamException)
            {
                result = "EndOfStreamException";
                ErrorCode = -1040;
            }
            else if (exc is RankException)
            {
                result = "RankException";
                ErrorCode = -1041;
            }
            else if (exc is ProtocolViolationException)
            {
                result = "ProtocolViolationException";
                ErrorCode = -1042;
            }
            else if (exc is SocketException)
            {
                result = "SocketException";
                ErrorCode = -1043;
            }
            else if (exc is WebSocketException)
            {
                result = "WebSocketException";
                ErrorCode = -1044;
            }
            else if (exc is MissingManifestResourceException)
            {
                result = "MissingManifestResourceException";
                ErrorCode = -1045;
            }
            else if (exc is JsonSchemaException)
            {
                result = "JsonSchemaException";
                ErrorCode = -1046;
            }
            else if (exc is JsonWriterException)
            {
                result = "JsonWriterException";
                ErrorCode = -1047;
            }
            else if (exc is ArrayTypeMismatchException)
            {
                result = "ArrayTypeMismatchException";
                ErrorCode = -1048;
            }
            else if (exc is InvalidOperationException)
            {
                result = "InvalidOperationException";
                ErrorCode = -1049;
            }
            else if (exc is InvalidProgramException)
            {
                result = "InvalidProgramException";
                ErrorCode = -1050;
            }
            else if (exc is SystemException)
            {
                result = "SystemException";
                ErrorCode = -1017;
            }
            else
            {
                // Non-system exceptions without a branch return their namespace-qualified type
                // name with ErrorCode unchanged. Example: new Exception("x") gives
                // "System.Exception" and -1.
                result = exc.GetType().ToString();
            }
            return result;
        }


        #region IDispose
        private Exception exc { get; set; }

        /// <summary>
        /// -1 is what callers see for WebException and for unmatched non-system exceptions.
        /// </summary>
        private int _errorCode = -1;
        
        /// <summary>
        /// Releases only the exception reference; later reads then report "Exception" with -1001.
        /// </summary>
        public void Dispose()
        {
            exc = null;
        }
        #endregion
    }
}
