/*
 * Six request classes, one for each allergy V2 operation (search, create, change, invalidate,
 * dispute, restore), tie a ServiceData base to a payload type and to the ServicesEnum value that
 * the SZZ_AlergieV2 and SZZ_AlergieV2Async entry points pass to ServiceManager. Each class parses
 * incoming XML into ZadostData through FromXml. A failure is kept in LastException instead of
 * being thrown. Each class also supplies the contract resolver, request serializer and content
 * transformer its base class works with. Invalidate, dispute and restore share
 * DTO_SZZ_AlergieV2_ZmenaStavu as their payload, so they differ only in their assigned service.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Search request carrying DTO_SZZ_AlergieV2_Vyhledat; of the six classes it alone uses
    /// SZZ_JsonWriter as its request serializer, while the others use ELP_JsonWriter.
    /// </summary>
    [ComVisible(false)]
    class Service_SZZ_AlergieV2_Vyhledat : ServiceData<DTO_SZZ_AlergieV2_Vyhledat>
    , IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// JsonIgnore keeps this and the other infrastructure members out of Newtonsoft
        /// serialization of the service object; the protected setter limits assignment to this
        /// class hierarchy.
        /// </summary>
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        /// <summary>
        /// Returns true only when the XML deserializes into the search payload; malformed XML and
        /// any other exception both yield false, so callers must test the result rather than catch.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                // ZadostData is assigned only after DeserializeXml returns, so a failed parse
                // leaves the previous value in place, initially the empty instance created below.
                ZadostData = this.DeserializeXml<DTO_SZZ_AlergieV2_Vyhledat>(xml);
            }
            catch (XmlException ex)
            {
                // XML syntax errors get exactly the same handling as the general catch that
                // follows: store the exception, report failure.
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches the value SZZ_AlergieV2.VyhledatXml and VyhledatStr pass to
        /// ServiceManager.StartService, and likewise their asynchronous counterparts.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_VYHLEDAT;

        /// <summary>
        /// Getter-only with an initializer, so each service instance gets its own
        /// SZZ_ServiceDataContractResolver that cannot be replaced afterwards.
        /// </summary>
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } =
            new SZZ_ServiceDataContractResolver();

        /// <summary>
        /// Request serializer typed to the search payload; its setter is protected, so only this
        /// class or a subclass can swap it.
        /// </summary>
        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_AlergieV2_Vyhledat> RequestSerializer { get; set; } =
            new SZZ_JsonWriter<DTO_SZZ_AlergieV2_Vyhledat>();

        /// <summary>
        /// All six classes use ServiceServer ServerClient.JsonContentTransformer here, each
        /// creating its own instance.
        /// </summary>
        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } =
            new ServerClient.JsonContentTransformer();

        /// <summary>
        /// Starts as an empty payload so ZadostData is not null before FromXml runs; unlike the
        /// members above it has no JsonIgnore.
        /// </summary>
        public override DTO_SZZ_AlergieV2_Vyhledat ZadostData { get; set; } = new DTO_SZZ_AlergieV2_Vyhledat();
    }

    /// <summary>
    /// Create request bound to DTO_SZZ_AlergieV2_Zalozit; parsing and error handling follow the
    /// search class, with ELP_JsonWriter as serializer.
    /// </summary>
    [ComVisible(false)]
    class Service_SZZ_AlergieV2_Zalozit : ServiceData<DTO_SZZ_AlergieV2_Zalozit>
    , IServiceExecutor, IServiceContract, IDisposable
    {
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_AlergieV2_Zalozit>(xml);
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

            return true;
        }

        /// <summary>
        /// Matches the value ZalozitXml and ZalozitStr pass to ServiceManager in both the
        /// synchronous and asynchronous entry classes.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZALOZIT;     

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } =
            new SZZ_ServiceDataContractResolver();

        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_AlergieV2_Zalozit> RequestSerializer { get; set; } =
            new ELP_JsonWriter<DTO_SZZ_AlergieV2_Zalozit>();

        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } =
            new ServerClient.JsonContentTransformer();

        public override DTO_SZZ_AlergieV2_Zalozit ZadostData { get; set; } = new DTO_SZZ_AlergieV2_Zalozit();
    }

    /// <summary>
    /// Change request: same wiring as create, but bound to DTO_SZZ_AlergieV2_Zmenit and
    /// SZZ_EMERGENCY_ALERGIE_V2_ZMENIT.
    /// </summary>
    [ComVisible(false)]
    class Service_SZZ_AlergieV2_Zmenit : ServiceData<DTO_SZZ_AlergieV2_Zmenit>
    , IServiceExecutor, IServiceContract, IDisposable
    {
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_AlergieV2_Zmenit>(xml);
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

            return true;
        }

        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZMENIT;

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } =
            new SZZ_ServiceDataContractResolver();

        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_AlergieV2_Zmenit> RequestSerializer { get; set; } =
            new ELP_JsonWriter<DTO_SZZ_AlergieV2_Zmenit>();

        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } =
            new ServerClient.JsonContentTransformer();

        public override DTO_SZZ_AlergieV2_Zmenit ZadostData { get; set; } = new DTO_SZZ_AlergieV2_Zmenit();
    }

    /// <summary>
    /// Invalidate request; its payload DTO_SZZ_AlergieV2_ZmenaStavu adds no members to
    /// DTO_SZZ_Ident, so the XML carries only the identification fields.
    /// </summary>
    [ComVisible(false)]
    class Service_SZZ_AlergieV2_Zneplatnit : ServiceData<DTO_SZZ_AlergieV2_ZmenaStavu>
    , IServiceExecutor, IServiceContract, IDisposable
    {
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_AlergieV2_ZmenaStavu>(xml);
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

            return true;
        }

        /// <summary>
        /// This value is the only thing that separates invalidation from dispute and restore, since
        /// all three share payload type, resolver, writer and transformer.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZNEPLATNIT;

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } =
            new SZZ_ServiceDataContractResolver();

        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_AlergieV2_ZmenaStavu> RequestSerializer { get; set; } =
            new ELP_JsonWriter<DTO_SZZ_AlergieV2_ZmenaStavu>();

        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } =
            new ServerClient.JsonContentTransformer();

        public override DTO_SZZ_AlergieV2_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_AlergieV2_ZmenaStavu();
    }


    /// <summary>
    /// Dispute request: identical to the invalidate class apart from AssignedService
    /// SZZ_EMERGENCY_ALERGIE_V2_ZPOCHYBNIT.
    /// </summary>
    [ComVisible(false)]
    class Service_SZZ_AlergieV2_Zpochybnit : ServiceData<DTO_SZZ_AlergieV2_ZmenaStavu>
    , IServiceExecutor, IServiceContract, IDisposable
    {
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_AlergieV2_ZmenaStavu>(xml);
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

            return true;
        }

        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZPOCHYBNIT;

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } =
            new SZZ_ServiceDataContractResolver();

        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_AlergieV2_ZmenaStavu> RequestSerializer { get; set; } =
            new ELP_JsonWriter<DTO_SZZ_AlergieV2_ZmenaStavu>();

        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } =
            new ServerClient.JsonContentTransformer();

        public override DTO_SZZ_AlergieV2_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_AlergieV2_ZmenaStavu();
    }


    /// <summary>
    /// Restore request: same payload and wiring as invalidate and dispute, assigned
    /// SZZ_EMERGENCY_ALERGIE_V2_OBNOVIT.
    /// </summary>
    [ComVisible(false)]
    class Service_SZZ_AlergieV2_Obnovit : ServiceData<DTO_SZZ_AlergieV2_ZmenaStavu>
    , IServiceExecutor, IServiceContract, IDisposable
    {
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_AlergieV2_ZmenaStavu>(xml);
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

            return true;
        }

        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_OBNOVIT;

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } =
            new SZZ_ServiceDataContractResolver();

        [JsonIgnore]
        protected override IRequestSerializer<DTO_SZZ_AlergieV2_ZmenaStavu> RequestSerializer { get; set; } =
            new ELP_JsonWriter<DTO_SZZ_AlergieV2_ZmenaStavu>();

        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } =
            new ServerClient.JsonContentTransformer();

        /// <summary>
        /// Each instance creates its own empty payload, so restore, dispute and invalidate objects
        /// never share a ZadostData instance by default.
        /// </summary>
        public override DTO_SZZ_AlergieV2_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_AlergieV2_ZmenaStavu();
    }
}
