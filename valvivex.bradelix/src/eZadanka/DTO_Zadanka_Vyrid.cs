/*
 * Inherits Id and VerzeZaznamu from DTO_Zadanka_Zaznam and adds, under the data root, a code-list
 * item with its detail text, a nested DTO_Zadanka_Zasilka, a date-time and two flags. As in
 * DTO_Zadanka_Vyhledat, the date and each flag have a typed member for JSON and a string twin for
 * XML that converts both ways.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    [ComVisible(false)]
    [Serializable]
    [XmlRoot("data")]
    public class DTO_Zadanka_Vyrid : DTO_Zadanka_Zaznam
    {
        [XmlElement(ElementName = "zpusobvyrizenizadanky")]
        [JsonProperty("zpusobVyrizeniZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku ZpusobVyrizeniZadanky { get; set; }

        private string _zpusobVyrizeniUpresneni;
        [XmlElement(ElementName = "zpusobvyrizeniupresneni")]
        [JsonProperty("zpusobVyrizeniUpresneni", NullValueHandling = NullValueHandling.Ignore)]
        public string ZpusobVyrizeniUpresneni
        {
            get { return _zpusobVyrizeniUpresneni.ToJsonValue(convertToString: true); }
            set { _zpusobVyrizeniUpresneni = value; }
        }

        /// <summary>
        /// Nested DTO_Zadanka_Zasilka under vysledek in both formats, omitted from JSON when null.
        /// </summary>
        [XmlElement(ElementName = "vysledek")]
        [JsonProperty("vysledek", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_Zasilka Vysledek { get; set; }

        [XmlIgnore]
        [JsonProperty("datumSkutecneRealizaceVysetreni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumSkutecneRealizaceVysetreni { get; set; }

        /// <summary>
        /// Unlike the date-only search filter, this writes the date and time to the second with a
        /// literal T, with no fractions and no offset. A value that is set passes through
        /// TryToDateTime.
        /// </summary>
        [XmlElement(ElementName = "datumskutecnerealizacevysetreni")]
        [JsonIgnore]
        public string DatumSkutecneRealizaceVysetreniString
        {
            get
            {
                return DatumSkutecneRealizaceVysetreni == null ? null : DatumSkutecneRealizaceVysetreni.Value.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            set
            {
                DatumSkutecneRealizaceVysetreni = value.TryToDateTime();
            }
        }

        [XmlIgnore]
        [JsonProperty("zaslatVysledekPacientovi", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ZaslatVysledekPacientovi { get; set; }

        [XmlElement(ElementName = "zaslatvysledekpacientovi")]
        [JsonIgnore]
        public string ZaslatVysledekPacientoviString
        {
            // Writes the text from bool.ToString, True or False, without lowering it. Null gives
            // null so the element is omitted, and reads go through ToBool.
            get
            {
                return ZaslatVysledekPacientovi == null ? null : ZaslatVysledekPacientovi.ToString();
            }
            set
            {
                ZaslatVysledekPacientovi = value.ToBool();
            }
        }

        [XmlIgnore]
        [JsonProperty("zaslatVysledekPraktikovi", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ZaslatVysledekPraktikovi { get; set; }

        [XmlElement(ElementName = "zaslatvysledekpraktikovi")]
        [JsonIgnore]
        public string ZaslatVysledekPraktikoviString
        {
            // Same pairing as ZaslatVysledekPacientovi, with the same capitalised True or False
            // text.
            get
            {
                return ZaslatVysledekPraktikovi == null ? null : ZaslatVysledekPraktikovi.ToString();
            }
            set
            {
                ZaslatVysledekPraktikovi = value.ToBool();
            }
        }
    }
}
