/*
 * A record extending DTO_Common_RecordIdent that carries two identifiers, several code-list items,
 * an issue date, a validity-end date, a repeat id and a list of Zpusobilosti entries. The dates
 * are held as DateTime? and reach XML and JSON only through string proxies in yyyy-MM-dd form.
 * Some JSON keys use NullValueHandling.Include, so a missing value is written as an explicit null.
 * The others use Ignore and are omitted when null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ELP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_ELP_RidickeOpravneni : DTO_Common_RecordIdent
    {
        private string _rid;
        [XmlElement("rid")]
        [JsonProperty("rid", NullValueHandling = NullValueHandling.Include)]
        public string RID { get => _rid.ToJsonValue(true); set => _rid = value; }

        private string _krzpid;
        [XmlElement("krzpid")]
        [JsonProperty("krzpId", NullValueHandling = NullValueHandling.Include)]
        public string KrzpId { get => _krzpid.ToJsonValue(true); set => _krzpid = value; }

        [XmlElement("typakce")]
        [JsonProperty("typAkce", NullValueHandling = NullValueHandling.Include)]
        public DTO_Common_PolozkaCiselniku TypAkce { get; set; }

        /// <summary>
        /// The JSON key odbornostLekare differs from the XML element name odbornost, and unlike the
        /// items above it is omitted when null.
        /// </summary>
        [XmlElement("odbornost")]
        [JsonProperty("odbornostLekare", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Odbornost { get; set; }

        /*
         * Doplnění údajů ŘO o  
            Stav posudku: stav_posudku
            Druh prohlídky, na který se posudek vztahuje: druh_prohlidky, 
            Typ posudku: druh_posudku

        */

        [XmlElement("stavposudku")]
        [JsonProperty("stavPosudku", NullValueHandling = NullValueHandling.Include)]
        public DTO_Common_PolozkaCiselniku StavPosudku { get; set; }

        [XmlElement("druhprohlidky")]
        [JsonProperty("druhProhlidky", NullValueHandling = NullValueHandling.Include)]
        public DTO_Common_PolozkaCiselniku DruhProhlidky { get; set; }

        [XmlElement("druhposudku")]
        [JsonProperty("druhPosudku", NullValueHandling = NullValueHandling.Include)]
        public DTO_Common_PolozkaCiselniku DruhPosudku { get; set; }

        /// <summary>
        /// The typed date is hidden from both serializers; DatumVystaveniAsString is the member
        /// that is actually written and read.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public DateTime? DatumVystaveni { get; set; }

        [XmlElement("datumvystaveni")]
        [JsonProperty("datumVystaveni", NullValueHandling = NullValueHandling.Include)]
        public string DatumVystaveniAsString
        {
            // Only the date part is emitted, so any time of day on DatumVystaveni is lost on
            // serialization, and a null date produces null.
            get => DatumVystaveni?.ToString("yyyy-MM-dd");
            // A null or empty string clears the date. Any other string goes through DateTime.Parse
            // with the current culture, which throws FormatException on text it cannot parse.
            set => DatumVystaveni = string.IsNullOrEmpty(value) ? null : (DateTime?)DateTime.Parse(value);
        }


        [XmlIgnore]
        [JsonIgnore]
        public DateTime? PlatnostDo { get; set; }

        /// <summary>
        /// String proxy for PlatnostDo, using the same format and parsing as
        /// DatumVystaveniAsString; unlike that one, platnostDo is omitted from JSON when no date is
        /// set.
        /// </summary>
        [XmlElement("platnostdo")]
        [JsonProperty("platnostDo", NullValueHandling = NullValueHandling.Ignore)]
        public string PlatnostOdAsString
        {
            get => PlatnostDo?.ToString("yyyy-MM-dd");
            set => PlatnostDo = string.IsNullOrEmpty(value) ? null : (DateTime?)DateTime.Parse(value);
        }

        private string _opakovanyPosudekId;
        [XmlElement("opakovanyposudekid")]
        [JsonProperty("opakovanyPosudekId", NullValueHandling = NullValueHandling.Ignore)]
        public string OpakovanyPosudekId { get => _opakovanyPosudekId.ToJsonValue(true); set => _opakovanyPosudekId = value; }

        /// <summary>
        /// With Include, a null list is written to JSON as an explicit null rather than left out.
        /// </summary>
        [XmlElement("zpusobilosti")]
        [JsonProperty("zpusobilosti", NullValueHandling = NullValueHandling.Include)]
        public List<DTO_ELP_RidicskeOpravneni_Zpusobilosti> Zpusobilosti { get; set; }


    }
}
