using System;

namespace valvivex.bradelix.SZZ
{
    using Interfaces;
    using Common;

    /// <summary>
    /// Descriptor for the AAA participation search. It is the only one here with its own Vyhledat
    /// DTO instead of the ZmenaStavu one.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class Service_SZZ_ScreeningAaaUcast_Vyhledat : ServiceData<DTO_SZZ_ScreeningAaaUcast_Vyhledat>, IServiceExecutor, IServiceContract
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
            // ZadostData is replaced only when deserialization succeeds; a failure leaves the
            // earlier object in place.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningAaaUcast_Vyhledat>(xml);
          }
          catch (System.Xml.XmlException e)
          {
            // Malformed XML is recorded in LastException and reported to the caller as false.
            LastException = e;
            return false;
          }
          catch (Exception e)
          {
            // Any other exception is caught and recorded the same way, so this method never
            // throws.
            LastException = e;
            return false;
          }
          return true;
        }

        /// <summary>
        /// This id must match the id used to look up this descriptor.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_AAA_UCAST_VYHLEDAT;

        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        /**************************************************************************
        * Helper:  RequestSerializer
        * Desc:    Převádí požadavek uložený v 'ZadostData' do serializované
        *          podoby zvoleného typu (JSON) a uloží ji do RequestSerialized
        **************************************************************************/
        protected override IRequestSerializer<DTO_SZZ_ScreeningAaaUcast_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningAaaUcast_Vyhledat>();
        /// <summary>
        /// The content transformer is JSON, matching the JSON writer above.
        /// </summary>
        protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();
        public override DTO_SZZ_ScreeningAaaUcast_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningAaaUcast_Vyhledat();
    }
}
