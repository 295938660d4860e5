/*
 * Cancellation request for KRP identified by rid, ulozkaId and ulozkaRef. Each is read from an XML
 * element, returned through ToJsonValue and omitted from JSON when null. Nothing here checks that
 * any of the three is filled.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
  [System.Serializable, ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_KRP_Zrusit_Zadost
  {
    private string _rid;
    [XmlElement(ElementName = "rid")]
    [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
    public string RID { get { return _rid.ToJsonValue(); } set { _rid = value; } }

    private string _ulozkaId;
    [XmlElement(ElementName = "ulozkaid")]
    [JsonProperty(PropertyName = "ulozkaId", NullValueHandling = NullValueHandling.Ignore)]
    public string UlozkaId { get { return _ulozkaId.ToJsonValue(); } set { _ulozkaId = value; } }

    private string _ulozkaRef;
    [XmlElement(ElementName = "ulozkaref")]
    [JsonProperty(PropertyName = "ulozkaRef", NullValueHandling = NullValueHandling.Ignore)]
    public string UlozkaRef { get { return _ulozkaRef.ToJsonValue(); } set { _ulozkaRef = value; } }
  }
}
