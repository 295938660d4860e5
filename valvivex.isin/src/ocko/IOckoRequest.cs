/*
 * Contracts for vaccination requests and results: a request turns itself into JSON and URL
 * parameters and reports whether its data loaded. A data wrapper adds XML loading, saving and
 * clearing on top of the HTTP result it inherits from IOckoResult.
 */
using valvivex.isin.ockovani.modules;
using valvivex.isin.Tools.XmlAdaptor;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;

namespace valvivex.isin.ocko
{

    [ComVisible(false)]
    [Guid("F2D2F009-6706-4A7F-9653-5203520D028E")]
    public interface IOckoRequest
    {
        bool HlaseniLoaded { get; }
        Exception LastException { get; }

        JObject SaveToJson();
        string UrlParams { get; }
    }

    [ComVisible(false)]
    [Guid("E48D8099-E5AE-4F10-86CE-3F1906144B88")]
    public interface IOckoDataWrapper : IOckoResult, IDisposable
    {
        string ID { get; }

        /// <summary>
        /// root names the top element of the produced XML.
        /// </summary>
        Xml SaveToXml(string root = "result");
        bool LoadFromXml(Xml xml);
        bool LoadFromString(string xml);
        void Clear();
    }

    [ComVisible(false)]
    [Guid("99A5A43D-27FB-4686-A100-D5AB5BF2498A")]
    public interface IOckoResult
    {
        HttpResultProperty Result { get; set; }
    }
}
