using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using VALVIVEX.Tools.ComTypes;

namespace VALVIVEX.Tools.XML
{
    /// <summary>
    /// Provides support for serializing and deserializing
    /// classes to and from xml.
    /// </summary>
    [ComVisible(true)]
    [Guid("8A492300-EE66-4f6f-B598-6C52E9B07E06")]
    public interface IXmlPersist
    {
        /// <summary>
        /// Gets or sets whether xml
        /// declaration will be written
        /// </summary>
        [DispId(1)]
        bool OmitXmlDeclaration { get; set; }

        /// <summary>
        /// Only name is required. The optional pubid, sysid and subset follow the parts of an XML
        /// DOCTYPE declaration, so the doctype should be set before saving if it is to appear in
        /// the output. Because this member carries no DispId, late-bound COM callers get one
        /// assigned by the runtime, and adding members before it can shift that number. Callers
        /// that pass only name get null for the omitted strings when they call from C#, and a
        /// missing-value marker when they call through COM, so an implementation has to accept
        /// both. The default code page used by the other methods here, 65001, is the Windows code
        /// page number for UTF-8. A caller that needs a different encoding has to pass the number
        /// explicitly, and that value must be valid for Encoding.GetEncoding, or the encoding
        /// cannot be resolved.
        /// </summary>
        void SetDocType(string name, [Optional] string pubid, [Optional] string sysid,
            [Optional] string subset);

        /// <summary>
        /// Serializes the current instance to file.
        /// </summary>
        /// <param name="filePath">Target file, into which
        /// the instance will be serialized.</param>
        /// <param name="codePage">Specifies a code page for the character's
        /// encoding in input xml data</param>
        void SaveToFile(string filePath, int codePage = 65001);

        /// <summary>
        /// Serializes the current instance and writes the 
        /// output to the output buffer of the IStream object.
        /// </summary>
        /// <param name="stream">IStream instance to be used for writing result.</param>
        /// <param name="codePage">Specifies a code page for the character's encoding in
        /// input xml data</param>
        void SaveToComStream(IStream stream, int codePage = 65001);

        /// <summary>
        /// Serializes the current instance and writes the 
        /// output to the output buffer of the stream object.
        /// </summary>
        /// <param name="stream">Stream to be used for writing result.</param>
        /// <param name="encoding">encoding instance
        /// specifying an encoding to be used for generated xml.</param>
        /// <remarks>
        /// If encoding is not set, the encoding from xml declaration will be used
        /// </remarks>
        void SaveToStream(Stream stream, [Optional] Encoding encoding);

        /// <summary>
        /// Serializes the current instance and writes the 
        /// output to instance of TextWriter.
        /// </summary>
        /// <param name="writer">TextWriter instance to be used for 
        /// writing result.</param>
        void SaveToTextWriter(TextWriter writer);


        /// <summary>
        /// Serializes the current instance into provided XmlWriter.
        /// </summary>
        /// <param name="writer">XmlWriter instance to be used for 
        /// writing result.</param>
        [ComVisible(false)]
        void SaveToWriter(XmlWriter writer);

        /// <summary>
        /// Serializes current instance to its xml representation.
        /// </summary>
        /// <returns>Xml representation of the instance.</returns>
        string ToXml();

        /// <summary>
        /// Deserializes instance from file, which path was passed
        /// as a parameter.
        /// </summary>
        /// <param name="filePath">Source file containing
        /// serialized instance of BaseClass.</param>
        /// <param name="codePage">Specifies a code page for the character's
        /// encoding in input xml data</param>
        void LoadFromFile(string filePath, int codePage = 65001);

        /// <summary>
        /// Deserializes instance from file, which path was passed
        /// as a parameter, with use of specified encoding.
        /// </summary>
        /// <param name="filePath">Source file containing
        /// serialized instance of BaseClass.</param>
        [ComVisible(false)]
        void LoadFromFile(string filePath, [Optional] Encoding encoding);

        /// <summary>
        /// Deserializes instance from stream.
        /// </summary>
        /// <param name="stream">Stream containing data.</param>
        /// <param name="codePage">Specifies the code page for the character's encoding in
        /// the input xml data</param>
        void LoadFromComStream(IStream stream, int codePage = 65001);

        /// <summary>
        /// Deserializes instance from stream.
        /// </summary>
        /// <param name="stream">Stream containing data.</param>
        /// <param name="encoding">Encoding instance specifying the encoding of the input xml.</param>
        void LoadFromStream(Stream stream, [Optional] Encoding encoding);

        /// <summary>
        /// Deserializes instance from TextReader instance.
        /// </summary>
        /// <param name="reader">TextReader containing data.</param>
        void LoadFromTextReader(TextReader reader);

        /// <summary>
        /// Deserializes instance from TextReader instance.
        /// </summary>
        /// <param name="reader">XmlReader containing data.</param>
        [ComVisible(false)]
        void LoadFromReader(XmlReader reader);

        /// <summary>
        /// Loads instance data from the xml string.
        /// </summary>
        /// <param name="xml">Xml containing serialized instance of BaseClass.</param>
        void FromXml(string xml);
    }
}
