/*
 * Defines the service classes that turn an incoming XML request into a typed DTO for the e-request
 * operations. Each class is bound to one ServicesEnum value and configured for JSON output. All
 * classes follow one pattern: FromXml deserializes into ZadostData, and reports failure by
 * returning false with the cause in LastException. The inherited ServiceData members then use the
 * configured serializer, resolver and content transformer. Service_Zadanka_Ulozit differs twice:
 * after deserializing it resolves a FHIR bundle from the request input, and it builds its content
 * transformer only when SendRequest runs. That transformer wraps the JSON transformer with a
 * success test and access to the resolved bundle.
 */
namespace valvivex.bradelix.eZadanka
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;
    using valvivex.bradelix.Common;
    using valvivex.bradelix.DTO;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.logger;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using Newtonsoft.Json;

    /// <summary>
    /// Create-request service. Unlike the other classes here, ContentTransformer has no initializer
    /// and stays null until SendRequest assigns it.
    /// </summary>
    [ComVisible(false)]
    internal class Service_Zadanka_Ulozit : ServiceData<DTO_Zadanka_Ulozit>, IServiceExecutor
    {
        /// <summary>
        /// JsonIgnore keeps this configuration out of any JSON produced from the service object
        /// itself. ZadostData carries no such attribute, so it is included.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ZADANKA_ULOZIT;

        /// <summary>
        /// Every service in this file names the same element, verzeRadku, as the ETag source.
        /// </summary>
        [JsonIgnore]
        protected override string ETagTargetElement { get; } = "verzeRadku";

        /// <summary>
        /// Each instance gets its own resolver, created with a null argument.
        /// </summary>
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new EZADANKA_ServiceDataContractResolver(null);

        /// <summary>
        /// Serializes ZadostData to JSON with the e-request writer, typed to this DTO.
        /// </summary>
        [JsonIgnore]
        protected override IRequestSerializer<DTO_Zadanka_Ulozit> RequestSerializer { get; set; } = new EZADANKA_JsonWriter<DTO_Zadanka_Ulozit>();

        /// <summary>
        /// No initializer. The protected setter limits assignment to ServiceData and this class.
        /// </summary>
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; }

        /// <summary>
        /// Returns true only when deserialization succeeds and the FHIR bundle resolves for
        /// non-null data. Exceptions are stored in LastException, not rethrown.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                // Replaces the default instance. If DeserializeXml returns null, ZadostData
                // becomes null, the bundle step is skipped, and false is returned without setting
                // LastException.
                ZadostData = DeserializeXml<DTO_Zadanka_Ulozit>(xml);
                if (ZadostData != null)
                {
                    // The resolver takes its ServerId from ServerContract at the moment FromXml
                    // runs.
                    FhirBundleResolver fhirBundleResolver = new FhirBundleResolver()
                    {
                        ServerId = ServerContract.ServerId,
                    };
                    // Stores the resolved bundle on the same DTO whose FhirBundleVstup was its
                    // input; SendRequest later reads it through a lambda.
                    ZadostData.FhirBundle = fhirBundleResolver.Resolve(ZadostData.FhirBundleVstup);
                    if (ZadostData.FhirBundle == null)
                    {
                        // A resolver failure is reported like a parse error: the resolver's Error
                        // text becomes the message of LastException. The deserialized DTO stays in
                        // ZadostData with a null FhirBundle.
                        LastException = new InvalidOperationException(fhirBundleResolver.Error);
                        return false;
                    }
                }
            }
            catch (System.Xml.XmlException ex)
            {
                // XML parse errors and any other exception end the same way, stored in
                // LastException with false returned. Callers must check the result rather than
                // expect an exception.
                LastException = ex;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }

            // Reached after a successful resolve, or when deserialization gave null.
            return ZadostData != null;
        }

        /// <summary>
        /// Defaults to an empty DTO, so ZadostData is non-null before FromXml runs.
        /// </summary>
        public override DTO_Zadanka_Ulozit ZadostData { get; set; } = new DTO_Zadanka_Ulozit();

        /// <summary>
        /// Builds a new content transformer on every call, then defers to the base implementation.
        /// </summary>
        public override int SendRequest(IContractConfig config, IServiceContract contract)
        {
            IContentTransformer baseContentTransformer = new JsonContentTransformer();
            // The bundle is fetched through a lambda, so ZadostData is read when the transformer
            // uses it, not when the transformer is built. The null-conditional yields null if
            // ZadostData is null.
            ContentTransformer = new FhirBundleFileContentTransformer(
                baseContentTransformer: baseContentTransformer,
                successFunc: IsSuccessResponse,
                getFhirBundleFunc: () => ZadostData?.FhirBundle);
            return base.SendRequest(config, contract);
        }

        /// <summary>
        /// Passed as successFunc. It reads ResponseCode on each call, so it reflects the response
        /// being processed at that time.
        /// </summary>
        private bool IsSuccessResponse()
        {
            // Accepts 0 or the 2xx range. OK is 200 and MultipleChoices is 300, so the upper bound
            // is 299. For example, 204 gives true, 300 and 404 give false, and 0 gives true.
            return ResponseCode == 0 || (ResponseCode >= (int)HttpStatusCode.OK && ResponseCode <= (int)HttpStatusCode.MultipleChoices - 1);
        }
    }

    /// <summary>
    /// OBSOLETE: Operace neni v API eZadanky v2 podporovana
    /// </summary>
    [Obsolete("Operace není v API eŽádanky v2 podporována.")]
    [ComVisible(false)]
    internal class Service_Zadanka_Upravit : ServiceData<DTO_Zadanka_Upravit>, IServiceExecutor
    {
        /// <summary>
        /// Bound to ZADANKA_UPRAVIT. It uses a plain JsonContentTransformer set at construction,
        /// with no bundle step.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ZADANKA_UPRAVIT;

        [JsonIgnore]
        protected override string ETagTargetElement { get; } = "verzeRadku";

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new EZADANKA_ServiceDataContractResolver(null);

        [JsonIgnore]
        protected override IRequestSerializer<DTO_Zadanka_Upravit> RequestSerializer { get; set; } = new EZADANKA_JsonWriter<DTO_Zadanka_Upravit>();

        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Same parse-and-report pattern as Service_Zadanka_Ulozit, without bundle resolution.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_Zadanka_Upravit>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }

            return ZadostData != null;
        }

        /// <summary>
        /// Default empty DTO, replaced by FromXml.
        /// </summary>
        public override DTO_Zadanka_Upravit ZadostData { get; set; } = new DTO_Zadanka_Upravit();
    }

    /// <summary>
    /// Service for ZADANKA_VRAT_DO_OBEHU, with the common JSON setup.
    /// </summary>
    [ComVisible(false)]
    internal class Service_Zadanka_Vratit : ServiceData<DTO_Zadanka_VratDoObehu>, IServiceExecutor
    {
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ZADANKA_VRAT_DO_OBEHU;

        [JsonIgnore]
        protected override string ETagTargetElement { get; } = "verzeRadku";

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new EZADANKA_ServiceDataContractResolver(null);

        [JsonIgnore]
        protected override IRequestSerializer<DTO_Zadanka_VratDoObehu> RequestSerializer { get; set; } = new EZADANKA_JsonWriter<DTO_Zadanka_VratDoObehu>();

        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override bool FromXml(string xml)
        {
            try
            {
                // A null result from DeserializeXml makes the method return false, with
                // LastException left as it was.
                ZadostData = DeserializeXml<DTO_Zadanka_VratDoObehu>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }

            return ZadostData != null;
        }

        public override DTO_Zadanka_VratDoObehu ZadostData { get; set; } = new DTO_Zadanka_VratDoObehu();
    }

    [ComVisible(false)]
    internal class Service_Zadanka_Vyhledat : ServiceData<DTO_Zadanka_Vyhledat>, IServiceExecutor
    {
        /// <summary>
        /// Search service for ZADANKA_VYHLEDAT.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ZADANKA_VYHLEDAT;

        /// <summary>
        /// Tag, ktrý obsahuje hodnotu pro ETag
        /// </summary>
        [JsonIgnore]
        protected override string ETagTargetElement { get; } = "verzeRadku";

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new EZADANKA_ServiceDataContractResolver(null);

        [JsonIgnore]
        protected override IRequestSerializer<DTO_Zadanka_Vyhledat> RequestSerializer { get; set; } = new EZADANKA_JsonWriter<DTO_Zadanka_Vyhledat>();

        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override bool FromXml(string xml)
        {
            try
            {
                // Any failure leaves the previous ZadostData in place, because the assignment
                // happens only when DeserializeXml returns.
                ZadostData = DeserializeXml<DTO_Zadanka_Vyhledat>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }

            return ZadostData != null;
        }

        public override DTO_Zadanka_Vyhledat ZadostData { get; set; } = new DTO_Zadanka_Vyhledat();
    }

    [ComVisible(false)]
    internal class Service_Zadanka_Vyhledat_Aktivni : ServiceData<DTO_Zadanka_VyhledatAktivni>, IServiceExecutor
    {
        /// <summary>
        /// Bound to ZADANKA_VYHLEDAT_AKTIVNI; otherwise identical to Service_Zadanka_Vyhledat.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ZADANKA_VYHLEDAT_AKTIVNI;

        [JsonIgnore]
        protected override string ETagTargetElement { get; } = "verzeRadku";

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new EZADANKA_ServiceDataContractResolver(null);

        [JsonIgnore]
        protected override IRequestSerializer<DTO_Zadanka_VyhledatAktivni> RequestSerializer { get; set; } = new EZADANKA_JsonWriter<DTO_Zadanka_VyhledatAktivni>();

        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override bool FromXml(string xml)
        {
            try
            {
                // Parse errors are stored in LastException and reported through the false return.
                ZadostData = DeserializeXml<DTO_Zadanka_VyhledatAktivni>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }

            return ZadostData != null;
        }

        public override DTO_Zadanka_VyhledatAktivni ZadostData { get; set; } = new DTO_Zadanka_VyhledatAktivni();
    }

    [ComVisible(false)]
    internal class Service_Zadanka_Vyridit : ServiceData<DTO_Zadanka_Vyrid>, IServiceExecutor
    {
        /// <summary>
        /// Bound to ZADANKA_VYRID.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ZADANKA_VYRID;

        [JsonIgnore]
        protected override string ETagTargetElement { get; } = "verzeRadku";

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new EZADANKA_ServiceDataContractResolver(null);

        [JsonIgnore]
        protected override IRequestSerializer<DTO_Zadanka_Vyrid> RequestSerializer { get; set; } = new EZADANKA_JsonWriter<DTO_Zadanka_Vyrid>();

        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override bool FromXml(string xml)
        {
            try
            {
                // Same deserialize-then-null-check flow as the other services.
                ZadostData = DeserializeXml<DTO_Zadanka_Vyrid>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }

            return ZadostData != null;
        }

        public override DTO_Zadanka_Vyrid ZadostData { get; set; } = new DTO_Zadanka_Vyrid();
    }

    [ComVisible(false)]
    internal class Service_Zadanka_Zaznac_Neproveditelnost : ServiceData<DTO_Zadanka_Neproveditelnost>, IServiceExecutor
    {
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ZADANKA_ZAZNAC_NEPROVEDITELNOST;

        [JsonIgnore]
        protected override string ETagTargetElement { get; } = "verzeRadku";

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new EZADANKA_ServiceDataContractResolver(null);

        [JsonIgnore]
        protected override IRequestSerializer<DTO_Zadanka_Neproveditelnost> RequestSerializer { get; set; } = new EZADANKA_JsonWriter<DTO_Zadanka_Neproveditelnost>();

        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override bool FromXml(string xml)
        {
            try
            {
                // Failures are reported through LastException and false, as in every class here.
                ZadostData = DeserializeXml<DTO_Zadanka_Neproveditelnost>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }

            return ZadostData != null;
        }

        /// <summary>
        /// Default empty DTO, so the property is non-null until FromXml replaces it.
        /// </summary>
        public override DTO_Zadanka_Neproveditelnost ZadostData { get; set; } = new DTO_Zadanka_Neproveditelnost();
    }
}
