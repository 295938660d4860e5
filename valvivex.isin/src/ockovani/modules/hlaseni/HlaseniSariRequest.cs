/*
 * Pairs a report payload with an identifier and an HTTP result holder under the IOckoResult
 * contract. Data is created with the request and has a protected setter, so outside code fills the
 * existing HlaseniSari rather than replacing it.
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

#endregion

namespace valvivex.isin.ockovani.modules.hlaseni
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.Guid("B4FDC4AD-2E2B-44FD-A2AF-C849D8DB3832")]
    internal class HlaseniSariRequest : IOckoResult
    {
        #region IDisposable
        public bool Disposing { get; protected set; } = false;

        #endregion

        public string ID { get; set; } = null;

        public HlaseniSari Data { get; protected set; } = new HlaseniSari();

        public HttpResultProperty Result { get; set; } = new HttpResultProperty();
    }
}
