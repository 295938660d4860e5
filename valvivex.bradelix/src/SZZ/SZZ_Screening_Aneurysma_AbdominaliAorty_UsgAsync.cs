/*
 * Exposes six abdominal aortic aneurysm ultrasound screening operations to COM clients as pairs of
 * methods: one form takes COM IStream arguments and the other takes strings. Every method calls
 * ServiceManager.StartServiceAsync with module SZZ, the operation's ServicesEnum value and both
 * arguments, and returns the result as a string via ToString. The two forms of an operation share
 * one constant. The class keeps only the Disposing flag as state and needs no call order.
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
  /// The Guid fixes the COM class identifier that clients use to create this class. Changing it
  /// would break existing registrations, and reusing a sibling class's value would clash with it.
  /// </summary>
  [ComVisible(true)]
  [Guid("273BF730-CD28-40CF-B353-057C8D5FAAA5")]
  public class SZZ_Screening_Aneurysma_AbdominaliAorty_UsgAsync
  {
    /// <summary>
    /// ComVisible(false) excludes this property from the COM interface, though .NET callers still
    /// see it; its protected setter restricts writes to this class and subclasses.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public bool Disposing { get; protected set; }

    public void Dispose()
    {
      // Once the flag is set, later calls return here, so disposing twice is the same as disposing
      // once.
      if (Disposing)
        return;
      // Setting the flag is the whole effect of Dispose; nothing else is released.
      Disposing = true;
    }

    /// <summary>
    /// The streams are passed along without being read here, so content checks belong to
    /// ServiceManager.
    /// </summary>
    [ComVisible(true)]
    public string VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_VYHLEDAT, config, pozadavek).ToString();
    }

    /// <summary>
    /// This method uses the same service constant as VyhledatXml, so both forms reach one service
    /// and differ only in argument type.
    /// </summary>
    [ComVisible(true)]
    public string VyhledatStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_VYHLEDAT, config, pozadavek).ToString();
    }


    [ComVisible(true)]
    public string ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZALOZIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZalozitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZALOZIT, config, pozadavek).ToString();
    }


        /// <summary>
        /// Each Xml and Str pair shares a single constant. A renamed or new service value has to be
        /// applied to both methods of the pair.
        /// </summary>
        [ComVisible(true)]
    public string ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZMENIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZmenitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZMENIT, config, pozadavek).ToString();
    }


        [ComVisible(true)]
    public string ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZNEPLATNIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZneplatnitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZNEPLATNIT, config, pozadavek).ToString();
    }


        /// <summary>
        /// The Zpochybnit forms follow the same routing as the other pairs: module SZZ and one
        /// constant.
        /// </summary>
        [ComVisible(true)]
    public string ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZPOCHYBNIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZpochybnitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZPOCHYBNIT, config, pozadavek).ToString();
    }


        [ComVisible(true)]
    public string ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_OBNOVIT, config, pozadavek).ToString();
    }

    /// <summary>
    /// This last string method matches ObnovitXml except that it takes strings instead of COM
    /// streams.
    /// </summary>
    [ComVisible(true)]
    public string ObnovitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_OBNOVIT, config, pozadavek).ToString();
    }

    }
}
