/*
 * Starts the colonoscopy screening operations asynchronously through
 * ServiceManager.StartServiceAsync under module SZZ, with one KOLOSKOPIE ServicesEnum member per
 * operation. Six operations each get an IStream form and a string form that pass the same member.
 * Every method returns the ToString of the value StartServiceAsync gives back and takes no
 * response argument. Dispose only raises a flag.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Screening kolorektálního karcinomu / koloskopie (asynchronní verze)
    /// </summary>
    [ComVisible(true)]
    [Guid("D8E41C27-3F6A-4B92-A5D0-7E1B8C2F9A34")]
    public class SZZ_Screening_Karcinom_Kolorektalni_KoloskopieAsync
    {
        /// <summary>
        /// Set by the first Dispose; protected set and ComVisible(false) keep COM clients from
        /// changing or seeing it.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Holds no resources to release; repeated calls return at the guard without effect.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) { return; }
            this.Disposing = true;
        }

        /// <summary>
        /// Vyhledat koloskopie (asynchronní)
        /// </summary>
        [ComVisible(true)]
        public string VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Only config and request are forwarded; the result comes back as text from ToString
            // on the StartServiceAsync value.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_VYHLEDAT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            // Uses the same service id as VyhledatXml, with config and request given as strings
            // instead of COM streams.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Založit koloskopii (asynchronní)
        /// </summary>
        [ComVisible(true)]
        public string ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Each Xml/Str pair must name the same ServicesEnum member, or the two forms of one
            // operation would start different services.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZALOZIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Změnit koloskopii (asynchronní)
        /// </summary>
        [ComVisible(true)]
        public string ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Zmenit uses SZZ_SCREENING_KOLOSKOPIE_ZMENIT; the forwarder reads nothing from the
            // request and passes it on as given.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZMENIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zneplatnit koloskopii (asynchronní)
        /// </summary>
        [ComVisible(true)]
        public string ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Zneplatnit, Zpochybnit and Obnovit follow the same pattern and differ only in their
            // service id.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zpochybnit koloskopii (asynchronní)
        /// </summary>
        [ComVisible(true)]
        public string ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            // No method checks Disposing, so services still start after Dispose has run.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Obnovit koloskopii (asynchronní)
        /// </summary>
        [ComVisible(true)]
        public string ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_OBNOVIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            // This is the last pair; a seventh operation would be another Xml/Str pair with its
            // own KOLOSKOPIE id.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_OBNOVIT, config, pozadavek).ToString();
        }
    }
}
