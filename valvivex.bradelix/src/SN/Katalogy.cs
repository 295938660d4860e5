/*
 * Request types for the notification module's catalogue services, plus the service wrapper for the
 * sources catalogue. Each DTO is read from an XML root named data. Its fields carry XML element
 * names and QueryProperty names, and JsonIgnore keeps them out of JSON output.
 * Service_Notifikace_Zdroje_Katalog binds NOTIFIKACE_ZDROJE_KATALOG to the sources DTO and uses a
 * JSON content transformer. It leaves RequestSerializer and ContractResolver without an
 * initializer. FromXml fills ZadostData from the caller's XML.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;

namespace valvivex.bradelix.SN
{
    /// <summary>
    /// Shared base for catalogue requests, adding kod and nazev to the paging fields inherited from
    /// DTO_Common_QueryPages.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_SN_Notifikace_Katalog : DTO_Common_QueryPages
    {
        /// <summary>
        /// Kód. 
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "kod")]
        [Newtonsoft.Json.JsonIgnore]
        [QueryProperty(QueryName = "kod", ChangeKeyToValue = false)]
        public string Kod { get; set; }

        /// <summary>
        /// Název. 
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "nazev")]
        [Newtonsoft.Json.JsonIgnore]
        [QueryProperty(QueryName = "nazev", ChangeKeyToValue = false)]
        public string Nazev { get; set; }
    }

    /// <summary>
    /// Sources catalogue request, which adds stav to the inherited kod and nazev.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_SN_Notifikace_Zdroje_Katalog : DTO_SN_Notifikace_Katalog
    {
        /// <summary>
        /// Stavy. 
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "stav")]
        [Newtonsoft.Json.JsonIgnore]
        [QueryProperty(QueryName = "stav", ChangeKeyToValue = false)]
        public string Stav { get; set; }
    }

    /// <summary>
    /// Templates catalogue request with no fields of its own; Service_Notifikace_Sablony_Katalog
    /// uses it as its DTO.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_SN_Notifikace_Sablony_Katalog : DTO_SN_Notifikace_Katalog
    {
    }

    /// <summary>
    /// Wrapper metamodulu a sluzby.
    /// </summary>
    [ComVisible(false)]
    class Service_Notifikace_Zdroje_Katalog : ServiceData<DTO_SN_Notifikace_Zdroje_Katalog>, IServiceExecutor
    {
        /// <inheritdoc/>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.NOTIFIKACE_ZDROJE_KATALOG;

        /// <inheritdoc/>
        protected override Interfaces.IRequestSerializer<DTO_SN_Notifikace_Zdroje_Katalog> RequestSerializer { get; set; }

        /// <inheritdoc/>
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <inheritdoc/>
        public override IServiceDataContractResolver ContractResolver { get; }

        /// <inheritdoc/>
        public override DTO_SN_Notifikace_Zdroje_Katalog ZadostData { get; set; } = new DTO_SN_Notifikace_Zdroje_Katalog();

        /// <inheritdoc/>
        public override IRequestContext ZadostInfo { get; protected set; }

        /// <inheritdoc/>
        public override bool FromXml(string xml)
        {
            try
            {
                // On success the returned object replaces ZadostData outright, so the default
                // instance created at construction is discarded.
                ZadostData = this.DeserializeXml<DTO_SN_Notifikace_Zdroje_Katalog>(xml);
            }
            catch (XmlException exc)
            {
                // Malformed XML is stored in LastException and reported as false. ZadostData keeps
                // its earlier value because the assignment never ran.
                LastException = exc;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }
            // A null result from deserialization, with no exception thrown, also counts as
            // failure.
            return ZadostData != null;
        }
    }
}
