/*
 * Exposes the KRP registry operations to COM clients as thin wrappers that pass a fixed module, a
 * service identifier and the caller's data to ServiceManager.StartService, returning its integer
 * result unchanged. Each operation comes as a pair: an Xml variant that reads and writes COM
 * IStream objects, and a Str variant that takes strings and returns the response through an out
 * parameter. KRP_Services owns the notification facade and an asynchronous counterpart, and its
 * Dispose cascades into both. KRP_Notifikace follows the same pattern for subscription operations
 * and owns its own asynchronous facade.
 */
using valvivex.bradelix.Ciselniky;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
    /*******************************************************************************************/
    [Guid("A22941F2-55C3-4033-947A-3DD1D4A12DEC")]
    [ComVisible(true)]
    public class KRP_Services : IDisposable
    {
        /// <summary>
        /// Guard flag for Dispose: it is set on the first call and makes later calls return at
        /// once; the protected setter lets derived classes set it too.
        /// </summary>
        public bool Disposing { get; protected set; }


        /// <summary>
        /// Created eagerly with each KRP_Services instance and kept reachable from COM; Dispose
        /// does not touch it, only Notifikace and Async.
        /// </summary>
        [ComVisible(true)]
        [Obsolete]
        public Ciselniky_Services Ciselnik { get; set; } = new Ciselniky_Services();

        /// <summary>
        /// Subscription operations live on this separate object, so COM clients reach them as
        /// KRP_Services.Notifikace rather than as methods of this class.
        /// </summary>
        [ComVisible(true)]
        public KRP_Notifikace Notifikace { get; set; } = new KRP_Notifikace();

        /// <summary>
        /// Asynchronous counterpart created with the instance; it is disposed by Dispose together
        /// with Notifikace.
        /// </summary>
        [ComVisible(true)]
        public KRP_ServicesAsync Async { get; set; } = new KRP_ServicesAsync();



        /// <summary>
        /// Disposes the child objects held at the time of the call, so an instance assigned through
        /// a property setter is the one disposed, not the one created at construction.
        /// </summary>
        public void Dispose()
        {
            // A second or later call, including a re-entrant one triggered from a child's Dispose,
            // stops here so no child is disposed twice.
            if (Disposing)
            {
                return;
            }

            // The flag is raised before the children are touched, so if a child's Dispose throws,
            // a retry still returns early rather than disposing again.
            Disposing = true;

            // Notifikace.Dispose in turn disposes the notification Async object, so the order here
            // is notification tree first, then this class's Async.
            Notifikace.Dispose();
            Async.Dispose();            
        }



        /// <summary>
        /// Stream-based universal search: the request is read from pozadavek and the result is
        /// written into the caller-supplied response stream; the integer returned is whatever
        /// StartService reports for service KRP_HLEDAT_UNI. These two methods have no ComVisible
        /// attribute but, being public members of a ComVisible(true) class, are exposed to COM like
        /// the others.
        /// </summary>
        public int HledatUniXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_UNI, config, pozadavek, response);
        }
        /// <summary>
        /// String variant of the same service: the response is produced by StartService as an out
        /// string, so the caller receives text instead of supplying a stream.
        /// </summary>
        public int HledatUniStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_UNI, config, pozadavek, out response);
        }

        /// <summary>
        /// Every one-line method below follows the same shape: an Xml and a Str method share one
        /// ServicesEnum value, and they differ only in transport (IStream arguments versus strings
        /// with an out response). Adding an operation means adding both variants with the same enum
        /// value so COM clients of either style can call it.
        /// </summary>
        [ComVisible(true)] public int HledatRIDXml(IStream config, IStream pozadavek, IStream response)                         { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_RID                   , config, pozadavek, response); }
        [ComVisible(true)] public int HledatRIDStr(string config, string pozadavek, out string response)                        { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_RID                   , config, pozadavek, out response); }
        [ComVisible(true)] public int HledatCizinecCpXml(IStream config, IStream pozadavek, IStream response)                   { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_CIZINEC_CP            , config, pozadavek, response); }
        [ComVisible(true)] public int HledatCizinecCpStr(string config, string pozadavek, out string response)                  { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_CIZINEC_CP            , config, pozadavek, out response); }
        [ComVisible(true)] public int HledatHistoriePojisteniXml(IStream config, IStream pozadavek, IStream response)           { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_HISTORIE_POJISTENI   , config, pozadavek, response); }
        [ComVisible(true)] public int HledatHistoriePojisteniStr(string config, string pozadavek, out string response)          { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_HISTORIE_POJISTENI   , config, pozadavek, out response); }
        [ComVisible(true)] public int HledatHistorieLekaruXml(IStream config, IStream pozadavek, IStream response)               { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_HISTORIE_REG_LEKARU  , config, pozadavek, response); }
        [ComVisible(true)] public int HledatHistorieLekaruStr(string config, string pozadavek, out string response)              { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_HISTORIE_REG_LEKARU  , config, pozadavek, out response); }
        [ComVisible(true)] public int HledatHistorieMapovaniRidXml(IStream config, IStream pozadavek, IStream response)         { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_MAPOVANI_RID        , config, pozadavek, response); }
        [ComVisible(true)] public int HledatHistorieMapovaniRidStr(string config, string pozadavek, out string response)        { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_MAPOVANI_RID        , config, pozadavek, out response); }
        [ComVisible(true)] public int HledatDokladyXml(IStream config, IStream pozadavek, IStream response)                     { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_DOKLADY              , config, pozadavek, response); }
        [ComVisible(true)] public int HledatDokladyStr(string config, string pozadavek, out string response)                    { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_DOKLADY              , config, pozadavek, out response); }
        [ComVisible(true)] public int HledatJmenoPrijmeniCpXml(IStream config, IStream pozadavek, IStream response)             { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_CP    , config, pozadavek, response); }
        [ComVisible(true)] public int HledatJmenoPrijmeniCpStr(string config, string pozadavek, out string response)            { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_CP    , config, pozadavek, out response); }
        [ComVisible(true)] public int HledatJmenoPrijmeniDatumNarozeniXml(IStream config, IStream pozadavek, IStream response)   { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_DATUM_NAROZENI, config, pozadavek, response); }
        [ComVisible(true)] public int HledatJmenoPrijmeniDatumNarozeniStr(string config, string pozadavek, out string response)  { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_DATUM_NAROZENI, config, pozadavek, out response); }
        [ComVisible(true)] public int HledatJmenoPrijmeniRcXml(IStream config, IStream pozadavek, IStream response)              { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_RC     , config, pozadavek, response); }
        [ComVisible(true)] public int HledatJmenoPrijmeniRcStr(string config, string pozadavek, out string response)             { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_JMENO_PRIJMENI_RC     , config, pozadavek, out response); }
        [ComVisible(true)] public int HledatNiaBsiXml(IStream config, IStream pozadavek, IStream response)                      { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_NIABSI                , config, pozadavek, response); }
        [ComVisible(true)] public int HledatNiaBsiStr(string config, string pozadavek, out string response)                     { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_NIABSI                , config, pozadavek, out response); }
        [ComVisible(true)] public int HledatAifoUlozenkaXml(IStream config, IStream pozadavek, IStream response)                { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_AIFOULOZENKA         , config, pozadavek, response); }
        [ComVisible(true)] public int HledatAifoUlozenkaStr(string config, string pozadavek, out string response)               { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HLEDAT_AIFOULOZENKA         , config, pozadavek, out response); }
        [ComVisible(true)] public int GenerovatDocasnyRidXml(IStream config, IStream pozadavek, IStream response)               { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KPR_GENEROVAT_DOCASNY_RID       , config, pozadavek, response); }
        [ComVisible(true)] public int GenerovatDocasnyRidStr(string config, string pozadavek, out string response)              { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KPR_GENEROVAT_DOCASNY_RID       , config, pozadavek, out response); }
        [ComVisible(true)] public int PriraditDocasnyRidXml(IStream config, IStream pozadavek, IStream response)                { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_PRIRADIT_DOCASNY_RID        , config, pozadavek, response); }
        [ComVisible(true)] public int PriraditDocasnyRidStr(string config, string pozadavek, out string response)               { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_PRIRADIT_DOCASNY_RID        , config, pozadavek, out response); }
        [ComVisible(true)] public int ZalozitPacientXml(IStream config, IStream pozadavek, IStream response)                    { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_ZALOZIT_PACIENT             , config, pozadavek, response); }
        [ComVisible(true)] public int ZalozitPacientStr(string config, string pozadavek, out string response)                   { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_ZALOZIT_PACIENT             , config, pozadavek, out response); }
        [ComVisible(true)] public int ZmenitPacientXml(IStream config, IStream pozadavek, IStream response)                     { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_ZMENIT_PACIENT              , config, pozadavek, response); }
        [ComVisible(true)] public int ZmenitPacientStr(string config, string pozadavek, out string response)                    { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_ZMENIT_PACIENT              , config, pozadavek, out response); }
        [ComVisible(true)] public int ZrusitPacientXml(IStream config, IStream pozadavek, IStream response)                     { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_ZRUSIT_ZADOST               , config, pozadavek, response); }
        [ComVisible(true)] public int ZrusitPacientStr(string config, string pozadavek, out string response)                    { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_ZRUSIT_ZADOST               , config, pozadavek, out response); }
        [ComVisible(true)] public int ReklamujUdajXml(IStream config, IStream pozadavek, IStream response)                      { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_REKLAMUJ_UDAJ               , config, pozadavek, response); }
        [ComVisible(true)] public int ReklamujUdajStr(string config, string pozadavek, out string response)                     { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_REKLAMUJ_UDAJ               , config, pozadavek, out response); }
        [ComVisible(true)] public int SlouceniZadostXml(IStream config, IStream pozadavek, IStream response)                    { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_SLOUCENI_ZADOST             , config, pozadavek, response); }
        [ComVisible(true)] public int SlouceniZadostStr(string config, string pozadavek, out string response)                   { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_SLOUCENI_ZADOST             , config, pozadavek, out response); }
        [ComVisible(true)] public int HromadneZtotozneniZadostXml(IStream config, IStream pozadavek, IStream response)          { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_ZTOTOZNIHROMADNE_ZADOST     , config, pozadavek, response); }
        [ComVisible(true)] public int HromadneZtotozneniZadostStr(string config, string pozadavek, out string response)         { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_ZTOTOZNIHROMADNE_ZADOST     , config, pozadavek, out response); }
        [ComVisible(true)] public int HromadneZtotozneniVysledekXml(IStream config, IStream pozadavek, IStream response)        { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_ZTOTOZNIHROMADNE_VYSLEDKY   , config, pozadavek, response); }
        [ComVisible(true)] public int HromadneZtotozneniVysledekStr(string config, string pozadavek, out string response)       { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_ZTOTOZNIHROMADNE_VYSLEDKY   , config, pozadavek, out response); }

        /// <summary>
        /// The health check takes no request: null is passed in place of pozadavek, so only the
        /// configuration and the response stream reach StartService.
        /// </summary>
        [ComVisible(true)] public int HealthCheckXml(IStream config, IStream response)                                         { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HEALTH                      , config, null, response); }
        /// <summary>
        /// String form of the health check; as with the stream form, null stands in for the request
        /// argument.
        /// </summary>
        [ComVisible(true)] public int HealthCheckStr(string config, out string response)                                        { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_HEALTH                      , config, null, out response); }
    }
    /*******************************************************************************************/
    [Guid("25ECF80D-1786-4F69-B43C-646A05FE01BE")]
    [ComVisible(true)]
    public class KRP_Notifikace
    {
        /// <summary>
        /// Hidden from COM together with Dispose, so COM clients cannot see or call either;
        /// disposal reaches this object through KRP_Services.Dispose.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; private set; }


        /// <summary>
        /// Owned asynchronous facade for the subscription operations, created with the instance and
        /// disposed by Dispose below.
        /// </summary>
        [ComVisible(true)] public KRP_NotifikaceAsync Async { get; set; } = new KRP_NotifikaceAsync();


        /// <summary>
        /// Called from KRP_Services.Dispose; it returns early when Disposing is already true and
        /// otherwise disposes the owned Async object.
        /// </summary>
        [ComVisible(false)]
        public void Dispose()
        {
            // Disposing has a private setter and this method is the only member shown that reads
            // it, so this check depends on the value held by that property.
            if (Disposing)
            {
                return;
            }


            // Disposes whatever instance the Async property holds at the time, which may differ
            // from the one created at construction if a caller replaced it.
            Async.Dispose();
        }


        /// <summary>
        /// Subscription operations use the same paired Xml/Str pattern as KRP_Services, with module
        /// KRP and a notification-specific ServicesEnum value for each pair.
        /// </summary>
        [ComVisible(true)] public int ZalozitOdberXml(IStream config, IStream pozadavek, IStream response)                     { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_NOTIFIKACE_ZALOZIT_ODBER      , config, pozadavek, response); }
        [ComVisible(true)] public int ZalozitOdberStr(string config, string pozadavek, out string response)                    { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_NOTIFIKACE_ZALOZIT_ODBER      , config, pozadavek, out response); }
        [ComVisible(true)] public int ZrusitOdberXml(IStream config, IStream pozadavek, IStream response)                      { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_NOTIFIKACE_ZRUSIT_ODBER       , config, pozadavek, response); }
        [ComVisible(true)] public int ZrusitOdberStr(string config, string pozadavek, out string response)                     { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_NOTIFIKACE_ZRUSIT_ODBER       , config, pozadavek, out response); }
        [ComVisible(true)] public int VyhledatOdberXml(IStream config, IStream pozadavek, IStream response)                    { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_NOTIFIKACE_VYHLEDAT_ODBER     , config, pozadavek, response); }
        [ComVisible(true)] public int VyhledatOdberStr(string config, string pozadavek, out string response)                   { return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_NOTIFIKACE_VYHLEDAT_ODBER     , config, pozadavek, out response); }
    }
    /*******************************************************************************************/
}
