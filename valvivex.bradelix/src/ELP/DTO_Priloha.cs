/*
 * Turns a file path read as XML text into a JSON attachment. Setting Value builds a
 * DetectedFileInfo, and the MIME type, Base64 content, size and hash properties all read from it.
 * The nazev attribute passes through to both formats.
 */
using System;
using System.IO;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [System.Serializable]
    [XmlRoot(ElementName = "priloha")]
    public class DTO_Priloha
    {
        private string _fileName;
        private DetectedFileInfo _souborInfo;

        [XmlAttribute("nazev")]
        [JsonProperty(PropertyName = "nazev", NullValueHandling = NullValueHandling.Ignore)]
        public string Nazev { get; set; }
        
        [XmlText]
        [JsonIgnore]
        public string Value { 
            get => _fileName; 
            set {
                // A path to a file that does not exist is ignored without error and the earlier
                // state is kept, so with no file set the content members stay null and are left
                // out of the JSON.
                if (!File.Exists(value)) return;
                _fileName = value;
                _souborInfo = new DetectedFileInfo(value);
            }
}

        [XmlIgnore]
        [JsonProperty(PropertyName = "mimeType", NullValueHandling = NullValueHandling.Ignore)]
        public string MimeType { get => _souborInfo?.Mine; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "dataBase64", NullValueHandling = NullValueHandling.Ignore)]
        public string ContentAsBase64 { get => _souborInfo?.ContentBase64; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "velikostB", NullValueHandling = NullValueHandling.Ignore)]
        public long? Size { get => _souborInfo?.LongSize; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "HashSha256", NullValueHandling = NullValueHandling.Ignore)]
        public string Hash { get => _souborInfo?.Hash; }
    }
}
