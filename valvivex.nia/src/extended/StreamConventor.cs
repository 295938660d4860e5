using valvivex.nia.extended;
using valvivex.nia.logger;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Xml;

namespace valvivex.nia.extended
{
    /// <summary>
    /// Statická třída pro konverze dat na stream, Vytvoření IStrem, kopie streamu
    /// </summary>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    [Description("Statická třída pro převody IStream (XMLDOMDocument 2.0)")]
    public static class StreamConventor
    {
        /// <summary>
        /// Převod stringu do IStream
        /// </summary>
        /// <param name="outStream">Výstupní data IStream uloží do namespace stream</param>
        /// <param name="inString">Zadaný namespace Stringu</param>
        public static void stringToIStream(IStream outStream, String inString)
        {
            // inicializace prazdnymi daty, protoze pokud je jejich namespace null, nebude fungovat cast kodu
            byte[] data = new byte[] { };
            // A null or empty string writes zero bytes. GetBytes emits no byte order mark.
            if (!String.IsNullOrEmpty(inString)) data = Encoding.UTF8.GetBytes(inString);

            MemoryStream ms = new MemoryStream(data);

            ToIStream(outStream, ms.ToArray());
        }

        /// <summary>
        /// Převod dokumnetu XmlDocument do výstupního IStream
        /// </summary>
        /// <param name="outStream">Výstupní IStream</param>
        /// <param name="inXml">Vstupní XMLDocument</param>
        public static void xmlDocumentToIStream(IStream outStream, XmlDocument inXml)
        {
            // A null document writes zero bytes.
            stringToIStream(outStream, inXml?.OuterXml);
        }

        /// <summary>
        /// Převede byte do formátu IStrem
        /// </summary>
        /// <param name="outStream">Výstupní IStream</param>
        /// <param name="data">Vstupní pole Byte</param>
        public static void ToIStream(IStream outStream, byte[] data)
        {
            // A DOM object receives the bytes through its load method and parses them. A plain
            // IStream gets them written at its current position.
            XMLDOMDocumentManipulator manipulator = new XMLDOMDocumentManipulator(outStream);
            if (manipulator.IsXMLDOMDocumentSupported())
            {
                manipulator.SaveToXMLDOMDocument(data);
            }
            else
            {
                // plain old IStream
                outStream.Write(data, data.Length, IntPtr.Zero);
            }
        }


        /// <summary>
        /// Převod dat zIStreamu do jednoduchého převodu do stringu
        /// </summary>
        /// <param name="inStream">Vstupní IStream</param>
        /// <returns></returns>
        public static String toString(IStream inStream)
        {
            // Returns null for a null stream.
            return toXmlDocument(inStream)?.OuterXml;
        }


        /// <summary>
        /// Převod dat z interface Stream do provedení System.Xml.XmlDocument
        /// </summary>
        /// <param name="inStream">Vstupní interface Stream</param>
        /// <returns></returns>
        public static XmlDocument toXmlDocument(IStream inStream)
        {
            // A null inStream gives null, not an empty document.
            XmlDocument xml = null;
            try
            {
                // a prazdny string vratit nemuzu - poslu null
                if (inStream != null)
                {
                    // jinak muzu namespace dat slozit s XML
                    // musim si je nacist do streamu a muzu zacit cist
                    using (StreamAdaptor adaptor = new StreamAdaptor(inStream))
                    {
                        StreamReader sr = new StreamReader(adaptor);
                        if (LoggerSettings.Settings.LoggedInfo)
                        {
                            string body = sr.ReadToEnd();
                            // ReadToEnd consumes the stream, so the IStream is rewound before the
                            // XmlReader reads it again. The StreamReader is used only for logging.
                            adaptor.Seek(0, SeekOrigin.Begin);
                            Logger.Info(new LoggerParams("stream.body", body));
                        }
                        using (XmlReader xr = XmlReader.Create(adaptor))
                        {
                            xml = new XmlDocument() { XmlResolver = null };
                            xml.Load(xr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                // The exception is logged and rethrown, so callers still see the original
                // exception.
                throw;
            }
            return xml;
        }

        /// <summary>
        /// Provede kopii dat a IStream
        /// </summary>
        /// <param name="source"></param>
        /// <param name="clone"></param>
        /// <param name="secondClone"></param>
        public static void KlonIStream(ref IStream source, out IStream clone, out IStream secondClone)
        {
            // GetTypeFromProgID returns null when MSXML 6 is not registered. CreateInstance then
            // throws, and the general catch handles it.
            Type typD = Type.GetTypeFromProgID("Msxml2.DOMDocument.6.0");
            XmlDocument doc = new XmlDocument() { XmlResolver = null };
            try
            {
                // Loading reads source to its end, which is why source is replaced below with a
                // fresh DOM document holding the same XML.
                doc.Load(new StreamAdaptor(source));

                // Each clone is a separate MSXML document loaded from the same text, so edits to
                // one do not affect the others.
                clone = Activator.CreateInstance(typD) as IStream;
                typD.InvokeMember("loadXML", System.Reflection.BindingFlags.InvokeMethod, null, clone, new object[] { doc.OuterXml });
                secondClone = Activator.CreateInstance(typD) as IStream;
                typD.InvokeMember("loadXML", System.Reflection.BindingFlags.InvokeMethod, null, secondClone, new object[] { doc.OuterXml });

                source = Activator.CreateInstance(typD) as IStream;
                typD.InvokeMember("loadXML", System.Reflection.BindingFlags.InvokeMethod, null, source, new object[] { doc.OuterXml });
            }
            catch (XmlException ex)
            {
                // On failure both outputs are null and source may already be consumed. The
                // exception is logged, not rethrown.
                clone = null;
                secondClone = null;
                Logger.Exception(ex, false);
            }
            catch (Exception ex)
            {
                clone = null;
                secondClone = null;
                Logger.Exception(ex, false);
            }
            finally
            {
                typD = null;
            }

        }
        /// <summary>
        /// Namalá kopii IStream
        /// </summary>
        /// <param name="source">Vstupní IStream kterou chceme kopírovat</param>
        /// <param name="clone">Výstuní kopie IStream - kopie</param>
        public static void KlonIStream(ref IStream source, out IStream clone)
        {
            Type typD = Type.GetTypeFromProgID("Msxml2.DOMDocument.6.0"); ;
            XmlDocument doc = new XmlDocument() { XmlResolver = null };
            try
            {
                doc.Load(new StreamAdaptor(source));

                clone = Activator.CreateInstance(typD) as IStream;
                typD.InvokeMember("loadXML", System.Reflection.BindingFlags.InvokeMethod, null, clone, new object[] { doc.OuterXml });

                source = Activator.CreateInstance(typD) as IStream;
                typD.InvokeMember("loadXML", System.Reflection.BindingFlags.InvokeMethod, null, source, new object[] { doc.OuterXml });
            }
            catch (XmlException ex)
            {
                // Only XmlException is caught here; other failures propagate to the caller.
                clone = null;
                Logger.Exception(ex, true);
            }
            if (doc != null) doc.RemoveAll();
        }

        /// <summary>
        /// Provádí kopii dat předaného IStreamu
        /// </summary>
        /// <param name="source">Vstupní data ke kopírování</param>
        /// <returns></returns>
        public static IStream KlonIStream(ref IStream source)
        {
            IStream clone;
            // clone is null when the source XML fails to parse.
            KlonIStream(ref source, out clone);
            return clone;
        }

        /// <summary>
        /// Provádí kopii IStreamu, ale výstup je ve formě dat jako Standardní string
        /// </summary>
        /// <param name="source">Vstup IStream</param>
        /// <returns></returns>
        public static string KlonIStreamAsString(ref IStream source)
        {
            IStream clone;
            KlonIStream(ref source, out clone);
            // With a null clone, toString returns null.
            return toString(clone);
        }


        /// <summary>
        /// Convertuje from string to stream, stream is MSXML2.DOMDocument in version 6
        /// </summary>
        /// <param name="source">input string</param>
        /// <returns>converted IStream</returns>
        public static IStream FromString(string source)
        {
            Type type = Type.GetTypeFromProgID("Msxml2.DOMDocument.6.0");
            IStream outp = (Activator.CreateInstance(type) as IStream);
            if (!string.IsNullOrEmpty(source))
            {
                XmlDocument doc = new XmlDocument() { XmlResolver = null };
                // Parsing with XmlDocument first makes malformed input throw an XmlException
                // before MSXML is involved. A null or empty source returns a blank DOM document.
                doc.LoadXml(source);
                type.InvokeMember("loadXML",
                    System.Reflection.BindingFlags.InvokeMethod, null,
                    outp, new object[] { doc.OuterXml });
                if (doc != null) doc.RemoveAll();
            }
            return outp;
        }


    }

}
