/*
 * Carries the outcome of a report call: identifiers for the report and the episode, a status code
 * and description that only this class or a subclass can set, and the HTTP result holder required
 * by IOckoResult.
 */
#region Using

using System;
using System.Xml.Serialization;

using Newtonsoft.Json;

using valvivex.isin.ocko;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;
using System.Diagnostics;

#endregion

namespace valvivex.isin.ockovani.modules.hlaseni
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.Guid("BDD79211-3066-4A57-B4DC-FE730C713C6F")]
    internal class HlaseniSariResult : IOckoResult
    {
        #region Fields
        /// <summary>
        /// Trace switch named after the lower-cased type name with a default value of "1", so
        /// interface logging is on unless configuration turns it off.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(
        typeof(HlaseniSariResult).Name.ToLowerInvariant(),
        $"Protokoluje rozhraní {typeof(HlaseniSariResult)}", "1");
        #endregion
        #region IDisposable
        public bool Disposing { get; protected set; } = false;
        #endregion
        #region Properties
        public string ID { get; set; }
        public string IDEpizody { get; set; }
        public string StatusCode { get; protected set; }
        public string Description { get; protected set; }

        public HttpResultProperty Result { get; set; } = new HttpResultProperty();
        #endregion
    }

}
