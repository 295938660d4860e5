/*
 * Defines the eŽádanka request DTOs and two services: a health check and a PDF service that does
 * its own conversion. DTO_Zadanka_PDF collects the FHIR payload as bytes in Content, from either
 * an inline base64 element or a file path, and its property setters derive Content and
 * IncludeAttachments as XML deserialization assigns the raw strings.
 * Service_Zadanka_PDF.SendRequest then builds conversion metadata from the zadanka code and id,
 * converts Content through FhirConverterAdapter and copies the detected bytes, content type and
 * base64 text into the response fields. The remaining DTOs map lowercase XML element names to
 * camelCase JSON names and pass string getters through ToJsonValue.
 */
using valvivex.bradelix.ServerClient;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.logger;
using valvivex.bradelix.Modules;
using valvivex.bradelix.Modules.Common.Data;
using valvivex.lib;
using valvivex.lib.Interfaces;
using Newtonsoft.Json;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Input for the PDF service: FHIR content bytes, the include-attachments flag and the zadanka
    /// metadata used to build conversion settings.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot("data")]
    public class DTO_Zadanka_PDF
    {
        /// <summary>
        /// Content can come in directly as base64Binary, or be set indirectly by the FhirBase64 and
        /// FhirFile setters; whichever is assigned last during deserialization wins.
        /// </summary>
        [XmlElement(ElementName = "fhir-content")]
        [JsonProperty(PropertyName = "fileContent")]
        public byte[] Content { get; set; }

        private string _fhirBase64;

        /// <summary>
        /// XML-only input; its JSON form is carried by Content under fileContent.
        /// </summary>
        [XmlElement(ElementName = "fhir-base64")]
        [JsonIgnore]
        public string FhirBase64
        {
            get => _fhirBase64;
            set
            {
                _fhirBase64 = value;
                // The setter keeps the raw string and also overwrites Content with the decoded
                // text converted to bytes.
                Content = ConverterAdapter.ToBytes(value.FromBase64());
            }
        }

        private string _fhirFile;

        /// <summary>
        /// XML-only input naming a file whose text becomes Content.
        /// </summary>
        [XmlElement(ElementName = "fhir-file")]
        [JsonIgnore]
        public string FhirFile
        {
            get => _fhirFile;
            set
            {
                // File.Exists returns false for null, empty or missing paths, so all of these fall
                // into the FileNotFoundException branch.
                if (File.Exists(value))
                    try
                    {
                        // _fhirFile is assigned only after the read and conversion succeed, so a
                        // failed read leaves both the path and Content unchanged.
                        Content = ConverterAdapter.ToBytes(File.ReadAllText(value));
                        _fhirFile = value;
                    }
                    catch (Exception exception)
                    {
                        // A read error is logged and not rethrown, so deserialization continues
                        // and FromXml can still return true.
                        Logger.Exception(exception);
                    }
                else throw new FileNotFoundException($"Soubor '{value}' nebyl nalezen.");
            }
        }

        private string _includeAttachmentsXml;

        /// <summary>
        /// Accepts the flag as text in XML and converts it with ToBool; JSON carries only the
        /// boolean IncludeAttachments.
        /// </summary>
        [XmlElement(ElementName = "includeattachments")]
        [JsonIgnore]
        public string IncludeAttachmentsXml
        {
            get => _includeAttachmentsXml;
            set
            {
                _includeAttachmentsXml = value;
                IncludeAttachments = value.ToBool();
            }
        }

        /// <summary>
        /// XmlIgnore means XML input can set this only through the includeattachments element.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "includeAttachments")]
        public bool IncludeAttachments { get; set; }

        /// <summary>
        /// Created non-null, so SendRequest's null-conditional reads get empty values rather than
        /// null unless the input replaces the object with null.
        /// </summary>
        [XmlElement(ElementName = "zadanka")]
        [JsonProperty(PropertyName = "zadanka")]
        public DTO_Common_ConvertMetadataZadanka Zadanka { get; set; } = new DTO_Common_ConvertMetadataZadanka();
    }

    /// <summary>
    /// Health check for eŽádanka: it accepts any input, has non-null request info and turns audit
    /// logging off.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_Zadanka_Health_Check : ServiceData<DTO_Common_Health_Simple>, IServiceExecutor
    {
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ZADANKA_HEALTH_CHECK;

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new EZADANKA_ServiceDataContractResolver();

        public override DTO_Common_Health_Simple ZadostData { get; set; } = new DTO_Common_Health_Simple();

        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();

        /// <summary>
        /// Always succeeds without reading the XML.
        /// </summary>
        public override bool FromXml(string xml)
        {
            return true;
        }

        [JsonIgnore]
        public override bool? AuditLogRequired { get; protected set; } = false;
    }

    /// <summary>
    /// PDF service that performs the conversion itself in SendRequest instead of posting
    /// ZadostData.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_Zadanka_PDF : ServiceData<DTO_Zadanka_PDF>, IServiceExecutor
    {
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ZADANKA_PDF;

        [JsonIgnore] protected override string ETagTargetElement { get; } = "verzeRadku";

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new EZADANKA_ServiceDataContractResolver();

        [JsonIgnore]
        protected override IRequestSerializer<DTO_Zadanka_PDF> RequestSerializer { get; set; }
            = new EZADANKA_JsonWriter<DTO_Zadanka_PDF>();

        public override DTO_Zadanka_PDF ZadostData { get; set; } = new DTO_Zadanka_PDF();

        /// <summary>
        /// No initializer here, so it stays null unless the base class sets it.
        /// </summary>
        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; }

        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        /// <summary>
        /// Returns 1 when conversion yields a document and 422 otherwise; the response fields are
        /// filled only on success.
        /// </summary>
        public override int SendRequest(IContractConfig config, IServiceContract contract)
        {
            // The null-conditionals pass null code and id to the transformer when Zadanka is null,
            // instead of throwing.
            var dataReader = new SimpleFhirTransformer(ZadostData.Zadanka?.Kod, ZadostData.Zadanka?.Id, ZadostData.IncludeAttachments);

            // Conversion metadata depends on config.ServerID, so the same request can convert
            // differently for different servers.
            DTO_Common_ConvertMetadata metadata = dataReader.GetConvertMetadata(config.ServerID);

            // It must be initialized before it can be passed by ref.
            string resultSignature = null;
            string pdf = FhirConverterAdapter.ConvertToPdf(ZadostData.Content, metadata, ref resultSignature);
            if (pdf != null)
            {
                // The three response values are copied while the detector is still alive, before
                // the using block disposes it.
                using (var detector = new DetectedFileInfo(pdf))
                {
                    ResponseBytes = detector.Content;
                    ResponseContentType = detector.Mine;
                    ResponseContent = detector.ContentBase64;
                }

                return 1;
            }

            // A null result from the converter is reported as 422 Unprocessable Entity.
            return 422; // Unprocessable Entity
        }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_Zadanka_PDF>(xml);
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
    }

    /// <summary>
    /// Payload for declaring a zadanka unfeasible: the base record fields plus a codelist reason, a
    /// free-text refinement and the zadanka code.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot("data")]
    public class DTO_Zadanka_Neproveditelnost : DTO_Zadanka_Zaznam
    {
        private string _duvodNeproveditelnostiUpresneni;
        private string _kodZadanky;

        [XmlElement(ElementName = "duvodneproveditelnostizadanky")]
        [JsonProperty(PropertyName = "duvodNeproveditelnostiZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku DuvodNeproveditelnostiZadanky { get; set; }

        [XmlElement(ElementName = "duvodneproveditelnostiupresneni")]
        [JsonProperty(PropertyName = "duvodNeproveditelnostiUpresneni", NullValueHandling = NullValueHandling.Ignore)]
        public string DuvodNeproveditelnostiUpresneni
        {
            // The getter returns the ToJsonValue form while the field keeps the raw input, so XML
            // and JSON serialization both see the converted value.
            get => _duvodNeproveditelnostiUpresneni.ToJsonValue();
            set => _duvodNeproveditelnostiUpresneni = value;
        }

        [XmlElement(ElementName = "kodzadanky")]
        [JsonProperty(PropertyName = "kodZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public string KodZadanky
        {
            get => _kodZadanky.ToJsonValue();
            set => _kodZadanky = value;
        }
    }

    /// <summary>
    /// Request shape that is no longer used; it still maps each field between XML element and JSON
    /// property names.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_Poukaz
    {
        private string _autorId;
        private string _zadatelId;
        private string _pacient;
        private string _adresatId;
        private string _typZadanky;

        [XmlElement(ElementName = "autorid")]
        [JsonProperty(PropertyName = "autorId", NullValueHandling = NullValueHandling.Ignore)]
        public string AutorId
        {
            get => _autorId.ToJsonValue();
            set => _autorId = value;
        }

        [XmlElement(ElementName = "zadatelid")]
        [JsonProperty(PropertyName = "zadatelId", NullValueHandling = NullValueHandling.Ignore)]
        public string ZadatelId
        {
            get => _zadatelId.ToJsonValue();
            set => _zadatelId = value;
        }

        [XmlElement(ElementName = "pacient")]
        [JsonProperty(PropertyName = "pacient", NullValueHandling = NullValueHandling.Ignore)]
        public string Pacient
        {
            get => _pacient.ToJsonValue();
            set => _pacient = value;
        }

        [XmlElement(ElementName = "adresatid")]
        [JsonProperty(PropertyName = "adresatId", NullValueHandling = NullValueHandling.Ignore)]
        public string AdresatId
        {
            get => _adresatId.ToJsonValue();
            set => _adresatId = value;
        }

        /// <summary>
        /// Repeated dodatecnyprijemce elements collect into this list; when it is null the JSON
        /// property is omitted.
        /// </summary>
        [XmlElement(ElementName = "dodatecnyprijemce")]
        [JsonProperty(PropertyName = "dodatecnyPrijemce", NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.List<DTO_Zadanka_DodatecnyPrijemce> DodatecnyPrijemceList { get; set; }

        [XmlElement(ElementName = "typzadanky")]
        [JsonProperty(PropertyName = "typZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public string TypZadanky
        {
            get => _typZadanky.ToJsonValue();
            set => _typZadanky = value;
        }

        [XmlElement(ElementName = "uhrada")]
        [JsonProperty(PropertyName = "uhrada", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_CodeableConcept Uhrada { get; set; }

        private string _icp;

        [XmlElement(ElementName = "icp")]
        [JsonProperty(PropertyName = "icp", NullValueHandling = NullValueHandling.Ignore)]
        public string Icp
        {
            get => _icp.ToJsonValue();
            set => _icp = value;
        }

        [XmlElement(ElementName = "pojistovnakod")]
        [JsonProperty(PropertyName = "pojistovnaKod", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_CodeableConcept Pojistovna { get; set; }

        [XmlElement(ElementName = "kodnahrady")]
        [JsonProperty(PropertyName = "kodNahrady", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku KodNahrady { get; set; }

        /// <summary>
        /// Repeated priloha elements in XML become the JSON array prilohy.
        /// </summary>
        [XmlElement(ElementName = "priloha")]
        [JsonProperty(PropertyName = "prilohy", NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.List<DTO_Zadanka_Priloha> PrilohyList { get; set; }
    }

    /// <summary>
    /// Payload for accepting a zadanka: document number, zadanka code and an optional planned
    /// examination date.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot("data")]
    public class DTO_Zadanka_Prijmout : DTO_Zadanka_Zaznam
    {
        private string _cisloDokladu;
        private string _kodZadanky;

        [XmlElement(ElementName = "cislodokladu")]
        [JsonProperty(PropertyName = "cisloDokladu", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloDokladu
        {
            get => _cisloDokladu.ToJsonValue();
            set => _cisloDokladu = value;
        }

        [XmlElement(ElementName = "kodzadanky")]
        [JsonProperty(PropertyName = "kodZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public string KodZadanky
        {
            get => _kodZadanky.ToJsonValue();
            set => _kodZadanky = value;
        }


        /// <summary>
        /// The typed date is used only for JSON through DateTimeConverter; XML reaches it only
        /// through the string property below.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumPlanovanehoVysetreni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumPlanovanehoVysetreni { get; set; }

        [XmlElement(ElementName = "datumplanovanehovysetreni")]
        [JsonIgnore]
        public string DatumPlanovanehoVysetreniAsString
        {
            // A null date yields null, so XmlSerializer writes no element.
            get => DatumPlanovanehoVysetreni?.ToString("yyyy-MM-ddTHH:mm:ss");
            // A null string leaves the date null; any other text goes through TryToDateTime.
            set => DatumPlanovanehoVysetreni = value?.TryToDateTime();
        }
    }
}
