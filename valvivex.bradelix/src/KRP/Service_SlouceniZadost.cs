using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro provedení požadavku s možností na vyřešení duplicit.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_SlouceniZadost : ServiceData<DTO_KRP_Slouceni_Zadost>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. Errors are returned as false, and LastException
        /// holds the cause.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Slouceni_Zadost>(xml);
            }
            catch (XmlException ex) {
                // The assignment did not run, so the previous ZadostData stays.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Non-XML exceptions are swallowed in the same way.
                this.LastException = ex;
                return false;
            }
            // A null result is stored in ZadostData and reported as failure.
            return this.ZadostData != null;
        }

        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_SLOUCENI_ZADOST;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Slouceni_Zadost ZadostData { get; set; } = new DTO_KRP_Slouceni_Zadost ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
