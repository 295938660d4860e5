/*
 * Config part of an intro-screen request, bound to lowercase XML elements under a "config" root
 * and to camelCase JSON names. Server id, name and port start with fixed defaults, which stay in
 * place when the XML omits those elements.
 */
using valvivex.lib.Adel;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL.Advert.DTO
{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "config")]
    public class AdelConfig : IAdelConfig, IDisposable
    {

        #region IAdelConfig Members

        /// <summary>
        /// Defaults to 0. XmlSerializer needs an integer here, and non-numeric text fails the whole
        /// deserialization.
        /// </summary>
        [XmlElement(ElementName = "serverid")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "serverId")]
        public int ServerId { get; set; } = 0;

        [XmlElement(ElementName = "aistype")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "aisType")]
        public string AisType { get; set; }

        [XmlElement(ElementName = "aisurl")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "aisUrl")]
        public string AisUrl { get; set; }

        [XmlElement(ElementName = "servername")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "serverName")]
        public string ServerName
        { get; set; } = "127.0.0.1";

        [XmlElement(ElementName = "serverport")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "serverPort")]
        public string ServerPort
        { get; set; } = "12343";

        [XmlElement(ElementName = "token")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Holds no resources, so disposing does nothing; AdelIntroScreen.Dispose calls it anyway.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
