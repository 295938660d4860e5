/*
 * Exposes the KRZP services to COM clients and maps each call onto ServiceManager with
 * ModulesEnum.KRZP and one ServicesEnum value. KRZP_Services handles synchronous calls and holds
 * three sub-objects: Ciselnik, Notifikace and Async. Each operation comes in two forms: one reads
 * and writes COM IStream objects, the other takes strings and returns the response through an out
 * parameter. The asynchronous forms return only the value StartServiceAsync gives back, as text.
 * The internal Service_* classes below are request holders for the same ServicesEnum values; each
 * one fills ZadostData from XML in FromXml and records any failure in LastException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.KRZP
{
  /// <summary>
  /// The Guid fixes the COM class identity that registered clients bind to, so changing it breaks
  /// existing COM registrations of this class.
  /// </summary>
  [Guid("29A867F4-C2A8-48DE-9D97-8D7DC1F1C853")]
  [ComVisible(true)]
  public class KRZP_Services : System.IDisposable
  {
    /// <inheritdoc />
    public void Dispose()
    {
      // Makes a second Dispose call a no-op, so the child objects are not disposed twice.
      if (Disposing) return;
      // The flag is set before the children are disposed, so a call that re-enters Dispose while
      // they are being disposed returns at once.
      Disposing = true;
      // Dispose the resources
      Ciselnik.Dispose();
      // KRZP_Notifikace.Dispose in turn disposes its own Async object.
      Notifikace.Dispose();
      // KRZP_ServicesAsync.Dispose only sets its Disposing flag and holds no other resources.
      Async.Dispose();
    }

    /// <summary>
    /// Hidden from COM, so COM clients see only the service methods and sub-objects; .NET callers
    /// can read it to tell whether Dispose has already run.
    /// </summary>
    [ComVisible(false)]
    public bool Disposing { get; private set; }

    // ReSharper disable once InconsistentNaming
    [ComVisible( true )]
    public int HledatKrzpXml( [MarshalAs(UnmanagedType.Interface)]IStream config,[MarshalAs(UnmanagedType.Interface)]IStream pozadavek,[MarshalAs(UnmanagedType.Interface)]IStream response)
    {
      // The stream form: ServiceManager reads config and pozadavek from the caller's streams and
      // writes the result into the response stream the caller supplied; the int from StartService
      // is returned unchanged.
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_KRZP, config, pozadavek, response);
    }

    [ComVisible( true )]
    public int HledatKrzpStr( string config,string pozadavek, out string response)
    {
      // The string form of the same service: config and pozadavek are passed as text and the
      // result comes back through the out parameter instead of a stream.
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_KRZP, config, pozadavek, out response);
    }

    // ReSharper disable once InconsistentNaming
    [ComVisible( true )]
    public int HledatJmenoPrijmeniDatumNarozeniXml(
      [MarshalAs( UnmanagedType.Interface )]IStream config, [MarshalAs( UnmanagedType.Interface )]IStream pozadavek,
      [MarshalAs( UnmanagedType.Interface )]
      IStream response )
    {
      // Every Xml/Str pair below follows the same pattern; only the ServicesEnum value differs,
      // and it must match the AssignedService of the Service_* class that holds that request.
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_JMENO_PRIJMENI_DATUM_NAROZENI, config, pozadavek, response);
    }

    [ComVisible(true)]
    public int HledatJmenoPrijmeniDatumNarozeniStr(string config, string pozadavek, out string response)
    {
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_JMENO_PRIJMENI_DATUM_NAROZENI, config, pozadavek, out response);
    }

    // ReSharper disable once InconsistentNaming
    [ComVisible( true )]
    public int HledatPersonalistikaXml( [MarshalAs( UnmanagedType.Interface )]IStream config,[MarshalAs( UnmanagedType.Interface )]IStream pozadavek,[MarshalAs( UnmanagedType.Interface )]IStream response)
    {
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_PERSONALISTIKA, config, pozadavek, response);
    }

    [ComVisible(true)]
    public int HledatPersonalistikaStr(string config,string pozadavek, out string response)
    {
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_PERSONALISTIKA, config, pozadavek, out response);
    }

    // ReSharper disable once InconsistentNaming
    [ComVisible( true )]
    public int HledatZamestnavatelXml( [MarshalAs( UnmanagedType.Interface )]IStream config,[MarshalAs( UnmanagedType.Interface )]IStream pozadavek,[MarshalAs( UnmanagedType.Interface )]IStream response)
    {
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_ZAMESTNAVATEL, config, pozadavek, response);
    }

    [ComVisible(true)]
    public int HledatZamestnavatelStr(string config, string pozadavek, out string response)
    {
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_ZAMESTNAVATEL, config, pozadavek, out response);
    }

    // ReSharper disable once InconsistentNaming
    [ComVisible( true )]
    public int ReklamujUdajXml( [MarshalAs( UnmanagedType.Interface )]IStream config,[MarshalAs( UnmanagedType.Interface )]IStream pozadavek,[MarshalAs( UnmanagedType.Interface )]IStream response)
    {
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_REKLAMUJ_UDAJ, config, pozadavek, response);
    }

    [ComVisible(true)]
    public int ReklamujUdajStr(string config, string pozadavek, out string response)
    {
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_REKLAMUJ_UDAJ, config, pozadavek, out response);
    }

    // ReSharper disable once InconsistentNaming
    [ComVisible( true )]
    public int HealthCheckXml( [MarshalAs( UnmanagedType.Interface )]IStream config, [MarshalAs( UnmanagedType.Interface )]IStream response )
    {
      // The health check takes no request body, so null is passed where other services pass
      // pozadavek; only config is supplied.
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_HEALTH_CHECK, config, null, response);
    }

    [ComVisible(true)]
    public int HealthCheckStr(string config, out string response)
    {
      // Same as HealthCheckXml but with string config and an out string response.
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_HEALTH_CHECK, config, null, out response);
    }

    /// <summary>
    /// The sub-objects have public setters; Dispose acts on whatever instance each property holds
    /// at that moment, so an instance assigned here is the one that gets disposed.
    /// </summary>
    [ComVisible( true )]
    public KRZP_Ciselnik Ciselnik { get; set; } = new KRZP_Ciselnik();
    /// <summary>
    /// Notification (subscription) services; created with the parent and disposed by
    /// KRZP_Services.Dispose.
    /// </summary>
    [ComVisible( true )]
    public KRZP_Notifikace Notifikace { get; set; } = new KRZP_Notifikace();

    /// <summary>
    /// Interface pro asynchroní část služby KRZP_Services
    /// </summary>
    [ComVisible( true )]
    public KRZP_ServicesAsync Async { get; set; } = new KRZP_ServicesAsync( );
  }

  /// <summary>
  /// COM-visible group for creating, cancelling and searching subscriptions; reached through
  /// KRZP_Services.Notifikace rather than implementing IDisposable itself.
  /// </summary>
  [Guid("25ECF80D-1786-4F69-B43C-646A05FE01BE")]
  [ComVisible(true)]
  public class KRZP_Notifikace
  {
    [ComVisible(false)]
    public bool Disposing { get; private set; }

    /// <summary>
    /// Hidden from COM and called from KRZP_Services.Dispose; returns at once when Disposing is
    /// set, otherwise disposes the nested Async object.
    /// </summary>
    [ComVisible(false)]
    public void Dispose()
    {
      if ( Disposing )
        return;
      Async.Dispose();
    }

    [ComVisible(true)]
    public int ZalozitOdberXml( [MarshalAs( UnmanagedType.Interface )]IStream config,[MarshalAs( UnmanagedType.Interface )]IStream pozadavek,[MarshalAs( UnmanagedType.Interface )]IStream response)
    {
      // Creates a subscription through ServiceManager using stream input and output, like the Xml
      // methods of KRZP_Services.
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_NOTIFIKACE_ZALOZIT_ODBER, config, pozadavek, response);
    }

    [ComVisible(true)]
    public int ZalozitOdberStr(string config, string pozadavek, out string response)
    {
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_NOTIFIKACE_ZALOZIT_ODBER, config, pozadavek, out response);
    }

    [ComVisible(true)]
    public int ZrusitOdberXml( [MarshalAs( UnmanagedType.Interface )]IStream config,[MarshalAs( UnmanagedType.Interface )]IStream pozadavek,[MarshalAs( UnmanagedType.Interface )]IStream response)
    {
      // Cancels a subscription; the Str twin below differs only in using strings and an out
      // parameter.
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_NOTIFIKACE_ZRUSIT_ODBER, config, pozadavek, response);
    }

    [ComVisible(true)]
    public int ZrusitOdberStr(string config, string pozadavek, out string response)
    {
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_NOTIFIKACE_ZRUSIT_ODBER, config, pozadavek, out response);
    }

    [ComVisible(true)]
    public int VyhledatOdberXml( [MarshalAs( UnmanagedType.Interface )]IStream config,[MarshalAs( UnmanagedType.Interface )]IStream pozadavek,[MarshalAs( UnmanagedType.Interface )]IStream response)
    {
      // Searches subscriptions; the request type is DTO_KRZP_Vyhledat_Odber, read by
      // Service_VyhledatOdber.
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_NOTIFIKACE_VYHLEDAT_ODBER, config, pozadavek, response);
    }

    [ComVisible(true)]
    public int VyhledatOdberStr(string config, string pozadavek, out string response)
    {
      return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.KRZP_NOTIFIKACE_VYHLEDAT_ODBER, config, pozadavek, out response);
    }

    /// <summary>
    /// Interface pro asynchroní část služby KRZP_Notifikace
    /// </summary>
    [ComVisible( true )]
    public KRZP_NotifikaceAsync Async { get; set; } = new KRZP_NotifikaceAsync( );
  }

  /// <summary>
  /// Asynchronous front end for the KRZP services: each method starts the service and returns at
  /// once with the StartServiceAsync result converted to a string, with no response parameter.
  /// </summary>
  [Guid("21A227B3-3792-4AA8-9472-4DC381CBA9E0")]
  [ComVisible(true)]
  public class KRZP_ServicesAsync : System.IDisposable
  {
    /// <inheritdoc />
    public void Dispose()
    {
      // Repeated calls are ignored once Disposing has been set.
      if ( Disposing )
        return;
      // Only the flag is set; this object keeps no resources of its own to release.
      Disposing = true;
      // Dispose the resources
    }

    [ComVisible(false)]
    public bool Disposing { get; private set; }

    [ComVisible(true)]
    public string HledatKrzpXml( [MarshalAs( UnmanagedType.Interface )]IStream config,[MarshalAs( UnmanagedType.Interface )]IStream pozadavek)
    {
      // The value returned by StartServiceAsync is handed to the COM caller only through ToString,
      // so the caller receives it as text.
      var id = ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_KRZP, config, pozadavek);
      return id.ToString();
    }

    [ComVisible(true)]
    public string HledatKrzpStr(string config, string pozadavek)
    {
      // String form of the same start call; the result is again only the ToString of what
      // StartServiceAsync returns.
      var id = ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_KRZP, config, pozadavek);
      return id.ToString();
    }

    [ComVisible(true)]
    public string HledatJmenoPrijmeniDatumNarozeniXml( [MarshalAs( UnmanagedType.Interface )]IStream config,[MarshalAs( UnmanagedType.Interface )]IStream pozadavek)
    {
      // Same pattern for the search by name, surname and date of birth.
      var id =
        ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_JMENO_PRIJMENI_DATUM_NAROZENI, config, pozadavek);
      return id.ToString();
    }

    [ComVisible(true)]
    public string HledatJmenoPrijmeniDatumNarozeniStr(string config, string pozadavek)
    {
      var id =
        ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_JMENO_PRIJMENI_DATUM_NAROZENI, config, pozadavek);
      return id.ToString();
    }

    [ComVisible(true)]
    public string HledatPersonalistikaXml( [MarshalAs( UnmanagedType.Interface )]IStream config,[MarshalAs( UnmanagedType.Interface )]IStream pozadavek)
    {
      var id = ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_PERSONALISTIKA, config, pozadavek);
      return id.ToString();
    }

    [ComVisible(true)]
    public string HledatPersonalistikaStr(string config, string pozadavek)
    {
      var id = ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_PERSONALISTIKA, config, pozadavek);
      return id.ToString();
    }

    [ComVisible(true)]
    public string HledatZamestnavatelXml( [MarshalAs( UnmanagedType.Interface )]IStream config,[MarshalAs( UnmanagedType.Interface )]IStream pozadavek)
    {
      var id = ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_ZAMESTNAVATEL, config, pozadavek);
      return id.ToString();
    }

    [ComVisible(true)]
    public string HledatZamestnavatelStr(string config, string pozadavek)
    {
      var id = ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_HLEDAT_ZAMESTNAVATEL, config, pozadavek);
      return id.ToString();
    }

    [ComVisible(true)]
    public string ReklamujUdajXml( [MarshalAs( UnmanagedType.Interface )]IStream config,[MarshalAs( UnmanagedType.Interface )]IStream pozadavek)
    {
      var id = ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_REKLAMUJ_UDAJ, config, pozadavek);
      return id.ToString();
    }

    [ComVisible(true)]
    public string ReklamujUdajStr(string config, string pozadavek)
    {
      var id = ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_REKLAMUJ_UDAJ, config, pozadavek);
      return id.ToString();
    }

    [ComVisible(true)]
    public string HealthCheckXml( [MarshalAs( UnmanagedType.Interface )]IStream config)
    {
      // The cast gives null the same type as config, so the stream overload of StartServiceAsync
      // is the one bound, matching the other Xml methods.
      var id = ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_HEALTH_CHECK, config, (IStream)null);
      return id.ToString();
    }

    [ComVisible(true)]
    public string HealthCheckStr(string config)
    {
      // Here the cast to string binds the string overload, mirroring HealthCheckStr.
      var id = ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_HEALTH_CHECK, config, (string)null);
      return id.ToString();
    }
  }

  /// <summary>
  /// Služba KRZP hledatKRZP
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  internal class Service_Krzp : ServiceData<DTO_KRZP_Hledat>, Interfaces.IServiceExecutor, Interfaces.IServiceContract
  {
    /// <summary>
    /// Ties this request class to the same ServicesEnum value that HledatKrzpXml and HledatKrzpStr
    /// pass to ServiceManager.
    /// </summary>
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRZP_HLEDAT_KRZP;
    /// <summary>
    /// Uses KRPZS_ServiceZadostDataContractResolver, as Service_ReklamujUdaj does; the other KRZP
    /// request classes here use KRZP_ServiceDataContractResolver.
    /// </summary>
    public override Interfaces.IServiceDataContractResolver ContractResolver { get; } = new KRPZS_ServiceZadostDataContractResolver();

    /// <inheritdoc />
    public override DTO_KRZP_Hledat ZadostData { get; set; } = new DTO_KRZP_Hledat();

    /// <inheritdoc />
    public override Interfaces.IRequestContext ZadostInfo { get; protected set; } =
      new valvivex.bradelix.DTO.DTO_Common_ZadostInfo();

    /// <inheritdoc />
    public override bool FromXml( string xml )
    {
      // Any exception from deserialization is caught here, so FromXml never throws; the caller
      // learns of failure only from the false result and LastException.
      try
      {
        // If DeserializeXml throws, this assignment never happens and ZadostData keeps its
        // previous value, the empty instance on a fresh object.
        ZadostData = this.DeserializeXml<DTO_KRZP_Hledat>(xml);
      }
      catch (System.Xml.XmlException e)
      {
        // The XmlException is kept for the caller; the general catch below handles every other
        // exception the same way.
        LastException = e;
        return false;
      }
      catch (System.Exception e)
      {
        LastException = e;
        return false;
      }
      // Also false when deserialization returns null without throwing; in that case LastException
      // is left as it was.
      return ZadostData != null;
    }


  }

  /// <summary>
  /// Služba KRZP hledat podle jména, příjmení a data narození
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  internal class Service_JmenoPrijmeniDatumNarozeni : ServiceData<DTO_KRZP_Hledat_Jmeno_Prijmeni_Datum>, Interfaces.IServiceExecutor, Interfaces.IServiceContract
  {
    /// <summary>
    /// JsonIgnore keeps the service identifier and the resolver out of Newtonsoft.Json output, so
    /// only the request parts are serialized.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRZP_HLEDAT_JMENO_PRIJMENI_DATUM_NAROZENI;
    /// <summary>
    /// Resolver for this service; it is excluded from JSON output by the attribute.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public override Interfaces.IServiceDataContractResolver ContractResolver { get; } = new KRZP_ServiceDataContractResolver();

    /// <inheritdoc />
    public override DTO_KRZP_Hledat_Jmeno_Prijmeni_Datum ZadostData { get; set; } =
      new DTO_KRZP_Hledat_Jmeno_Prijmeni_Datum();

    /// <inheritdoc />
    [Newtonsoft.Json.JsonProperty( PropertyName = "zadostInfo", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore )]
    public override Interfaces.IRequestContext ZadostInfo { get; protected set; } =
      new valvivex.bradelix.DTO.DTO_Common_ZadostInfo();


    /// <inheritdoc />
    public override bool FromXml( string xml )
    {
      // Same parse-and-record pattern as Service_Krzp.FromXml: false on any exception or a null
      // result.
      try
      {
        // On failure ZadostData keeps the instance it held before this call.
        ZadostData = this.DeserializeXml<DTO_KRZP_Hledat_Jmeno_Prijmeni_Datum>(xml);
      }
      catch (System.Xml.XmlException e)
      {
        LastException = e;
        return false;
      }
      catch (System.Exception e)
      {
        LastException = e;
        return false;
      }
      // True only when the deserializer produced a non-null DTO_KRZP_Hledat_Jmeno_Prijmeni_Datum.
      return ZadostData != null;
    }


  }

  /// <summary>
  /// Služba KRZP hledat_personalistiku
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  internal class Service_Personalistika : ServiceData<DTO_KRZP_Hledat_Personalistika>, Interfaces.IServiceExecutor, Interfaces.IServiceContract
  {
    /// <summary>
    /// Matches ServicesEnum.KRZP_HLEDAT_PERSONALISTIKA used by the HledatPersonalistika methods.
    /// </summary>
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRZP_HLEDAT_PERSONALISTIKA;
    public override Interfaces.IServiceDataContractResolver ContractResolver { get; } = new KRZP_ServiceDataContractResolver();

    /// <inheritdoc />
    public override DTO_KRZP_Hledat_Personalistika ZadostData { get; set; } =
      new DTO_KRZP_Hledat_Personalistika();

    /// <inheritdoc />
    [Newtonsoft.Json.JsonProperty( PropertyName = "zadostInfo", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore )]
    public override Interfaces.IRequestContext ZadostInfo { get; protected set; } =
      new valvivex.bradelix.DTO.DTO_Common_ZadostInfo();


    /// <inheritdoc />
    public override bool FromXml( string xml )
    {
      // A single catch covers every exception type here, including XML parse errors.
      try
      {
        ZadostData = this.DeserializeXml<DTO_KRZP_Hledat_Personalistika>(xml);
      }
      catch ( System.Exception e )
      {
        // The exception is stored for the caller and false is returned; ZadostData is left
        // unchanged.
        LastException = e;
        return false;
      }
      return ZadostData != null;
    }


  }

  /// <summary>
  /// Služba KRZP hledat zaměstnavatele
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  internal class Service_Zamestnavatel : ServiceData<DTO_KRZP_Hledat_Zamestnavatel>, Interfaces.IServiceExecutor, Interfaces.IServiceContract
  {
    /// <summary>
    /// Matches ServicesEnum.KRZP_HLEDAT_ZAMESTNAVATEL used by the HledatZamestnavatel methods.
    /// </summary>
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRZP_HLEDAT_ZAMESTNAVATEL;
    public override Interfaces.IServiceDataContractResolver ContractResolver { get; } = new KRZP_ServiceDataContractResolver();

    /// <inheritdoc />
    public override DTO_KRZP_Hledat_Zamestnavatel ZadostData { get; set; } =
      new DTO_KRZP_Hledat_Zamestnavatel();

    /// <inheritdoc />
    public override Interfaces.IRequestContext ZadostInfo { get; protected set; } =
      new valvivex.bradelix.DTO.DTO_Common_ZadostInfo();


    /// <inheritdoc />
    public override bool FromXml( string xml )
    {
      // Deserializes the employer search request; any exception yields false with LastException
      // set.
      try
      {
        ZadostData = this.DeserializeXml<DTO_KRZP_Hledat_Zamestnavatel>(xml);
      }
      catch ( System.Exception e )
      {
        LastException = e;
        return false;
      }
      // A null deserialization result also yields false, without setting LastException.
      return ZadostData != null;
    }
  }

  /// <summary>
  /// Služba KRZP reklamuj údaj
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  internal class Service_ReklamujUdaj : ServiceData<DTO_KRZP_Reklamuj_Udaj>, Interfaces.IServiceExecutor,
    Interfaces.IServiceContract
  {
    /// <summary>
    /// Matches ServicesEnum.KRZP_REKLAMUJ_UDAJ and is kept out of JSON output.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRZP_REKLAMUJ_UDAJ;

    /// <summary>
    /// Same resolver type as Service_Krzp, unlike the remaining KRZP request classes here.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public override Interfaces.IServiceDataContractResolver ContractResolver { get; } =
      new KRPZS_ServiceZadostDataContractResolver();

    /// <inheritdoc />
    public override DTO_KRZP_Reklamuj_Udaj ZadostData { get; set; } = new DTO_KRZP_Reklamuj_Udaj();

    /// <inheritdoc />
    [Newtonsoft.Json.JsonProperty( PropertyName = "zadostInfo", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore )]
    public override Interfaces.IRequestContext ZadostInfo { get; protected set; } =
      new valvivex.bradelix.DTO.DTO_Common_ZadostInfo();


    /// <inheritdoc />
    public override bool FromXml( string xml )
    {
      try
      {
        // Failure leaves the previous ZadostData in place and returns false from one of the
        // catches below.
        ZadostData = this.DeserializeXml<DTO_KRZP_Reklamuj_Udaj>(xml);
      }
      catch ( System.Xml.XmlException e )
      {
        LastException = e;
        return false;
      }
      catch (System.Exception e)
      {
        LastException = e;
        return false;
      }
      // True only when a non-null DTO_KRZP_Reklamuj_Udaj was produced.
      return ZadostData != null;
    }


  }

  /// <summary>
  /// Služba KRZP založit odběr
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  internal class Service_ZalozitOdber : ServiceData<DTO_KRZP_Zalozit_Odber>, Interfaces.IServiceExecutor, Interfaces.IServiceContract
  {
    /// <summary>
    /// Matches ServicesEnum.KRZP_NOTIFIKACE_ZALOZIT_ODBER passed by the ZalozitOdber methods of
    /// KRZP_Notifikace.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRZP_NOTIFIKACE_ZALOZIT_ODBER;

    [Newtonsoft.Json.JsonIgnore]
    public override Interfaces.IServiceDataContractResolver ContractResolver { get; } =
      new KRZP_ServiceDataContractResolver();

    /// <inheritdoc />
    [Newtonsoft.Json.JsonProperty( PropertyName = "zadostData", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore )]
    public override DTO_KRZP_Zalozit_Odber ZadostData { get; set; } = new DTO_KRZP_Zalozit_Odber();


    /// <inheritdoc />
    [Newtonsoft.Json.JsonProperty( PropertyName = "zadostInfo", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore )]
    public override Interfaces.IRequestContext ZadostInfo { get; protected set; } =
      new valvivex.bradelix.DTO.DTO_Common_ZadostInfo();


    /// <inheritdoc />
    public override bool FromXml( string xml )
    {
      try
      {
        // Same failure handling as the other request classes: any exception is stored in
        // LastException and false is returned.
        ZadostData = this.DeserializeXml<DTO_KRZP_Zalozit_Odber>(xml);
      }
      catch ( System.Xml.XmlException e )
      {
        LastException = e;
        return false;
      }
      catch ( System.Exception e )
      {
        LastException = e;
        return false;
      }
      // False also when the deserializer returns null without an exception.
      return ZadostData != null;
    }


  }

  /// <summary>
  /// Služba KRZP zrušit odběr
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  internal class Service_ZrusitOdber : ServiceData<DTO_KRZP_Zrusit_Odber>, Interfaces.IServiceExecutor,
    Interfaces.IServiceContract
  {
    /// <summary>
    /// Matches ServicesEnum.KRZP_NOTIFIKACE_ZRUSIT_ODBER passed by the ZrusitOdber methods.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRZP_NOTIFIKACE_ZRUSIT_ODBER;

    [Newtonsoft.Json.JsonIgnore]
    public override Interfaces.IServiceDataContractResolver ContractResolver { get; } =
      new KRZP_ServiceDataContractResolver();

    /// <inheritdoc />
    [Newtonsoft.Json.JsonProperty( PropertyName = "zadostData", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore )]
    public override DTO_KRZP_Zrusit_Odber ZadostData { get; set; } = new DTO_KRZP_Zrusit_Odber();


    /// <inheritdoc />
    [Newtonsoft.Json.JsonProperty( PropertyName = "zadostInfo", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore )]
    public override Interfaces.IRequestContext ZadostInfo { get; protected set; } =
      new valvivex.bradelix.DTO.DTO_Common_ZadostInfo();


    /// <inheritdoc />
    public override bool FromXml( string xml )
    {
      try
      {
        // On any exception ZadostData keeps its previous value and the method returns false.
        ZadostData = this.DeserializeXml<DTO_KRZP_Zrusit_Odber>(xml);
      }
      catch ( System.Xml.XmlException e )
      {
        LastException = e;
        return false;
      }
      catch ( System.Exception e )
      {
        LastException = e;
        return false;
      }
      // True only for a non-null DTO_KRZP_Zrusit_Odber.
      return ZadostData != null;
    }


  }

  /// <summary>
  /// Služba KRZP vyhledat odběr
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  internal class Service_VyhledatOdber : ServiceData<DTO_KRZP_Vyhledat_Odber>, Interfaces.IServiceExecutor, Interfaces.IServiceContract
  {
    /// <summary>
    /// Matches ServicesEnum.KRZP_NOTIFIKACE_VYHLEDAT_ODBER passed by the VyhledatOdber methods.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRZP_NOTIFIKACE_VYHLEDAT_ODBER;

    [Newtonsoft.Json.JsonIgnore]
    public override Interfaces.IServiceDataContractResolver ContractResolver { get; } =
      new KRZP_ServiceDataContractResolver();

    /// <inheritdoc />
    [Newtonsoft.Json.JsonProperty( PropertyName = "zadostData", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore )]
    public override DTO_KRZP_Vyhledat_Odber ZadostData { get; set; } = new DTO_KRZP_Vyhledat_Odber();


    /// <inheritdoc />
    [Newtonsoft.Json.JsonProperty( PropertyName = "zadostInfo", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore )]
    public override Interfaces.IRequestContext ZadostInfo { get; protected set; } =
      new valvivex.bradelix.DTO.DTO_Common_ZadostInfo();


    /// <inheritdoc />
    public override bool FromXml( string xml )
    {
      try
      {
        // Parses the subscription search request; XmlException and every other exception are both
        // recorded and turned into false.
        ZadostData = this.DeserializeXml<DTO_KRZP_Vyhledat_Odber>(xml);
      }
      catch ( System.Xml.XmlException e )
      {
        LastException = e;
        return false;
      }
      catch ( System.Exception e )
      {
        LastException = e;
        return false;
      }
      // False when the deserializer yields null; LastException is then not updated.
      return ZadostData != null;
    }


  }
}
