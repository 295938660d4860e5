using valvivex.lib;
using valvivex.lib.Converters;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.bradelix.Helpers
{
	/// <summary>
	/// Provides extension methods for performing various data conversion operations.
	/// </summary>
	/// <remarks>The extension methods cover tasks such as compressing and decompressing data using BZ2
	/// algorithms, converting between strings and streams, handling JSON and XML data, and transforming between data
	/// representations (e.g., <see cref="XmlDocument"/>, <see cref="JObject"/>, and <see cref="XDocument"/>). These
	/// methods simplify common data manipulation workflows and reduce the need for boilerplate code.</remarks>
	[ComVisible(false)]
	public static class ConverterAdapter
	{
		/// <summary>
		/// Resolved once from the container and cached. If the resolved object is not v2, every
		/// wrapper returns its fallback value (null or false) and resolution is tried again on the
		/// next call.
		/// </summary>
		static IConverter_v2 _converter = null;
		static IConverter_v2 converter
		{
			get
			{
				if (_converter == null)
				{
					var container = new ValvivexContainer();
					var resolved = container.Resolve<IConverter>();
					if (resolved is IConverter_v2 v2) _converter = v2;
				}
				return _converter;
			}
			set { _converter = value; }
		}

		/// <summary>
		/// Compresses the specified byte array using the BZip2 compression algorithm.
		/// </summary>
		/// <param name="bytes">The byte array to compress. Cannot be null.</param>
		/// <returns>A byte array containing the compressed data, or <see langword="null"/> if compression fails.</returns>
		public static byte[] CompressBytesToBz2Bytes(this byte[] bytes)
			=> converter?.CompressBytesToBz2Bytes(bytes) ?? null;

		/// <summary>
		/// Compresses the contents of the specified <see cref="Stream"/> into a BZ2-compressed byte array.
		/// </summary>
		/// <param name="stream">The input <see cref="Stream"/> to compress. Cannot be <see langword="null"/>.</param>
		/// <returns>A byte array containing the BZ2-compressed data, or <see langword="null"/> if the compression fails.</returns>
		public static byte[] CompressStreamToBz2Bytes(this Stream stream)
			=> converter?.CompressStreamToBz2Bytes(stream) ?? null;

		/// <summary>
		/// Decompresses a BZ2-compressed byte array into its original byte array representation.
		/// </summary>
		/// <param name="bz2Bytes">The BZ2-compressed byte array to decompress. Cannot be null.</param>
		/// <returns>A byte array containing the decompressed data, or null if the decompression process fails.</returns>
		public static byte[] DecompressBz2BytesToBytes(this byte[] bz2Bytes)
			=> converter?.DecompressBz2BytesToBytes(bz2Bytes) ?? null;

		/// <summary>
		/// Decompresses the specified BZ2-compressed stream into a byte array.
		/// </summary>
		/// <param name="bz2Stream">The input stream containing BZ2-compressed data.</param>
		/// <returns>A byte array containing the decompressed data, or <see langword="null"/> if the decompression fails.</returns>
		public static byte[] DecompressBz2StreamToBytes(this Stream bz2Stream)
			=> converter?.DecompressBz2StreamToBytes(bz2Stream) ?? null;

		/// <summary>
		/// Converts a string into a COM-compatible <see cref="IStream"/> object.
		/// </summary>
		/// <remarks>This method is useful when passing string data to COM components that require an <see
		/// cref="IStream"/> interface. The caller is responsible for releasing the returned stream using <see
		/// cref="Marshal.ReleaseComObject"/> when it is no longer needed.</remarks>
		/// <param name="inString">The string to convert into an <see cref="IStream"/>.</param>
		/// <returns>An <see cref="IStream"/> object containing the contents of the input string, or <see langword="null"/> if the
		/// conversion fails.</returns>
		public static IStream ToIStream(this string inString)
			=> converter?.ToIStream(inString) ?? null;

		/// <summary>
		/// Creates and returns an <see cref="IStream"/> that represents an empty stream.
		/// </summary>
		/// <remarks>This method is useful for scenarios where an empty <see cref="IStream"/> is required,
		/// such as testing or initializing a stream-based operation. The returned stream contains no data and has a
		/// length of zero.</remarks>
		/// <returns>An <see cref="IStream"/> instance representing an empty stream, or <see langword="null"/> if the operation
		/// fails.</returns>
		public static IStream EmptyIStream()
			=> converter?.EmptyIStream() ?? null;

		/// <summary>
		/// Converts the specified byte array to an <see cref="IStream"/> and writes it to the output stream.
		/// </summary>
		/// <param name="outStream">The destination <see cref="IStream"/> to which the byte array will be written. Cannot be <see
		/// langword="null"/>.</param>
		/// <param name="data">The byte array to be converted and written to the output stream. Cannot be <see langword="null"/>.</param>
		/// <returns><see langword="true"/> if the conversion and write operation is successful; otherwise, <see
		/// langword="false"/>.</returns>
		public static bool ToIStream(IStream outStream, byte[] data)
			=> converter?.ToIStream(outStream, data) ?? false;

		/// <summary>
		/// Writes the contents of a <see cref="MemoryStream"/> to the specified <see cref="IStream"/>.
		/// </summary>
		/// <param name="outStream">The destination <see cref="IStream"/> to which the contents of the <paramref name="inStream"/> will be
		/// written. Cannot be <see langword="null"/>.</param>
		/// <param name="inStream">The source <see cref="MemoryStream"/> containing the data to be written. Cannot be <see langword="null"/> or
		/// empty.</param>
		/// <returns><see langword="true"/> if the data is successfully written to the <paramref name="outStream"/>; otherwise, <see
		/// langword="false"/>.</returns>
		public static bool ToIStream(IStream outStream, MemoryStream inStream)
			=> converter?.ToIStream(outStream, inStream) ?? false;

		/// <summary>
		/// Converts a string into an IStream and writes it to the specified output stream.
		/// </summary>
		/// <param name="outStream">The output stream to which the string is written. This parameter cannot be null.</param>
		/// <param name="inString">The input string to be converted and written to the output stream. Cannot be null or empty.</param>
		/// <returns>true if the conversion and write operation succeeds; otherwise, false.</returns>
		public static bool ToIStream(this IStream outStream, string inString)
			=> converter?.ToIStream(outStream, inString) ?? false;

		/// <summary>
		/// Converts the specified byte array to a string using UTF-8 encoding.
		/// </summary>
		/// <param name="bytes">The byte array to convert to a string. Cannot be null.</param>
		/// <returns>A string representation of the bytes using UTF-8 encoding, or <see langword="null"/> if the conversion fails.</returns>
		public static string ToString(this byte[] bytes)
			=> converter?.ToString(bytes) ?? null;

		/// <summary>
		/// Converts the contents of a <see cref="Stream"/> to a string.
		/// </summary>
		/// <param name="stream">The <see cref="Stream"/> to read from. The stream must be valid and readable.</param>
		/// <returns>A string containing the contents of the stream, or <see langword="null"/> if the conversion fails.</returns>
		public static string ToString(this Stream stream)
			=> converter?.ToString(stream) ?? null;

		/// <summary>
		/// Converts the specified string to a byte array using UTF-8 encoding.
		/// </summary>
		/// <param name="text">The string to convert into a byte array. Cannot be null or empty.</param>
		/// <returns>A byte array representing the encoded string, or <see langword="null"/> if the conversion fails.</returns>
		public static byte[] ToBytes(this string text)
			=> converter?.ToBytes(text) ?? null;

		/// <summary>
		/// Converts the specified stream into an <see cref="XmlDocument"/> object.
		/// </summary>
		/// <remarks>The caller is responsible for ensuring that the provided stream is valid and readable.
		/// If the stream contains malformed XML, an exception may be thrown by the underlying <see
		/// cref="XmlDocument"/> loading mechanism.</remarks>
		/// <param name="inner">The input stream containing the XML data to be loaded into the <see cref="XmlDocument"/>.</param>
		/// <returns>An <see cref="XmlDocument"/> object representing the XML data from the provided stream, or <see langword="null"/>
		/// if the conversion fails.</returns>
		public static XmlDocument ToXmlDocument(this Stream inner)
			=> converter?.ToXmlDocument(inner) ?? null;

		/// <summary>
		/// Converts an XML string into an <see cref="XmlDocument"/> object.
		/// </summary>
		/// <param name="xmlString">The XML string to be converted into an <see cref="XmlDocument"/>.</param>
		/// <returns>An <see cref="XmlDocument"/> representation of the provided XML string, or <see langword="null"/> if the
		/// input string is null, empty or not XML.</returns>
		public static XmlDocument ToXmlDocument(this string xmlString)
		{
			// Returns null on empty or non-XML-looking text, but malformed XML that passes the
			// bracket check throws from LoadXml.
			if (xmlString.IsNullOrEmpty()) return null;
			if (!xmlString.IsXml()) return null;

			var doc = new XmlDocument();
			doc.LoadXml(xmlString);
			return doc;
		}

		/// <summary>
		/// Converts the specified <see cref="IStream"/> to a <see cref="Stream"/>.
		/// </summary>
		/// <param name="stream">The <see cref="IStream"/> instance to be converted. Cannot be null.</param>
		/// <returns>A <see cref="Stream"/> that represents the same data as the input <see cref="IStream"/>.</returns>
		public static Stream ToStream(this IStream stream)
			=> converter?.ToStream(stream) ?? null;

		/// <summary>
		/// Converts the specified <see cref="IStream"/> to a string.
		/// </summary>
		/// <param name="stream">The <see cref="IStream"/> instance to convert to a string. Cannot be <see langword="null"/>.</param>
		/// <returns>A string representation of the data contained in the <see cref="IStream"/>.</returns>
		public static string ToString(this IStream stream)
			=> stream != null ? converter?.ToString(stream) : null;

		/// <summary>
		/// Converts the contents of the specified stream into a <see cref="JObject"/>.
		/// </summary>
		/// <remarks>This method deserializes the JSON content from the input stream into a <see
		/// cref="JObject"/>. Ensure that the stream is readable and contains valid JSON data. If the stream contains
		/// invalid JSON, the result may be <see langword="null"/> or an exception may be thrown.</remarks>
		/// <param name="stream">The input stream containing JSON data to be converted.</param>
		/// <returns>A <see cref="JObject"/> representing the JSON data in the stream, or <see langword="null"/> if the
		/// deserialization fails.</returns>
		public static JObject ToJObject(this Stream stream)
			=> converter?.ToJObject(stream) ?? null;

		/// <summary>
		/// Converts an <see cref="XmlDocument"/> instance to an <see cref="XDocument"/>.
		/// </summary>
		/// <param name="xmlDocument">The <see cref="XmlDocument"/> instance to convert. Cannot be <see langword="null"/>.</param>
		/// <returns>An <see cref="XDocument"/> instance representing the same XML content as the provided <see
		/// cref="XmlDocument"/>.</returns>
		public static XDocument ToXDocument(this XmlDocument xmlDocument)
			=> converter?.ToXDocument(xmlDocument) ?? null;

		/// <summary>
		/// Converts the specified stream into an <see cref="XmlDocument"/> object.
		/// </summary>
		/// <remarks>The input stream must contain valid XML data. If the stream does not represent valid
		/// XML, an exception may be thrown during the conversion process.</remarks>
		/// <param name="stream">The stream containing XML data. This parameter cannot be <see langword="null"/>.</param>
		/// <returns>An <see cref="XmlDocument"/> representing the XML data contained in the stream, or <see langword="null"/> if
		/// the conversion fails.</returns>
		public static XmlDocument ToXmlDocument(this IStream stream)
			=> converter?.ToXmlDocument(stream) ?? null;

		/// <summary>
		/// Converts the specified <see cref="XDocument"/> to an <see cref="XmlDocument"/> with an XML declaration
		/// included.
		/// </summary>
		/// <param name="xDocument">The <see cref="XDocument"/> instance to convert. Must not be <see langword="null"/>.</param>
		/// <returns>An <see cref="XmlDocument"/> containing the same data as the specified <paramref name="xDocument"/>, with an
		/// XML declaration inserted if it was not already present.</returns>
		public static XmlDocument ToXmlDocument(this XDocument xDocument)
			=> converter?.ToXmlDocument(xDocument, true) ?? null;

		/// <summary>
		/// Converts an <see cref="XDocument"/> to an <see cref="XmlDocument"/>, optionally inserting an XML declaration.
		/// </summary>
		/// <param name="xDocument">The <see cref="XDocument"/> instance to convert. Cannot be <see langword="null"/>.</param>
		/// <param name="insertDeclaration">A value indicating whether to insert an XML declaration if it is missing. <see langword="true"/> to insert the declaration; otherwise,
		/// <see langword="false"/>.</param>
		/// <returns>An <see cref="XmlDocument"/> representation of the specified <paramref name="xDocument"/>.</returns>
		public static XmlDocument ToXmlDocument(this XDocument xDocument, bool insertDeclaration)
			=> converter?.ToXmlDocument(xDocument, insertDeclaration) ?? null;

		/// <summary>
		/// Converts all element and attribute names in the specified XML document to lowercase.
		/// </summary>
		/// <param name="xmlDocument">The XML document to process. Cannot be <see langword="null"/>.</param>
		/// <returns>The <see cref="XmlDocument"/> instance with all element and attribute names in lowercase.</returns>
		public static XmlDocument TagNameToLower(this XmlDocument xmlDocument)
			=> converter?.TagNameToLower(xmlDocument) ?? null;

		/// <summary>
		/// Converts all tag names within the XML document represented by the specified <see cref="XmlNode"/> to
		/// lowercase.
		/// </summary>
		/// <param name="xmlNode">The <see cref="XmlNode"/> representing the root of the XML document to process. Cannot be <see
		/// langword="null"/>.</param>
		/// <returns>An <see cref="XmlDocument"/> containing the processed XML with all tag names converted to lowercase.</returns>
		public static XmlDocument TagNameToLower(this XmlNode xmlNode)
			=> converter?.TagNameToLower(xmlNode) ?? null;

		/// <summary>
		/// Converts the specified XML string to a normalized representation with lowercase tag names.
		/// </summary>
		/// <param name="xmlString">The XML content to normalize. Must not be <see langword="null"/> or empty.</param>
		/// <returns>A string containing the normalized XML with all tag names converted to lowercase.</returns>
		public static string TagNameToLower(this string xmlString)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xmlString);
			return converter?.TagNameToLower(xmlDoc)?.OuterXml;
		}

	}
}
