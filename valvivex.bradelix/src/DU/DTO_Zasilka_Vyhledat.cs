/*
 * Consignment search criteria, read from a "data" XML root and sent as JSON. Each string filter
 * keeps its raw value in a backing field and reads back as null whenever IsNotNullOrEmpty is false
 * for it; with NullValueHandling.Ignore such filters are then left out of JSON. The two date
 * bounds reach XML through string wrappers that throw on unparsable text, and the DateTime
 * properties are always written to JSON through DateTimeConverter. Paging is an optional nested
 * object.
 */
using valvivex.bradelix.DTO;
using System;
using Newtonsoft.Json;
using valvivex.lib;
using System.Xml.Serialization;
using System.Windows.Forms;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.DU
{
    #region typed

    [Serializable()]
    [XmlRoot("data")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Zasilka_Vyhledat
    {
       private string _pacient;

        [XmlElement(ElementName = "pacient")]
        [JsonProperty(PropertyName = "pacient", NullValueHandling = NullValueHandling.Ignore)]
        public string Pacient
        {
            // The same getter pattern repeats for every string filter below, so whatever
            // IsNotNullOrEmpty rejects is never sent.
            get => !_pacient.IsNotNullOrEmpty() ? null : _pacient;
            set => _pacient = value;
        }


        private string _autor;

        [XmlElement(ElementName = "autor")]
        [JsonProperty(PropertyName = "autor", NullValueHandling = NullValueHandling.Ignore)]
        public string AutorAsString
        {
            get => !_autor.IsNotNullOrEmpty() ? null : _autor;
            set => _autor = value;
        }


        private string _prijemce;

        [XmlElement(ElementName = "prijemce")]
        [JsonProperty(PropertyName = "prijemce", NullValueHandling = NullValueHandling.Ignore)]
        public string Prijemce
        {
            get => !_prijemce.IsNotNullOrEmpty() ? null : _prijemce;
            set => _prijemce = value;
        }

        private string _poskytovatel;

        [XmlElement(ElementName = "poskytovatel")]
        [JsonProperty(PropertyName = "poskytovatel", NullValueHandling = NullValueHandling.Ignore)]
        public string Poskytovatel
        {
            get => !_poskytovatel.IsNotNullOrEmpty() ? null : _poskytovatel;
            set => _poskytovatel = value;
        }

        private string zasilka_guid;
        [XmlElement(ElementName = "idzasilky")]
        [JsonProperty(PropertyName = "idZasilky", NullValueHandling = NullValueHandling.Ignore)]
        public string Zasilka_GUID
        {
            // The XML element is "idzasilky", but the JSON key is "idZasilky".
            get => !zasilka_guid.IsNotNullOrEmpty() ? null : zasilka_guid;
            set => zasilka_guid = value;
        }




        /// <summary>
        /// Non-nullable and with no Ignore handling, so JSON always carries datumOd, which is
        /// DateTime.MinValue if never set.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumOd")]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime DatumOd { get; set; }

        [XmlElement(ElementName = "datumod")]
        [JsonIgnore]
        public string DatumOdAsString
        {
            // Formats with the current culture's default pattern, unlike the "o" format in
            // DTO_Slozka, so the text produced depends on the machine.
            get => DatumOd.ToString();
            set
            {
                // An absent element never calls this setter and leaves DatumOd at
                // DateTime.MinValue; only present but unparsable text throws, and XmlSerializer
                // reports it wrapped in an InvalidOperationException.
                if ((value == null) || (!DateTime.TryParse(value, out DateTime temp)))
                {
                    throw new Exception("Položka 'DatumOd' je povinná.");
                }
                DatumOd = temp;
            }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumDo")]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime DatumDo { get; set; }

        [XmlElement(ElementName = "datumdo")]
        [JsonIgnore]
        public string DatumDoAsString
        {
            get => DatumDo.ToString();
            set
            {
                // Parses through TryToDateTime and checks its nullable result, where DatumOd uses
                // DateTime.TryParse directly; both reject input by throwing.
                var temp = value.TryToDateTime();
                if (!temp.HasValue )
                {
                    throw new Exception("Položka 'DatumDo' je povinná.");
                }
                DatumDo = temp.Value;
            }
        }

        /// <summary>
        /// Left out of JSON when null; page and size live in DTO_Strankovani.
        /// </summary>
        [XmlElement(ElementName = "strankovani")]
        [JsonProperty(PropertyName = "strankovani", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Strankovani Strankovani { get; set; }

    }
    #endregion
}
