/*
 * Request wrapper for the current-report listing. The constructor deserializes the data XML into
 * VypisRequestData and sets HlaseniLoaded, and SariServices.AktualniVypis then reads UrlParams to
 * finish the GET path.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using System.Text;
using valvivex.isin.logger;
using valvivex.isin.ocko;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.isin.ockovani.modules.hlaseni
{
	[Serializable]
	[ComVisible(false)]
	[Guid("827DA76F-42C7-4D5B-B503-466AA29C4110")]
	internal partial class VypisRequestW : VypisRequest, IOckoDataWrapper, IOckoRequest
	{
		public bool HlaseniLoaded { get; private set; }
		public Exception LastException { get; private set; }

		/// <summary>
		/// An episode number selects the path "/" plus that number. Without one, a query is built
		/// from the provider, the start date and the optional end date and type, with dates
		/// formatted yyyy-MM-dd. For example, Pcz 123 with only a start date gives
		/// "?poskytovatelPCZ=123&amp;datumHlaseniOd=" followed by that date.
		/// </summary>
		public string UrlParams {
			get {
				var result = new StringBuilder();
				if (Data.cisloEpizody != null)
					result.Append($"/{Data.cisloEpizody}");
				else {
					result.Append($"?poskytovatelPCZ={Data.Pcz}");
					// The start-date parameter is always present; a null date leaves its value
					// empty.
					result.Append($"&datumHlaseniOd={Data.HlaseniOd?.ToString("yyyy-MM-dd")}");
					if (Data.HlaseniDo != null)
						result.Append($"&datumHlaseniDo={Data.HlaseniDo?.ToString("yyyy-MM-dd")}");
					if(Data.HlaseniTyp!=null)
						result.Append($"&typHlaseniSARI={Data.HlaseniTyp}");
				}
				return result.ToString();
			}
		}

		public VypisRequestW()
		{
			Logger.Method(ssIntf);
		}

		public VypisRequestW(Xml data) : this()
		{
			// Loaded when the data XML is present and it deserializes.
			HlaseniLoaded = data != null && LoadFromXml(data);
		}

		#region IDisposable Support

		/// <inheritdoc />
		public void Dispose()
		{
			if (Disposing) return;
			Disposing = true;
			Logger.Result();
		}

		/// <inheritdoc />
		public void Clear()
		{
			Logger.Method(ssIntf);
		}

		#endregion

		#region Metody a funkce

		/// <inheritdoc />
		public bool LoadFromString(string xml) => LoadFromXml(new Xml(xml));

		/// <inheritdoc />
		public bool LoadFromXml(Xml xml)
		{
			Logger.Method(ssIntf);
			bool result = false;
			LastException = null;
			try
			{
				var ser = new System.Xml.Serialization.XmlSerializer(typeof(VypisRequestData));
				using (var os = new StringReader(xml.TagNameToLower().OuterXml))
				{
					Data   = (VypisRequestData)ser.Deserialize(os);
					result = true;
				}
			}
			catch (Exception e)
			{
				// The failure is kept for the result wrapper and reported through false, and Data
				// keeps its previous value because the assignment never ran.
				LastException = e;
				Logger.Exception(e, false);
				return false;
			}
			Logger.Result(ssIntf);
			return result;
		}

		/// <inheritdoc />
		public JObject SaveToJson()
		{
			// No body is built here; AktualniVypis uses GET, and Send passes no body for GET.
			return null;
		}

		#endregion
	}
}
