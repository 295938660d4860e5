/*
 * Exposes four COM-visible classes, one per screening service group, whose methods each forward a
 * config and a request to ServiceManager.StartServiceAsync under the SZZ module and return the
 * string form of its result. Each operation comes in two shapes: an Xml variant taking COM IStream
 * objects and a Str variant taking plain strings. Both shapes pass the same ServicesEnum value, so
 * they differ only in how the input is carried. The classes hold no state besides a Disposing
 * flag, which no service method reads, and nothing here stores the request or the result, so calls
 * are independent and need no set order.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// The Guid fixes the COM class identity that clients register and create the object by; each
    /// class in this file carries its own, and changing one breaks clients that were bound to the
    /// old value.
    /// </summary>
    [ComVisible(true)]
    [Guid("83076EF7-1393-4EF2-ABBC-5CB4F42F813F")]
    public class SZZ_Screening_Karcinom_Prostaty_MriAsync
    {
        /// <summary>
        /// Hidden from COM clients; the protected setter leaves it writable only from this class or
        /// a subclass, so here it flips only through Dispose.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Idempotent: the first call sets Disposing and every later call returns at once. Nothing
        /// is released here, and no service method checks the flag, so calls made after Dispose
        /// still reach ServiceManager.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return; Disposing = true;
        }

        /// <summary>
        /// Public parameterless constructor, which COM needs to create the object; it does no setup
        /// because the class keeps no state beyond Disposing.
        /// </summary>
        public SZZ_Screening_Karcinom_Prostaty_MriAsync()
        {
        }

        #region Public methods

        /// <summary>
        /// Both streams go to ServiceManager untouched, and reading them is left to it. The string
        /// returned is the ToString of whatever StartServiceAsync gives back, taken straight away,
        /// so this method waits only until that call returns.
        /// </summary>
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// String twin of VyhledatXml: same module and same service value, only the inputs travel
        /// as text, so both methods of a pair must keep pointing at the same ServicesEnum entry.
        /// </summary>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Only the ServicesEnum value separates this pair from the Vyhledat pair; picking the
        /// wrong entry would send the request to a different operation with no error from this
        /// layer.
        /// </summary>
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZALOZIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// ZMENIT pair: the module stays SZZ for every call in the file, and only the service value
        /// chooses the operation.
        /// </summary>
        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZMENIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// ZNEPLATNIT pair on the MRI prostate service values; the Xml and Str forms share the enum
        /// entry and return the same kind of string.
        /// </summary>
        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// ZPOCHYBNIT pair; no argument is checked here, so null config or request values go to
        /// ServiceManager as they are.
        /// </summary>
        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// The OBNOVIT pair closes the MRI class, which has six operations, each mapped to one
        /// SZZ_SCREENING_PROSTATY_MRI_ entry with an Xml and a Str form.
        /// </summary>
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_OBNOVIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_OBNOVIT, config, pozadavek).ToString();
        }
        #endregion
    }
}
namespace valvivex.bradelix.SZZ
{
    // Třída pro zpracování služby.
    [ComVisible(true)]
    [Guid("B0727CEC-60C7-4B49-A8B0-7E978E004F6B")]
    public class SZZ_Screening_Karcinom_Prostaty_PsaAsync
    {
        /// <summary>
        /// As in the MRI class, the flag is hidden from COM and set only by Dispose; this class
        /// declares no constructor, so C# gives it the default public parameterless one that COM
        /// uses to create it.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }
        public void Dispose()
        {
            if (Disposing) return; Disposing = true;
        }

        #region Public methods

        //Volání služby vyhledat
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            // Passes the PSA search service value; the returned string comes from ToString on the
            // result of StartServiceAsync, as in every method of the file.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_VYHLEDAT, config, pozadavek).ToString();
        }
        //Volání služby vyhledat
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_VYHLEDAT, config, pozadavek).ToString();
        }

        #region NonBlockingMethods

        /// Volání služby založit
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            // The NonBlockingMethods region only groups code: Vyhledat sits outside it yet also
            // calls StartServiceAsync, so every method here behaves the same way.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZALOZIT, config, pozadavek).ToString();
        }

        /// Volání služby založit
        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZALOZIT, config, pozadavek).ToString();
        }

        //Volání služby změnit
        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZMENIT, config, pozadavek).ToString();
        }

        //Volání služby změnit
        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZMENIT, config, pozadavek).ToString();
        }

        //Volání služby zneplatnit
        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            // ZNEPLATNIT pair for PSA; config and request are passed in the same order as in the
            // other pairs, config first.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZNEPLATNIT, config, pozadavek).ToString();
        }

        //Volání služby zneplatnit
        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// Volání služby zpochybnit
        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// Volání služby zpochybnit
        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// Volání služby obnovit
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            // Last PSA pair; like the MRI class, this one has six operations, each mapped to its
            // own SZZ_SCREENING_PROSTATY_PSA_ entry.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_OBNOVIT, config, pozadavek).ToString();
        }

        /// Volání služby obnovit
        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_OBNOVIT, config, pozadavek).ToString();
        }
        #endregion
        #endregion
    }
}
namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Breast biopsy class with the same six operations on SZZ_SCREENING_PRSU_BIOPSIE_ entries; its
    /// Guid must stay distinct from the other classes so COM can tell them apart.
    /// </summary>
    [ComVisible(true)]
    [Guid("D9A203BD-3FD8-4D9D-8BBE-A088D88E6604")]
    public class SZZ_Screening_Karcinom_Prsu_BiopsieAsync
    {
        /// <summary>
        /// Hidden from COM and set only through Dispose; no method of this class reads it.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }
        public void Dispose()
        {
            if (Disposing) return; Disposing = true;
        }

        #region Public methods

        /// Volání služby vyhledat
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            // Xml search form: both IStream arguments are forwarded as they are, and the result is
            // turned into a string right away.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_VYHLEDAT, config, pozadavek).ToString();
        }
        /// Volání služby vyhledat
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_VYHLEDAT, config, pozadavek).ToString();
        }

        #region NonBlockingMethods

        /// Volání služby založit
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            // Create pair for biopsy; the Xml and Str forms differ only in argument types, so
            // changing the service value in one means changing it in the other.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZALOZIT, config, pozadavek).ToString();
        }

        /// Volání služby založit
        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZALOZIT, config, pozadavek).ToString();
        }

        /// Volání služby změnit
        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZMENIT, config, pozadavek).ToString();
        }

        /// Volání služby změnit
        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZMENIT, config, pozadavek).ToString();
        }

        /// Volání služby zneplatnit
        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            // Invalidate pair for biopsy; the method adds nothing to the call, so any exception
            // from StartServiceAsync passes straight to the caller.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// Volání služby zneplatnit
        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// Volání služby zpochybnit
        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// Volání služby zpochybnit
        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// Volání služby obnovit
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_OBNOVIT, config, pozadavek).ToString();
        }

        /// Volání služby obnovit
        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_OBNOVIT, config, pozadavek).ToString();
        }
        #endregion
        #endregion
    }
}
namespace valvivex.bradelix.SZZ
{
    // Třída pro zpracování služby.
    [ComVisible(true)]
    [Guid("D3587494-0D70-4D41-B28D-D72DC1C1B17D")]
    public class SZZ_Screening_Karcinom_Prsu_MamografieAsync
    {
        /// <summary>
        /// The mammography class repeats the pattern with SZZ_SCREENING_PRSU_MAMOGRAFIE_ entries;
        /// its Disposing flag works as in the other classes and guards nothing but Dispose itself.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }
        public void Dispose()
        {
            if (Disposing) return; Disposing = true;
        }

        #region Public methods

        //Volání služby vyhledat
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            // Search form taking streams; nothing here closes or releases the two IStream objects,
            // so their lifetime stays with the caller.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_VYHLEDAT, config, pozadavek).ToString();
        }
        //Volání služby vyhledat
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_VYHLEDAT, config, pozadavek).ToString();
        }

        #region NonBlockingMethods

        /// Volání služby založit
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZALOZIT, config, pozadavek).ToString();
        }

        /// Volání služby založit
        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZALOZIT, config, pozadavek).ToString();
        }

        //Volání služby změnit
        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            // Change pair for mammography; the Str form below uses the same ZMENIT value.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZMENIT, config, pozadavek).ToString();
        }

        //Volání služby změnit
        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZMENIT, config, pozadavek).ToString();
        }

        //Volání služby zneplatnit
        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZNEPLATNIT, config, pozadavek).ToString();
        }

        //Volání služby zneplatnit
        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// Volání služby zpochybnit
        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            // Dispute pair: the same two-form layout, returning the string of the
            // StartServiceAsync result without waiting on anything further.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// Volání služby zpochybnit
        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        // Volání služby obnovit
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            // The restore pair ends the mammography class, giving it the same six operations as
            // the other three classes in this file.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_OBNOVIT, config, pozadavek).ToString();
        }

        // Volání služby obnovit
        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_OBNOVIT, config, pozadavek).ToString();
        }
        #endregion
        #endregion
    }
}
