using System;
using System.Collections.Generic;
using System.Xml;

namespace valvivex.lib.Common
{
    /// <summary>
    /// Joins the raldezo client interfaces with the licence and server details read from its
    /// initialisation.
    /// </summary>
    public interface ICoreService : ICoreServiceCommon, raldezo.IClient, IDisposable, raldezo.IClientGui, raldezo.IClientDirect
    {
        /// <summary>
        /// AIS specifika a Verze.  "VALVIVEX_AISTYPE_VERZE" např. (MEDERA/PORT/CONNECTOR)_6.6.017
        /// </summary>
        string AisType { get; }

        /// <summary>
        /// Url na AIS specificky kód. Obvykle na AISPlugin.dll
        /// </summary>
        string AisUrl { get; }

        /// <summary>
        /// Url Na ValvivexServer.
        /// </summary>
        string ValvivexServerUrl { get; }

        /// <summary>
        /// Manifest modulu
        /// </summary>
        XmlElement Manifest { get;  }

        /// <summary>
        /// Seznam modulů
        /// </summary>
        Dictionary<string, int> Module { get; }

        /// <summary>
        /// Jméno serveru na kterém se nalézá licence
        /// </summary>
        string ServerName { get; }

        /// <summary>
        /// Port serveru na kterém se nalézá licence
        /// </summary>
        string ServerPort { get; }

        /// <summary>
        /// Serial
        /// </summary>
        string Serial { get; }

        /// <summary>
        /// Licence
        /// </summary>
        string Licence { get; }

        /// <summary>
        /// Licencové číslo LSM
        /// </summary>
        string LsmClid { get; }
    }
}
