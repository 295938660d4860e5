using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.lib;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP {

    /// <summary>
    /// Datová transférová třída pro dotaz na pacienta dle jména.
    /// </summary>
    [ComVisible (false), XmlRoot (ElementName = "data"), Serializable]
    public class DTO_KRP_Hledat_Jmeno_Prijmeni_CP : DTO_Common_Osoba {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to deserialize the "data" root
        /// element.
        /// </summary>
        public DTO_KRP_Hledat_Jmeno_Prijmeni_CP() { }
    }

    /// <summary>
    /// Služba pro hledání pacienta dle jména.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_JmenoPrijmeniCP : ServiceData<DTO_KRP_Hledat_Jmeno_Prijmeni_CP>, IServiceExecutor {

        /// <summary>
        /// The base handler runs first, so the message set below is not overwritten by it.
        /// </summary>
        protected override void OnExceptionHandler (object sender, ExceptionMessageEvent e) {
            base.OnExceptionHandler (sender, e);
            // For error code 527 the message is replaced with a certificate rejection text. Every
            // other code keeps the message produced by the base handler.
            if (e.ErrorCode == 527)
                e.Message = "Přístup byl zamítnut z důvodu na základě provedeného ověření certifikátu, který není platný.";
        }
        /// <summary>
        /// Parses the XML request into ZadostData. It returns false on an exception or a null
        /// result and records the exception in LastException.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Hledat_Jmeno_Prijmeni_CP>(xml);
            }
            catch (XmlException ex) {
                // Malformed XML keeps the earlier ZadostData, since nothing was assigned.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Other exceptions are also turned into false.
                this.LastException = ex;
                return false;
            }
            // A null result is stored in ZadostData and treated as failure.
            return this.ZadostData != null;
        }

        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_CP;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Hledat_Jmeno_Prijmeni_CP ZadostData { get; set; } = new DTO_KRP_Hledat_Jmeno_Prijmeni_CP ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
