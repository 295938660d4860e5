using System;
using System.Diagnostics;

using valvivex.lib;
using altetro;

namespace valvivex.serverupdatelib
{
    /// <summary>
    /// Trida slouzi pro ziskani verze a nettypu pro verzi doktor
    /// </summary>
	public class PcdoktorInfoHelper
	{
        /// <summary>
        /// Metoda vraci verzi serveru a nettyp pokud je podporovany Doktorserverem
        /// </summary>
        /// <param name="serverversion">verze serveru</param>
        /// <param name="nettype">nettyp serveru</param>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="DownloadException"></exception>
        public static void GetPcNettypeAndServerVersion(ref string serverversion, ref string nettype)
		{
			Trace.WriteLine(string.Format("{0}|+GetPcNettypeAndServerVersion ", DateTime.Now.ToString("o")));
			// Only subscribers whose AIS type is PCDOKTOR and whose URL scheme is DCOM change the
			// outputs; both tests ignore case.
			IValvivexServerConfig2 server = new ValvivexContainer().Resolve<IValvivexServerConfig2>();
            // With no matching subscriber both ref parameters keep the values the caller passed
            // in. With several, the last match wins.
            foreach (DatabaseAisInfo ai in valvivex.servercore.AisSubscribers.GetAisList(server))
			{
				//spustime pouze pokud mame pc doktor
				if (ai.AisType.ToUpper() == "PCDOKTOR" && ai.AisUrl.Scheme.ToUpper() == "DCOM")
				{
					// The net type is the fixed string "2" for every PCDOKTOR subscriber reached
					// over DCOM.
					nettype = "2";
					//predepokladam ze toto je spravny nettype
					serverversion = doktorsrvversionfinder.DoktorsrvHelper.GetdoktorsrvVersion();
				}
			}
			Trace.WriteLine(string.Format("{0}|-GetPcNettypeAndServerVersion {1} {2}", DateTime.Now.ToString("o"), serverversion, nettype));
		}

    }


	
}
