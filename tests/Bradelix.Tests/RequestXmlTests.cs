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

        [Fact]
        public void NewPatient_OtherNumberOfTheAddressIsSentUnderItsCamelCaseKey()
        {
            var pacient = FromXml<valvivex.bradelix.KRP.DTO_Zalozit_Pacient>("<data><jmeno>Jan</jmeno><prijmeni>Novák</prijmeni><adresa><obec>Praha</obec><cislojine>12a</cislojine></adresa></data>");
            var json = JObject.Parse(JsonConvert.SerializeObject(pacient));
            Assert.Equal("12a", (string)json["adresa"]["cisloJine"]);
        }

        [Fact]
        public void NewPatient_AddressWithoutRuianIdIsSentWithoutOne()
        {
            var pacient = FromXml<valvivex.bradelix.KRP.DTO_Zalozit_Pacient>("<data><jmeno>John</jmeno><prijmeni>Smith</prijmeni><adresa><stat>GB</stat><obec>London</obec><ulice>Baker Street</ulice><cisloorientacni>221b</cisloorientacni></adresa></data>");
            var json = JObject.Parse(JsonConvert.SerializeObject(pacient));
            Assert.Null(json["adresa"]["ruianId"]);
        }

        /// <summary>Stands for the FHIR converter (not in this repository) and keeps the request it is given.</summary>
        private sealed class RecordingConverter : IFhirConverter_v3
        {
            public string Data;
            public int? ServerId { get; set; }
            public bool SilentMode { get; set; }
            public Exception LastError => null;
            public JObject ConvertRemote(string xmlConfig, string xmlData, IServerCoreService serverCore, IInitializeDoc initializeDoc)
            {
                Data = xmlData;
                return JObject.Parse("{\"resourceType\":\"Bundle\",\"type\":\"document\"}");
            }
            public JObject ConvertRemote(IStream xmlConfig, IStream xmlData, IServerCoreService serverCore, IInitializeDoc initializeDoc) => throw new NotSupportedException();
            public string ConvertToPdf(byte[] fhirBundle, int serverId, ref string outputFilePath, IInitializeDoc initializeDoc) => throw new NotSupportedException();
            public string ConvertToPdf(byte[] fhirBundle, JObject metadata, ref string outputFilePath, IInitializeDoc initializeDoc) => throw new NotSupportedException();
            public string ConvertToPdf(byte[] fhirBundle, XmlDocument metadata, ref string outputFilePath, IInitializeDoc initializeDoc) => throw new NotSupportedException();
            public string ConvertToPdf(byte[] fhirBundle, IFhirConvertMetadata metadata, ref string outputFilePath, IInitializeDoc initializeDoc) => throw new NotSupportedException();
            public void Dispose() { }
        }

        [Fact]
        public void EReferral_TemplateXmlGoesToTheConverterWithTheDocument()
        {
            string file = Path.Combine(Path.GetTempPath(), "bradelix-tests-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<zadanka><pacient>7001010001</pacient></zadanka>");
            var field = typeof(ComStarter).Assembly.GetType("valvivex.bradelix.Helpers.FhirConverterAdapter").GetField("_converter", BindingFlags.NonPublic | BindingFlags.Static);
            var converter = new RecordingConverter();
            object previous = field.GetValue(null);
            field.SetValue(null, converter);
            try
            {
                Assert.Equal(0, s.Zadanka.ZalozitStr(Program.Relay, $"<data><fhirbundle format=\"path\" fhirtemplatexml=\"&lt;sablona&gt;&lt;pole&gt;pacient&lt;/pole&gt;&lt;/sablona&gt;\">{file}</fhirbundle></data>", out var r));
                Assert.Contains(XElement.Parse(converter.Data).Elements(), e => e.Value == "<sablona><pole>pacient</pole></sablona>");
            }
            finally
            {
                field.SetValue(null, previous);
                File.Delete(file);
            }
        }
    }
}
