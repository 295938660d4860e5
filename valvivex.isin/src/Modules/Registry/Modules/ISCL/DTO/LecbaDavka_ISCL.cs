using valvivex.isin.logger;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.isin.Modules.Registry.Modules.ISCL.DTO
{
	/// <inheritdoc cref="IDisposable"/>
	/// <summary>
	/// Jako data se jako kolekce Lecba_ISCL.
	/// V případě odesílaní jednoho záznamu se musí data vložit jako pole o jedné
	/// položce.
	/// </summary>
	[Serializable()]
	[Guid("35F0AEEF-1350-42D3-BBC1-EC351DF480DA")]
	[ComVisible(false)]
	[XmlRoot("data")]
	public class LecbaDavka_ISCL : IDisposable
	{
		#region Static & Application protocol

		/// <inheritdoc/>
		[XmlIgnore]
		[JsonIgnore()]
		internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(LecbaDavka_ISCL).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(LecbaDavka_ISCL)}", "1");

		/// <inheritdoc/>
		[XmlIgnore]
		[JsonIgnore()]
		public bool Disposing { get; private set; } = false;
		#endregion

		#region Data
		/// <summary>
		/// Each record serializes as a repeated "lecba" element; a single record must still be sent
		/// as a one-item list.
		/// </summary>
		[XmlElementAttribute("lecba")]
		public System.Collections.Generic.List<registry.iscl.Lecba_ISCL> Lecba { get; set; } = new System.Collections.Generic.List<registry.iscl.Lecba_ISCL>();
		#endregion
		#region Init
		/// <inheritdoc/>
		public LecbaDavka_ISCL() : base() { Logger.Method(ssIntf); }

		/// <summary>	Uvolní paměť vyhrazenou pro tuto třídu.		</summary>
		public void Dispose()
		{
			if (Disposing)
				return;

			this.Disposing = true;

			Logger.Result(ssIntf);
		}
		#endregion
	}
}
