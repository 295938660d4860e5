/*
 * Holds one vaccine dose record, fills it from XML and turns it into a JObject. Load reads each
 * field through the Xml wrapper and creates pracovnik on first use. If reading fails, Load logs
 * the exception instead of throwing, so fields set before the failure keep their values. ToJson
 * drops null properties, but uznanaZemeKod, zdravotniPojistovnaKod and poznamka override that and
 * always appear, written as null when empty. LoadFromXml is a static shortcut that creates an
 * instance and calls Load.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Xml;
using System.Runtime.InteropServices;
using valvivex.isin.logger;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.dto
{
    [ComVisible(false)]
    public class DavkaDto
    {
        public DavkaDto()
        {
        }

        public Pracovnik pracovnik { get; set; }
        public string id { get; set; }
        public string vakcinaceId { get; set; }
        public string ockovaciLatkaKod { get; set; }
        public bool uznatJinouZemi { get; set; }

        public DateTime datumVakcinace { get; set; }
        public string typVykonuKod { get; set; }
        public string sarze { get; set; }
        public string aplikacniCestaKod { get; set; }
        public string mistoAplikaceKod { get; set; }
        public DateTime? expirace { get; set; }
        public bool? bezObjednani { get; set; }
        public bool? polovicniDavka { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Include)]
        public string uznanaZemeKod { get; set; }

        /// <summary>
        /// The getter turns an empty string into null, so both "" and an unset value serialise as
        /// "zdravotniPojistovnaKod": null. The member-level Include setting outranks the Ignore
        /// setting used in ToJson. Load never assigns this property.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Include)]
        public string zdravotniPojistovnaKod
        {
            get
            {
                if (this._zdravotniPojistovnaKod != "")
                {
                    return this._zdravotniPojistovnaKod;
                }
                return null;
            }
            set
            {
                this._zdravotniPojistovnaKod = value;
            }
        }


        /// <summary>
        /// The same empty-to-null rule applies here: an empty poznamka element yields "poznamka":
        /// null in the JSON, not "".
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Include)]
        public string poznamka
        {
            get
            {
                if (this._poznamka != "")
                {
                    return this._poznamka;
                }
                return null;
            }
            set
            {
                this._poznamka = value;
            }
        }

        /// <summary>
        /// These are the backing values for the two properties above, and JsonIgnore keeps them out
        /// of the output.
        /// </summary>
        [JsonIgnore]
        string _poznamka { get; set; }
        /// <summary>
        /// reakce is not filled by Load and never appears in the JSON.
        /// </summary>
        [JsonIgnore]
        public string reakce { get; set; }
        [JsonIgnore]
        string _zdravotniPojistovnaKod { get; set; }
        /// <summary>
        /// Proprty
        /// </summary>
        /// <param name="xmlDoc"></param>
        public static DavkaDto LoadFromXml(String xmlDoc)
        {
            DavkaDto dto = new DavkaDto();
            dto.Load(xmlDoc);
            return dto;
        }
        /// <summary>
        /// Proprty
        /// </summary>
        /// <param name="xmlDoc"></param>
        public void Load(String xmlDoc)
        {
            try
            {
                using (var xml = new Xml(xmlDoc))
                {
                    id = xml.SelectSingleNullValue("id");
                    vakcinaceId = xml.SelectSingleNullValue("vakcinaceId");
                    ockovaciLatkaKod = xml.SelectSingleNullValue("ockovaciLatkaKod");
                    // DateTime.Now is passed as the second argument. If the call still returns
                    // null, .Value throws InvalidOperationException; the catch below logs it, and
                    // the fields after this line stay unread.
                    datumVakcinace = xml.SelectSingleDate("datumVakcinace", DateTime.Now).Value;
                    typVykonuKod = xml.SelectSingleNullValue("typVykonuKod");
                    sarze = xml.SelectSingleNullValue("sarze");
                    aplikacniCestaKod = xml.SelectSingleNullValue("aplikacniCestaKod");
                    mistoAplikaceKod = xml.SelectSingleNullValue("mistoAplikaceKod");
                    expirace = xml.SelectSingleDate("expirace");
                    poznamka = xml.SelectSingleNullValue("poznamka");
                    // uznatJinouZemi is a plain bool, so GetValueOrDefault turns a null result
                    // into false. polovicniDavka and bezObjednani stay nullable and are left out
                    // of the JSON when null.
                    uznatJinouZemi = xml.SelectSingleBool("uznatJinouZemi", false).GetValueOrDefault();
                    uznanaZemeKod = xml.SelectSingleNullValue("uznanaZemeKod");
                    polovicniDavka = xml.SelectSingleBool("polovicniDavka");
                    bezObjednani = xml.SelectSingleBool("bezObjednani");
                    // An existing pracovnik is reused, so a second call to Load overwrites its
                    // fields in place rather than replacing the object.
                    if (pracovnik == null)
                    {
                        pracovnik = new Pracovnik();
                    }
                    pracovnik.nrzpCislo = xml.SelectSingleNullValue("pracovnik/nrzpCislo");
                    pracovnik.rodneCislo = xml.SelectSingleNullValue("pracovnik/rodneCislo");
                    pracovnik.jmeno = xml.SelectSingleNullValue("pracovnik/jmeno");
                    pracovnik.prijmeni = xml.SelectSingleNullValue("pracovnik/prijmeni");
                    pracovnik.titulPred = xml.SelectSingleNullValue("pracovnik/titulPred");
                    pracovnik.titulZa = xml.SelectSingleNullValue("pracovnik/titulZa");
                    pracovnik.pcz = xml.SelectSingleNullValue("pracovnik/pcz");
                }
            }
            catch (Exception ee)
            {
                // The exception is logged and not rethrown, so callers such as
                // VakcinaceData.DavkaXmlToJson still get a partly filled object.
                Logger.Exception(ee, true);
            }
        }
        public JObject ToJson()
        {
            var serializationSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            // Properties without their own JsonProperty setting are omitted when null.
            // datumVakcinace and uznatJinouZemi are value types, so they are always written.
            return JObject.Parse(JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, serializationSettings));
        }
    }
}
