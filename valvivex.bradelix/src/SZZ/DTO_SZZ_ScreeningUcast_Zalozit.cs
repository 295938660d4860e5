/*
 * Adds the Rid field to the participation record, used only for create requests. It is serialised
 * into both the XML and the JSON body.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    public abstract class DTO_SZZ_ScreeningUcast_Zalozit : DTO_SZZ_ScreeningUcast_Zaznam
    {
        private string _rid;

        [XmlElement(ElementName = "rid")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "rid")]
        public string Rid
        {
            // Like the other string fields, this returns the stored value passed through
            // ToJsonValue with quotes forced. JSON omits it when that result is null.
            get { return _rid.ToJsonValue(forceQuotes: true); }
            set { _rid = value; }
        }
    }
}
