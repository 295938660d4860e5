/*
 * Nested object placed in DTO_Zadanka_Hlavicka.Zadatel that holds three string identifiers. Each
 * is stored raw, read back through ToJsonValue(convertToString: true), and dropped from JSON when
 * that result is null.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// There is no XmlRoot here. As a nested object, its element name comes from the zadatel member
    /// of DTO_Zadanka_Hlavicka, so renaming that XmlElement changes this object's tag.
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    public class DTO_Zadanka_Zadatel
    {
        private string _poskytovatel;
        [XmlElement(ElementName = "poskytovatel")]
        [JsonProperty("poskytovatel", NullValueHandling = NullValueHandling.Ignore)]
        public string Poskytovatel
        {
            get { return _poskytovatel.ToJsonValue(convertToString: true); }
            set { _poskytovatel = value; }
        }
        private string _autor;
        [XmlElement(ElementName = "autor")]
        [JsonProperty("autor", NullValueHandling = NullValueHandling.Ignore)]
        public string Autor
        {
            get { return _autor.ToJsonValue(convertToString: true); }
            set { _autor = value; }
        }
        private string _zdravotnickyPracovnik;
        [XmlElement(ElementName = "zdravotnickypracovnik")]
        [JsonProperty("zdravotnickyPracovnik", NullValueHandling = NullValueHandling.Ignore)]
        public string ZdravotnickyPracovnik
        {
            get { return _zdravotnickyPracovnik.ToJsonValue(convertToString: true); }
            set { _zdravotnickyPracovnik = value; }
        }
    }
}
