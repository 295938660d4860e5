using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.Ciselniky
{
  /// <summary>
  /// Služba na stáhnutí číselníku kategorií přístrojové techniky
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_Ciselnik_KategoriePristojoveTechniky
  {
  }
}
