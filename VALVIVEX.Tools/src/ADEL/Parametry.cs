using VALVIVEX.Tools.Helpers;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Třída obsahuje informace pro zobrazení panelů v AIS s informacemi z ADELu.
    /// </summary>
    /// <remarks><para>Třída je serializovatelná, takže je možné si třídu uložit jako pohodlně parsovatelný obsah souboru do filesystému nebo do jiného přenositelného média.</para>
    /// <para>Třída obsahuje několik veřejných pro serializaci potřebných proměnných, které v dotazech nemají být použity samostatně. Tyto proměnné ale nelze skrýt přes atribut <see cref="EditorBrowsableAttribute"/>proto přidáván zákaz jejich generování.</para></remarks>
    [Serializable, ComVisible(false)]
    public class ParametryAisSettings
    {
        /// <summary>
        /// Zobrazení textové informace o aktualizaci kartotečního listu.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public bool Clickbox { get; set; }
        /// <summary>
        /// Pomocná proměnná pro serializaci <see cref="Clickbox"/>.
        /// </summary>
        [XmlElement("clickbox")]
        [JsonProperty("clickbox")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ClickboxStr
        {
            // Serialized as "true" or "false" in lowercase, so XML and JSON carry the same
            // spelling that the setter accepts back.
            get { return Clickbox.ToString().ToLower(); }
            // Only "1" or "true" in any letter case gives true; any other text, including an empty
            // string, gives false. A null value throws on ToLower.
            set { Clickbox = new[] { "1", "true" }.Contains(value.ToLower()); }
        }
        /// <summary>
        /// Úroveň priority zobrazení textové informace.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("clickbox_level", NullValueHandling = NullValueHandling.Ignore)]
        public int? ClickboxLevel { get; set; }
        /// <summary>
        /// Pomocná proměnná pro serializaci <see cref="ClickboxLevel"/>.
        /// </summary>
        [XmlElement("clickbox_level")]
        [JsonIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ClickboxLevelStr
        {
            // Written to XML only while Clickbox is on, so a level without its box is never
            // stored.
            get
            {
                // Returning null makes XmlSerializer leave out the clickbox_level element.
                if (!Clickbox) return null;
                // With Clickbox on but no level set, this yields an empty string, not a missing
                // element.
                return ClickboxLevel.ToString();
            }
            set
            {
                // An empty or missing value leaves the previous ClickboxLevel as it was instead of
                // clearing it.
                if (value.IsNotNullOrEmpty()) ClickboxLevel = ConversionHelper.ToInt(value);
            }
        }

        /// <summary>
        /// Povolení zobrazení informací pro eDavky.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public bool Edavky { get; set; }
        /// <summary>
        /// Pomocná proměnná pro serializaci <see cref="Edavky"/>.
        /// </summary>
        [XmlElement("edavky")]
        [JsonProperty("eDavky")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string EdavkyStr
        {
            // Same lowercase "true"/"false" round trip as ClickboxStr; the JSON name "eDavky"
            // differs in case from the XML name "edavky".
            get { return Edavky.ToString().ToLower(); }
            // Accepts "1" or "true" in any case; everything else reads as false.
            set { Edavky = new[] { "1", "true" }.Contains(value.ToLower()); }
        }

        /// <summary>
        /// Povolení práce s assistantem.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public bool AssistantPl { get; set; }
        /// <summary>
        /// Pomocná proměnná pro serializaci <see cref="AssistantPl"/>.
        /// </summary>
        [XmlElement("assistantpl")]
        [JsonProperty("assistantPL")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string AssistantPlStr
        {
            // The JSON key is "assistantPL" and the XML element is "assistantpl", so both
            // spellings must be kept when renaming.
            get { return AssistantPl.ToString().ToLower(); }
            set { AssistantPl = new[] { "1", "true" }.Contains(value.ToLower()); }
        }

        /// <summary>
        /// Povolení zobrazení informací pro eNeschopenky.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public bool EPN { get; set; }
        /// <summary>
        /// Pomocná proměnná pro serializaci <see cref="EPN"/>.
        /// </summary>
        [XmlElement("epn")]
        [JsonProperty("ePN")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string EpnStr
        {
            // The JSON key "ePN" and the XML element "epn" differ only in case.
            get { return EPN.ToString().ToLower(); }
            set { EPN = new[] { "1", "true" }.Contains(value.ToLower()); }
        }

        /// <summary>
        /// Povolení zobrazení informací pro b2b.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public bool B2B { get; set; }
        /// <summary>
        /// Pomocná proměnná pro serializaci <see cref="B2B"/>.
        /// </summary>
        [XmlElement("b2b")]
        [JsonProperty("b2b")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string B2BStr
        {
            get { return B2B.ToString().ToLower(); }
            set { B2B = new[] { "1", "true" }.Contains(value.ToLower()); }
        }

        /// <summary>
        /// Povolení zobrazení informací pro ePařefa.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public bool Eparafa { get; set; }
        /// <summary>
        /// Pomocná proměnná pro serializaci <see cref="Eparafa"/>.
        /// </summary>
        [XmlElement("eparafa")]
        [JsonProperty("eParafa")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string EparafaStr
        {
            // The JSON key "eParafa" and the XML element "eparafa" name the same flag.
            get { return Eparafa.ToString().ToLower(); }
            set { Eparafa = new[] { "1", "true" }.Contains(value.ToLower()); }
        }

        /// <summary>
        /// Povolení zobrazení informací pro LIO.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public bool DrugInteraction { get; set; }
        /// <summary>
        /// Pomocná proměnná pro serializaci <see cref="DrugInteraction"/>.
        /// </summary>
        [XmlElement("lio")]
        [JsonProperty("drugInteraction")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DrugInteractionStr
        {
            // The XML element is "lio" but the JSON key is "drugInteraction"; the two formats do
            // not share a name here.
            get { return DrugInteraction.ToString().ToLower(); }
            set { DrugInteraction = new[] { "1", "true" }.Contains(value.ToLower()); }
        }

        /// <summary>
        /// Povolení zobrazení informací pro ObjednávkovouKnihu.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public bool AppointmentBook { get; set; }
        /// <summary>
        /// Pomocná proměnná pro serializaci <see cref="AppointmentBook"/>.
        /// </summary>
        [XmlElement("appointmentBook")]
        [JsonProperty("appointmentBook")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string AppointmentBookStr
        {
            get { return AppointmentBook.ToString().ToLower(); }
            set { AppointmentBook = new[] { "1", "true" }.Contains(value.ToLower()); }
        }

        /// <summary>
        /// Povolení zobrazení informací pro CGMesky.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public bool CGMesky { get; set; }
        /// <summary>
        /// Pomocná proměnná pro serializaci <see cref="CGMesky"/>.
        /// </summary>
        [XmlElement("cgmesky")]
        [JsonProperty("valvivexSms")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string CGMeskyStr
        {
            // The XML element "cgmesky" and the JSON key "valvivexSms" differ, so a stored file
            // and a service payload use different names for this flag.
            get { return CGMesky.ToString().ToLower(); }
            // Accepts "1" or "true" in any case; everything else reads as false.
            set { CGMesky = new[] { "1", "true" }.Contains(value.ToLower()); }
        }
    }

    /// <summary>
    /// A name and value pair that is written as "name" and "value" in both XML and JSON.
    /// </summary>
    [Serializable, ComVisible(false)]
    public class ParametryMarketingAttributes
    {
        [XmlElement("name")]
        [JsonProperty("name")]
        public string AttributeName { get; set; }

        [XmlElement("value")]
        [JsonProperty("value")]
        public string AttributeValue { get; set; }
    }
}
