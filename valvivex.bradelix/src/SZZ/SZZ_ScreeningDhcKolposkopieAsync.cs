/*
 * Exposes six colposcopy screening operations to COM, each in a form taking COM IStream arguments
 * and a form taking strings. Every method hands module SZZ, a fixed ServicesEnum value and its two
 * arguments to ServiceManager.StartServiceAsync, and returns the ToString of the result. Paired
 * forms share one constant, so the only difference between them is the argument type. The
 * Disposing flag is the only state, and the methods need no order of calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using valvivex.bradelix.Common;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;

namespace valvivex.bradelix.SZZ
{
  /// <summary>
  /// COM clients create this class by the identifier in this Guid. Keeping it fixed avoids
  /// re-registration, and it must not collide with the identifiers of the other screening classes.
  /// </summary>
  [ComVisible(true)]
  [Guid("172CD3C2-7773-415C-89FF-6B4E65B6AE7B")]
  public class SZZ_ScreeningDhcKolposkopieAsync
  {
    /// <summary>
    /// ComVisible(false) removes this property from what COM clients see but leaves it public to
    /// .NET code; writes are limited to this class and its subclasses by the protected setter.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public bool Disposing { get; protected set; }

    public void Dispose()
    {
      // A second or later call stops here, so Dispose can be called any number of times with the
      // same outcome.
      if (Disposing)
        return;
      // Dispose does nothing beyond setting this flag.
      Disposing = true;
    }

    /// <summary>
    /// The streams reach StartServiceAsync as given, and the caller receives the ToString of its
    /// result as the answer.
    /// </summary>
    [ComVisible(true)]
    public string VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_VYHLEDAT, config, pozadavek).ToString();
    }

    /// <summary>
    /// This method reaches the same service as VyhledatXml with the same constant, but with string
    /// arguments.
    /// </summary>
    [ComVisible(true)]
    public string VyhledatStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_VYHLEDAT, config, pozadavek).ToString();
    }


    [ComVisible(true)]
    public string ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZALOZIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZalozitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZALOZIT, config, pozadavek).ToString();
    }


        /// <summary>
        /// Every Xml and Str pair in this class names one shared constant. Editing only one of the
        /// two would send the forms to different services.
        /// </summary>
        [ComVisible(true)]
    public string ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZMENIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZmenitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZMENIT, config, pozadavek).ToString();
    }


        [ComVisible(true)]
    public string ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZNEPLATNIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZneplatnitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZNEPLATNIT, config, pozadavek).ToString();
    }


        /// <summary>
        /// The Zpochybnit pair follows the same routing, with module SZZ and one constant for both
        /// forms.
        /// </summary>
        [ComVisible(true)]
    public string ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZPOCHYBNIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZpochybnitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZPOCHYBNIT, config, pozadavek).ToString();
    }


        [ComVisible(true)]
    public string ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_OBNOVIT, config, pozadavek).ToString();
    }

    /// <summary>
    /// This final string form mirrors ObnovitXml exactly apart from the parameter types.
    /// </summary>
    [ComVisible(true)]
    public string ObnovitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_OBNOVIT, config, pozadavek).ToString();
    }

    }
}
