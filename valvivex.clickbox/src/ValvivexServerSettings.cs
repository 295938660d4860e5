/*
 * Holds the connection settings for the server: base URL, Basic authorization header, request
 * method, server id, token, locale code, timeout and certificate policy. They are filled either
 * from constructor arguments or from an XML element parsed by G3SettingsXml. Parse errors are
 * logged and swallowed, so the object keeps its defaults.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Net.Security;
using System.ComponentModel;
using System.Text;

using valvivex.Tools;
using valvivex.clickbox.Helpers;
using valvivex.clickbox.Tools;
using valvivex.clickbox.logger;

namespace valvivex.clickbox
{
	/// <summary>
	/// Class to store settings for server.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.ComponentModel.Description("Nastavení komunikace s VALVIVEX Serverem")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class ValvivexServerSettings : IDisposable
	{
		/// <summary>
		///  Defines whether a certificate received from the server will or will not be validated
		/// </summary>
		public ServerCertificatePolicy ServerCertPolicy { get; private set; }

		/// <summary>
		/// Throws unless ComStarter.Starter is set; the host name and port come from
		/// ComStarter.Core.
		/// </summary>
		public string ServerName
		{
			get
			{
				if (ComStarter.Starter != null) 
				{
					return String.Format("https://{0}:{1}", ComStarter.Core.ServerName, ComStarter.Core.ServerPort);
				}
				else
				{
					throw new MissingFieldException("Třída ComStarter není inicializována.");
				}
			}
		}

		public string Credentials
		{
			// Builds a Basic authorization value: "user:password" encoded as ISO-8859-1 bytes,
			// then as Base64.
			get { return "Basic " + Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(Uzivatel + ":" + Heslo)); }
		}

		public string Url
		{
			// The literal "{0}" stays in the result as a placeholder, so a caller can run
			// String.Format on it again to add the final path segment.
			get { return String.Format("{0}/{1}/{2}", ServerName, Module, "{0}"); }
		}

		public int ServerId
		{
			// A CbxServerId value from the configuration takes priority over the one set from XML.
			get { return ConfigurationHelper.LoadInt("CbxServerId", null) ?? _serverId; }
			private set { _serverId = value; }
		}

		private int _serverId { get; set; }

		public RequestMethod RequestMethod
		{
			// Parsed on every read and ignoring case; the default "POST" gives RequestMethod.POST.
			get { return (RequestMethod)Enum.Parse(typeof(RequestMethod), requestType, true); }
		}

		private string requestType { get; set; } = "POST";

		public string Uzivatel  { get; set; }= "<user>";

		public string Heslo { get; set; } = "<password>";

		public string Module { get; set; } = "clickbox";

		public string ServerAuthenticationToken { get; private set; } = "";

		public string ServerLocalCodes { get; private set; } = "cs-CZ";

		public int Timeout { get; private set; } = 30000;

		/// <summary>
		/// Constructor, that does not send any initialization information on the server.
		/// </summary>
		public ValvivexServerSettings()
		{
			Logger.Method();
			ServerCertPolicy = new ServerCertificatePolicy { BypassCertificateValidation = false };
		}

		/// <summary>
		/// A call with a single string binds here rather than to the constructor with optional
		/// parameters, so the string is read as XML, not as a token. If parsing fails early,
		/// ServerCertPolicy stays null.
		/// </summary>
		public ValvivexServerSettings(string xmlDocument)
		{
			Logger.Method(new LoggerParams("xmlDocument", xmlDocument));
			try
			{
				G3SettingsXml(new Xml(xmlDocument));
			}
			catch (XmlException xmlEx)
			{
				Logger.Exception(xmlEx, true, new LoggerParams("xmlDocument", xmlDocument));
			}
			catch (Exception ex)
			{
				Logger.Exception(ex, true);
			}
		}

		/// <summary>
		/// Constructor, that sends the initialization information to server during session creation.
		/// </summary>
		/// <param name="token">Value of the  " serverAuthenticationToken "element sent from the server.</param>
		/// <param name="bypassCertificateValidation">Whether to bypass validation of the server certificate</param>
		/// <param name="serverLocalCodes">local settings of the server (eg, "cs-CZ")</param>
		public ValvivexServerSettings(string token = "", bool bypassCertificateValidation = false, string serverLocalCodes = "cs-CZ")
		{
			Logger.Method( new LoggerParams("token", token), new LoggerParams("bypassCetificateValidation", bypassCertificateValidation), new LoggerParams("serverLocalCodes", serverLocalCodes));
			ServerAuthenticationToken = token;
			ServerCertPolicy = new ServerCertificatePolicy { BypassCertificateValidation = bypassCertificateValidation };
			ServerLocalCodes = serverLocalCodes;
		}

		public ValvivexServerSettings(Xml serverSettings)
		{
			Logger.Method(new LoggerParams("serverSettings", serverSettings != null ? serverSettings.OuterXml : null));
			G3SettingsXml(serverSettings);
		}

		private void G3SettingsXml(Xml serverSettings)
		{
			try
			{
				// Four spellings of the element are tried in turn; when none is present, the
				// server id is 1.
				ServerId = serverSettings.SelectSingleInt("serverID") ?? serverSettings.SelectSingleInt("ServerID") ?? serverSettings.SelectSingleInt("ServerId") ?? serverSettings.SelectSingleInt("serverId") ?? 1;
				ServerAuthenticationToken = serverSettings.SelectSingleValue("token");
				Timeout = serverSettings.SelectSingleInt("timeout", Timeout).Value;

				if (Helper.IsNotNullOrEmpty(serverSettings.SelectSingleValue("state")))
				{
					// Only the first two letters are compared, and only "sk" selects sk-SK. A
					// value shorter than two characters throws, and the catch below then leaves
					// ServerCertPolicy unset.
					switch (serverSettings.SelectSingleValue("state").Substring(0, 2).ToLower())
					{
						case "sk": ServerLocalCodes = "sk-SK"; break;
						case "en": ServerLocalCodes = "cs-CZ"; break;
						default: ServerLocalCodes = "cs-CZ"; break;
					}
				}
				else
				{
					if (CultureInfo.CurrentCulture.Name == "sk-SK")
					{
						ServerLocalCodes = CultureInfo.CurrentCulture.Name;
					}
					else
					{
						ServerLocalCodes = "cs-CZ";
					}
				}

				bool bypassCertificateValidation;
				// Validation is bypassed only when the element parses as boolean true; a missing
				// or unparsable value keeps validation on.
				ServerCertPolicy = new ServerCertificatePolicy { BypassCertificateValidation = bool.TryParse(serverSettings.SelectSingleValue("BypassCertificateValidition"), out bypassCertificateValidation) && bypassCertificateValidation };
			}
			catch (Exception ex)
			{
				Logger.Exception(ex, true);
			}
		}

		public void Dispose()
		{
			Logger.Method();
			// Clears the certificate policy and then forces a garbage collection.
			ServerCertPolicy = null;
			GC.Collect();
		}
	}
}
