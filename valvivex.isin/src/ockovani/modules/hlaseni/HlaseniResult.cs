/*
 * Base state for the response wrapper: an identifier, a status code, a description, an HTTP result
 * holder and a disposal flag.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace valvivex.isin.ockovani.modules.hlaseni
{
  class HlaseniResult
  {
    public bool Disposing { get; protected set; }
    public string ID { get; set; }
    public string StatusCode { get; protected set; }
    public string Description { get; protected set; }
    public HttpResultProperty Result { get; set; } = new HttpResultProperty();
  }
}
