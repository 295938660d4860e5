using System;

namespace valvivex.bradelix.SZZ
{
    using Interfaces;
    using Common;

    /// <summary>
    /// Descriptor for creating AAA participation; the request is deserialized from XML and
    /// serialized as JSON.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class Service_SZZ_ScreeningAaaUcast_Zalozit : ServiceData<DTO_SZZ_ScreeningAaaUcast_Zalozit>, IServiceExecutor, IServiceContract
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
            // On failure ZadostData keeps its previous value; only the false return signals the
            // error.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningAaaUcast_Zalozit>(xml);
          }
          catch (System.Xml.XmlException e)
          {
            // XML parse errors are kept in LastException instead of being rethrown.
            LastException = e;
            return false;
          }
          catch (Exception e)
          {
            // Any other exception is handled the same way, so the method always returns a bool.
            LastException = e;
            return false;
          }
          return true;
        }

        /// <summary>
        /// This id must match the id used for lookup.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZALOZIT;

        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        /**************************************************************************
        * Helper:  RequestSerializer
        * Desc:    Převádí požadavek uložený v 'ZadostData' do serializované
        *          podoby zvoleného typu (JSON) a uloží ji do RequestSerialized
        **************************************************************************/
        protected override IRequestSerializer<DTO_SZZ_ScreeningAaaUcast_Zalozit> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningAaaUcast_Zalozit>();
        /// <summary>
        /// Handles the request content as JSON, in line with the JSON writer.
        /// </summary>
        protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();
        public override DTO_SZZ_ScreeningAaaUcast_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningAaaUcast_Zalozit();
    }
}
