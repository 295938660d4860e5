/*
 * Exposes six low-dose CT lung screening operations to COM clients, each as a pair of methods: one
 * takes COM IStream arguments and one takes strings. Every method forwards module SZZ, its fixed
 * ServicesEnum value and both arguments to ServiceManager.StartServiceAsync, and returns the
 * ToString of the result. The paired forms of an operation use one constant and differ only in
 * argument type. Apart from the Disposing flag the class holds no state, and its methods can be
 * called in any order.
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
  /// This Guid is the class's fixed COM class identifier. Registered clients depend on it, and it
  /// has to stay different from the values used by the other screening classes.
  /// </summary>
  [ComVisible(true)]
  [Guid("53D6F68C-2A08-4517-A23F-F0E029DBE2E6")]
  public class SZZ_Screening_Karcinom_Plic_LdctAsync
  {
    /// <summary>
    /// COM clients do not see this property because of ComVisible(false), but .NET code can read
    /// it; only this class or a subclass can write it, through the protected setter.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public bool Disposing { get; protected set; }

    public void Dispose()
    {
      // The guard makes later calls return immediately, so the flag changes only on the first
      // Dispose.
      if (Disposing)
        return;
      // Marking the flag is all Dispose does here.
      Disposing = true;
    }

    /// <summary>
    /// The COM streams go to StartServiceAsync as they are, and the caller gets the ToString of the
    /// returned value.
    /// </summary>
    [ComVisible(true)]
    public string VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_VYHLEDAT, config, pozadavek).ToString();
    }

    /// <summary>
    /// The string form reaches the same service as VyhledatXml through the same constant.
    /// </summary>
    [ComVisible(true)]
    public string VyhledatStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_VYHLEDAT, config, pozadavek).ToString();
    }


    [ComVisible(true)]
    public string ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZALOZIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZalozitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZALOZIT, config, pozadavek).ToString();
    }


        /// <summary>
        /// Keep the Xml and Str forms on one shared constant; otherwise the same operation would
        /// reach different services depending on argument type.
        /// </summary>
        [ComVisible(true)]
    public string ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZMENIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZmenitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZMENIT, config, pozadavek).ToString();
    }


        [ComVisible(true)]
    public string ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZNEPLATNIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZneplatnitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZNEPLATNIT, config, pozadavek).ToString();
    }


        /// <summary>
        /// The Zpochybnit pair follows the common routing: module SZZ and one constant for both
        /// forms.
        /// </summary>
        [ComVisible(true)]
    public string ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZPOCHYBNIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZpochybnitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZPOCHYBNIT, config, pozadavek).ToString();
    }


        [ComVisible(true)]
    public string ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_OBNOVIT, config, pozadavek).ToString();
    }

    /// <summary>
    /// The closing string method mirrors ObnovitXml and differs only in its parameter types.
    /// </summary>
    [ComVisible(true)]
    public string ObnovitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_OBNOVIT, config, pozadavek).ToString();
    }

    }
}
