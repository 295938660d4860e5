using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace valvivex.isin.registry.iscl
{
	using logger = valvivex.isin.logger.Logger;
	/// <summary>
	/// Provider identification shared by all records; unlike the other types it is not marked
	/// Serializable.
	/// </summary>
	[ComVisible(false)]
	[Guid("2E41DB5D-15CC-4ADA-A100-6704E0F42BF6")]
	[XmlRoot("poskytovatel")]
	public class Poskytovatel_ISCL : IDisposable
	{
		#region Private fields
		/// <summary>
		/// Přepínač protokolu rozhraní na konzoli
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		internal static System.Diagnostics.BooleanSwitch ssIntf =
			new System.Diagnostics.BooleanSwitch
			(
				typeof(Poskytovatel_ISCL).Name.ToLowerInvariant(),
				$"Protokoluje rozhraní {typeof(Poskytovatel_ISCL)}",
				"1"
			);
		#endregion
		#region Public attribute
		/// <summary>
		/// IČP poskytovatele (ordinace)
		/// Platnost lékaře je kontrolována administrativně.
		/// Při poslední registraci nebyla platnost pukladních dat testována<br/>
		/// IS ISIN ověřuje platnost přihlášení uživatele vyžádáním a ověřením zprávy tokenu<br/>
		/// IS ISIN využívá ICP k zařazení ordinace prepisujiciho lékaře k revizním zprávám (souvisí s veřejným API)
		/// </summary>
		[XmlElement(ElementName = "icp")]
		[JsonProperty(PropertyName = "icp", NullValueHandling = NullValueHandling.Include)]
		public string ICP { get; set; }
		/// <summary>
		/// IČO poskytovatele - zdravotní zařízení<br/>
		/// Zpráva je zčásti připravena i na přihlášení zdravotního zařízení,<br/>
		/// kterému lze provádět registraci,<br/>
		/// kterému lze vyžádat informace o registraci a<br/>
		/// kterému lze stornovat registraci.<br/>
		/// Pochopitelně je i testována platnost zprávy (validita tokenu)<br/>
		/// U zdravotního zařízení lze stornovat záznam (podání), slouží pro dohledání záznamu<br/>
		/// Nad uživatelským přihlášením to nemá velkou relevanci, ale v případě přihlášení zdravotnického zařízení<br/>
		/// se používá v rámci filtračního kritéria. Nelze dělat vyžádání nebo přihlášení za jiný subjekt.
		/// </summary>
		[XmlElement(ElementName = "ico")]
		[JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Include)]
		public string ICO { get; set; }
		/// <summary>
		/// Odbornost<br/>
		/// Číslo odbornosti dle MZ ČR<br/>
		/// Poskytovatel, na kterého je vydáno potvrzení, musí splňovat některé <br/>
		/// podmínky kladené podzákonnou legislativou:<br/>
		/// Kódy odpovídají číslům uvedeným v Pokynu a<br/>
		/// Kódy odpovídají číslům uvedeným ve vyhlášce o ZaP<br/>
		/// 105 - Pokud se jedná o praktického lékaře<br/>
		/// 501 - Pokud se jedná o všeobecnou sestru<br/>
		/// 502 - Pokud se jedná o zubní sestru<br/>
		/// </summary>
		[XmlElement(ElementName = "odbornost")]
		[JsonProperty(PropertyName = "odbornost", NullValueHandling = NullValueHandling.Include)]
		public string Odbornost { get; set; }
		#endregion
		#region Public properties
		/// <summary>
		/// Set by the first Dispose so repeated calls are ignored.
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public bool Disposing { get; private set; }
		#endregion
		#region Constructor
		/// <summary>
		/// Only logs; ICP, ICO and Odbornost stay null, and JSON still writes them as null because
		/// they use Include.
		/// </summary>
		public Poskytovatel_ISCL()
		{
			logger.Method(ssIntf);
		}
		#endregion
		#region IDisposable Support
		/// <summary>
		/// No owned resources; only marks itself disposed and logs.
		/// </summary>
		public void Dispose()
		{
			if (Disposing)
				return;
			Disposing = true;
			logger.Result(ssIntf);
		}
		#endregion
	}
}
