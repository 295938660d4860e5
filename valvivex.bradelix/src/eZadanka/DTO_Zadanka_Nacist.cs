/*
 * Input for loading a request. It inherits from DTO_Zadanka_Zaznam and adds the request code and
 * the document number. The XML root element is named "data".
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// DTO definující vstupní parametr pro metodu Nacist v DTO.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("data")]
    public class DTO_Zadanka_Nacist : DTO_Zadanka_Zaznam
    {
        /// <summary>
        ///Kód žádanky.
        /// </summary>
        private string _kodZadanky;
        /// <summary>
        /// The attributes sit on the property, not on the field above them. Reading KodZadanky
        /// passes the field through ToJsonValue, and a null result is left out of JSON.
        /// </summary>
        [XmlElement(ElementName = "kodzadanky")]
        [JsonProperty(PropertyName = "kodZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public string KodZadanky { get => _kodZadanky.ToJsonValue(); set => _kodZadanky = value; }
        /// <summary>
        ///Číslo dokladu.
        /// </summary>
        private string _cisloDokladu;
        /// <summary>
        /// JSON name "cisloDokladu", XML element "cislodokladu". The getter converts the value
        /// through ToJsonValue.
        /// </summary>
        [XmlElement(ElementName = "cislodokladu")]
        [JsonProperty(PropertyName = "cisloDokladu", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloDokladu { get => _cisloDokladu.ToJsonValue(); set => _cisloDokladu = value; }
    }
}
