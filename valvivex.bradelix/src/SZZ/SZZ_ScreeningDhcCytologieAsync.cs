/*
 * Exposes six screening operations to COM clients, each in two forms: one takes COM IStream
 * arguments and one takes strings. Every method passes its two arguments to
 * ServiceManager.StartServiceAsync, together with module SZZ and a fixed ServicesEnum value for
 * that operation. It then returns the ToString of whatever comes back. Both forms of an operation
 * use the same service constant, so they differ only in argument type. The only state is the
 * Disposing flag, and the methods need no call order.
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
  /// The fixed Guid gives the class a stable COM class identifier. Clients registered against it
  /// keep creating this class by that identifier, and changing it would break them until they are
  /// re-registered.
  /// </summary>
  [ComVisible(true)]
  [Guid("6B3BECF1-333F-4B0B-BBF0-5EB4F2DD2BB9")]
  public class SZZ_ScreeningDhcCytologieAsync
  {
    /// <summary>
    /// ComVisible(false) hides this property from COM callers while leaving it public to .NET code.
    /// The protected setter means only this class or a subclass can change it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public bool Disposing { get; protected set; }

    public void Dispose()
    {
      // A repeat call returns here, so the flag goes from false to true once and later calls
      // change nothing.
      if (Disposing)
        return;
      // Setting the flag is all Dispose does; it releases nothing else.
      Disposing = true;
    }

    /// <summary>
    /// The two COM streams go straight to StartServiceAsync unread, so reading them and handling
    /// empty content happen inside ServiceManager.
    /// </summary>
    [ComVisible(true)]
    public string VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_VYHLEDAT, config, pozadavek).ToString();
    }

    /// <summary>
    /// The string form uses the same service constant as VyhledatXml and reaches the same service,
    /// differing only in argument type.
    /// </summary>
    [ComVisible(true)]
    public string VyhledatStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_VYHLEDAT, config, pozadavek).ToString();
    }


    [ComVisible(true)]
    public string ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZALOZIT, config, pozadavek).ToString();
    }

    /// <summary>
    /// The Xml and Str methods of each operation stay paired by sharing one ServicesEnum value; a
    /// new operation needs both forms to keep the class symmetric.
    /// </summary>
    [ComVisible(true)]
    public string ZalozitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZALOZIT, config, pozadavek).ToString();
    }


        [ComVisible(true)]
    public string ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZMENIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZmenitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZMENIT, config, pozadavek).ToString();
    }


        /// <summary>
        /// Both Zneplatnit forms use the same service constant, so a change to that constant must
        /// be made in both methods.
        /// </summary>
        [ComVisible(true)]
    public string ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZNEPLATNIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZneplatnitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZNEPLATNIT, config, pozadavek).ToString();
    }


        [ComVisible(true)]
    public string ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZPOCHYBNIT, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZpochybnitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZPOCHYBNIT, config, pozadavek).ToString();
    }


        [ComVisible(true)]
    public string ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_OBNOVIT, config, pozadavek).ToString();
    }

    /// <summary>
    /// This is the last pair, and it repeats the pattern: same module, same constant as ObnovitXml,
    /// and ToString of the result.
    /// </summary>
    [ComVisible(true)]
    public string ObnovitStr(string config, string pozadavek)
    {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_OBNOVIT, config, pozadavek).ToString();
    }

    }
}
