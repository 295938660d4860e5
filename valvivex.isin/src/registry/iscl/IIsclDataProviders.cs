/*
 * Pairs a request provider, which loads data from XML and converts it to JSON, with a response
 * provider holding the HTTP status and content.
 */
using valvivex.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;

namespace valvivex.isin.registry.iscl
{
    #region Interfaces
    [ComVisible(false)]
    [Guid("C6BBB8D0-0AC9-4CDA-8C93-B396BDCE239A")]
    interface IIsclDataProvider : IDisposable
    {
        Exception LastException { get; }
        bool DataLoaded { get; }

        JObject ToJson();
        bool LoadFromXml(Xml xmlData);

        /// <summary>
        /// The response provider that belongs to this request.
        /// </summary>
        IIsclResponseProvider Response { get; }
    }

    [ComVisible(false)]
    [Guid("94435093-920A-497C-BCAF-3E8D32A4868F")]
    interface IIsclResponseProvider : IDisposable
    {
        Exception LastException { get; }

        int StatusCode { get; set; }
        string ResponseContent { get; set; }

        /// <summary>
        /// Converts between the JSON response content and XML.
        /// </summary>
        JObject FromJson();
        Xml ToXml();
    }

    #endregion
}
