using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro reklamování údajů.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_ReklamujUdaj : ServiceData<DTO_KRP_Reklamuj_Udaj>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. Failure returns false, and the exception is kept
        /// in LastException.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Reklamuj_Udaj>(xml);
            }
            catch (XmlException ex) {
                // On malformed XML the previous ZadostData is kept, since nothing was assigned.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Other exceptions are also converted into false.
                this.LastException = ex;
                return false;
            }
            // A null result is written to ZadostData and reported as failure.
            return this.ZadostData != null;
        }

        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_REKLAMUJ_UDAJ;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Reklamuj_Udaj ZadostData { get; set; } = new DTO_KRP_Reklamuj_Udaj ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
