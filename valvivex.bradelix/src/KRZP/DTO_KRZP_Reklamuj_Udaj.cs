using System;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.KRZP
{
    #region DTO

    /// <summary>
    /// DTO: Data Transfer Object for KRZP_Poziadavek elements that belongs to the request and need to applied for the incomming notification response.
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ComVisible(false)
    , XmlRoot(ElementName = "data")
    ]
    public class DTO_KRZP_Reklamuj_Udaj
    {
        /// <summary>Json serializable: datumReklamace</summary>
        [XmlIgnore, JsonProperty(PropertyName = "datumReklamace", NullValueHandling = NullValueHandling.Ignore), JsonConverter(typeof(DateTimeConverter))]
        public DateTime DatumReklamace { get; set; }
        /// <summary>
        /// Reading throws when the date cannot be parsed; the birth-date DTOs silently use null
        /// instead. The output converts to UTC before adding the literal 'Z': 14:05 local time
        /// comes out as the matching UTC time.
        /// </summary>
        [XmlElement(ElementName = "datumreklamace"), JsonIgnore]
        public string DatumReklamaceString { get { return DatumReklamace.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ"); } set { DateTime dt; if (!DateTime.TryParse(value, out dt)) { throw new Exception("Neplatný formát data v elementu 'datumReklamace'"); } DatumReklamace = dt; } }

        /// <summary>
        /// The complaint text and its justification are both stored raw and passed through
        /// ToJsonValue when read.
        /// </summary>
        private string _popisReklamace;
        /// <summary>Json serializable: popisReklamace</summary>
        [XmlElement(ElementName = "popisreklamace"), JsonProperty(PropertyName = "popisReklamace", NullValueHandling = NullValueHandling.Ignore)]
        public string PopisReklamace { get { return _popisReklamace.ToJsonValue(); } set { _popisReklamace = value; } }

        private string _zduvodneni;
        /// <summary>Json serializable: zduvodneni</summary>
        [XmlElement(ElementName = "zduvodneni"), JsonProperty(PropertyName = "zduvodneni", NullValueHandling = NullValueHandling.Ignore)]
        public string Zduvodneni { get { return _zduvodneni.ToJsonValue(); } set { _zduvodneni = value; } }

        /// <summary>Json serializable: PolozkyReklamace</summary>
        [XmlElement(ElementName = "polozkyreklamace"), JsonProperty(PropertyName = "polozkyReklamace", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_KRZP_PolozkyReklamace PolozkyReklamace { get; set; }

        /// <summary>Json serializable: Reklamujici</summary>
        [XmlElement(ElementName = "reklamujici"), JsonProperty(PropertyName = "reklamujici", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_Reklamujici Reklamujici { get; set; }

        /// <summary>
        /// Here the registry id is named "krzpid" in both XML and JSON, unlike DTO_KRZP_Hledat.
        /// </summary>
        private string _krzpId;
        /// <summary>Json serializable: ID KRZP</summary>
        [XmlElement(ElementName = "krzpid"), JsonProperty(PropertyName = "krzpid", NullValueHandling = NullValueHandling.Ignore)]
        public string KrzpId { get { return _krzpId.ToJsonValue(); } set { _krzpId = value; } }

        /// <summary>
        /// Both storage fields are dropped from JSON when null.
        /// </summary>
        private string _ulozkaId;
        /// <summary>Json serializable: ID Ulozky</summary>
        [XmlElement(ElementName = "ulozkaid"), JsonProperty(PropertyName = "ulozkaId", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaId { get { return _ulozkaId.ToJsonValue(); } set { _ulozkaId = value; } }

        private string _ulozkaRef;
        /// <summary>Json serializable: ulozkaRef</summary>
        [XmlElement(ElementName = "ulozkaref"), JsonProperty(PropertyName = "ulozkaRef", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaRef { get { return _ulozkaRef.ToJsonValue(); } set { _ulozkaRef = value; } }
    }
    #endregion DTO

}
