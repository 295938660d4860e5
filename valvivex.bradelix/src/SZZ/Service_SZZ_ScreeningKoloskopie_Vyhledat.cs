using System;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;

namespace valvivex.bradelix.SZZ
{
    /// <inheritdoc />
    /// <summary>
    /// Vyhledá ScreeningKoloskopie
    /// Service <see cref="T:valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_VYHLEDAT" />
    /// </summary>
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningKoloskopie_Vyhledat :
        ServiceData<DTO_SZZ_ScreeningKoloskopie_Vyhledat>, IServiceExecutor
    {
        /// <summary>
        /// Implementace abstraktní metody pro přepsání porsunu, musí být
        /// přepsaná explicitně. Vstupní a výstupní parametry nelze měnit!
        /// </summary>
        /// <param name="pathString"></param>
        /// <returns></returns>
        protected override string ModifyRequestQuery(string pathString)
        {
            // The path is passed on unchanged. The override exists because the base member must be
            // overridden, not because this search needs to change the path.
            return pathString;
        }

        /// <summary>
        /// Parses the XML search request into ZadostData and reports failure through the return
        /// value and LastException instead of throwing. On false, ZadostData keeps its previous
        /// value.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                // The DTO type here must match the generic argument of ServiceData, or the result
                // could not be assigned to ZadostData.
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningKoloskopie_Vyhledat>(xml);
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
                // Any other failure is also turned into false, so a caller must check the return
                // value and read LastException.
                LastException = e;
                return false;
            }

            // Reached only when deserialization completed without an exception.
            return true;
        }

        /// <summary>
        /// Selects the search operation on the server. This service uses SZZ_JsonWriter, unlike the
        /// create and change services, which use ELP_JsonWriter.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } =
            ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_VYHLEDAT;

        /// <summary>
        /// Střída je zděděna z <see cref="T:valvivex.bradelix.Interfaces.IServiceDataContractResolver" />
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } =
            new SZZ_ServiceDataContractResolver(null);

        /// <summary>
        /// Přepsaný serializátor pro request vytvoření objektu pro Json z třídy
        /// DTO_SZZ_ScreeningKoloskopie_Vyhledat! Standardní globální objekty
        /// do DTO_SZZ_ScreeningKoloskopie_Vyhledat! jsou ignorovány.
        ///
        /// Použití je od <see cref="T:valvivex.bradelix.Common.SZZ_JsonWriter`1" />, je nutné nastavit aktuální typ DTO.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningKoloskopie_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningKoloskopie_Vyhledat>();

        /// <summary>
        /// Přepsaný konvertor výstupu na Json! je to <see cref="T:valvivex.bradelix.ServerClient.JsonContentTransformer" />! Neměnit.
        /// </summary>
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Inicializovaný objekt pro předání požadavků na server <see cref="T:valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_VYHLEDAT" />
        /// </summary>
        public override DTO_SZZ_ScreeningKoloskopie_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningKoloskopie_Vyhledat();
    }
}
