/*
 * Describes an attachment by a file path carried as the XML text of a priloha element. Setting
 * Value checks that the file exists and then builds a DetectedFileInfo from it. The JSON-only
 * members mimeType, dataBase64, velikostB and HashSha256 are all read from that info object. They
 * stay null, and so are omitted from JSON, until a path to an existing file has been accepted.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "priloha")]
    public class DTO_ELP_Priloha
    {
        private string _nazev;
        [XmlAttribute("nazev")]
        [JsonProperty("nazev", NullValueHandling = NullValueHandling.Ignore)]
        public string Nazev
        {
            get => _nazev.ToJsonValue(true);
            set => _nazev = value;
        }
        
        private string _fileName;
        private DetectedFileInfo _souborInfo;

        [XmlText()]
        [JsonIgnore]
        public string Value
        {
            get => _fileName;
            set
            {
                // A path to a missing file is dropped without an error: the earlier file name and
                // info are kept, so assigning a bad path after a good one leaves the good one in
                // place.
                if (!File.Exists(value))
                    return;

                _fileName = value;

                _souborInfo = new DetectedFileInfo(value);
            }
        }

        /// <summary>
        /// These four members are read-only and XmlIgnore, so they only appear in JSON output, and
        /// each reflects the file last accepted by Value.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("mimeType", NullValueHandling = NullValueHandling.Ignore)]
        public string MimeType => _souborInfo?.Mine;

        [XmlIgnore]
        [JsonProperty("dataBase64", NullValueHandling = NullValueHandling.Ignore)]
        public string ContentAsBase64 => _souborInfo?.ContentBase64;

        [XmlIgnore]
        [JsonProperty("velikostB", NullValueHandling = NullValueHandling.Ignore)]
        public long? Size => _souborInfo?.LongSize;

        [XmlIgnore]
        [JsonProperty("HashSha256", NullValueHandling = NullValueHandling.Ignore)]
        public string Hash => _souborInfo?.Hash;
    }
}
