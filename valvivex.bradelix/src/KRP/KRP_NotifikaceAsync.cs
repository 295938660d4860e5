/*
 * COM entry point for KRP notification subscriptions, offering create, cancel and search. Each
 * operation comes in two forms: the Xml variant takes COM IStream objects and the Str variant
 * takes strings. Each of the six forwarding methods passes its config and request unchanged to
 * ServiceManager.StartServiceAsync, with ModulesEnum.KRP and the matching ServicesEnum value. It
 * then returns the result's ToString() to the COM caller. The forwarding methods keep no state of
 * their own, so they can be called in any order.
 */
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.KRP
{
  [ComVisible(true)]
  public class KRP_NotifikaceAsync 
  {
    [ComVisible(false)]
    public bool Disposing { get; private set; }
    [ComVisible(false)]
    public void Dispose()
    {
      if (Disposing) { } // Is disposed?
    }

    /// <summary>
    /// The Xml and Str methods of each pair target the same ServicesEnum value; only the argument
    /// type handed to StartServiceAsync differs.
    /// </summary>
    [ComVisible(true)]
    public string ZalozitOdberXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      // Whatever StartServiceAsync returns is converted with ToString(), so COM callers receive
      // text rather than the returned object.
      return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_NOTIFIKACE_ZALOZIT_ODBER, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZalozitOdberStr(string config, string pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_NOTIFIKACE_ZALOZIT_ODBER, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZrusitOdberXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_NOTIFIKACE_ZRUSIT_ODBER, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string ZrusitOdberStr(string config, string pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_NOTIFIKACE_ZRUSIT_ODBER, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string VyhledatOdberXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_NOTIFIKACE_VYHLEDAT_ODBER, config, pozadavek).ToString();
    }

    [ComVisible(true)]
    public string VyhledatOdberStr(string config, string pozadavek)
    {
      return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_NOTIFIKACE_VYHLEDAT_ODBER, config, pozadavek).ToString();
    }
  }
}
