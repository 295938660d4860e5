/*
 * Declares one internal service class per ELP operation. Each is a ServiceData<T> bound to a
 * request type from ELP.Driver.Entities and to a Modules.ServicesEnum member. The classes differ
 * only in configuration: which DataWriter and DataReader they plug in, whether they supply a
 * ContractResolver, and, for the PDF service, a binary-capable response modifier and PDF media
 * types. The request flow itself lives in ServiceData. Each constructor hooks the
 * ResponseModifier's OnExceptionMessage event to the shared base handler. Each FromXml fills
 * ZadostData from XML input, records any failure in LastException and returns false for it.
 */
using valvivex.bradelix.CommonData;
using valvivex.bradelix.DTO;
using valvivex.bradelix.interfaces;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.ELP.driver
{
    #region HISTORIE
    /// <summary>
    /// Service for ELP_RO_HISTORIE around DTO_Historie_ELP. ContractResolver, DataWriter and
    /// DataReader get no initializer here, unlike most of the services below.
    /// </summary>
    [ComVisible(false)]
    internal class Service_ELP_Historie : ServiceData<DTO_Historie_ELP>, IContractClient, IServiceContract, IDisposable
    {
        #region PROPERTY

        /// <summary>
        /// The JsonIgnore marks keep configuration members out when the service object itself is
        /// JSON-serialized; ZadostData carries no such mark.
        /// </summary>
        [JsonIgnore]
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.ELP_RO_HISTORIE;
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; }

        public override DTO_Historie_ELP ZadostData { get; set; } = new DTO_Historie_ELP();

        [JsonIgnore]
        protected override IDataWriter<DTO_Historie_ELP> DataWriter { get; set; }

        [JsonIgnore]
        protected override IDataReader DataReader { get; set; }

        [JsonIgnore]
        public override IZadostInfo ZadostInfo { get; protected set; }
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Runs after the base constructor, so ResponseModifier must already be set by then; a null
        /// value would throw NullReferenceException here.
        /// </summary>
        public Service_ELP_Historie() : base()
        {
            ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
        }

        #endregion

        #region SERVICE
        /// <summary>
        /// All cleanup is delegated to ServiceData.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
        }
        #endregion
        #region EVENTS HANDLER
        /// <summary>
        /// Sender and event pass unchanged to the base handler, so every service here handles
        /// exception messages the same way.
        /// </summary>
        private void OnExceptionMessageHandler(object sender, lib.ExceptionMessageEvent e)
        {
            OnCommonExceptionMessageHandler(sender, e);
        }
        #endregion
        #region FUNCTION
        /// <summary>
        /// Returns true only when DeserializeXml produced a non-null object. The assignment sits
        /// inside try, so on any exception ZadostData keeps its previous value (at first an empty
        /// DTO) and the exception is stored in LastException instead of being rethrown.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_Historie_ELP>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                // XmlException and every other exception are handled identically.
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData == null ? false : true;
        }
        #endregion
    }
    #endregion

    #region OPRAVNENI
    /// <summary>
    /// Service for ELP_RO_OPRAVNENI. ELP_JsonWriter writes the request and JsonDataReader reads the
    /// response. ContractResolver and ZadostInfo are not overridden, so the base versions apply.
    /// </summary>
    [ComVisible(false)]
    internal class Service_ELP_Opravneni : ServiceData<DTO_ELP_RO_Opravneni>, IContractClient, IServiceContract, IDisposable
    {
        #region PROPERTY

        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.ELP_RO_OPRAVNENI;
        public override DTO_ELP_RO_Opravneni ZadostData { get; set; } = new DTO_ELP_RO_Opravneni();

        protected override IDataWriter<DTO_ELP_RO_Opravneni> DataWriter { get; set; } = new ELP_JsonWriter<DTO_ELP_RO_Opravneni>();
        protected override IDataReader DataReader { get; set; } = new Common.ServerClient.DataReaders.JsonDataReader();
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Same subscription as in Service_ELP_Historie.
        /// </summary>
        public Service_ELP_Opravneni() : base()
        {
            ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
        }

        #endregion

        #region SERVICE
        public void Dispose()
        {
            base.Dispose();
        }
        #endregion
        #region EVENTS HANDLER
        private void OnExceptionMessageHandler(object sender, lib.ExceptionMessageEvent e)
        {
            OnCommonExceptionMessageHandler(sender, e);
        }
        #endregion
        #region FUNCTION
        /// <summary>
        /// Same contract as Service_ELP_Historie.FromXml: false with LastException set on failure,
        /// true for a non-null result.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_ELP_RO_Opravneni>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData == null ? false : true;
        }
        #endregion
    }
    #endregion
    #region PDF
    /// <summary>
    /// Service for ELP_RO_PDF. No DataWriter is set, and the request's only data member is the path
    /// id. ResponseAccept and ContentType are both application/pdf.
    /// </summary>
    [ComVisible(false)]
    internal class Service_ELP_PDF : ServiceData<DTO_Nacist_PDF_ELP>, IContractClient, IServiceContract, IDisposable
    {
        #region PROPERTY
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.ELP_RO_PDF;
        public override DTO_Nacist_PDF_ELP ZadostData { get; set; } = new DTO_Nacist_PDF_ELP();

        public override IServiceDataContractResolver ContractResolver { get; }

        public override IZadostInfo ZadostInfo { get; protected set; }
        protected override IDataWriter<DTO_Nacist_PDF_ELP> DataWriter { get; set; }
        protected override IDataReader DataReader { get; set; }
        /// <summary>
        /// Derived property initializers run before the base constructor, so the constructor below
        /// subscribes to this BinaryOrJsonModifier rather than to a base default.
        /// </summary>
        protected override IResponseModifier ResponseModifier { get; set; } = new Common.ServerClient.DataReaders.BinaryOrJsonModifier();
        protected override string ResponseAccept { get; set; } = "application/pdf";
        protected override string ContentType { get; set; } = "application/pdf";
        #endregion
        #region CONSTRUCTOR

        public Service_ELP_PDF() : base()
        {
            ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
        }

        #endregion

        #region SERVICE
        public void Dispose()
        {
            base.Dispose();
        }
        #endregion
        #region EVENTS HANDLER
        private void OnExceptionMessageHandler(object sender, lib.ExceptionMessageEvent e)
        {
            OnCommonExceptionMessageHandler(sender, e);
        }
        #endregion
        #region FUNCTION
        /// <summary>
        /// Same failure handling as the other FromXml methods.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_Nacist_PDF_ELP>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData == null ? false : true;
        }
        #endregion
    }
    #endregion
    #region VYHLEDKAT
    /// <summary>
    /// Service for ELP_RO_VYHLEDAT. It is the only service in this file that supplies a
    /// ContractResolver: an ELP_ServiceDataContractResolver built with null.
    /// </summary>
    [ComVisible(false)]
    internal class Service_ELP_Vyhledat : ServiceData<DTO_Vyhledat_ELP>, IContractClient, IServiceContract, IDisposable
    {
        #region PROPERTY

        [JsonIgnore]
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.ELP_RO_VYHLEDAT;
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new ELP_ServiceDataContractResolver(null);
        public override DTO_Vyhledat_ELP ZadostData { get; set; } = new DTO_Vyhledat_ELP();

        [JsonIgnore]
        protected override IDataWriter<DTO_Vyhledat_ELP> DataWriter { get; set; } = new ELP_JsonWriter<DTO_Vyhledat_ELP>();
        [JsonIgnore]
        protected override IDataReader DataReader { get; set; } = new Common.ServerClient.DataReaders.JsonDataReader();

        [JsonIgnore]
        public override IZadostInfo ZadostInfo { get; protected set; }
        #endregion
        #region CONSTRUCTOR

        public Service_ELP_Vyhledat() : base()
        {
            ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
        }

        #endregion

        #region SERVICE
        public void Dispose()
        {
            base.Dispose();
        }
        #endregion
        #region EVENTS HANDLER
        private void OnExceptionMessageHandler(object sender, lib.ExceptionMessageEvent e)
        {
            OnCommonExceptionMessageHandler(sender, e);
        }
        #endregion
        #region FUNCTION
        /// <summary>
        /// XmlSerializer builds a fresh DTO_Vyhledat_ELP with its initializers, so when the XML has
        /// no strankovani element the paging defaults 0 and 25 remain.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_Vyhledat_ELP>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData == null ? false : true;
        }
        #endregion
    }
    #endregion

    #region ZALOZIT
    /// <summary>
    /// Service for ELP_RO_ZALOZIT, with an ELP_JsonWriter and no DataReader initializer. Its
    /// DTO_Zalozit_ELP carries the id and If-Match header values alongside the JSON body.
    /// </summary>
    [ComVisible(false)]
    internal class Service_ELP_Zalozit : ServiceData<DTO_Zalozit_ELP>, IContractClient, IServiceContract, IDisposable
    {
        #region PROPERTY
        [JsonIgnore]
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.ELP_RO_ZALOZIT;
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; }

        public override DTO_Zalozit_ELP ZadostData { get; set; } = new DTO_Zalozit_ELP();
        [JsonIgnore]
        protected override IDataWriter<DTO_Zalozit_ELP> DataWriter { get; set; } = new ELP_JsonWriter<DTO_Zalozit_ELP>();
        [JsonIgnore]
        protected override IDataReader DataReader { get; set; }

        [JsonIgnore]
        public override IZadostInfo ZadostInfo { get; protected set; }
        #endregion
        #region CONSTRUCTOR

        public Service_ELP_Zalozit() : base()
        {
            ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
        }

        #endregion

        #region SERVICE
        public void Dispose()
        {
            base.Dispose();
        }
        #endregion
        #region EVENTS HANDLER
        private void OnExceptionMessageHandler(object sender, lib.ExceptionMessageEvent e)
        {
            OnCommonExceptionMessageHandler(sender, e);
        }
        #endregion
        #region FUNCTION
        /// <summary>
        /// A DateTime.Parse failure in a date proxy of DTO_RidickeOpravneni surfaces during
        /// deserialization, usually wrapped by XmlSerializer in InvalidOperationException. The
        /// general catch handles it, and the call returns false.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_Zalozit_ELP>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData == null ? false : true;
        }
        #endregion
    }
    #endregion

    #region NACIST
    /// <summary>
    /// Service for ELP_RO_NACIST around DTO_Nacist_ELP. It is configured like Service_ELP_Zalozit:
    /// a JSON writer and no DataReader initializer.
    /// </summary>
    [ComVisible(false)]
    internal class Service_ELP_Nacist : ServiceData<DTO_Nacist_ELP>, IContractClient, IServiceContract, IDisposable
    {
        #region PROPERTY
        [JsonIgnore]
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.ELP_RO_NACIST;
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; }

        public override DTO_Nacist_ELP ZadostData { get; set; } = new DTO_Nacist_ELP();
        [JsonIgnore]
        protected override IDataWriter<DTO_Nacist_ELP> DataWriter { get; set; } = new ELP_JsonWriter<DTO_Nacist_ELP>();
        [JsonIgnore]
        protected override IDataReader DataReader { get; set; }

        [JsonIgnore]
        public override IZadostInfo ZadostInfo { get; protected set; }

        #endregion

        #region CONSTRUCTOR

        public Service_ELP_Nacist() : base()
        {
            ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
        }

        #endregion

        #region SERVICE
        public void Dispose()
        {
            base.Dispose();
        }
        #endregion
        #region EVENTS HANDLER
        private void OnExceptionMessageHandler(object sender, lib.ExceptionMessageEvent e)
        {
            OnCommonExceptionMessageHandler(sender, e);
        }
        #endregion
        #region FUNCTION
        /// <summary>
        /// Same failure handling as the other FromXml methods; ZadostData keeps its earlier value
        /// when deserialization fails.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_Nacist_ELP>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData == null ? false : true;
        }
        #endregion
    }
    #endregion
}
