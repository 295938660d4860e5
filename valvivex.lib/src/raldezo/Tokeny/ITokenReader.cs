/*
 * Declares read access to a token held as header and payload dictionaries, with typed views of
 * modules, marketing attributes, account identifiers and a validity window, plus key lookups and
 * XML conversion of a part.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml;

namespace raldezo.Tokeny
{
    /// <summary>
    /// This interface defines methods for handling tokens.
    /// </summary>
    public interface ITokenReader
    {
        Dictionary<string, object> Header { get; }
        Dictionary<string, object> Payload { get; }
        List<ITokenModule> Modules { get; }
        List<ITokenMarketingAttr> MarketingAttributes { get; }
        string TenantSapId { get; }
        string CorporateAccountSapId { get; }
        /// <summary>
        /// Both bounds are nullable, so either one may be absent.
        /// </summary>
        DateTime? ValidTo { get; }
        DateTime? ValidFrom { get; }

        object HeaderValue(string key);
        object PayloadValue(string key);

        /// <summary>
        /// Takes a dictionary of the same type as Header and Payload.
        /// </summary>
        XmlDocument ToXml(Dictionary<string, object> part);
        List<ITokenModule> FindModules(string code);
        ITokenMarketingAttr FindMarketingAttribute(string attributeName);
    }
}
