/*
 * Converts vaccination records from XML text into Newtonsoft JObject values. VakcinaceXmlToJson
 * reads a document whose root element is data and copies the worker fields and the record fields
 * into a nested Vakcinace object. It then serialises that object with null properties dropped and
 * parses the text back into a JObject. DavkaXmlToJson passes its input to DavkaDto, which does its
 * own parsing and serialising. Neither method keeps state between calls.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.isin
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public static class VakcinaceData
    {
        /// <summary>
        /// Konverze vstupniho xml do korektniho json
        /// </summary>
        /// <param name="xmlAsString">ve formatu XML popisujici vakcinaci</param>
        /// <param name="json">vystup</param>
        public static void VakcinaceXmlToJson(string xmlAsString, out JObject json)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws XmlException on malformed text, and nothing here catches it, so the
            // exception reaches the caller and no JObject is produced.
            xmlDoc.LoadXml(xmlAsString);

            Vakcinace vakcinace = new Vakcinace();

            // pracovnik is created before any lookup, so the output always holds a pracovnik
            // object, even when the input has no pracovnik element.
            vakcinace.pracovnik = new Pracovnik();
            // Paths start from the document node, so the root element must be named data. With any
            // other root every lookup returns null, and the result holds just pracovnik and an
            // empty indikace array.
            if (xmlDoc.SelectSingleNode("data/pracovnik/nrzpCislo") != null)
            {
                vakcinace.pracovnik.nrzpCislo = xmlDoc.SelectSingleNode("data/pracovnik/nrzpCislo").InnerText;
            }

            if (xmlDoc.SelectSingleNode("data/pracovnik/nrzpRodneCislo") != null)
            {
                // The value is read from the element nrzpRodneCislo but stored as rodneCislo.
                // DavkaDto.Load reads the same field from pracovnik/rodneCislo instead.
                vakcinace.pracovnik.rodneCislo = xmlDoc.SelectSingleNode("data/pracovnik/nrzpRodneCislo").InnerText;
            }

            if (xmlDoc.SelectSingleNode("data/pracovnik/jmeno") != null)
            {
                vakcinace.pracovnik.jmeno = xmlDoc.SelectSingleNode("data/pracovnik/jmeno").InnerText;
            }

            if (xmlDoc.SelectSingleNode("data/pracovnik/prijmeni") != null)
            {
                vakcinace.pracovnik.prijmeni = xmlDoc.SelectSingleNode("data/pracovnik/prijmeni").InnerText;
            }

            if (xmlDoc.SelectSingleNode("data/pracovnik/titulPred") != null)
            {
                vakcinace.pracovnik.titulPred = xmlDoc.SelectSingleNode("data/pracovnik/titulPred").InnerText;
            }

            if (xmlDoc.SelectSingleNode("data/pracovnik/titulZa") != null)
            {
                vakcinace.pracovnik.titulZa = xmlDoc.SelectSingleNode("data/pracovnik/titulZa").InnerText;
            }

            if (xmlDoc.SelectSingleNode("data/pracovnik/pcz") != null)
            {
                vakcinace.pracovnik.pcz = xmlDoc.SelectSingleNode("data/pracovnik/pcz").InnerText;
            }

            if (xmlDoc.SelectSingleNode("data/id") != null)
            {
                vakcinace.id = xmlDoc.SelectSingleNode("data/id").InnerText;
            }

            if (xmlDoc.SelectSingleNode("data/pacientId") != null)
            {
                vakcinace.pacientId = xmlDoc.SelectSingleNode("data/pacientId").InnerText;
            }

            if (xmlDoc.SelectSingleNode("data/typOckovaniKod") != null)
            {
                vakcinace.typOckovaniKod = xmlDoc.SelectSingleNode("data/typOckovaniKod").InnerText;
            }

            if (xmlDoc.SelectSingleNode("data/indikaceJina") != null)
            {
                vakcinace.indikaceJina = xmlDoc.SelectSingleNode("data/indikaceJina").InnerText;
            }

            // Each data/indikace element adds its text in document order, so three such elements
            // give a three-item array. The list is created even when nothing matches, so the JSON
            // shows indikace as [] rather than leaving it out.
            XmlNodeList rowList = xmlDoc.SelectNodes("data/indikace");
            vakcinace.indikace = new List<string>();
            foreach (XmlElement item in rowList)
            {
                vakcinace.indikace.Add(item.InnerText);
            }

            // NullValueHandling.Ignore drops every field whose element was missing, because those
            // properties stay null. The indented text is parsed straight back, so its layout has
            // no effect on the JObject.
            string jsonStr = JsonConvert.SerializeObject(vakcinace, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });
            json = JObject.Parse(jsonStr);
        }

        public class Vakcinace
        {
            public Vakcinace() { }
            public Pracovnik pracovnik { get; set; }
            public string id { get; set; }
            public string pacientId { get; set; }
            public string typOckovaniKod { get; set; }
            public List<string> indikace { get; set; }
            public string indikaceJina { get; set; }
        }

        /// <summary>
        /// Konverze vstupniho xml do korektniho json
        /// </summary>
        /// <param name="xmlAsString">ve formatu XML popisujici davku vakcinace</param>
        /// <param name="json">vystup</param>
        public static void DavkaXmlToJson(string xmlAsString, out JObject json)
        {
            // DavkaDto.Load logs failures instead of throwing, so this still returns a JObject
            // built from whatever was read.
            dto.DavkaDto davka = new dto.DavkaDto();
            davka.Load(xmlAsString);
            json = davka.ToJson();
        }
    }
}
