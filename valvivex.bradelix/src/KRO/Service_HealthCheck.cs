/*
 * Runs the KRO health check as a ServiceData job that sends no request body and reports an
 * unreachable endpoint as an offline status.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;


namespace valvivex.bradelix.KRO
{
    [Serializable]
    [ComVisible(false)]
    class Service_HealthCheck : ServiceData<DTO_Common_Health_Simple>
                                            , IServiceExecutor
    {


        protected override void OnExceptionHandler(object sender, lib.ExceptionMessageEvent e)
        {
            // Only a 404 is rewritten; other errors pass to the base handler untouched.
            if(e.ErrorCode == 404)
            {
                // This is built before Message is overwritten, so the server's original text
                // survives as serverMessage inside a JSON object whose status is offline.
                e.InnerMessage = new Newtonsoft.Json.Linq.JObject(
                    new Newtonsoft.Json.Linq.JProperty("status", "offline"),
                    new Newtonsoft.Json.Linq.JProperty("serverMessage", e.Message)
                ).Root.ToString();
                e.Message = "Služba není dostupná";
                e.ErrorCode = 404;
            }
            
            base.OnExceptionHandler(sender, e);
        }
        
        /// <summary>
        /// Accepts any input and reports success, leaving ZadostData as the default empty health
        /// DTO with nothing to parse.
        /// </summary>
        public override Boolean FromXml(String xml)
        {
            return true;
        }


        protected override ServicesEnum AssignedService { get; set; } 
                                                = ServicesEnum.KRO_HEALTH_CHECK;
        public override IServiceDataContractResolver ContractResolver { get; } 
                                                = new KRP_ServiceDataContractResolver();
        public override DTO_Common_Health_Simple ZadostData { get; set; } 
                                                = new DTO_Common_Health_Simple();
        public override IRequestContext ZadostInfo { get; protected set; }
                                                = new DTO.DTO_Common_ZadostInfo();
    }
}
