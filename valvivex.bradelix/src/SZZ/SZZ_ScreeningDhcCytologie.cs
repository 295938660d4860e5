/*
 * Exposes a COM-visible connector for the SZZ_SCREENING_DHC_CYTOLOGIE operations, and each method
 * delegates to ServiceManager.StartService with the SZZ module and a fixed ServicesEnum member.
 * Every operation exists in two forms that reach the same service. The Xml form moves config,
 * request and response through caller-supplied COM IStream objects. The Str form uses strings, and
 * the result arrives in an out string. Each method returns StartService's integer without
 * inspecting it. Dispose disposes the Async companion, which is created with the connector and
 * exposed to COM alongside the synchronous methods.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// <para>Providing access to screening services for 'cancer of the cervix' (cervical cytology test).</para>
    /// <para>Poskytuje zabezpečujícímu lékaři přístup k údajům o preventivní prohlídce</para>
    /// </summary>
    [ComVisible(true)]
    [Guid("42A4F5E7-EF0B-4A85-B1E3-BF3A92184C7C")]
    public class SZZ_ScreeningDhcCytologie
    {
        /// <summary>
        /// Kept out of the COM interface. The protected setter restricts changes to this class or a
        /// subclass, and in the code here Dispose is the only method that uses it.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            // Makes disposal one-shot: after the first call, any later call returns immediately.
            if (Disposing) return;

            // Set ahead of Async.Dispose. Even if that call throws, the flag remains true and
            // Dispose will not attempt it again.
            Disposing = true;

            // No null check is made, so Async must hold an object when Dispose runs. A replacement
            // assigned through the setter is disposed instead of the original.
            Async.Dispose();
        }

        /// <summary>
        /// VyhledatXml and VyhledatStr both send SZZ_SCREENING_DHC_CYTOLOGIE_VYHLEDAT, so a caller
        /// can choose either transport and reach the same service. Each later pair works the same
        /// way with its own member.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_VYHLEDAT, config, pozadavek, response);
        }

        /// <summary>
        /// Because response is forwarded with out, C# requires StartService to assign it before any
        /// normal return. The caller gets a value unless an exception escapes.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_VYHLEDAT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZALOZIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZALOZIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZMENIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZMENIT, config, pozadavek, out response);
        }

        /// <summary>
        /// ZneplatnitXml and ZneplatnitStr share SZZ_SCREENING_DHC_CYTOLOGIE_ZNEPLATNIT. When
        /// adding a new operation, both the Xml and Str methods need the same member so the two
        /// forms stay interchangeable.
        /// </summary>
        [ComVisible(true)]
        public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZNEPLATNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZNEPLATNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZPOCHYBNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZPOCHYBNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_OBNOVIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_OBNOVIT, config, pozadavek, out response);
        }

        /// <summary>
        /// As in the other connectors, Async here is visible to COM, so COM clients of this class
        /// reach the asynchronous methods as well as the synchronous ones.
        /// </summary>
        [ComVisible(true)]
        public SZZ_ScreeningDhcCytologieAsync Async { get; set; } = new SZZ_ScreeningDhcCytologieAsync();
    }
}
