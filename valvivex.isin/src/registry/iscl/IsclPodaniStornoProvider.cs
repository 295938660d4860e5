/*
 * Follows the same load-then-serialize flow as the submission provider, but uses PodaniStorno_ISCL
 * as the target type. LoadFromXml resets DataLoaded and LastException, deserializes the lowercased
 * XML and flags success. ToJson renders the loaded object, without null members, as the request
 * body.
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
	/// Storno Poadání.
	/// </summary>
	[Guid("E9AB9AAC-2116-4F5E-8FE1-BFAB970DAB72")]
	[ComVisible(false)]
	class IsclPodaniStornoProvider : IIsclDataProvider, IDisposable
	{
		#region Static & Application protocol

		internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(IsclPodaniStornoProvider).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(IsclPodaniStornoProvider)}", "1");

		/// <inheritdoc/>
		public bool DataLoaded { get; private set; } = false;

		/// <inheritdoc/>
		private PodaniStorno_ISCL Data { get; set; } = null;

		/// <inheritdoc/>
		public Exception LastException { get; private set; } = null;

		/// <inheritdoc/>
		public bool Disposing { get; private set; } = false;

		/// <inheritdoc/>
		public IIsclResponseProvider Response { get; private set; } = null;

		/// <inheritdoc/>
		public IsclPodaniStornoProvider() : base() { Logger.Method(ssIntf); }

		/// <inheritdoc/>
		public IsclPodaniStornoProvider(IIsclResponseProvider responseProvider) : base()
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

			// Only the deserialized object is released; the response provider passed to the
			// constructor is not disposed here.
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

			// JObject.Parse throws if Data was never loaded, because the serialized text is then
			// null rather than an object.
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
				var xs = new XmlSerializer(typeof(PodaniStorno_ISCL));

				using (var sr = new StringReader(XmlHelper.TagNameToLower(xmlData).OuterXml))
				{
					this.Data = (PodaniStorno_ISCL)xs.Deserialize(sr);

					// DataLoaded and the return value become true together, and only after
					// Deserialize returns without throwing.
					lRet = this.DataLoaded = true;
				}
			}
			catch (Exception e)
			{
				// The exception is logged and stored instead of rethrown; callers such as
				// IsclServices.GetData check the false return.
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
