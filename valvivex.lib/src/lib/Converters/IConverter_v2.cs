/*
 * Extends IConverter_v1 with reading a COM IStream into a Stream, string or XmlDocument,
 * conversions between XmlDocument and XDocument, parsing a stream into a JObject, and the
 * TagNameToLower pair over XmlDocument and XmlNode.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.lib.Converters
{
    public interface IConverter_v2 : IConverter_v1, IConverter, IDisposable
    {
        Stream ToStream(IStream inStream);
        string ToString(IStream inStream);
        JObject ToJObject(Stream stream);
        XDocument ToXDocument(XmlDocument xmlDocument);
        XmlDocument ToXmlDocument(IStream inStream);
        XmlDocument ToXmlDocument(XDocument xDocument, bool insertDeclaration);
        XmlDocument TagNameToLower(XmlDocument value);
        XmlDocument TagNameToLower(XmlNode value);
    }
}
