using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro založení pacienta.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_ZalozitPacient : ServiceData<DTO_KRP_Zalozit_Pacient>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. Any failure returns false, with the cause stored
        /// in LastException.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Zalozit_Pacient>(xml);
            }
            catch (XmlException ex) {
                // Because the assignment was skipped, the previous ZadostData remains.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Other exceptions are caught too, so nothing propagates to the caller.
                this.LastException = ex;
                return false;
            }
            // A null result is kept in ZadostData and reported as failure.
            return this.ZadostData != null;
        }
    
    
        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_ZALOZIT_PACIENT;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Zalozit_Pacient ZadostData { get; set; } = new DTO_KRP_Zalozit_Pacient ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
