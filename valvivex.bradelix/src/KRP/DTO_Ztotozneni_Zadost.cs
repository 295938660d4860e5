/*
 * Collects four values from XML under a "data" root, and Json.NET ignores every one of them.
 * Soubor returns the bytes of the file named by FilePath.
 */
using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_Ztotozneni_Zadost
  {
    #region Properties

    [XmlElement(ElementName = "registrovatodber"), JsonIgnore]
    public Boolean RegistrovatOdber { get; set; }

    [XmlElement(ElementName = "uzivateljmenoprijmeni"), JsonIgnore]
    public string UzivatelJmenoPrijmeni { get; set; }

    [XmlElement(ElementName = "uzivatellogin"), JsonIgnore]
    public string UzivatelLogin { get; set; }

    [XmlElement(ElementName = "file"), JsonIgnore]
    public string FilePath { get; set; }

    [XmlIgnore, JsonIgnore]
    public byte[] Soubor
    {
      get
      {
        // The file is read again on each access, with nothing cached. File.Exists is false for a
        // null or missing path, so Soubor then returns null.
        return File.Exists(this.FilePath) ? File.ReadAllBytes(this.FilePath) : null;
      }
    }
    #endregion Properties
  }
}
