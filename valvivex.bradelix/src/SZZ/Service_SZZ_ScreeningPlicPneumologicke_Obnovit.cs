using System;

namespace valvivex.bradelix.SZZ
{
    using Interfaces;
    using Common;

    /// <summary>
    /// Descriptor for restoring a lung screening pulmonology record. Unlike the AAA descriptors, it
    /// serializes with ELP_JsonWriter rather than SZZ_JsonWriter.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class Service_SZZ_ScreeningPlicPneumologicke_Obnovit : ServiceData<DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu>, IServiceExecutor, IServiceContract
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
            // Assigned only on success; the previous ZadostData survives a failure.
            ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu>(xml);
          }
          catch (System.Xml.XmlException e)
          {
            // Malformed XML produces false, with the cause kept in LastException.
            LastException = e;
            return false;
          }
          catch (Exception e)
          {
            // Any other exception is recorded the same way, so the method never throws.
            LastException = e;
            return false;
          }
          return true;
        }

        /// <summary>
        /// This id must match the one used to look up this descriptor.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_OBNOVIT;

        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        /**************************************************************************
        * Helper:  RequestSerializer
        * Desc:    Převádí požadavek uložený v 'ZadostData' do serializované
        *          podoby zvoleného typu (JSON) a uloží ji do RequestSerialized
        **************************************************************************/
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu>();
        /// <summary>
        /// Handles the request content as JSON, the same as in the AAA descriptors.
        /// </summary>
        protected override IContentTransformer ContentTransformer { get; set; } = new ServerClient.JsonContentTransformer();
        public override DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu();
    }
}
