using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using BradelixExample;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using valvivex.bradelix;
using valvivex.bradelix.DU;
using valvivex.bradelix.KRPZS;
using valvivex.lib.cgmserver;
using valvivex.lib.Interfaces;
using VALVIVEX.Tools.raldezo;
using Xunit;

namespace Bradelix.Tests
{
    /// <summary>What the caller's request XML carries reaches what the library sends on.</summary>
    [Collection("registries")]
    public class RequestXmlTests
    {
        private readonly ComStarter s;

        public RequestXmlTests(Registries registries)
        {
            s = registries.Starter;
        }

        private static T FromXml<T>(string xml) => (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));

        [Fact]
        public void StoredConsignment_LinkedDocumentsOfADocumentAreSent()
        {
            var zasilka = FromXml<DTO_Zasilka_Ulozit>("<data><dokument><nazev>Zpráva</nazev><vazanydokument>priloha-1.pdf</vazanydokument><vazanydokument>priloha-2.pdf</vazanydokument></dokument></data>");
            var json = JObject.Parse(JsonConvert.SerializeObject(zasilka.Dokumenty[0]));
            Assert.Equal(new[] { "priloha-1.pdf", "priloha-2.pdf" }, json["vazanyDokument"].ToObject<string[]>());
        }

        [Fact]
        public void ProviderSubscription_CompanyIdOfTheSubjectIsSent()
        {
            var odber = FromXml<DTO_Zalozit_Odber>("<data><predmet><ico>12345678</ico><predmettyp>POSKYTOVATEL</predmettyp></predmet><kanaltyp>EMAIL</kanaltyp></data>");
            var json = JObject.Parse(JsonConvert.SerializeObject(odber));
            Assert.Equal("12345678", (string)json["predmet"][0]["ico"]);
            Assert.Equal("POSKYTOVATEL", (string)json["predmet"][0]["predmetTyp"]);
        }
    }
}
