/*
 * Turns ISCL submission XML into a Podani_ISCL object and then into JSON. LoadFromXml must succeed
 * before ToJson is called: IsclServices.GetData calls LoadFromXml first and stops if it returns
 * false, and the request it then sends takes its body from ToJson. Failures are kept in
 * LastException rather than thrown.
 */
namespace valvivex.isin.registry.iscl
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Xml.Serialization;
	using valvivex.isin.logger;
	using valvivex.isin.Tools.XmlAdaptor;
	using valvivex.isin.Tools.XmlHelper;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using Newtonsoft.Json.Serialization;

	/// <inheritdoc cref="IDisposable"/>
	/// <inheritdoc cref="IIsclDataProvider"/>
	/// <summary>
	/// Poskytuje rozhraní pro zpracování a předání poadaných dat ISCL.
	/// </summary>
	[System.Runtime.InteropServices.Guid("FE7196B5-73AE-4BB2-A52E-33CABB12E742")]
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class IsclPodaniProvider : IIsclDataProvider, IDisposable
	{
		#region Static & Application protocol

		internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(IsclPodaniProvider).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(IsclPodaniProvider)}", "1");

		/// <inheritdoc/>
		public bool DataLoaded { get; private set; } = false;

		/// <inheritdoc/>
		private Podani_ISCL Data { get; set; } = null;

		/// <inheritdoc/>
		public Exception LastException { get; private set; } = null;

		/// <inheritdoc/>
		public bool Disposing { get; private set; } = false;

		/// <inheritdoc/>
		public IIsclResponseProvider Response { get; private set; } = null;

		/// <inheritdoc/>
		public IsclPodaniProvider() : base() { Logger.Method(ssIntf); }

		/// <inheritdoc/>
		public IsclPodaniProvider(IIsclResponseProvider responseProvider) : base()
		{
			Logger.Method(ssIntf);
			Response = responseProvider;
		}

		/// <inheritdoc/>
		public void Dispose()
		{
			if (Disposing)
				return;

			this.Disposing = true;

			this.Data?.Dispose();

			Logger.Result(ssIntf);
		}

		/// <inheritdoc/>
		public JObject ToJson()
		{
			Logger.Method(ssIntf);
			var settings = new JsonSerializerSettings
			{
				Formatting = Newtonsoft.Json.Formatting.Indented,
				NullValueHandling = NullValueHandling.Ignore
			};

			// Null properties are dropped. The indented text is parsed again, so its formatting
			// does not reach the JObject. If Data is still null, the serializer writes null, and
			// JObject.Parse rejects that by throwing.
			return JObject.Parse(JsonConvert.SerializeObject(this.Data, settings));
		}

		/// <inheritdoc/>
		public bool LoadFromXml(Xml xmlData)
		{
			Logger.Method(ssIntf);
			var lRet = false;
			this.DataLoaded = false;
			this.LastException = null;

			try
			{
				var xs = new XmlSerializer(typeof(Podani_ISCL));

				// Tag names are lowercased first because the DTO element names, such as those in
				// Pacient_ISCL, are lowercase, and XmlSerializer matches names case-sensitively.
				using (var sr = new StringReader(XmlHelper.TagNameToLower(xmlData).OuterXml))
				{
					this.Data = (Podani_ISCL)xs.Deserialize(sr);

					lRet = this.DataLoaded = true;
				}
			}
			catch (Exception e)
			{
				// On failure, Data keeps any object from an earlier successful load while
				// DataLoaded stays false. The method then returns without writing the result log
				// entry.
				this.LastException = e;
				Logger.Exception(e, false);
				return lRet;
			}

			Logger.Result(ssIntf);
			return lRet;
		}
		#endregion
	}
}
