using System;

namespace valvivex.bradelix.SZZ
{
    using Interfaces;
    using Common;

    /// <summary>
    /// Service descriptor for restoring AAA participation. It uses the shared ZmenaStavu DTO and
    /// sends the request as JSON.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class Service_SZZ_ScreeningAaaUcast_Obnovit : ServiceData<DTO_SZZ_ScreeningAaaUcast_ZmenaStavu>, IServiceExecutor, IServiceContract
    {
        /**************************************************************************
        * Short:   Načte požadavek ve formátu XML.
        * Method:  FromXml
        * Desc:    Načte data z XML a transformuje je do objektu služby 
        *          se zadanou strukturou dat dle jejího WSDL.
        * Params:  xml         In          String        Požadavek ve formátu XML 
        * Return:  Returns true, pokud je vše v pořádku, jinak false
        **************************************************************************/
        override public bool FromXml(string xml)
        {
          // Any deserialization failure is stored in LastException and reported as false, so
          // callers must check the return value before using the result.
          try
          {
            // ZadostData is replaced only on success; on failure it keeps its earlier value.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningAaaUcast_ZmenaStavu>(xml);
          }
          catch (System.Xml.XmlException e)
          {
            // Parse errors in the XML keep the original exception for diagnostics.
            LastException = e;
            return false;
          }
          catch (Exception e)
          {
            // Any other failure, for example a mapping error, is recorded the same way.
            LastException = e;
            return false;
          }
          return true;
        }

        /// <summary>
        /// This id must match the enum used to look up this descriptor, or requests get routed to
        /// the wrong service.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_AAA_UCAST_OBNOVIT;

        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        /**************************************************************************
        * Helper:  RequestSerializer
        * Desc:    Převádí požadavek uložený v 'ZadostData' do serializované
        *          podoby zvoleného typu (JSON) a uloží ji do RequestSerialized
        **************************************************************************/
        protected override IRequestSerializer<DTO_SZZ_ScreeningAaaUcast_ZmenaStavu> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningAaaUcast_ZmenaStavu>();
        /// <summary>
        /// Handles the request content as JSON.
        /// </summary>
        protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();
        public override DTO_SZZ_ScreeningAaaUcast_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningAaaUcast_ZmenaStavu();
    }
}
