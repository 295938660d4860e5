/*
 * Declares the request services for the shared health record and for the medicinal-product
 * operations, each binding one DTO type to a fixed ServicesEnum value, a JSON request writer and,
 * for the health-record classes, a relative server path. All classes except the health check share
 * one FromXml pattern: input XML is deserialized into ZadostData, any exception is stored in
 * LastException and reported as false, and success also requires a non-null result. ZadostData
 * starts as a new empty DTO, so it is never null before FromXml runs, and a failed FromXml leaves
 * whatever value it held before.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Service for the invalidation operation on medicinal products; it only configures the base
    /// ServiceData with its DTO, enum key and ELP_JsonWriter, and adds XML input parsing.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_SZZ_LecivePripravky_Zneplatnit : ServiceData<DTO_SZZ_LecivePripravky_Zneplatnit>, IServiceExecutor
    {
        /// <summary>
        /// Fixed per class and marked JsonIgnore so it never appears when the service object itself
        /// is serialized with Newtonsoft.Json.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZNEPLATNIT;

        /// <summary>
        /// Has no initializer here, so it stays null unless the base class assigns it through the
        /// protected setter.
        /// </summary>
        [JsonIgnore] public override IRequestContext ZadostInfo { get; protected set; }

        /// <summary>
        /// Returns true only when deserialization both completes and yields an object; on any
        /// exception the caller gets false and reads the cause from LastException.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                // The assignment runs only after DeserializeXml returns, so a throw leaves the
                // previous ZadostData, initially the empty DTO, in place.
                ZadostData = DeserializeXml<DTO_SZZ_LecivePripravky_Zneplatnit>(xml);
            }
            catch (XmlException ex)
            {
                // Malformed XML and every other exception take the same path: record the exception
                // and report failure.
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            // A deserializer result of null counts as failure even though no exception is
            // recorded, so LastException may still hold an older error.
            return ZadostData != null;
        }

        /// <summary>
        /// Get-only with no initializer and no constructor in this class, so it is always null
        /// here.
        /// </summary>
        [JsonIgnore] public override IServiceDataContractResolver ContractResolver { get; }

        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_LecivePripravky_Zneplatnit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_LecivePripravky_Zneplatnit>();

        /// <summary>
        /// Initialized so callers that skip FromXml still see an empty DTO rather than null.
        /// </summary>
        public override DTO_SZZ_LecivePripravky_Zneplatnit ZadostData { get; set; }
            = new DTO_SZZ_LecivePripravky_Zneplatnit();
    }

    /// <summary>
    /// Service for the dispute operation on medicinal products; it matches the invalidation service
    /// above except for its DTO type and enum value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_SZZ_LecivePripravky_Zpochybnit : ServiceData<DTO_SZZ_LecivePripravky_Zpochybnit>, IServiceExecutor
    {
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZPOCHYBNIT;

        [JsonIgnore] public override IRequestContext ZadostInfo { get; protected set; }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_SZZ_LecivePripravky_Zpochybnit>(xml);
            }
            catch (XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData != null;
        }

        [JsonIgnore] public override IServiceDataContractResolver ContractResolver { get; }

        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_LecivePripravky_Zpochybnit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_LecivePripravky_Zpochybnit>();

        public override DTO_SZZ_LecivePripravky_Zpochybnit ZadostData { get; set; }
            = new DTO_SZZ_LecivePripravky_Zpochybnit();
    }

    /// <summary>
    /// Health-check service: it takes no request input, supplies its own non-null request info and
    /// opts out of audit logging.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_HealthCheck : ServiceData<DTO_Common_Health_Simple>, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_HEALTH_CHECK;

        /// <summary>
        /// Ignores the XML entirely and always succeeds, so ZadostData stays the empty
        /// DTO_Common_Health_Simple created at construction.
        /// </summary>
        public override bool FromXml(string xml)
        {
            return true;
        }

        /// <summary>
        /// Unlike most services in this file, it has a concrete resolver, the KRP one.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

        public override DTO_Common_Health_Simple ZadostData { get; set; } = new DTO_Common_Health_Simple();

        /// <summary>
        /// Starts as a new DTO_Common_ZadostInfo instead of null, so request info exists even
        /// though FromXml fills nothing.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
        /// <summary>
        /// Set explicitly to false rather than left null; JsonIgnore keeps the flag out of the
        /// serialized service object.
        /// </summary>
        [JsonIgnore]
        public override bool? AuditLogRequired { get; protected set; } = false;
    }

    /// <summary>
    /// First of the obsolete health-record services; all of them use SZZ_JsonWriter and the same
    /// relative server path, and differ in their DTO and enum value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Obsolete("Použijte v2 API - samostatný moduly Prevence a Screeningy.")]
    internal class Service_SZZ_ZZ_Obnovit : ServiceData<DTO_SZZ_ZZ_Obnovit>, IServiceExecutor
    {
        /// <summary>
        /// Null for the object's lifetime, since nothing in this class assigns it.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_SZZ_ZZ_Obnovit>(xml);
            }
            catch (XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_OBNOVIT;

        /// <summary>
        /// Uses SZZ_JsonWriter, where the medicinal-product services above use ELP_JsonWriter.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ZZ_Obnovit> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_ZZ_Obnovit>();

        public override DTO_SZZ_ZZ_Obnovit ZadostData { get; set; } = new DTO_SZZ_ZZ_Obnovit();

        /// <summary>
        /// Relative path shared by every obsolete health-record service; changing it for one class
        /// leaves the others on the old value.
        /// </summary>
        protected override string ServiceServerPath { get; } = "sdilenyZdravotniZaznam/api/v1";
    }

    /// <summary>
    /// Obsolete search service for health records, built the same way as the restore service above.
    /// </summary>
    [Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_SZZ_ZZ_Vyhledat : ServiceData<DTO_SZZ_ZZ_Vyhledat>, IServiceExecutor
    {
        public override IServiceDataContractResolver ContractResolver { get; }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_SZZ_ZZ_Vyhledat>(xml);
            }
            catch (XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_VYHLEDAT;

        protected override IRequestSerializer<DTO_SZZ_ZZ_Vyhledat> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_ZZ_Vyhledat>();

        public override DTO_SZZ_ZZ_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ZZ_Vyhledat();

        protected override string ServiceServerPath { get; } = "sdilenyZdravotniZaznam/api/v1";
    }

    /// <summary>
    /// Obsolete create service for health records; only the DTO and enum value differ from its
    /// siblings.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Obsolete("Použijte v2 API - samostatné moduly Prevence a Screeningy.")]
    internal class Service_SZZ_ZZ_Zalozit : ServiceData<DTO_SZZ_ZZ_Zalozit>, IServiceExecutor
    {
        public override IServiceDataContractResolver ContractResolver { get; }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_SZZ_ZZ_Zalozit>(xml);
            }
            catch (XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZALOZIT;

        protected override IRequestSerializer<DTO_SZZ_ZZ_Zalozit> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_ZZ_Zalozit>();

        public override DTO_SZZ_ZZ_Zalozit ZadostData { get; set; } = new DTO_SZZ_ZZ_Zalozit();

        protected override string ServiceServerPath { get; } = "sdilenyZdravotniZaznam/api/v1";
    }

    /// <summary>
    /// Obsolete change service; the only health-record class here with a non-null contract
    /// resolver.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Obsolete("Použijte v2 API – samostatný moduly Prevence a Screeningy.")]
    internal class Service_SZZ_ZZ_Zmenit : ServiceData<DTO_SZZ_ZZ_Zmenit>, IServiceExecutor
    {
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_SZZ_ZZ_Zmenit>(xml);
            }
            catch (XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZMENIT;

        /// <summary>
        /// An ELP resolver is assigned here, while every other obsolete health-record class leaves
        /// this property null.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new ELP_ServiceDataContractResolver();

        protected override IRequestSerializer<DTO_SZZ_ZZ_Zmenit> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_ZZ_Zmenit>();

        public override DTO_SZZ_ZZ_Zmenit ZadostData { get; set; } = new DTO_SZZ_ZZ_Zmenit();

        protected override string ServiceServerPath { get; } = "sdilenyZdravotniZaznam/api/v1";
    }

    /// <summary>
    /// Obsolete invalidation service for health records, configured the same way as its siblings.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Obsolete("Použijte v2 API - samostatný moduly Prevence a Screeningy.")]
    internal class Service_SZZ_ZZ_Zneplatnit : ServiceData<DTO_SZZ_ZZ_Zneplatnit>, IServiceExecutor
    {
        public override IServiceDataContractResolver ContractResolver { get; }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_SZZ_ZZ_Zneplatnit>(xml);
            }
            catch (XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZNEPLATNIT;

        protected override IRequestSerializer<DTO_SZZ_ZZ_Zneplatnit> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_ZZ_Zneplatnit>();

        public override DTO_SZZ_ZZ_Zneplatnit ZadostData { get; set; } = new DTO_SZZ_ZZ_Zneplatnit();

        protected override string ServiceServerPath { get; } = "sdilenyZdravotniZaznam/api/v1";
    }

    /// <summary>
    /// Obsolete dispute service for health records, the last of the identically structured group.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Obsolete("Použijte v2 API - samostatný moduly Prevence a Screeningy.")]
    internal class Service_SZZ_ZZ_Zpochybnit : ServiceData<DTO_SZZ_ZZ_Zpochybnit>, IServiceExecutor
    {
        public override IServiceDataContractResolver ContractResolver { get; }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_SZZ_ZZ_Zpochybnit>(xml);
            }
            catch (XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZPOCHYBNIT;

        protected override IRequestSerializer<DTO_SZZ_ZZ_Zpochybnit> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_ZZ_Zpochybnit>();

        public override DTO_SZZ_ZZ_Zpochybnit ZadostData { get; set; } = new DTO_SZZ_ZZ_Zpochybnit();

        protected override string ServiceServerPath { get; } = "sdilenyZdravotniZaznam/api/v1";
    }
}
