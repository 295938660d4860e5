using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.KRZP
{
    /// <summary>
    /// Health check takes no request body: FromXml accepts any input, and ZadostData starts from a
    /// default instance instead of parsed XML.
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_HealthCheck : ServiceData<DTO_Common_Health_Simple>, IServiceExecutor
    {
        /// <summary>
        /// XML není vyžadováno. Chybějící data generuje v minimální nutné configuraci.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public override bool FromXml(string xml)
        {
            //KRZP_Health xsd nemusí mít korektní nastaveny element
            //nahrazeno implicitní inicializací atributů
            return true;
        }

        /// <summary>Vybraná služba (modulu) pro requestEntity</summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRZP_HEALTH_CHECK;
        /// <summary>Resolver přístupný pro potomky</summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();
        /// <summary>Datová část jednotlivých modulů, context pro request entitu s daty nesenými pro requestem. 
        /// !Override => Instanciace konkrétního potomka.</summary>
        public override DTO_Common_Health_Simple ZadostData { get; set; } = new DTO_Common_Health_Simple();
        /// <summary>Informace o odchozí zprávě</summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
    }
}
