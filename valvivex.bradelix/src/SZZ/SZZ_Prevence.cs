/*
 * Exposes to COM clients one search, SZZ_PREVENCE_VYHLEDAT in module SZZ, and hangs child objects
 * for further operation groups off SZZ_Prevence. SZZ_Prevence forwards to
 * ServiceManager.StartService and returns its int. SZZ_PrevenceAsync, reached through the Async
 * property, forwards to StartServiceAsync and returns that result as a string. Each class has a
 * stream-based Xml form and a string-based Str form of the call.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Služba pro vyhledání preventivních prohlídek jednoho pojištěnce
    /// </summary>
    [Guid("9920A0AC-7433-41E0-99A8-168B2808504D")]
    [ComVisible(true)]
    public class SZZ_Prevence
    {
        /// <summary>
        /// Hidden from COM; once true, further Dispose calls return at once.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            if (Disposing)
                return;
            // The flag is set before the children are disposed, so if one child's Dispose throws,
            // the rest are skipped and a later call will not retry them.
            Disposing = true;
            // Children are disposed in declaration order; a child property set to null makes this
            // throw NullReferenceException.
            PreventivniProhlidky.Dispose();
            KardiovaskularniRizika.Dispose();
            Ockovani.Dispose();
        }

        /// <summary>
        /// Provádí asynchronní volání webové služby
        /// </summary>
        [ComVisible(true)]
        public SZZ_PrevenceAsync Async { get; set; } = new SZZ_PrevenceAsync();

        /// <summary>
        /// Stream overload: config, request and response are COM IStream objects, all passed
        /// through to StartService.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_VYHLEDAT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            // Uses the same service value as VyhledatXml, so both forms run one operation and
            // differ only in how data is passed.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_VYHLEDAT, config, pozadavek, out response);
        }

        /// <summary>
        /// Provádí operace v parametrech preventivní prohlídky pojištěnce
        /// </summary>
        [ComVisible(true)]
        public SZZ_Prevence_PreventivniProhlidky PreventivniProhlidky { get; set; } = new SZZ_Prevence_PreventivniProhlidky();

        /// <summary>
        /// Provádí operace v parametrech kardiovaskulárních rizik pojištěnce
        /// </summary>
        [ComVisible(true)]
        public SZZ_Prevence_KardiovaskularniRizika KardiovaskularniRizika { get; set; } = new SZZ_Prevence_KardiovaskularniRizika();

        /// <summary>
        /// Provádí operace v parametrech očkování HPV pojištěnce
        /// </summary>
        [ComVisible(true)]
        public SZZ_Prevence_Ockovani Ockovani { get; set; } = new SZZ_Prevence_Ockovani();
    }

    /// <summary>
    /// Služba pro vyhledání preventivních prohlídek jednoho pojištěnce - asynchronní volání webové služby
    /// </summary>
    [Guid("FCFFDE24-AD18-476C-B7BC-46E29A646EBD")]
    [ComVisible(true)]
    public class SZZ_PrevenceAsync
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;
        }

        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            // Returns StartServiceAsync's result converted with ToString.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_VYHLEDAT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_VYHLEDAT, config, pozadavek).ToString();
        }
    }
}
