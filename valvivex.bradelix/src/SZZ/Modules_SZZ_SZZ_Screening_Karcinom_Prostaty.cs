/*
 * Exposes the SZZ module's service calls to COM and script callers through thin wrapper classes;
 * each service method forwards to ServiceManager with ModulesEnum.SZZ and one ServicesEnum value.
 * The synchronous classes call StartService, return its int result and pass a response stream or
 * an out string for the reply. The Async classes call StartServiceAsync and return the ToString()
 * text of its result, with no response parameter. Each synchronous class creates its Async
 * companion as a property, and its Dispose passes disposal on to that companion. Each object's
 * only state is a Disposing flag, which Dispose sets once.
 */
using System.Reactive;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using valvivex.bradelix.Modules;
using System.Reactive.Disposables;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Async entry points for the SZZ_SCREENING_PROSTATY_BIOPTICKE_* service values. The fixed GUID
    /// keeps the COM class identity stable across builds.
    /// SZZ_Screening_Karcinom_Prostaty_BioptickeVysetreni creates an instance of this class in its
    /// Async property initializer.
    /// </summary>
    [GuidAttribute("3A8F1D6C-5B2E-4A90-D7C4-9F0E1B3A5C87")]
    [ComVisible(true)] //Can be instantiated from other modules and can be used from vbs
    public class SZZ_Screening_Karcinom_Prostaty_BioptickeVysetreniAsync
    {
        /// <summary>
        /// Marked ComVisible(false), so COM clients do not see it even though the class is visible.
        /// Because the setter is protected, only this class or a subclass can change it; here it
        /// only goes from false to true, inside Dispose.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// The class does not implement IDisposable, so a using statement will not call this.
        /// Dispose has no attribute of its own, so the class-level ComVisible(true) makes it
        /// callable from scripts, and the owning synchronous wrapper also calls it from its own
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            // A repeat call returns here. Disposing once from a script and again through the
            // owning wrapper therefore leaves the flag set and does nothing more.
            if (this.Disposing)
            {
                return;
            }

            this.Disposing = true;
        }

        /// <summary>
        /// Stream form of the call: config and pozadavek go as COM IStream objects straight to
        /// StartServiceAsync. The caller gets back only the ToString() text of whatever that
        /// returns, so no reply stream is involved.
        /// </summary>
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// String overload of VyhledatXml. It targets the same ServicesEnum value, so the two
        /// differ only in whether config and pozadavek arrive as strings or streams.
        /// </summary>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// ZalozitXml and every pair below follow the same shape and differ only in the
        /// ServicesEnum value. If one overload of a pair were changed without its sibling, the
        /// stream path and the string path would reach different services.
        /// </summary>
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// ObnovitXml and ObnovitStr share SZZ_SCREENING_PROSTATY_BIOPTICKE_OBNOVIT, the last of
        /// the six values this class covers. The synchronous wrapper's Obnovit methods use the same
        /// value.
        /// </summary>
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_OBNOVIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_OBNOVIT, config, pozadavek).ToString();
        }
    }

    /// <summary>
    /// Synchronous counterpart for the same six BIOPTICKE service values. It owns an instance of
    /// the Async class, so one COM object gives a caller both the blocking calls and the async
    /// calls.
    /// </summary>
    [GuidAttribute("F2A9E3C5-8D1B-4F07-B3A6-4E7C0D2F8B92")]
    [ComVisible(true)] //Can be instantiated from other modules and can be used from vbs
    public class SZZ_Screening_Karcinom_Prostaty_BioptickeVysetreni
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Disposal runs in a set order: the guard, then the flag, then the companion's Dispose. A
        /// second call stops at the guard, so the companion is disposed at most once through this
        /// path.
        /// </summary>
        public void Dispose()
        {
            if (this.Disposing)
            {
                return;
            }

            // The flag is set before Async.Dispose is called, so a re-entrant call made during
            // that step hits the guard and returns.
            this.Disposing = true;
            // Async is read at this moment, so Dispose disposes whichever instance was last
            // assigned through the public setter. If the property is null at this point, the call
            // throws a NullReferenceException.
            this.Async.Dispose();
        }

        /// <summary>
        /// Returns StartService's int unchanged and passes the caller's response stream along with
        /// config and pozadavek. The reply is handled by StartService, not by this wrapper.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_VYHLEDAT, config, pozadavek, response);
        }

        /// <summary>
        /// The out parameter is assigned by StartService through its own out argument. A script
        /// caller therefore receives both the int result and the response text from a single call.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_VYHLEDAT, config, pozadavek, out response);
        }

        /// <summary>
        /// From here down, each method pairs with the Async method of the same name on the
        /// companion class and uses the same ServicesEnum value. Only the call style and the return
        /// type differ.
        /// </summary>
        [ComVisible(true)]
        public int ZalozitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZALOZIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZALOZIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZmenitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZMENIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZMENIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZneplatnitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZNEPLATNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZNEPLATNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZpochybnitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZPOCHYBNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZPOCHYBNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ObnovitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_OBNOVIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_OBNOVIT, config, pozadavek, out response);
        }

        /// <summary>
        /// Created by the property initializer when the wrapper is constructed. The public setter
        /// lets a caller replace it, and Dispose then disposes the replacement instead of the
        /// original instance.
        /// </summary>
        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prostaty_BioptickeVysetreniAsync Async { get; set; } = new SZZ_Screening_Karcinom_Prostaty_BioptickeVysetreniAsync();
    }

    /// <summary>
    /// Async wrapper for the SZZ_SCREENING_PROSTATY_UROLOGICKE_* service values. No class here
    /// creates or owns an instance, so its Dispose runs only when a caller invokes it directly.
    /// </summary>
    [GuidAttribute("B1F6D3A8-2E9C-4A70-C4B7-8D0E3F6A2B51")]
    [ComVisible(true)] //Can be instantiated from other modules and can be used from vbs
    public class SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreniAsync
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Same one-way flag logic as the other wrappers. A second call returns early, and nothing
        /// else is released.
        /// </summary>
        public void Dispose()
        {
            if (this.Disposing)
            {
                return;
            }

            this.Disposing = true;
        }

        /// <summary>
        /// VyhledatXml and VyhledatStr both start SZZ_SCREENING_PROSTATY_UROLOGICKE_VYHLEDAT. Each
        /// returns only the ToString() text of what StartServiceAsync produces.
        /// </summary>
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_VYHLEDAT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// The Zalozit, Zmenit, Zneplatnit, Zpochybnit and Obnovit pairs repeat this pattern with
        /// the matching UROLOGICKE value. Each stream overload and its string overload must name
        /// the same enum member.
        /// </summary>
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_OBNOVIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UROLOGICKE_OBNOVIT, config, pozadavek).ToString();
        }
    }

    /// <summary>
    /// Synchronous wrapper for the SZZ_SCREENING_PROSTATY_UCAST_* service values, built like the
    /// BioptickeVysetreni wrapper. It returns the int results of StartService and exposes an owned
    /// SZZ_Screening_Karcinom_Prostaty_UcastAsync as Async.
    /// </summary>
    [GuidAttribute("108EDFB4-07B0-4B12-B2C0-D36D961F06C8")]
    [ComVisible(true)] //Can be instantiated from other modules and can be used from vbs
    public class SZZ_Screening_Karcinom_Prostaty_Ucast
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Dispose is idempotent through the Disposing flag and then passes disposal on to the
        /// Async companion, in the same order as the other synchronous wrapper.
        /// </summary>
        public void Dispose()
        {
            if (this.Disposing)
            {
                return;
            }

            this.Disposing = true;
            // Disposes whatever UcastAsync instance the property holds at this moment, which may
            // not be the one created at construction. The property must be non-null here.
            this.Async.Dispose();
        }

        /// <summary>
        /// Forwards the three streams to StartService together with
        /// SZZ_SCREENING_PROSTATY_UCAST_VYHLEDAT and returns its int as is.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_VYHLEDAT, config, pozadavek, response);
        }

        /// <summary>
        /// Same service value as VyhledatXml. StartService fills response through its out argument
        /// before the int comes back.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_VYHLEDAT, config, pozadavek, out response);
        }

        /// <summary>
        /// Each remaining pair maps to the UCAST value named like the method. UcastAsync uses those
        /// same values, so the synchronous and async calls reach the same service.
        /// </summary>
        [ComVisible(true)]
        public int ZalozitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZALOZIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZALOZIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZmenitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZMENIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZMENIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZneplatnitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZNEPLATNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZNEPLATNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZpochybnitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZPOCHYBNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZPOCHYBNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ObnovitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_OBNOVIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_OBNOVIT, config, pozadavek, out response);
        }

        /// <summary>
        /// Initialized at construction. A caller can replace it through the public setter, and the
        /// replacement is the instance that Dispose will later dispose.
        /// </summary>
        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prostaty_UcastAsync Async { get; set; } = new SZZ_Screening_Karcinom_Prostaty_UcastAsync();
    }

    /// <summary>
    /// Async wrapper for the UCAST service values. SZZ_Screening_Karcinom_Prostaty_Ucast creates an
    /// instance in its Async property and disposes it from its own Dispose.
    /// </summary>
    [GuidAttribute("DCB6D056-BD5C-489E-8134-0D780BF121A4")]
    [ComVisible(true)] //Can be instantiated from other modules and can be used from vbs
    public class SZZ_Screening_Karcinom_Prostaty_UcastAsync
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Sets the flag once and returns early on later calls, including the call that arrives
        /// from the owning Ucast wrapper.
        /// </summary>
        public void Dispose()
        {
            if (this.Disposing)
            {
                return;
            }

            this.Disposing = true;
        }

        /// <summary>
        /// Passes the stream arguments to StartServiceAsync with
        /// SZZ_SCREENING_PROSTATY_UCAST_VYHLEDAT. The caller receives only the ToString() text of
        /// the returned value.
        /// </summary>
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// String form of the same call. Because both overloads share one service value, a search
        /// started with strings or with streams reaches the same service.
        /// </summary>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_VYHLEDAT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zpochybnit uses SZZ_SCREENING_PROSTATY_UCAST_ZPOCHYBNIT in both overloads, matching the
        /// synchronous Ucast class.
        /// </summary>
        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Obnovit is the last pair and uses SZZ_SCREENING_PROSTATY_UCAST_OBNOVIT. As with every
        /// Async method in this file, no response argument is passed, so the reply is available
        /// only through the returned text.
        /// </summary>
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_OBNOVIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_UCAST_OBNOVIT, config, pozadavek).ToString();
        }
    }
}
