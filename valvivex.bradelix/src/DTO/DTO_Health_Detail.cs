/*
 * An empty type whose XML root element is named "data"; it has no members to carry.
 */
using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_Health_Detail 
  {
  }
}
