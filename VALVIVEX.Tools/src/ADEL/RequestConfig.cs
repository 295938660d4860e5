/*
 * Holds the connection settings of a request, read from XML or JSON. Each setting has one
 * canonical camelCase name that both serializers use. Extra XML-only properties with other
 * capitalizations read and write the same value, so an XML document using any of those spellings
 * fills the canonical property. Token has only its canonical name.
 */
using VALVIVEX.Tools.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Konfigurace žádosti
    /// </summary>
    [ComVisible(false)]
    [XmlRoot(ElementName = "config")]
    public class RequestConfig
    {
        /// <summary>
        /// ID serveru
        /// </summary>
        [XmlElement(ElementName = "serverId")]
        [JsonProperty(PropertyName = "serverId")]
        public string ServerId { get; set; }


        #region Obsolete parsers

        /// <summary>
        /// XmlSerializer writes every public read/write property, so serializing this class also
        /// emits the server ID under each alias element. When reading, a document holding several
        /// spellings keeps the value from the last one read. JsonIgnore keeps the aliases out of
        /// JSON.
        /// </summary>
        [XmlElement(ElementName = "serverID")]
        [JsonIgnore]
        public string _serverID { get => ServerId; set => ServerId = value; }

        [XmlElement(ElementName = "serverid")]
        [JsonIgnore]
        public string _serverid { get => ServerId; set => ServerId = value; }

        [XmlElement(ElementName = "ServerID")]
        [JsonIgnore]
        public string _ServerID { get => ServerId; set => ServerId = value; }

        [XmlElement(ElementName = "ServerId")]
        [JsonIgnore]
        public string _ServerId { get => ServerId; set => ServerId = value; }

        #endregion



        /// <summary>
        /// Název serveru
        /// </summary>
        [XmlElement(ElementName = "serverName")]
        [JsonProperty(PropertyName = "serverName")]
        public string ServerName { get; set; }

        #region Obsolete parsers

        /// <summary>
        /// Same aliasing for the server name: "ServerName" and "servername" both set ServerName.
        /// </summary>
        [XmlElement(ElementName = "ServerName")]
        [JsonIgnore]
        public string _ServerName { get => ServerName; set => ServerName = value; }

        [XmlElement(ElementName = "servername")]
        [JsonIgnore]
        public string _servername { get => ServerName; set => ServerName = value; }

        #endregion



        /// <summary>
        /// Port serveru
        /// </summary>
        [XmlElement(ElementName = "serverPort")]
        [JsonProperty(PropertyName = "serverPort")]
        public string ServerPort { get; set; }

        #region Obsolete parsers

        /// <summary>
        /// Same aliasing for the port, which stays a string, so nothing here checks that it is
        /// numeric.
        /// </summary>
        [XmlElement(ElementName = "ServerPort")]
        [JsonIgnore]
        public string _ServerPort { get => ServerPort; set => ServerPort = value; }

        [XmlElement(ElementName = "serverport")]
        [JsonIgnore]
        public string _serverport { get => ServerPort; set => ServerPort = value; }

        #endregion



        /// <summary>
        /// Typ AIS
        /// </summary>
        [XmlElement(ElementName = "aisType")]
        [JsonProperty(PropertyName = "aisType")]
        public string AisType { get; set; }

        #region Obsolete parsers

        /// <summary>
        /// "aistype" and "AisType" both set AisType.
        /// </summary>
        [XmlElement(ElementName = "aistype")]
        [JsonIgnore]
        public string _aistype { get => AisType; set => AisType = value; }

        [XmlElement(ElementName = "AisType")]
        [JsonIgnore]
        public string _AisType { get => AisType; set => AisType = value; }

        #endregion



        /// <summary>
        /// URL AIS
        /// </summary>
        [XmlElement(ElementName = "aisUrl")]
        [JsonProperty(PropertyName = "aisUrl")]
        public string AisUrl { get; set; }

        #region Obsolete parsers

        /// <summary>
        /// "aisurl" and "AisUrl" both set AisUrl; the value is stored as given, and nothing here
        /// checks that it is a valid URL.
        /// </summary>
        [XmlElement(ElementName = "aisurl")]
        [JsonIgnore]
        public string _aisurl { get => AisUrl; set => AisUrl = value; }

        [XmlElement(ElementName = "AisUrl")]
        [JsonIgnore]
        public string _AisUrl { get => AisUrl; set => AisUrl = value; }

        #endregion



        /// <summary>
        /// Token
        /// </summary>
        [XmlElement(ElementName = "token")]
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

    }
}
