/*
 * Handles the cancel operation by binding DTO_Zadanka_Stornovat to the shared ServiceData pipeline
 * with the ZADANKA_STORNOVAT id, the verzeRadku ETag element, the eZadanka contract resolver, a
 * fixed JsonContentTransformer and the JSON request writer. FromXml turns incoming request XML
 * into ZadostData and reports whether that worked.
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
    internal class Service_Zadanka_Stornovat : ServiceData<DTO_Zadanka_Stornovat>, IServiceExecutor
    {
        #region abstract members
        /// <summary>
        /// Matches the ServicesEnum value that StornovatXml and StornovatStr pass to
        /// ServiceManager.StartServiceAsync.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ZADANKA_STORNOVAT;

        [JsonIgnore]
        protected override string ETagTargetElement { get; } = "verzeRadku";

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new EZADANKA_ServiceDataContractResolver();
        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        [JsonIgnore]
        protected override IRequestSerializer<DTO_Zadanka_Stornovat> RequestSerializer { get; set; } = new EZADANKA_JsonWriter<DTO_Zadanka_Stornovat>();

        public override DTO_Zadanka_Stornovat ZadostData { get; set; } = new DTO_Zadanka_Stornovat();

        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        /// <summary>
        /// Returns false and sets LastException on any deserialization error; on success it returns
        /// true unless DeserializeXml gave back null.
        /// </summary>
        public override bool FromXml(string xml)
        {
            // Toto je serizalizační operace, není nutné deserializovat  <data> ale <request>.
            // Stačí tedy projet deserializační metodou a uloží se do ZadostData.
            try
            {
                // A failed call leaves the earlier ZadostData in place, which at first is an empty
                // DTO_Zadanka_Stornovat.
                ZadostData = this.DeserializeXml<DTO_Zadanka_Stornovat>(xml);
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
