/*
 * Request shapes for changing, saving and invalidating a consignment, each with a "data" XML root.
 * Change and save reuse the full DTO_Zasilka; change adds the consignment id and row version, kept
 * out of JSON and tagged as query values "id" and "verze". Invalidation stands alone with the same
 * two values, which it also writes to JSON as "id" and "verzeRadku".
 */
using System;
using System.Xml.Serialization;
using required = System.ComponentModel.DataAnnotations.RequiredAttribute;
using Newtonsoft.Json;
using valvivex.lib;
using valvivex.bradelix.Common;

namespace valvivex.bradelix.DU
{
    #region "Zasilka_Zmenit.cs"
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Zasilka_Zmenit : DTO_Zasilka
    {

        [XmlElement(ElementName = "idzasilky")]
        [JsonIgnore]
        [QueryProperty(QueryName = "id", ChangeKeyToValue = true)]
        public string GuidID { get; set; }

        [XmlElement(ElementName = "verzeradku")]
        [JsonIgnore]
        [QueryProperty(QueryName = "verze", ChangeKeyToValue = true)]
        public string VerzeRadku { get; set; }


    }
    #endregion

    #region "Zasilka_Ulozit.cs"
    /// <summary>
    /// Adds no members; it differs from DTO_Zasilka only in having the "data" XML root.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Zasilka_Ulozit : DTO_Zasilka
    {

    }
    #endregion

    #region "Zasilka_Zneplatnit.cs"
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Zasilka_Zneplatnit
    {
        [XmlElement(ElementName = "idzasilky")]
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]
        [QueryProperty(QueryName = "id", ChangeKeyToValue = true)]
        public string Zasilka_GUID { get; set; }

        [XmlElement(ElementName = "verzeradku")]
        [JsonProperty(PropertyName = "verzeRadku", NullValueHandling = NullValueHandling.Ignore)]
        [QueryProperty(QueryName = "verze", ChangeKeyToValue = true)]
        public string VerzeRadku { get; set; }


    }
    #endregion
}
