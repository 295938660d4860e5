/*
 * Wraps an Hlaseni payload for the request side. The payload is either filled from XML by
 * LoadFromXml or given empty Povolani and AktualniBydliste parts by the parameterless constructor.
 * It is written out as JSON by SaveToJson or as XML by SaveToXml. Data is the only state the
 * wrapper keeps, and a successful load replaces the whole object, so any defaults set earlier are
 * dropped. Dispose is guarded by the inherited Disposing flag and passes on to Data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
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
  [Guid("3B886782-DBD4-4CCE-963C-7427B0E63D2B")]
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  class HlaseniRequestW : HlaseniRequest, ocko.IOckoDataWrapper, ocko.IOckoRequest
  {

    /// <summary>
    /// CisloHlaseni is marked JsonIgnore on Hlaseni, so it never appears in the SaveToJson output
    /// and is exposed through this property instead.
    /// </summary>
    public string UrlParams { get { return Data.CisloHlaseni; } }
    public Exception LastException { get; private set; }
    public bool HlaseniLoaded { get; private set; } = true;

    #region constructors, destructors

    public HlaseniRequestW(Xml data) : this()
    {
      // The parameterless constructor runs first. If loading succeeds, Data is replaced and the
      // list and AktualniBydliste created there are discarded. If it fails, they stay and
      // HlaseniLoaded is false.
      HlaseniLoaded = LoadFromXml(data);
    }

    public HlaseniRequestW()
    {
      logger.Method();
      Data.Povolani = new List<Povolani>();
      Data.AktualniBydliste = new AktualniBydliste();
    }

    public void Dispose()
    {
      if (Disposing) return;
      Disposing = true;
      Data.Dispose();
      logger.Result();
    }

    #endregion

    public JObject SaveToJson()
    {
      logger.Method();
      var settings = new JsonSerializerSettings
      {
        Formatting = Newtonsoft.Json.Formatting.Indented,
        NullValueHandling = NullValueHandling.Ignore
      };
      // Key names come from the JsonProperty attributes, and null members are dropped, so a null
      // Poznamka produces no key at all.
      var json = JsonConvert.SerializeObject(this.Data, settings);
      return JObject.Parse(json);
    }

    public Xml SaveToXml(string root = "result")
    {
      logger.Method();
      XmlSerializer ser = new XmlSerializer(typeof(Hlaseni));
      string sResult = "";
      using (StringWriter textWriter = new StringWriter())
      {
        using (XmlWriter xmlWriter = XmlWriter.Create(textWriter))
        {
          ser.Serialize(xmlWriter, Data);
          sResult = textWriter.ToString();
        }
      }
      return new Xml(sResult);
    }

    public bool LoadFromXml(Xml xml)
    {
      logger.Method();
      bool result = false;
      try
      {
        XmlSerializer ser = new XmlSerializer(typeof(Hlaseni));
        // Every element name declared on Hlaseni is lowercase, and XmlSerializer matches names
        // case-sensitively, so the input goes through TagNameToLower before deserializing.
        using (StringReader textReader = new StringReader(xml.TagNameToLower().OuterXml))
        {
          // Data is assigned only after Deserialize returns, so a failed load leaves the previous
          // payload in place.
          Data = (Hlaseni)ser.Deserialize(textReader);
          result = true;
        }
      }
      catch (Exception ex)
      {
        logger.Exception(ex, false);
        return false;
      }
      logger.Result();
      return result;
    }

    public bool LoadFromString(string xml)
    {
      return LoadFromXml(new Xml(xml));
    }

    public void Clear()
    {
      logger.Method();
      Data.Clear();
    }
  }
}
