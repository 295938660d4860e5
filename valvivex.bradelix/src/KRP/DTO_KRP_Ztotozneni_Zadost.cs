/*
 * Input for a KRP identification request that is bound from XML only; every property carries
 * JsonIgnore, so none is written as JSON. Besides the flag and user fields, it holds a file path,
 * and Soubor loads that file's contents on demand.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
  [System.Serializable, ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_KRP_Ztotozneni_Zadost
  {
    [XmlElement(ElementName = "registrovatodber")]
    [JsonIgnore]
    public bool RegistrovatOdber { get; set; }

    private string _uzivatelJmenoPrijmeni;
    [XmlElement(ElementName = "uzivateljmenoprijmeni")]
    [JsonIgnore]
    public string UzivatelJmenoPrijmeni { get { return _uzivatelJmenoPrijmeni.ToJsonValue(); } set { _uzivatelJmenoPrijmeni = value; } }

    private string _uzivatelLogin;
    [XmlElement(ElementName = "uzivatellogin")]
    [JsonIgnore]
    public string UzivatelLogin { get { return _uzivatelLogin.ToJsonValue(); } set { _uzivatelLogin = value; } }

    private string _filePath;
    [XmlElement(ElementName = "file")]
    [JsonIgnore]
    public string FilePath { get { return _filePath.ToJsonValue(); } set { _filePath = value; } }

    [XmlIgnore]
    [JsonIgnore]
    public byte[] Soubor
    {
      get
      {
        // File.Exists returns false for a missing file and also for a null, empty or invalid path,
        // so each of these gives null instead of an exception. The path checked is the ToJsonValue
        // result, not the raw field.
        if (!File.Exists(FilePath))
          return null;

        // Every access reads the whole file again. Read errors such as denied access still throw.
        return File.ReadAllBytes(FilePath);
      }
    }
  }
}
