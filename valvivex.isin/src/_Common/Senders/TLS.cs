using System;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.isin._Common.Senders
{
	/// <summary>
	/// Zajisteni TLS pro WebServisy
	/// </summary>
	[ComVisible(false), Guid("B83EDE09-BC51-448A-80DF-44FC267CFF1F")]
	public static class TLS
	{
		/// <summary>
		/// v aplikaci (třeba v DatesenderTestApp.cs) v metodě Main na začátku nastavuji: TLS.NastavTLS();
		/// </summary>
		public static void NastavTLS()
		{
			// Each flag is OR-ed into the process-wide setting, so this only ever adds protocols
			// and never removes ones already enabled. TLS 1.2 is on unless configured off; the
			// others stay off unless configured on.
			if (valvivex.isin.Tools.ConfigurationHelper.LoadBool("Tls10", false)) ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls;
			if (valvivex.isin.Tools.ConfigurationHelper.LoadBool("Tls11", false)) ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11; //01/19
			if (valvivex.isin.Tools.ConfigurationHelper.LoadBool("Tls12", true)) ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12; //SecureCommunication secure URI - 02/19
			if (valvivex.isin.Tools.ConfigurationHelper.LoadBool("Tls13", false)) ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls13; //Tls 1.3 - nejnovejsi - 01/20
		}
	}
}
