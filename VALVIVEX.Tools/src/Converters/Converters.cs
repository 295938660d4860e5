/*
 * Converts XML and string data between .NET streams, COM IStream objects, XmlDocument, XDocument
 * and Newtonsoft JObject, and exposes gzip and zip helpers through ZipUtility. Reading goes from
 * IStream through a StreamAdaptor into an XmlDocument, and from there to JSON or an XDocument.
 * Writing goes from a string or bytes into an IStream. For each target object,
 * XMLDOMDocumentManipulator decides whether the bytes go to a COM DOM document's load method or
 * are written raw. Several conversions catch exceptions and return null, false or an empty
 * document instead of throwing, so callers must check results rather than rely on exceptions.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VALVIVEX.Tools.Converters
{
    #region interface

    /// <summary>
    /// Support for non-destructive read of IStream. This interface provides an option for
    /// a non destructive read from IStream and also provides a way to get IStream as string
    /// or MemoryStream.
    /// </summary>
    [ComVisible(false)]
    public static class StreamConverterHelper
    {
        #region Extension methods for IStream

        /// <summary>
        /// Reports the total byte length from the cbSize field of the stream's Stat structure. A
        /// null stream gives -1, so a single "&lt;= 0" test treats null and empty alike, as
        /// ToXmlDocument(IStream) does.
        /// </summary>
        public static Int64 Size(this System.Runtime.InteropServices.ComTypes.IStream stream)
        {
            if (stream == null)
            {
                return -1L;
            }
            else
            {
                System.Runtime.InteropServices.ComTypes.STATSTG S;
                stream.Stat(out S, 1);
                return S.cbSize;
            }
        }

        /// <summary>
        /// Loads the stream into a new XmlDocument with no resolver. A MemoryStream is rewound
        /// first so that data already written to it is read from the start; other stream types are
        /// read from their current position. Parse errors are traced, and the document is returned
        /// anyway with DocumentElement null, so callers cannot tell empty input from bad XML.
        /// </summary>
        public static XmlDocument ToXmlDocument(this Stream inner)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null; // Zákaz stahování schémat z www.w3.org

            try
            {
                var mem = inner as System.IO.MemoryStream;
                if (mem != null)
                {
                    mem.Position = 0;
                }
                xmlDoc.Load(inner);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }

            return xmlDoc;
        }

        /// <summary>
        /// Returns null when the stream is null or zero length: Size gives -1 or 0, and the
        /// exception thrown here is caught below and turned into null. The same happens to any
        /// exception from wrapping the stream. Otherwise the IStream is wrapped in a StreamAdaptor
        /// and parsed by the Stream overload, which yields an empty document on bad XML rather than
        /// null.
        /// </summary>
        public static XmlDocument ToXmlDocument(this System.Runtime.InteropServices.ComTypes.IStream inner)
        {
            try
            {
                if (inner.Size() <= 0)
                {
                    throw new ArgumentNullException("Vstupní data nejsou naplněná.", new Exception(string.Format("Parametr 'inputStream' má NULL hodnotu, nebo je prázdný (Size={0}).", inner.Size())));
                }
                else
                {
                    return inner.ToStream().ToXmlDocument();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// MoveToContent moves the reader past a declaration, comments or processing instructions
        /// to the root element, so the XDocument is built from the root onward. Unlike most
        /// conversions here, this one lets exceptions escape, including one for a null document.
        /// </summary>
        public static XDocument ToXDocument(this XmlDocument xmlDocument)
        {
            using (XmlNodeReader xmlReader = new XmlNodeReader(xmlDocument))
            {
                xmlReader.MoveToContent();
                return XDocument.Load(xmlReader);
            }
        }

        /// <summary>
        /// This is not an extension method. It parses the stream to XML, converts the root element
        /// to JSON with Newtonsoft's XML mapping, and parses that text into a JObject. For example,
        /// &lt;root&gt;&lt;a&gt;1&lt;/a&gt;&lt;/root&gt; becomes {"root":{"a":"1"}}, and with
        /// removeRootName "root" the result is {"a":"1"}. Any failure is traced and yields null,
        /// including bad XML or a path that selects nothing or selects a non-object.
        /// </summary>
        public static JObject ToJson(Stream inner, string removeRootName = null)
        {
            try
            {
                JObject objJson;

                var mem = inner as System.IO.MemoryStream;
                if (mem != null)
                {
                    mem.Position = 0;
                }
                objJson = JObject.Parse(
                    JsonConvert.SerializeXmlNode(
                        inner.ToXmlDocument()
                        .DocumentElement, Newtonsoft.Json.Formatting.None)
                 );

                if (!string.IsNullOrEmpty(removeRootName))
                {
                    // removeRootName is a SelectToken path. The selected token is turned back into
                    // text and reparsed, so the result is a new JObject detached from the first
                    // tree.
                    objJson = JObject.Parse(((JToken)objJson).SelectToken(removeRootName).ToString());
                }

                return objJson;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Creates a new DOM-document COM object through EmptyIStream and fills it with the string.
        /// It returns null only if creation throws. A false result from the filling overload is
        /// ignored, so the returned object may still be empty.
        /// </summary>
        public static System.Runtime.InteropServices.ComTypes.IStream ToIStream(this string inString)
        {
            try
            {
                var ret = EmptyIStream();
                ToIStream(ret, inString);
                return ret;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Delegates the write to StringAdaptor. Any exception is traced and reported as false, so
        /// the caller sees only success or failure.
        /// </summary>
        public static Boolean ToIStream(this System.Runtime.InteropServices.ComTypes.IStream outStream, string inString)
        {
            try
            {
                var stringAdaptor = new StringAdaptor(inString);
                return stringAdaptor.ToIStream(outStream);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// This is not an extension method. ToArray copies the whole buffer regardless of Position,
        /// so all bytes written to the MemoryStream are sent even if it was not rewound.
        /// </summary>
        public static Boolean ToIStream(System.Runtime.InteropServices.ComTypes.IStream outStream, System.IO.MemoryStream inStream)
        {
            try
            {
                return ToIStream(outStream, inStream.ToArray());
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Targets that answer QueryInterface for the DOM document interface receive the bytes
        /// through the late-bound load call and parse them as XML. Any other IStream gets the bytes
        /// written raw at its current seek pointer. The written-count argument is IntPtr.Zero, so a
        /// short write is not detected. True means no exception occurred; a null target fails in
        /// the manipulator constructor and returns false.
        /// </summary>
        public static Boolean ToIStream(System.Runtime.InteropServices.ComTypes.IStream outStream, Byte[] data)
        {
            try
            {
                // Save tream to output ComTypes.IStream.
                var xmlDOMDocumentManipulator = new XMLDOMDocumentManipulator(outStream);

                if (xmlDOMDocumentManipulator.IsXMLDOMDocumentSupported())
                {
                    xmlDOMDocumentManipulator.SaveToXMLDOMDocument(data);
                }
                else
                {
                    outStream.Write(data, data.Length, IntPtr.Zero);
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns null when the created COM object does not implement IStream. An unregistered
        /// ProgID makes GetTypeFromProgID return null and CreateInstance throw; that exception is
        /// not caught here but by ToIStream(string).
        /// </summary>
        public static System.Runtime.InteropServices.ComTypes.IStream EmptyIStream()
        {
            return Activator.CreateInstance(Type.GetTypeFromProgID("Msxml2.DOMDocument.6.0")) as System.Runtime.InteropServices.ComTypes.IStream;
        }

        #endregion Extension methods for IStream

        #region Helpers for specific types of input stream (Stream and IStream)

        /// <summary>
        /// These are plain static methods, not extensions; each delegates to a new Converter
        /// instance.
        /// </summary>
        public static string ToString(byte[] bytes)
        {
            var nonDestructiveStreamRead = new Converter();
            return nonDestructiveStreamRead.ToString(bytes);
        }

        public static string ToString(Stream stream)
        {
            var converter = new Converter();
            return converter.ToString(stream);
        }

        /// <summary>
        /// Convert an IStream to a Stream.
        /// </summary>
        /// <param name="inputStream">The IStream to convert.</param>
        /// <returns>The Stream.</returns>
        public static Stream ToStream(this System.Runtime.InteropServices.ComTypes.IStream inputStream)
        {
            return new StreamAdaptor(inputStream);
        }

        /// <summary>
        /// Convert an IStream to a string.
        /// </summary>
        /// <param name="inputStream">The IStream to convert.</param>
        /// <returns>The string result.</returns>
        /// <remarks>
        /// Caller is responsible to dispose this IStream.
        /// We always read from 1st byte - <see cref="System.IO.Stream.Position"/> setting is irrelevant.
        /// </remarks>
        public static string ToString(this System.Runtime.InteropServices.ComTypes.IStream inputStream)
        {
            var converter = new Converter();
            using (Stream stream = new StreamAdaptor(inputStream))
            {
                return converter.ToString(stream);
            }
        }


        #endregion Helpers for specific types of input stream (Stream and IStream)
    }
    /// <summary>
    /// Checks whether a target COM object is a DOM document and, if so, loads bytes into it by late
    /// binding. The runtime type is captured once in the constructor so that InvokeMember can reach
    /// the object's methods by name.
    /// </summary>
    [ComVisible(false)]
    internal class XMLDOMDocumentManipulator
    {
        #region Constants

        /// <summary>
        /// The interface ID that IsXMLDOMDocumentSupported queries; it is parsed into a Guid on
        /// each call.
        /// </summary>
        private const string IXMLDOMDocument_IID = "2933BF81-7B36-11D2-B20E-00C04F983E60";

        #endregion Constants

        #region Fields

        /// <summary>
        /// An output XML object.
        /// </summary>
        System.Runtime.InteropServices.ComTypes.IStream outputXmlObject;

        /// <summary>
        /// A type of output XML object.
        /// </summary>
        Type outputXmlObjectType;

        #endregion Fields

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLDOMDocumentManipulator"/> class.
        /// </summary>
        /// <param name="outputXmlObject">An output XML object.</param>
        public XMLDOMDocumentManipulator(System.Runtime.InteropServices.ComTypes.IStream outputXmlObject)
        {
            this.outputXmlObject = outputXmlObject;
            // Calling GetType on a null argument throws here, so a null target never produces an
            // instance.
            this.outputXmlObjectType = outputXmlObject.GetType();
        }

        #endregion Ctors

        #region Methods

        /// <summary>
        /// Determine whether an output XML object is a XMLDOMDocument type or not.
        /// </summary>
        /// <returns>True if an output XML object is a XMLDOMDocument type.</returns>
        public bool IsXMLDOMDocumentSupported()
        {
            // Asks the object's IUnknown for the interface in IXMLDOMDocument_IID.
            // GetIUnknownForObject adds a COM reference, and so does a successful QueryInterface.
            // Each reference is therefore released in its own finally block, after the result has
            // been computed. A failing HRESULT or any marshaling exception gives false.
            try
            {
                // Query the pointer to the interface using a known Interface ID
                IntPtr pIUnknown = Marshal.GetIUnknownForObject(this.outputXmlObject);

                try
                {
                    Guid IID_IXMLDOMDocument = new Guid(IXMLDOMDocument_IID);
                    IntPtr pInterface;
                    int hResult = Marshal.QueryInterface(pIUnknown, ref IID_IXMLDOMDocument, out pInterface);

                    try
                    {
                        // HRESULT values of zero or above mean success.
                        return (hResult >= 0);
                    }
                    finally
                    {
                        // Release the interface reference
                        if (hResult >= 0 && pInterface != IntPtr.Zero)
                        {
                            Marshal.Release(pInterface);
                        }
                    }
                }
                finally
                {
                    // Release IUnknown reference
                    if (!IntPtr.Zero.Equals(pIUnknown))
                    {
                        Marshal.Release(pIUnknown);
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Load data into an output XMLDOMDocument object.
        /// </summary>
        /// <param name="data">The data to load.</param>
        public void SaveToXMLDOMDocument(Byte[] data)
        {
            // Passes the byte array as the only argument to the COM object's load method. A
            // boolean false result means the content was not accepted and becomes an exception,
            // which ToIStream reports as false. A non-boolean result is not checked.
            object loaded = this.outputXmlObjectType.InvokeMember("load", System.Reflection.BindingFlags.InvokeMethod, null, this.outputXmlObject, new object[] { data });
            if (loaded is bool && !(bool)loaded)
                throw new InvalidOperationException("The data could not be loaded into the XML DOM document.");
        }
        #endregion
    }
    #endregion interface

    #region class ZipUtility
    /// <summary>
    /// Implements both library zip interfaces by forwarding each call to CompressionHelper. The
    /// class holds no state, so Dispose has nothing to release.
    /// </summary>
    public class ZipUtility : valvivex.lib.Converters.IZipUtility_v1, valvivex.lib.Converters.IZipUtility
    {
        #region valvivex.lib.Converters.IZipUtility_v1

        public void Dispose()
        {
        }

        public byte[] Gzip(byte[] raw)
        {
            return Helpers.CompressionHelper.Gzip(raw);
        }

        public byte[] UnGzip(byte[] gzipped)
        {
            return Helpers.CompressionHelper.UnGzip(gzipped);
        }

        public byte[] UnZip(byte[] zipped)
        {
            return Helpers.CompressionHelper.UnZip(zipped);
        }

        public bool ExtractToPath(string zipFile, string targetPath)
        {
            // The two-argument form keeps the zip file by passing false for deleteAfterExtract.
            return Helpers.CompressionHelper.ExtractToPath(zipFile, targetPath, false);
        }

        public bool ExtractToPath(string zipFile, string targetPath, bool deleteAfterExtract)
        {
            return Helpers.CompressionHelper.ExtractToPath(zipFile, targetPath, deleteAfterExtract);
        }

        #endregion valvivex.lib.Converters.IZipUtility_v1
    }
    #endregion class ZipUtility
}
