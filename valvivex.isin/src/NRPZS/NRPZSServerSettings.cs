/*
 * Supplies NRPZS connection settings on top of ServerSettingsCustom. The server choice comes from
 * a serverid element in the user XML, and TargetServerName and Url turn that number into a base
 * address and a URL template with two placeholders. The constructors store the user XML and set
 * fixed credentials, wait-form texts and certificate options, and Dispose clears the XML before
 * the base cleanup.
 */
namespace valvivex.isin.NRPZS
{
	using System;
	using System.Runtime.InteropServices;
	using System.Xml;

	/// <inheritdoc cref="ServerSettingsCustom"/>
	/// <summary>
	/// Rozšíření zegistrace serveru pro moduly NRPZS
	/// </summary>
	[Guid("4BB2DD69-B5EF-4A7E-97A6-03E704A2EA4C")]
	[ComVisible(false)]
	[ClassInterface(ClassInterfaceType.None)]
	public class NRPZSServerSettings : ServerSettingsCustom, IDisposable
	{
		private int serverID { get; set; }

		/// <inheritdoc cref="ServerSettingsCustom"/>
		public override int ServerID
		{
			get
			{
				// 0 means not yet resolved. The first serverid found under any element is parsed
				// and cached; a missing document, a missing element or non-numeric text gives -1.
				if (this.serverID == 0)
					this.serverID = XmlUser != null && int.TryParse(this.XmlUser.SelectSingleNode(".//*/serverid")?.InnerText, out int xSid) ? xSid : -1;

				return serverID;
			}
		}

		/// <inheritdoc cref="ServerSettingsCustom"/>
		public string VALVIVEXServerName
		{
			get { return ComMainStarter.Core.ServerName; }
		}

		/// <inheritdoc cref="ServerSettingsCustom"/>
		public string VALVIVEXServerPort
		{
			get { return ComMainStarter.Core.ServerPort; }
		}

		/// <inheritdoc />
		public override string TargetServerName
		{
			get
			{
				switch (ServerID)
				{
					case 1:
						return @"https://api.uzis.cz/registr/nrpzs"; // PRODUKČNÍ
					case -3:
					case 3:
						return $"https://{VALVIVEXServerName}:{VALVIVEXServerPort}";
					case -2:
					case 0:
					case 2:
					default:
						return @"https://apitest.uzis.cz/Registr/NRPZS";     // TESTOVACÍ!
				}
			}
		}

		/// <inheritdoc />
		public override string Url
		{
			get
			{
				// Example: a user XML without serverid gives ServerID -1, which falls to the
				// default branch and yields the TargetServerName default host followed by
				// /{0}/{1}. Only 3 adds the v1 segment.
				switch (this.ServerID)
				{
					case 3:
						return $"https://{VALVIVEXServerName}:{VALVIVEXServerPort}/isin/Registr/NRPZS/v1/" + "{0}/{1}";
					case -3:
						return $"https://{VALVIVEXServerName}:{VALVIVEXServerPort}/isin/Registr/NRPZS/" + "{0}/{1}";

					case -1:
					case 1:
					default:
						return this.TargetServerName + "/{0}/{1}";
				}
			}
		}

		/// <inheritdoc/>
		private void Inicialize()
		{
			this.Uzivatel = "registry.client";
			this.Heslo = "<password>";
			this.WaitFormCaption = @"Komunikace s NRPZS.";
			this.WaitFormDetailMessage = @"Probíhá komunikace se servery NRPZS...";

			this.UseApiKey = false;
			this.UseSslCertificate = true;

			serverCertPolicy.BypassCertificateValidation = false;
		}

		#region Initialization
		/// <inheritdoc/>
		public NRPZSServerSettings(XmlDocument userXml) : base()
		{
			this.XmlUser = userXml;
			Inicialize();
		}


		/// <inheritdoc/>
		public NRPZSServerSettings(string userXml) : base()
		{
			// An empty or null string throws before Inicialize runs, whereas the XmlDocument
			// constructor stores any value unchecked.
			if (!string.IsNullOrEmpty(userXml))
			{
				this.XmlUser = new XmlDocument();
				this.XmlUser.LoadXml(userXml);

				this.Inicialize();
			}
			else
				throw new ArgumentNullException("Parametr 'userXml' nemůže být prázdný");
		}

		/// <inheritdoc/>
		public new void Dispose()
		{
			// XmlUser is cleared before the base disposal; it may be null here.
			XmlUser?.RemoveAll();
			XmlUser = null;
			// Because the class lists IDisposable again, a using block reaches this method, which
			// clears the document and then runs the base cleanup.
			base.Dispose();
		}
		#endregion
	}
}
