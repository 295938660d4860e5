using valvivex.bradelix.Common;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.DU
{
  /// <summary>
  /// Služba ve slouží pro odeslání zprávy elektronické komunikace
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_DU_Zasilka_Ulozit : DTO_DU_Zasilka
  {
  }
}
