/*
 * Wraps a SARI report request. The constructor deserializes the caller's XML into Data and records
 * in HlaseniLoaded whether that worked, keeping any failure in LastException. SariServices then
 * reads UrlParams to extend the service path and SaveToJson for the request body, and SaveToXml
 * gives the same Data back as XML.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.isin.logger;
using valvivex.isin.ocko;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.isin.ockovani.modules.hlaseni
{
	[Serializable]
	[ComVisible(false)]
	[Guid("263C2C20-C589-4E55-ABAE-07B5510C88E9")]
	[System.Xml.Serialization.XmlRoot(ElementName = "data")]
	internal class HlaseniSariRequestW : HlaseniSariRequest, IOckoDataWrapper, IOckoRequest
	{
		public bool HlaseniLoaded { get; private set; }
		public Exception LastException { get; private set; }

		/// <summary>
		/// The report number is appended straight to the service path, so "vstupni/" with number
		/// 123 becomes "vstupni/123"; with no number the path is left unchanged.
		/// </summary>
		public string UrlParams => Data.CisloHlaseni ?? "";

		public HlaseniSariRequestW()
		{
			Logger.Method();
		}

		public HlaseniSariRequestW(Xml data) : this()
		{
			// A null document counts as loaded without touching Data, so the caller goes on to
			// send the request instead of returning the load error.
			if (data == null)
				HlaseniLoaded = true;
			else
				HlaseniLoaded = LoadFromXml(data);
		}

		#region IDisposable Support
		/// <inheritdoc />
		public void Dispose()
		{
			if (Disposing) return;
			Disposing = true;
			Data.Dispose();
			Logger.Result();
		}

		/// <inheritdoc />
		public void Clear()
		{
			Logger.Method();
			Data.Clear();
		}

		#endregion

		#region Metody a funkce
		/// <inheritdoc />
		public bool LoadFromString(string xml) => LoadFromXml(new Xml(xml));

		/// <inheritdoc />
		public bool LoadFromXml(Xml xml)
		{
			Logger.Method();
			bool result = false;
			LastException = null;
			try
			{
				var ser = new System.Xml.Serialization.XmlSerializer(typeof(HlaseniSari));
				using (var os = new StringReader(xml.TagNameToLower().OuterXml))
				{
					Data = (HlaseniSari)ser.Deserialize(os);
					result = true;
				}
			}
			catch (Exception e)
			{
				// The failure is kept rather than thrown; SariServices hands LastException to the
				// result wrapper, which reports it as the load error.
				LastException = e;
				Logger.Exception(e, false);
				return false;
			}
			Logger.Result();
			return result;
		}

		/// <inheritdoc />
		public Xml SaveToXml(string root = "result")
		{
			Logger.Method();
			var ser = new System.Xml.Serialization.XmlSerializer(typeof(HlaseniSari));
			string result = "";
			using (var sw = new StringWriter())
			using (XmlWriter writer = XmlWriter.Create(sw))
			{
				ser.Serialize(writer, Data);
				result = sw.ToString();
			}
			return new Xml(result);;
		}

		public JObject SaveToJson()
		{
			Logger.Method();
			// The output is indented and leaves out null members, so unset fields do not appear in
			// the body.
			var settings = new JsonSerializerSettings {Formatting = Newtonsoft.Json.Formatting.Indented, NullValueHandling = NullValueHandling.Ignore};
			return JObject.Parse(JsonConvert.SerializeObject(Data, settings));
		}

		#endregion
	}
}
