/*
 * The root of every screening participation request, holding the record id and its version.
 * Neither value goes into the JSON body. The id is bound to a URL path segment and a header, and
 * the version is sent as the If-Match header.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    public abstract class DTO_SZZ_ScreeningUcast_Ident : DTO_Common_HeaderItems
    {
        /// <summary>
        /// The backing fields keep the raw values, while the getters return them passed through
        /// ToJsonValue with quotes forced.
        /// </summary>
        private string _id;
        private string _verze;

        [JsonIgnore]
        [XmlElement(ElementName = "id")]
        [PathProperty(PathName = "id")]
        [HeaderProperty(HeaderKey = "id")]
        public string Id
        {
            // The quoted form is what the path and "id" header bindings read, so callers see the
            // converted value, not what they assigned.
            get { return _id.ToJsonValue(forceQuotes: true); }
            set { _id = value; }
        }

        [JsonIgnore]
        [XmlElement(ElementName = "verze")]
        [HeaderProperty(HeaderKey = "If-Match")]
        public string Verze
        {
            // Because this is sent as If-Match, the server can tie the change to the version the
            // client last read.
            get { return _verze.ToJsonValue(forceQuotes: true); }
            set { _verze = value; }
        }
    }
}
