/*
 * Holds the state shared by the request wrapper: an identifier, an Hlaseni payload that starts
 * empty, an HTTP result holder, and a disposal flag that only subclasses may set.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.isin.ocko;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.isin.ockovani.modules.hlaseni
{
	using logger = valvivex.isin.logger.Logger;
  [ComVisible(false)]
  class HlaseniRequest
  {
    public bool Disposing { get; protected set; }
    public string ID { get; set; }
    public Hlaseni Data { get; protected set; } = new Hlaseni();
    public HttpResultProperty Result { get; set; } = new HttpResultProperty();
  }
}
