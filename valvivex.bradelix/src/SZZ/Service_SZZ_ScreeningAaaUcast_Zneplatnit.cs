using System;

namespace valvivex.bradelix.SZZ
{
    using Interfaces;
    using Common;

    /// <summary>
    /// Descriptor for invalidating AAA participation. It shares the ZmenaStavu DTO with restore and
    /// dispute, so the same XML shape serves all three.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class Service_SZZ_ScreeningAaaUcast_Zneplatnit : ServiceData<DTO_SZZ_ScreeningAaaUcast_ZmenaStavu>, IServiceExecutor, IServiceContract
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
            // ZadostData is replaced only on success.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningAaaUcast_ZmenaStavu>(xml);
          }
          catch (System.Xml.XmlException e)
          {
            // XML errors are recorded in LastException and reported as false.
            LastException = e;
            return false;
          }
          catch (Exception e)
          {
            // All other exceptions are recorded the same way.
            LastException = e;
            return false;
          }
          return true;
        }

        /// <summary>
        /// This is the only member that tells this descriptor apart from the restore and dispute
        /// ones, so the id has to be right.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZNEPLATNIT;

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
