using System;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;

namespace valvivex.bradelix.SZZ
{
    /// <inheritdoc />
    /// <summary>
    /// Obnoví ScreeningKoloskopie
    /// Service <see cref="T:valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_OBNOVIT" />
    /// </summary>
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningKoloskopie_Obnovit :
        ServiceData<DTO_SZZ_ScreeningKoloskopie_ZmenaStavu>, IServiceExecutor
    {
        /// <summary>
        /// Parses the XML request into ZadostData and reports failure through the return value and
        /// LastException instead of throwing. On false, ZadostData keeps its previous value.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                // The DTO type here must match the generic argument of ServiceData, or the result
                // could not be assigned to ZadostData.
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningKoloskopie_ZmenaStavu>(xml);
            }
            catch (XmlException xe)
            {
                // XmlException must be caught before Exception; the reverse order does not
                // compile. Both branches store the exception the same way.
                LastException = xe;
                return false;
            }
            catch (Exception e)
            {
                // Any other failure during deserialization is also turned into false, so a caller
                // must check the return value and read LastException.
                LastException = e;
                return false;
            }

            // Reached only when deserialization completed without an exception.
            return true;
        }

        /// <summary>
        /// Selects the server operation; the status-change DTO is shared with the invalidate and
        /// dispute services, so only this value tells them apart.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } =
            ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_OBNOVIT;

        /// <summary>
        /// Střída je zděděna z <see cref="T:valvivex.bradelix.Interfaces.IServiceDataContractResolver" />
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } =
            new SZZ_ServiceDataContractResolver(null);

        /// <summary>
        /// Přepsaný serializátor pro request vytvoření objektu pro Json z třídy
        /// DTO_SZZ_ScreeningKoloskopie_ZmenaStavu! Standardní globální objekty
        /// do DTO_SZZ_ScreeningKoloskopie_ZmenaStavu! jsou ignorovány.
        ///
        /// Použití je od <see cref="T:valvivex.bradelix.Common.ELP_JsonWriter`1" />, je nutné nastavit aktuální typ DTO.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningKoloskopie_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningKoloskopie_ZmenaStavu>();

        /// <summary>
        /// Přepsaný konvertor výstupu na Json! je to <see cref="T:valvivex.bradelix.ServerClient.JsonContentTransformer" />! Neměnit.
        /// </summary>
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Inicializovaný objekt pro předání požadavků na server <see cref="T:valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_OBNOVIT" />
        /// </summary>
        public override DTO_SZZ_ScreeningKoloskopie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningKoloskopie_ZmenaStavu();
    }
}
