using System;

namespace valvivex.bradelix.SZZ
{
    using Interfaces;
    using Common;

    /// <summary>
    /// Descriptor for disputing AAA participation. It uses the same ZmenaStavu DTO as invalidate
    /// and restore, so the service id alone decides the action.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class Service_SZZ_ScreeningAaaUcast_Zpochybnit : ServiceData<DTO_SZZ_ScreeningAaaUcast_ZmenaStavu>, IServiceExecutor, IServiceContract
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
            // ZadostData is replaced only when deserialization succeeds.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningAaaUcast_ZmenaStavu>(xml);
          }
          catch (System.Xml.XmlException e)
          {
            // XML errors are stored in LastException and the method returns false.
            LastException = e;
            return false;
          }
          catch (Exception e)
          {
            // Any other failure is recorded the same way.
            LastException = e;
            return false;
          }
          return true;
        }

        /// <summary>
        /// This id is the only difference from the invalidate and restore descriptors.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZPOCHYBNIT;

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
