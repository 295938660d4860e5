/*
 * An attachment whose content comes from a file on disk. XML carries the file path in Soubor. JSON
 * never writes the path and instead writes Data, which reads the file and Base64-encodes it each
 * time it is read. Vytvoreni and VytvoreniString share one creation time: JSON writes the DateTime
 * through DateTimeConverter, and XML writes the "o" round-trip text, which TryToDateTime parses
 * back. Other strings are stored raw and returned through ToJsonValue.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Příloha.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_Priloha
    {
        /// <summary>
        /// Raw content type, returned through ToJsonValue.
        /// </summary>
        private string _typObsahu;
        /// <summary>
        /// Typ přílohy.
        /// </summary>
        [XmlElement(ElementName = "typobsahu")]
        [JsonProperty(PropertyName = "typObsahu", NullValueHandling = NullValueHandling.Ignore)]
        public string TypObsahu { get => _typObsahu.ToJsonValue(); set => _typObsahu = value; }

        /// <summary>
        /// Starts as "cs", so the language is sent even when never set. Setting null turns this
        /// default off.
        /// </summary>
        private string _jazyk = "cs";
        /// <summary>
        /// Kód jazyka
        /// </summary>
        [XmlElement(ElementName = "jazyk")]
        [JsonProperty(PropertyName = "jazyk", NullValueHandling = NullValueHandling.Ignore)]
        public string Jazyk { get => _jazyk.ToJsonValue(); set => _jazyk = value; }

        /// <summary>
        /// Cesta k souboru přílohy na disku.
        /// </summary>
        [XmlElement(ElementName = "soubor")]
        [JsonIgnore]
        public string Soubor { get; set; }

        /// <summary>
        /// Data (přílohy soubor zabalený do bas64)
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "data", NullValueHandling = NullValueHandling.Ignore)]
        public string Data
        {
            // Read-only, so JSON deserialization cannot fill it, and XML ignores it. The only
            // input is the file named by Soubor.
            get
            {
                // A null path or a missing file gives null, and the JSON output then leaves out
                // "data".
                if (Soubor != null && File.Exists(Soubor))
                {
                    // The file is read again on each access, so every serialization reflects the
                    // current file contents.
                    try
                    {
                        // Base64 turns each 3 bytes into 4 characters. For example, a 3-byte file
                        // gives 4 characters, and a 4-byte file gives 8 characters with padding.
                        return Convert.ToBase64String(File.ReadAllBytes(Soubor));
                    }
                    catch (Exception e)
                    {
                        // A read error, such as a lock or a denied access, is logged and does not
                        // propagate. The getter then falls through to null.
                        Logger.Exception(e);
                    }
                }
                // Null here means the attachment is sent without content.
                return null;
            }
        }

        /// <summary>
        /// Raw URL, returned through ToJsonValue.
        /// </summary>
        private string _url;
        /// <summary>
        /// Url.
        /// </summary>
        [XmlElement(ElementName = "url")]
        [JsonProperty(PropertyName = "url", NullValueHandling = NullValueHandling.Ignore)]
        public string Url { get => _url.ToJsonValue(); set => _url = value; }

        /// <summary>
        /// Raw attachment name, returned through ToJsonValue.
        /// </summary>
        private string _nazev;
        /// <summary>
        /// Název.
        /// </summary>
        [XmlElement(ElementName = "nazev")]
        [JsonProperty(PropertyName = "nazev", NullValueHandling = NullValueHandling.Ignore)]
        public string Nazev { get => _nazev.ToJsonValue(); set => _nazev = value; }

        /// <summary>
        /// Datum a čas vytvoření přílohy.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "vytvoreni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? Vytvoreni { get; set; }
        /// <summary>
        /// Datum a čas vytvoření přílohy.
        /// </summary>
        [XmlElement(ElementName = "vytvoreni")]
        [JsonIgnore]
        public string VytvoreniString { get => Vytvoreni?.ToString("o"); set => Vytvoreni = value.TryToDateTime(); }
    }
}
