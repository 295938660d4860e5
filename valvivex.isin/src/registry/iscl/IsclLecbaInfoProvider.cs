/*
 * Turns an Xml document into a LecbaInfo_ISCL through XmlSerializer and returns it as a JObject,
 * as an IIsclDataProvider. LoadFromXml fills the private Data and sets DataLoaded and
 * LastException. ToJson reads Data, so it depends on an earlier successful load. Dispose disposes
 * Data once.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.isin.Tools;
using System.Xml.Serialization;
using System.IO;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;
using System.Xml;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using jdLinq = Newtonsoft.Json.JsonConvert;

namespace valvivex.isin.registry.iscl
{
	using logger = valvivex.isin.logger.Logger;
	[ComVisible(false)]
	[Guid("D6176A56-A71E-400D-9607-326E73A70ECC")]
	internal class IsclLecbaInfoProvider : IIsclDataProvider, IDisposable
	{
		private LecbaInfo_ISCL Data { get; set; }
		public Exception LastException { get; private set; }
		public bool DataLoaded { get; private set; }
		public bool Disposing { get; private set; }
		public IIsclResponseProvider Response { get; private set; }
		public IsclLecbaInfoProvider(IIsclResponseProvider responseProvider)
		{
			logger.Method(ssIntf);
			Response = responseProvider;
		}
		/// <summary>
		/// This constructor leaves Response null; only the other constructor sets it.
		/// </summary>
		public IsclLecbaInfoProvider()
		{
			logger.Method(ssIntf);
		}
		public void Dispose()
		{
			if (Disposing)
				return;
			Disposing = true;
			Data?.Dispose();
			logger.Result(ssIntf);
		}
		public JObject ToJson()
		{
			logger.Method(ssIntf);
			JsonSerializerSettings set = new JsonSerializerSettings
			{
				Formatting = Newtonsoft.Json.Formatting.Indented,
				NullValueHandling = NullValueHandling.Ignore
			};
			// Serializes to text and parses it back to get a JObject; with no Pacient the flattened
			// patient properties are left out, and the birth date is the default date.
			return JObject.Parse(jdLinq.SerializeObject(Data, set));
		}
		public bool LoadFromXml(Xml xmlData)
		{
			logger.Method(ssIntf);
			bool ok = false;
			// Both status values are reset first so that a failed load does not report the
			// previous load's outcome. Data is replaced only once Deserialize returns, so after a
			// failure it still holds the earlier object.
			DataLoaded = false;
			LastException = null;
			XmlSerializer xd;
			try
			{
				xd = new XmlSerializer(typeof(LecbaInfo_ISCL));
				// The document goes through TagNameToLower before it is deserialized. The element
				// names mapped in LecbaInfo_ISCL are all lower case, such as datumzacatek.
				using (StringReader sr = new StringReader(XmlHelper.TagNameToLower(xmlData).OuterXml))
				{
					Data = (LecbaInfo_ISCL)xd.Deserialize(sr);
					DataLoaded = ok = true;
				}
			}
			catch (Exception e)
			{
				LastException = e;
				logger.Exception(e, false);
				return ok;
			}
			logger.Result(ssIntf);
			return ok;
		}
		internal static System.Diagnostics.BooleanSwitch ssIntf =
			new System.Diagnostics.BooleanSwitch(typeof(IsclLecbaInfoProvider).Name.ToLowerInvariant(),
				$"Protokoluje rozhraní {typeof(IsclLecbaInfoProvider)}",
				"1");
	}
}
