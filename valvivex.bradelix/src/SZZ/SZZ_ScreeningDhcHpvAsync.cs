/*
 * Exposes six HPV screening operations to COM clients, each as a pair of methods: one takes COM
 * IStream arguments and one takes strings. Every method passes module SZZ, its operation's
 * ServicesEnum value and both arguments to ServiceManager.StartServiceAsync, and returns the
 * result's ToString. The two forms of an operation share one constant and differ only in argument
 * type. The only state kept is the Disposing flag, and the methods require no call order.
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
  /// This Guid is the class's COM class identifier. Keeping it fixed lets registered clients find
  /// the class, and it must stay distinct from the identifiers of the sibling screening classes.
  /// </summary>
  [ComVisible(true)]
  [Guid("3A4D24FF-B0BD-4108-8FF6-D5330F79BCEB")]
  public class SZZ_ScreeningDhcHpvAsync
  {
    /// <summary>
    /// ComVisible(false) keeps this property out of the COM interface while .NET callers can still
    /// read it. The setter is protected, so only this class or a subclass sets it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public bool Disposing { get; protected set; }

    public void Dispose()
    {
      // The guard makes Dispose idempotent: the first call sets the flag, and any later call
      // returns here.
      if (Disposing)
        return;
      // The flag is the only effect of Dispose; no other resource is freed.
      Disposing = true;
    }

    /// <summary>
    /// The IStream arguments are passed through untouched, so how their content is read lies with
    /// ServiceManager.
    /// </summary>
    [ComVisible(true)]
    public string VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_HPV_VYHLEDAT, config, pozadavek).ToString();
    }

    /// <summary>
    /// This method calls the same service as VyhledatXml through the same constant, taking plain
    /// strings instead of COM streams.
    /// </summary>
    [ComVisible(true)]
    public string VyhledatStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_HPV_VYHLEDAT, config, pozadavek).ToString();
    }


    [ComVisible(true)]
    public string ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_HPV_ZALOZIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZalozitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_HPV_ZALOZIT, config, pozadavek).ToString();
    }


        /// <summary>
        /// Each operation's two forms must name the same ServicesEnum value; if they diverge, the
        /// Xml and Str calls would reach different services.
        /// </summary>
        [ComVisible(true)]
    public string ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_HPV_ZMENIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZmenitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_HPV_ZMENIT, config, pozadavek).ToString();
    }


        [ComVisible(true)]
    public string ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_HPV_ZNEPLATNIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZneplatnitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_HPV_ZNEPLATNIT, config, pozadavek).ToString();
    }


        /// <summary>
        /// Zpochybnit follows the shared pattern: the module is SZZ and the constant is fixed per
        /// operation.
        /// </summary>
        [ComVisible(true)]
    public string ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_HPV_ZPOCHYBNIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZpochybnitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_HPV_ZPOCHYBNIT, config, pozadavek).ToString();
    }


        [ComVisible(true)]
    public string ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_HPV_OBNOVIT, config, pozadavek).ToString();
    }

    /// <summary>
    /// This string form ends the class and uses the same constant as ObnovitXml.
    /// </summary>
    [ComVisible(true)]
    public string ObnovitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_HPV_OBNOVIT, config, pozadavek).ToString();
    }

    }
}
