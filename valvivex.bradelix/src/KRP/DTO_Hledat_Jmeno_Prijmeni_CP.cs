/*
 * Inherits all members of DTO_Osoba and adds none; only the "data" XML root name sets it apart.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_Hledat_Jmeno_Prijmeni_CP : DTO_Osoba 
  {
  }
}
