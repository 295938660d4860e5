using System;

namespace valvivex.bradelix.SZZ
{
    using Interfaces;
    using Common;

    /// <summary>
    /// Descriptor for changing AAA participation; it has its own Zmenit DTO.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class Service_SZZ_ScreeningAaaUcast_Zmenit : ServiceData<DTO_SZZ_ScreeningAaaUcast_Zmenit>, IServiceExecutor, IServiceContract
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
          try
          {
            // Assigned only after successful deserialization, so the previous data survives a
            // failure.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningAaaUcast_Zmenit>(xml);
          }
          catch (System.Xml.XmlException e)
          {
            // A malformed request produces false, with the cause in LastException.
            LastException = e;
            return false;
          }
          catch (Exception e)
          {
            // Any other error is caught here, so the method never throws.
            LastException = e;
            return false;
          }
          return true;
        }

        /// <summary>
        /// This id must match the lookup id.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZMENIT;

        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        /**************************************************************************
        * Helper:  RequestSerializer
        * Desc:    Převádí požadavek uložený v 'ZadostData' do serializované
        *          podoby zvoleného typu (JSON) a uloží ji do RequestSerialized
        **************************************************************************/
        protected override IRequestSerializer<DTO_SZZ_ScreeningAaaUcast_Zmenit> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningAaaUcast_Zmenit>();
        /// <summary>
        /// Handles the request content as JSON.
        /// </summary>
        protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();
        public override DTO_SZZ_ScreeningAaaUcast_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningAaaUcast_Zmenit();
    }
}
