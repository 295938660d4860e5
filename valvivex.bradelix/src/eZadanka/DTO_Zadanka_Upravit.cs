/*
 * Standalone payload under the XML root data that carries its own Id and version in the body,
 * unlike the DTO_Zadanka_Zaznam descendants. It adds the Upraveny-prefixed members of string,
 * code-list item, list and document types. The class carries an Obsolete attribute, so every
 * reference to it raises a warning.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Common;
using Newtonsoft.Json;

namespace valvivex.bradelix.eZadanka
{
    [ComVisible(false)]
    [Serializable]
    [XmlRoot("data")]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_Upravit
    {
        /// <summary>
        /// Id and Verze are read through ToJsonValue(convertToString: true), while the backing
        /// fields keep whatever was set.
        /// </summary>
        private string _id;
        [XmlElement(ElementName = "id")]
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id
        {
            get { return _id.ToJsonValue(convertToString: true); }
            set { _id = value; }
        }

        private string _verze;
        /// <summary>
        /// The XML and JSON names differ here: the element is verze but the JSON property is
        /// verzeRadku, so renaming one side does not rename the other.
        /// </summary>
        [XmlElement(ElementName = "verze")]
        [JsonProperty("verzeRadku", NullValueHandling = NullValueHandling.Ignore)]
        public string Verze
        {
            get { return _verze.ToJsonValue(convertToString: true); }
            set { _verze = value; }
        }

        private string _upravenyPacient;
        [XmlElement(ElementName = "upravenypacient")]        
        [JsonProperty("upravenyPacient", NullValueHandling = NullValueHandling.Ignore)]
        public string UpravenyPacient
        {
            get { return _upravenyPacient.ToJsonValue(convertToString: true); }
            set { _upravenyPacient = value; }
        }

        private string _upravenyPrijemce;
        [XmlElement(ElementName = "upravenyprijemce")]
        [JsonProperty("upravenyPrijemce", NullValueHandling = NullValueHandling.Ignore)]
        public string UpravenyPrijemce
        {
            get { return _upravenyPrijemce.ToJsonValue(convertToString: true); }
            set { _upravenyPrijemce = value; }
        }

        [XmlElement(ElementName = "upravenyprijemcetyp")]
        [JsonProperty("upravenyPrijemceTyp", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku UpravenyPrijemceTyp { get; set; }

        [XmlElement(ElementName = "upravenapriorita")]
        [JsonProperty("upravenaPriorita", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku UpravenaPriorita { get; set; }

        /// <summary>
        /// XmlElement on a list writes one upravenevzorky element per item with no wrapper, unlike
        /// the XmlArray members elsewhere. JSON writes an array, which is omitted when null.
        /// </summary>
        [XmlElement(ElementName = "upravenevzorky")]
        [JsonProperty("upraveneVzorky", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_Vrozek> UpraveneVzorkyList { get; set; }

        [XmlElement(ElementName = "upravenydokument")]
        [JsonProperty("upravenyDokument", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_Dokument UpravenyDokument { get; set; }
    }
}
