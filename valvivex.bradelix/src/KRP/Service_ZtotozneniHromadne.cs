using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.lib.cgmserver;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Služba pro hromadné ztotožnění.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_ZtotozneniHromadne : ServiceData<DTO_KRP_Ztotozneni_Zadost>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. It returns false on an exception or a null
        /// result, with the exception kept in LastException.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Ztotozneni_Zadost>(xml);
            }
            catch (XmlException ex) {
                // Malformed XML leaves the earlier ZadostData unchanged.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Any other exception is swallowed in the same way.
                this.LastException = ex;
                return false;
            }
            // A null result replaces ZadostData and counts as failure.
            return this.ZadostData != null;
        }

        /// <summary>
        /// Získá instanci pro komunikaci se serverem VALVIVEX eSbírky.
        /// </summary>
        protected override IServerCoreService GetServerCoreService (IServiceContract contract) {
            // The base instance is created first, and then its ContentType is replaced. The
            // request is written by MultiPartFormWriter, so the header must be
            // "multipart/form-data" with the writer's boundary. ContractResolver has no
            // initializer here, so it stays null.
            IServerCoreService scs = base.GetServerCoreService (contract);
            if (RequestSerializer is Common.MultiPartFormWriter<DTO_KRP_Ztotozneni_Zadost> writer)
                ContentType = writer.ContentType;
            // If this assignment is dropped, the server keeps whatever content type the base set,
            // which would not match the multipart body.
            scs.ContentType = ContentType;
            return scs;
        }

        /// <summary>
        /// Získá nebo nastaví ContentType požadavku.
        /// </summary>
        protected override string ContentType { get; set; } = "multipart/form-data";

        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_ZTOTOZNIHROMADNE_ZADOST;

        /// <summary>
        /// Získá nebo nastaví dispečera serializace požadavku.
        /// </summary>
        protected override IRequestSerializer<DTO_KRP_Ztotozneni_Zadost> RequestSerializer { get; set; } = new Common.MultiPartFormWriter<DTO_KRP_Ztotozneni_Zadost> ();

        /// <summary>
        /// Získá resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; }

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Ztotozneni_Zadost ZadostData { get; set; } = new DTO_KRP_Ztotozneni_Zadost ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();

    }
}
