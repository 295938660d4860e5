/*
 * Deserializes an Xml document into a Lecba_ISCL and re-serializes that object to a JObject,
 * behind the IIsclDataProvider interface. LoadFromXml sets Data, DataLoaded and LastException.
 * ToJson serializes whatever Data holds. Dispose passes disposal on to Data, which in turn
 * disposes its Poskytovatel and Pacient.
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
	[Guid("5F8E5A0A-638D-43D4-835D-DD0130940879")]
	internal class IsclLecbaProvider : IIsclDataProvider, IDisposable
	{
		#region Private property
		private Lecba_ISCL Data { get; set; }
		#endregion
		#region Public property
		public Exception LastException { get; private set; }
		public bool DataLoaded { get; private set; }
		public bool Disposing { get; private set; }
		public IIsclResponseProvider Response { get; private set; }

		#endregion
		#region Constructor
		public IsclLecbaProvider(IIsclResponseProvider responseProvider)
		{
			logger.Method(ssIntf);
			Response = responseProvider;
		}
		public IsclLecbaProvider()
		{
			logger.Method(ssIntf);
		}

		#endregion
		#region IDisposable
		public void Dispose()
		{
			if (Disposing)
				return;
			Disposing = true;
			Data?.Dispose();
			logger.Result(ssIntf);
		}

		#endregion
		#region JSON To XMLJSON Methods
		public JObject ToJson()
		{
			logger.Method(ssIntf);
			JsonSerializerSettings set = new JsonSerializerSettings
			{
				Formatting = Newtonsoft.Json.Formatting.Indented,
				NullValueHandling = NullValueHandling.Ignore
			};
			// The indented text is parsed straight back, so its formatting does not survive in the
			// JObject. Null properties marked Ignore are dropped, but Poskytovatel, Pojistovna and
			// Diagnoza stay as explicit nulls because their own JsonProperty sets Include, which
			// overrides the serializer setting.
			return JObject.Parse(jdLinq.SerializeObject(Data, set));
		}
		public bool LoadFromXml(Xml xmlData)
		{
			logger.Method(ssIntf);
			bool ok = false;
			DataLoaded = false;
			LastException = null;

			XmlSerializer xd;
			try
			{
				xd = new XmlSerializer(typeof(Lecba_ISCL));
				// Tags go through TagNameToLower so that they line up with the lower-case names in
				// Lecba_ISCL's XmlElement attributes, for example cislolecby.
				using (StringReader sr = new StringReader(XmlHelper.TagNameToLower(xmlData).OuterXml))
				{
					Data = (Lecba_ISCL)xd.Deserialize(sr);
					DataLoaded = ok = true;
				}
			}
			catch (Exception e)
			{
				LastException = e;
				logger.Exception(e, false);
				// On failure the exception is kept in LastException for the caller, and false is
				// returned without the closing Result log.
				return ok;
			}
			logger.Result(ssIntf);
			return ok;
		}
		#endregion
		#region Static field
		internal static System.Diagnostics.BooleanSwitch ssIntf =
			new System.Diagnostics.BooleanSwitch(typeof(IsclLecbaProvider).Name.ToLowerInvariant(),
				$"Protokoluje rozhraní {typeof(IsclLecbaProvider)}",
				"1");
		#endregion
	}
}
