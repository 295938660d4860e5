using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro hledání pacienta dle jména.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_JmenoPrijmeniDatumNarozeni : ServiceData<DTO_KRP_Hledat_Jmeno_Prijmeni_Datum>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. It returns false on an exception or on a null
        /// result, and records any exception in LastException.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Hledat_Jmeno_Prijmeni_Datum>(xml);
            }
            catch (XmlException ex) {
                // On malformed XML the assignment never runs, so the earlier ZadostData stays in
                // place.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Every other exception is also swallowed and turned into false.
                this.LastException = ex;
                return false;
            }
            // A null result replaces ZadostData with null and counts as failure.
            return this.ZadostData != null;
        }

        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_DATUM_NAROZENI;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Hledat_Jmeno_Prijmeni_Datum ZadostData { get; set; } = new DTO_KRP_Hledat_Jmeno_Prijmeni_Datum ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
