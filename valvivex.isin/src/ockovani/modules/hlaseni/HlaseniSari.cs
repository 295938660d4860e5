/*
 * Describes one report as an XML and JSON payload, with its own XML and JSON element names for
 * each property. It nests a PoskytovatelSari created with the object, plus optional PacientSari
 * and AktualniStavH parts that stay null until a caller assigns them. Clear resets the report for
 * reuse by delegating to each nested Clear, and Dispose only marks the object and logs. JSON drops
 * most null properties but always writes pacientRID, datumHlaseni and kodDiagnozy.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

using valvivex.isin.logger;

namespace valvivex.isin.ockovani.modules.hlaseni
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.Guid("7FD54CDC-85F1-46ED-B6B2-82D039465034")]
    [XmlRoot(ElementName = "data")]
    public class HlaseniSari : IDisposable
    {
        /// <summary>
        /// Excluded from both formats so the disposal flag never appears in a serialized report.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public bool Disposing { get; private set; } = false;
        public HlaseniSari() : base()
        {
            // Only logs the call; all state comes from the property initializers, which run before
            // this body.
            logger.Logger.Method();
        }
        public void Dispose()
        {
            // Makes Dispose idempotent, so a second call returns before logging again.
            if (Disposing) return;
            Disposing = true;
            logger.Logger.Result();
        }

        /// <summary>
        /// Pacient and AktualniStavHospitalizace start out null; Clear skips them while they are
        /// unset. CisloEpizody, DatumNarozeni and PrubehHospitalizace keep their values.
        /// DatumHlaseni is reset to the local time now.
        /// </summary>
        public void Clear()
        {
            CisloHlaseni = null;
            PacientRID = null;
            Pacient?.Clear();
            // Called without a null check, relying on Poskytovatel still holding the instance its
            // initializer creates.
            Poskytovatel.Clear();
            DatumHlaseni = DateTime.Now;
            DatumStanoveniDiagnozy = null;
            DatumHospitalizace = null;
            // Reset to an empty string rather than null, unlike the other fields reset here.
            KodDiagnozy = "";
            AktualniStavHospitalizace?.Clear();
            UkonceniHospitalizace = null;
            DatumUkonceniHospitalizace = null;
            KodZpusobuUkonceniHospitalizace = null;
        }

        [XmlElement(ElementName = "cislohlaseni")]
        [JsonProperty(PropertyName = "idHlaseni", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloHlaseni { get; set; }
        [XmlElement(ElementName = "cisloepizody")]
        [JsonProperty(PropertyName = "idEpizody", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloEpizody { get; set; }
        /// <summary>
        /// NullValueHandling.Include makes JSON write pacientRID with a null value instead of
        /// dropping the key when no RID is set.
        /// </summary>
        [XmlElement(ElementName = "pacientrid")]
        [JsonProperty(PropertyName = "pacientRID", NullValueHandling = NullValueHandling.Include)]
        public string PacientRID { get; set; }
        [XmlElement(ElementName = "datumnarozeni")]
        [JsonProperty(PropertyName = "datumNarozeni", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? DatumNarozeni { get; set; }
        /// <summary>
        /// Non-nullable, so every JSON payload carries datumHlaseni; the initializer stamps it at
        /// construction, so a new report holds its creation time.
        /// </summary>
        [XmlElement(ElementName = "datumhlaseni")]
        [JsonProperty(PropertyName = "datumHlaseni", NullValueHandling = NullValueHandling.Include)]
        public DateTime DatumHlaseni { get; set; } = DateTime.Now;
        [XmlElement(ElementName = "poskytovatel")]
        [JsonProperty(PropertyName = "poskytovatel", NullValueHandling = NullValueHandling.Ignore)]
        public PoskytovatelSari Poskytovatel { get; set; } = new PoskytovatelSari();
        [XmlElement(ElementName = "pacient")]
        [JsonProperty(PropertyName = "pacient", NullValueHandling = NullValueHandling.Ignore)]
        public PacientSari Pacient { get; set; }
        [XmlElement(ElementName = "datumstanovenidiagnozy")]
        [JsonProperty(PropertyName = "datumStanoveniDiagnozy", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? DatumStanoveniDiagnozy { get; set; }
        [XmlElement(ElementName = "datumhospitalizace")]
        [JsonProperty(PropertyName = "datumHospitalizace", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? DatumHospitalizace { get; set; }
        [XmlElement(ElementName = "koddiagnozy")]
        [JsonProperty(PropertyName = "kodDiagnozy")]
        public string KodDiagnozy { get; set; }
        [XmlElement(ElementName = "aktualnistavhospitalizace")]
        [JsonProperty(PropertyName = "atualniStavHospitalizace", NullValueHandling = NullValueHandling.Ignore)]
        public AktualniStavH AktualniStavHospitalizace { get; set; }
        [XmlElement(ElementName = "prubehhospitalizace")]
        [JsonProperty(PropertyName = "prubehHospitalizace", NullValueHandling = NullValueHandling.Ignore)]
        public AktualniStavH PrubehHospitalizace { get; set; }
        /// <summary>
        /// UkonceniHospitalizace, its date and its code are nullable and omitted from JSON while
        /// null; Clear nulls all three so a reused report carries no end of hospitalization.
        /// </summary>
        [XmlElement(ElementName = "ukoncenihospitalizace")]
        [JsonProperty(PropertyName = "ukonceniHospitalizace", NullValueHandling = NullValueHandling.Ignore)]
        public bool? UkonceniHospitalizace { get; set; }
        [XmlElement(ElementName = "datumukoncenihospitalizace")]
        [JsonProperty(PropertyName = "datumUkonceniHospitalizace", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? DatumUkonceniHospitalizace { get; set; }
        [XmlElement(ElementName = "kodzpusobuukoncenihospitalizace")]
        [JsonProperty(PropertyName = "kodZpusobuUkonceniHospitalizace", NullValueHandling = NullValueHandling.Ignore)]
        public string KodZpusobuUkonceniHospitalizace { get; set; }
    }
}
