/*
 * Exposes a COM-visible connector whose operations each forward one request to
 * ServiceManager.StartService under the SZZ module, and each operation is tied to one ServicesEnum
 * member from the SZZ_PREVENCE_PP family. Every operation comes in two forms. The Xml form passes
 * config, request and response as COM IStream objects, and the Str form passes strings and returns
 * the response through an out string. The integer that StartService returns goes back to the
 * caller unchanged. A companion object in Async is created with the connector, and Dispose
 * releases it.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// <para>Providing access to preventive check-up services for general practitioners.</para>
    /// <para>Poskytuje zabezpečujícímu lékaři přístup k preventivní prohlídce</para>
    /// </summary>
    [ComVisible(true)]
    [Guid("3C0A8DE7-F7DB-4E48-80FB-8EF742E39194")]
    public class SZZ_Prevence_PreventivniProhlidky_Odb001
    {
        /// <summary>
        /// Hidden from COM, so only .NET callers see it. The protected setter means only this class
        /// or a subclass can change it, and in the code here only Dispose reads or writes it.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            // Makes Dispose idempotent: a second call returns at once instead of disposing Async
            // again.
            if (Disposing) return;

            // The flag is set before Async.Dispose runs, so a reentrant call returns early. If
            // Async.Dispose throws, the flag stays true and later calls will not retry.
            Disposing = true;

            // Async is dereferenced without a null check, so it must be non-null here. The object
            // disposed is whichever one the public setter last stored.
            Async.Dispose();
        }

        /// <summary>
        /// VyhledatXml and VyhledatStr both pass SZZ_PREVENCE_PP_VYHLEDAT, so the two forms differ
        /// only in how the request and response travel. Every Xml/Str pair below follows the same
        /// pattern.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_VYHLEDAT, config, pozadavek, response);
        }

        /// <summary>
        /// Because response is passed on as out, the language requires StartService to assign it
        /// before returning normally. The caller therefore always receives a value unless an
        /// exception escapes.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_VYHLEDAT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZALOZIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZALOZIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZMENIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZMENIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZNEPLATNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZNEPLATNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZPOCHYBNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZPOCHYBNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_OBNOVIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_OBNOVIT, config, pozadavek, out response);
        }

        /// <summary>
        /// Created at construction, so a new connector has an Async object without further setup.
        /// If the setter replaces it, Dispose disposes the replacement, not the original.
        /// </summary>
        [ComVisible(true)]
        public SZZ_PreventivniProhlidky_001Async Async { get; set; } = new SZZ_PreventivniProhlidky_001Async();
    }
}
