using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro modifikaci pacienta.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_ZmenitPacient : ServiceData<DTO_KRP_Zmenit_Pacient>, IServiceExecutor {

        /// <summary>
        /// Parses the XML request into ZadostData. It returns false on an exception or a null
        /// result, and the exception goes to LastException.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Zmenit_Pacient>(xml);
            }
            catch (XmlException ex) {
                // Malformed XML leaves the earlier ZadostData unchanged.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Every other exception is also turned into false.
                this.LastException = ex;
                return false;
            }
            // A null result replaces ZadostData and counts as failure.
            return this.ZadostData != null;
        }
    
        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_ZMENIT_PACIENT;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Zmenit_Pacient ZadostData { get; set; } = new DTO_KRP_Zmenit_Pacient ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
