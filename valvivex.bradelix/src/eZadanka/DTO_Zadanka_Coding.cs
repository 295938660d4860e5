/*
 * One code entry made of three strings. Each is stored raw and passed through ToJsonValue(true)
 * whenever it is read, so XML, JSON and direct callers all see the processed form. Each is omitted
 * from JSON when that read returns null.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using valvivex.bradelix.Helpers;

using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.eZadanka
{
    [Serializable]
    [ComVisible(false)]
    public class DTO_Zadanka_Coding
    {
        private string _system;
        [XmlElement(ElementName = "system")]
        [JsonProperty(PropertyName = "system", NullValueHandling = NullValueHandling.Ignore)]
        public string System
        {
            get { return this._system.ToJsonValue(true); }
            set { this._system = value; }
        }

        private string _code;
        [XmlElement(ElementName = "code")]
        [JsonProperty(PropertyName = "code", NullValueHandling = NullValueHandling.Ignore)]
        public string Code
        {
            get { return this._code.ToJsonValue(true); }
            set { this._code = value; }
        }

        private string _display;
        [XmlElement(ElementName = "display")]
        [JsonProperty(PropertyName = "display", NullValueHandling = NullValueHandling.Ignore)]
        public string Display
        {
            get { return this._display.ToJsonValue(true); }
            set { this._display = value; }
        }
    }
}
