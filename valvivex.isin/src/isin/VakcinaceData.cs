/*
 * Turns vaccination XML into Json.NET objects. VakcinaceXmlToJson walks a parsed XmlDocument with
 * XPath and copies the text of each element it finds into a Vakcinace object. It then serializes
 * that object without nulls and parses the result into a JObject. DavkaXmlToJson hands dose XML to
 * DavkaDto, first loading it and then asking it for JSON.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.isin.isin
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public static class VakcinaceData
    {
        public static void VakcinaceXmlToJson(string xmlAsString, out JObject json)
        {
            // LoadXml throws XmlException on malformed text; the paths below are relative to the
            // document node, so the root element must be named data.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlAsString);

            Vakcinace vakcinace = new Vakcinace();

            // Created up front so the worker fields can be assigned, which means pracovnik is
            // never null and is always written to the JSON.
            vakcinace.pracovnik = new Pracovnik();

            // Each element is optional: when a path matches nothing the property stays null and is
            // dropped from the JSON; when it matches several, the first one is used.
            if (doc.SelectSingleNode("data/pracovnik/nrzpCislo") != null)
            {
                vakcinace.pracovnik.nrzpCislo = doc.SelectSingleNode("data/pracovnik/nrzpCislo").InnerText;
            }

            // The source element nrzpRodneCislo is stored under the property rodneCislo.
            if (doc.SelectSingleNode("data/pracovnik/nrzpRodneCislo") != null)
            {
                vakcinace.pracovnik.rodneCislo = doc.SelectSingleNode("data/pracovnik/nrzpRodneCislo").InnerText;
            }

            if (doc.SelectSingleNode("data/pracovnik/jmeno") != null)
            {
                vakcinace.pracovnik.jmeno = doc.SelectSingleNode("data/pracovnik/jmeno").InnerText;
            }

            if (doc.SelectSingleNode("data/pracovnik/prijmeni") != null)
            {
                vakcinace.pracovnik.prijmeni = doc.SelectSingleNode("data/pracovnik/prijmeni").InnerText;
            }

            if (doc.SelectSingleNode("data/pracovnik/titulPred") != null)
            {
                vakcinace.pracovnik.titulPred = doc.SelectSingleNode("data/pracovnik/titulPred").InnerText;
            }
            if (doc.SelectSingleNode("data/pracovnik/titulZa") != null)
            {
                vakcinace.pracovnik.titulZa = doc.SelectSingleNode("data/pracovnik/titulZa").InnerText;
            }

            if (doc.SelectSingleNode("data/pracovnik/pcz") != null)
            {
                vakcinace.pracovnik.pcz = doc.SelectSingleNode("data/pracovnik/pcz").InnerText;
            }

            if (doc.SelectSingleNode("data/id") != null)
            {
                vakcinace.id = doc.SelectSingleNode("data/id").InnerText;
            }

            if (doc.SelectSingleNode("data/pacientId") != null)
            {
                vakcinace.pacientId = doc.SelectSingleNode("data/pacientId").InnerText;
            }

            if (doc.SelectSingleNode("data/typOckovaniKod") != null)
            {
                vakcinace.typOckovaniKod = doc.SelectSingleNode("data/typOckovaniKod").InnerText;
            }

            if (doc.SelectSingleNode("data/indikaceJina") != null)
            {
                vakcinace.indikaceJina = doc.SelectSingleNode("data/indikaceJina").InnerText;
            }

            // Every <indikace> child becomes one entry in document order, so two elements A and B
            // give ["A","B"]; with none the list stays empty and serializes as [].
            XmlNodeList lst = doc.SelectNodes("data/indikace");

            vakcinace.indikace = new List<string>();
            foreach (XmlElement item in lst)
            {
                vakcinace.indikace.Add(item.InnerText);
            }

            json = JObject.Parse(JsonConvert.SerializeObject(vakcinace, Newtonsoft.Json.Formatting.Indented,
                new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                }
            ));
        }

        /// <summary>
        /// Loads the text into a DavkaDto and returns whatever its ToJson produces.
        /// </summary>
        public static void DavkaXmlToJson(string xmlAsString, out JObject json)
        {
            DavkaDto davkazavisnostipersonalVm = new DavkaDto();

            davkazavisnostipersonalVm.Load(xmlAsString);

            json = davkazavisnostipersonalVm.ToJson();
        }

        /// <summary>
        /// Target shape of the vaccination JSON; property names become JSON keys unchanged.
        /// </summary>
        public class Vakcinace
        {
            public Pracovnik pracovnik { get; set; }
            public string id { get; set; }
            public string pacientId { get; set; }
            public string typOckovaniKod { get; set; }
            public List<string> indikace { get; set; }
            public string indikaceJina { get; set; }
        }
    }
}
