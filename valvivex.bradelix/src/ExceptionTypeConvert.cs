/*
 * Maps an exception to its runtime type name and a negative numeric error code. ExceptionType does
 * both at once: it returns the type name and stores the code. Reading ErrorCode calls
 * ExceptionType first, so the code is always computed from the exception currently held. Dispose
 * drops the exception reference.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq.Expressions;
using System.Net.Mime;
using System.Security;
using System.Security.Authentication;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace valvivex.bradelix
{
    internal class ExceptionTypeConvert : IDisposable
    {
        [ThreadStatic]
        private Exception exception;

        /// <summary>
        /// Each read re-runs the type match instead of caching the result.
        /// </summary>
        public int ErrorCode
        {
            get
            {
                ExceptionType();
                return errorCode;
            }
            private set => errorCode = value;
        }
        private int errorCode = -1;

        /// <summary>
        /// The exception is only stored here; nothing is computed until ExceptionType or ErrorCode
        /// is read.
        /// </summary>
        public ExceptionTypeConvert(Exception exception) => this.exception = exception;

        /// <summary>
        /// After Dispose the exception reference is null, so ExceptionType and ErrorCode cannot be
        /// evaluated again.
        /// </summary>
        public void Dispose() => exception = null;

        public string ExceptionType()
        {
            // The switch takes the first case whose type matches, so a derived type must sit above
            // its base. FileNotFoundException therefore gives -38 instead of the -36 of
            // IOException, and TaskCanceledException gives -17 before OperationCanceledException
            // could give -52.
            int getErrorCode()
            {
                switch (exception)
                {
                    // ApplicationException does not derive from SystemException, so without its
                    // own case it would fall to the default -1.
                    case ApplicationException ae:
                        return -2;
                    case NullReferenceException nre:
                        return -6;
                    case HttpListenerException hle:
                        return -8;
                    case IndexOutOfRangeException iore:
                        return -9;
                    case NotSupportedException nse:
                        return -12;
                    case ObjectDisposedException ode:
                        return -13;
                    case OutOfMemoryException oomd:
                        return -14;
                    case OverflowException oe:
                        return -15;
                    case StackOverflowException soe:
                        return -16;
                    case System.Threading.Tasks.TaskCanceledException tc:
                        return -17;
                    case OperationCanceledException oce:
                        return -52;
                    case TimeoutException te:
                        return -19;
                    case UriFormatException ufe:
                        return -20;
                    case AuthenticationException ae:
                        return -21;
                    case COMException cex:
                        return -22;
                    case ConfigurationErrorsException ce:
                        return -23;
                    case ConfigurationException cee:
                        return -24;
                    case ConstraintException constraintx:
                        return -25;
                    case ReadOnlyException ro:
                        return -26;
                    case CultureNotFoundException cnfe:
                        return -27;
                    case DirectoryNotFoundException dnfe:
                        return -28;
                    case XmlException xmle:
                        return -29;
                    case XPathException xpathe:
                        return -30;
                    case XsltException xslte:
                        return -31;
                    case XmlSchemaInferenceException xmlinfe:
                        return -34;
                    case SerializationException see:
                        return -35;
                    case FileLoadException fle:
                        return -37;
                    case FileNotFoundException fnfe:
                        return -38;
                    case BadImageFormatException bife:
                        return -39;
                    case EndOfStreamException eose:
                        return -40;
                    case RankException rankex:
                        return -41;
                    case ProtocolViolationException pve:
                        return -42;
                    case SocketException se:
                        return -43;
                    case WebSocketException wse:
                        return -44;
                    case MissingManifestResourceException mmre:
                        return -45;
                    case Newtonsoft.Json.Schema.JsonSchemaException jse:
                        return -46;
                    case Newtonsoft.Json.JsonWriterException jwe:
                        return -47;
                    // This case follows the JsonSchemaException and JsonWriterException cases, so
                    // those two keep -46 and -47 and other JSON exceptions get -5.
                    case Newtonsoft.Json.JsonException je:
                        return -5;
                    case ArrayTypeMismatchException arry:
                        return -48;
                    // ObjectDisposedException derives from InvalidOperationException and is
                    // matched earlier as -13, so it never reaches -49.
                    case InvalidOperationException ioe:
                        return -49;
                    case InvalidProgramException ipe:
                        return -50;
                    case InvalidAsynchronousStateException iase:
                        return -51;
                    case XmlSchemaException xe:
                        return -32;
                    case XmlSyntaxException xs:
                        return -33;
                    // UriFormatException and CultureNotFoundException are matched above, so only
                    // other FormatException and ArgumentException types reach these codes.
                    case FormatException fe:
                        return -7;
                    case ArgumentException ae:
                        return -3;
                    case IOException ioex:
                        return -36;
                    // Any remaining SystemException, such as a DivideByZeroException, shares the
                    // code -17 with TaskCanceledException.
                    case SystemException se:
                        return -17;
                    // Anything else, such as a plain Exception or a custom type deriving directly
                    // from Exception, yields -1.
                    default:
                        return -1;
                }
            }

            // The held exception must not be null here, because GetType is called on it before the
            // code is computed.
            var type = exception.GetType().ToString();
            ErrorCode = getErrorCode();
            return type;
        }
    }
}
