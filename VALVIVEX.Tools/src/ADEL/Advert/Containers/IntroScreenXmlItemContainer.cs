/*
 * Deserializes one matched intro_screen node into an IntroScreenXmlItem for IntroScreen.Lottery.
 */
using VALVIVEX.Tools.ADEL.Advert.DTO;
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL.Advert.Containers
{
    internal class IntroScreenXmlItemContainer
    {
        public static IntroScreenXmlItem Load(XmlNode xmlItem)
        {
            IntroScreenXmlItem result = null;
            XmlSerializer serializer = new XmlSerializer(typeof(IntroScreenXmlItem));
            // Any failure, including a null node, is traced unconditionally and leaves the result
            // null, so callers get null instead of an exception.
            try { using (StringReader stream = new StringReader(xmlItem.OuterXml)) { result = (IntroScreenXmlItem)serializer.Deserialize(stream); } }
            catch (Exception ex) { Trace.WriteLine($"[valvivex.tools.adel.IntroScreenXmlItem]|{DateTime.Now:o}|{ex}"); }
            return result;
        }

    }
}
