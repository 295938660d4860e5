/*
 * Builds an IAdelContract from configuration given as a JObject or an XmlDocument. Either
 * constructor stores the configuration as JSON passed through JsonHelper.PropertyNamesToLower.
 * AllocationServer then scans the executing assembly for IAdelContractClient types and creates
 * each in turn. It hands the first one that claims the configured server id the token, system
 * type, URL, host and port. Host and port come from the adelUri app setting when present,
 * otherwise from the config object, and CoreFaktory's Ais values take precedence over both. Any
 * exception during allocation is traced and leaves a null Contract.
 */
using VALVIVEX.Tools.ADEL.Core;
using VALVIVEX.Tools.ADEL.Core.Servers;
using VALVIVEX.Tools.Helpers;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Remoting;

namespace VALVIVEX.Tools.ADEL
{
	/// <summary>
	/// Správce serverů pro práci s ADEL z různých aplikací na různých platformách.
	/// </summary>
	[Description("Třída spravuje připojení ke serverům VALVIVEX Adel.")]
	[ComVisible(false)]
	internal class AdelServerManager : IDisposable
	{
		#region JSON. Not define variable its used for serialization

		private JObject _json { get; set; }
		private JObject json
		{
			get => _json;
			set
			{
				// A null value skips normalization so Dispose can clear the store. Every other
				// value is rewritten before storing, which the lowercase key lookups below rely
				// on.
				if (value != null)
					value = JsonHelper.PropertyNamesToLower(value);
				_json = value;
			}
		}
		/// <summary>
		/// Unlike data, this getter has no guard: a null json or a "config" value that is not an
		/// object throws.
		/// </summary>
		private JObject config { get { return (JObject)json["config"]; } }

		private JObject data
		{
			get
			{
				// A missing json or a "data" value that is not an object yields null instead of
				// throwing.
				try
				{ return (JObject)json["data"]; }
				catch { return null; }
			}
		}

		#endregion JSON

		#region Properties ====================================================

		/// <summary>
		/// Rozhraní ADEL pro práci s lékařským systémem.
		/// </summary>
		public IAdelContract Contract { get; private set; }

		/// <summary>
		/// Název serveru
		/// </summary>
		private string ServerName 
		{
			get 
			{
				// The adelUri app setting overrides the JSON, and a present but malformed value
				// makes new Uri throw UriFormatException.
				string adelUri = ConfigurationManager.AppSettings["adelUri"];
				if (adelUri == null)
					return json?["config"]?["servername"]?.ToString() ?? "localhost";
				else
				{
					Uri u = new Uri(adelUri);
					return u.Host;
				}
			}
			set { _serverName = value; }
		}
        /// <summary>
        /// Variable containing server name
        /// </summary>
        private string _serverName { get; set; }

		/// <summary>
		/// Port serveru
		/// </summary>
		private string ServerPort
		{
			get 
			{
				string adelUri = ConfigurationManager.AppSettings["adelUri"];
				return adelUri == null ? (json?["config"]?["serverport"]?.ToString() ?? "12343") : (new Uri(adelUri)).Port.ToString();
			}
			set { _serverPort = value; }
		}

        /// <summary>
        /// Variable containing server port
        /// </summary>
        private string _serverPort { get; set; }

		/// <summary>
		/// Typ lékařského systému
		/// </summary>
		private string AisType { get { return config?["aistype"]?.ToString() ?? config?["ais"]?.ToString() ?? ""; } }

		/// <summary>
		/// IP adresa lékařského systému
		/// </summary>
		private string AisUrl { get { return config?["aisurl"]?.ToString() ?? ""; } }

		/// <summary>
		/// Autorizační řetězec < G2 autorizace.
		/// </summary>
		public string Token { get { return config?["token"]?.ToString() ?? data?["token"]?.ToString() ?? ""; } }

		/// <summary>
		/// Identifikátor serveru pro alokaci ADEL serveru vhodného pro daný lékařský systém nebo cloudové podmínky.
		/// </summary>
		public int ServerId { get { return ConversionHelper.ToInt(config?["serverid"]?.ToString(), defaultVal:1); } }

		#endregion

		#region Constructor / Destructor / Alocators ==========================
		/// <summary>
		/// Předkonfigurace proměnných serveru
		/// </summary>
		/// <param name="config">Konfigurační informace.<para>Validní vstupní data: <see cref="JObject"/>(podporované),<see cref="XmlDocument"/>,<see cref="XmlElement"/>,<see cref="XmlNode"/>,<see cref="XmlNodeList"/>,<see cref="IList{T}"/> <see cref="{T}"/>:<see cref="XmlNode"/> (podporované)</para></param>
		public AdelServerManager(JObject config)
		{
			
			// json is set first because AllocationServer reads ServerId, Token and the other
			// config-backed properties from it.
			this.json = config;
			this.Contract = AllocationServer(config);
		}

		public AdelServerManager(XmlDocument config)
		{
			// SerializeXmlNode on an XmlDocument keeps the root element as the top-level key, so
			// <config><serverid>3</serverid></config> becomes {"config":{"serverid":"3"}}, which
			// matches the "config" lookups.
			this.json = JObject.Parse(JsonConvert.SerializeXmlNode(config.DocumentElement.SelectSingleNode("config").ToXmlDocument() ?? config));
			this.Contract = AllocationServer(this.json);
		}
		public void Dispose()
		{
			// Only the JSON is cleared; Contract keeps its value.
			this.json = null;
		}

		#endregion

		#region Functions =====================================================
		/// <summary>
		/// Vybere server pro komunikaci (vytvoří jeho instanci)
		/// </summary>
		public IAdelContract AllocationServer(JObject config)
		{
			if (config != null)
			{ //predkonfigurace
				// A null argument keeps the JSON already stored.
				this.json = config;
			}
			IAdelContract s = null;
			try
			{
				var factory = new CoreFaktory();

				var serverID = ServerId;
				var serverType = typeof(IAdelContractClient);

				Trace.WriteLineIf(ssIntf.Enabled, "");

				// Each matching type is created through Activator, so each needs a public
				// parameterless constructor. The first whose IsMine accepts serverID wins, and
				// GetTypes order is not guaranteed.
				foreach (var type in Assembly.GetExecutingAssembly().GetTypes().Where(type => type.GetInterfaces().Contains(serverType)))
				{
					IAdelContractClient server = (IAdelContractClient)Activator.CreateInstance(Assembly.GetAssembly(type).FullName, type.FullName).Unwrap();
					if (server.IsMine(serverID))
					{
						// Each argument prefers the factory.Ais value when it is non-null, then
						// falls back to this manager's config-derived value.
						s  = server.GetContract(Token, factory.Ais?.AisType ?? AisType, factory.Ais?.AisUrl ?? AisUrl, factory.Ais?.ServerName ?? ServerName, factory.Ais?.ServerPort ?? ServerPort);
						break;
					}
				}
			}
			catch (Exception x)
			{
				// Any exception in lookup or creation is traced when ssIntf is enabled, and the
				// result is forced to null.
				Trace.WriteLineIf(ssIntf.Enabled, $"[valvivex.tools.adel.{ssIntf.DisplayName}]|{DateTime.Now:o}|{"*AllocationServer.Exception"}|{x}");
				s = null;
			}
			if (s == null)
			{
				// This line is not gated by ssIntf, so a null contract is always written to the
				// trace listeners.
				Trace.WriteLine($"[valvivex.tools.adel.{ssIntf.DisplayName}]|{DateTime.Now:o}|{"AllocationServer.AllocationServer.Contract == null"}");
			}
			return s;
		}
		/// <summary>
		/// Declared with new, so it hides rather than overrides object.ToString, and calls through
		/// an object reference do not reach it. It writes one Key=value line per setting, with Data
		/// and config flattened to one line each.
		/// </summary>
		public new string ToString()
		{
			StringBuilder rc = new StringBuilder();
			rc.AppendLine("Name=" + typeof(AdelServerManager).Name);
			rc.AppendLine($"Contract={Contract}");
			rc.AppendLine($"ServerId={ServerId}");
			rc.AppendLine("AisType=" + AisType);
			rc.AppendLine("AisUrl=" + AisUrl);
			rc.AppendLine("ServerName=" + ServerName);
			rc.AppendLine("ServerPort=" + ServerPort);
			rc.AppendLine("Token=" + Token);
			rc.AppendLine("Data=" + (data?.ToString().Replace(Environment.NewLine, "")));
			rc.AppendLine("config=" + (config?.ToString().Replace(Environment.NewLine, "")));
			return rc.ToString();
		}
		#endregion
		/// <summary>
		/// Switch named "adelservermanager", enabled by default ("1") unless configuration sets it.
		/// </summary>
		internal static readonly BooleanSwitch ssIntf = new BooleanSwitch(nameof(AdelServerManager).ToLowerInvariant(),
			$"Protokoluje rozhraní {typeof(AdelServerManager)}", "1");

	}
}
