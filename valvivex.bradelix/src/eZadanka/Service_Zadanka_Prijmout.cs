/*
 * Handles the accept operation by binding DTO_Zadanka_Prijmout to the shared ServiceData pipeline
 * with the ZADANKA_PRIJMOUT id, the verzeRadku ETag element, the eZadanka contract resolver and
 * the JSON request writer. Its content transformer is a fixed JsonContentTransformer, and FromXml
 * fills ZadostData from request XML.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.logger;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    [ComVisible(false)]
	internal class Service_Zadanka_Prijmout : ServiceData<DTO_Zadanka_Prijmout>, IServiceExecutor
    {
        #region abstract members
        [JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ZADANKA_PRIJMOUT;

        [JsonIgnore]
        protected override string ETagTargetElement { get; } = "verzeRadku";

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new EZADANKA_ServiceDataContractResolver();
        /// <summary>
        /// Fixed when the instance is created, unlike the load service, which builds its
        /// transformer in SendRequest.
        /// </summary>
        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        [JsonIgnore]
        protected override IRequestSerializer<DTO_Zadanka_Prijmout> RequestSerializer { get; set; } = new EZADANKA_JsonWriter<DTO_Zadanka_Prijmout>();

        public override DTO_Zadanka_Prijmout ZadostData { get; set; } = new DTO_Zadanka_Prijmout();

        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        /// <summary>
        /// Any exception, XmlException included, makes the method return false with the exception
        /// kept in LastException. ZadostData then keeps its previous value, because the assignment
        /// never completes.
        /// </summary>
        public override bool FromXml(string xml)
		{
            // Toto je serizalizační operace, není nutné deserializovat  <data> ale <request>.
            // Stačí tedy projet deserializační metodou a uloží se do ZadostData.
            try
			{
                ZadostData = this.DeserializeXml<DTO_Zadanka_Prijmout>(xml);
			}
            catch (XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
			{
                LastException = ex;
                return false;
			}

            return ZadostData != null;
		}
        #endregion
    }
}
