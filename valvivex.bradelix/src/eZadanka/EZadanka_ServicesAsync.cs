/*
 * Exposes the referral operations to COM clients under a fixed Guid, each as an Xml variant taking
 * IStream arguments and a Str variant taking strings. Both variants of an operation pass the same
 * ServicesEnum value, so they differ only in argument type. Every operation except change passes
 * module EZ, its ServicesEnum value and its arguments to ServiceManager.StartServiceAsync, and
 * returns the string form of that call's result. The health check variants take only a config
 * argument. The change operations never reach a service; instead, they queue an exception message
 * in ComStarter.Pickup under a fresh Guid and return that Guid. Apart from the Disposing flag, the
 * class holds no state.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography.X509Certificates;

using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.logger;
using valvivex.bradelix.Modules;

using Newtonsoft.Json;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// This Guid is the COM class identity, so changing it breaks clients that create the class by
    /// it.
    /// </summary>
    [ComVisible(true)]
    [Guid("A02F1343-8E56-4580-B979-AFBED5269C8E")]
    public class EZadanka_ServicesAsync : IDisposable
    {
        /// <summary>
        /// Indikuje že probíhá DISPOSE.
        /// </summary>
        public bool Disposing { get; private set; }

        /// <summary>
        /// Inicializuje třídu.
        /// </summary>
        public EZadanka_ServicesAsync()
        {
            // Logs construction through Logger.Method, passing ComStarter.ssIntf.Enabled; nothing
            // else is set up here.
            Logger.Method(ComStarter.ssIntf.Enabled);
        }

        #region IDisposable Support
        /// <summary>
        /// Dispose only sets the public Disposing flag and logs, and releases nothing else. The
        /// flag is set before logging, so a repeated or reentrant call returns at once and only the
        /// first call logs a result.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;
            Logger.Result(ComStarter.ssIntf.Enabled);
        }
        #endregion



        /// <see cref="ServicesEnum.ZADANKA_VYHLEDAT"/>
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_VYHLEDAT, config, pozadavek).ToString();

        /// <see cref="ServicesEnum.ZADANKA_VYHLEDAT"/>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_VYHLEDAT, config, pozadavek).ToString();



        /// <see cref="ServicesEnum.ZADANKA_VYHLEDAT_AKTIVNI"/>
        [ComVisible(true)]
        public string VyhledatAktivniXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_VYHLEDAT_AKTIVNI, config, pozadavek).ToString();

        /// <see cref="ServicesEnum.ZADANKA_VYHLEDAT_AKTIVNI"/>
        [ComVisible(true)]
        public string VyhledatAktivniStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_VYHLEDAT_AKTIVNI, config, pozadavek).ToString();



        /// <see cref="ServicesEnum.ZADANKA_ULOZIT"/>
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_ULOZIT, config, pozadavek).ToString();

        /// <see cref="ServicesEnum.ZADANKA_ULOZIT"/>
        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_ULOZIT, config, pozadavek).ToString();



        /// <see cref="ServicesEnum.ZADANKA_ZMENIT"/>
        [ComVisible(true)]
        [Obsolete("Operace není v API eŽádanky v2 podporována.")]
        public string ZmenitXml(IStream config, IStream pozadavek)
            => ZmenitNepodporovano();

        /// <see cref="ServicesEnum.ZADANKA_ZMENIT"/>
        [ComVisible(true)]
        [Obsolete("Operace není v API eŽádanky v2 podporována.")]
        public string ZmenitStr(string config, string pozadavek)
            => ZmenitNepodporovano();

        /// <summary>
        /// Shared body of ZmenitXml and ZmenitStr. It ignores config and request and reports the
        /// operation as unsupported through the pickup wait list. The COM caller gets an identifier
        /// back instead of a thrown exception crossing the COM boundary.
        /// </summary>
        [ComVisible(false)]
        private string ZmenitNepodporovano()
        {
            // The new Guid serves as the pickup key, as the message id, and as the value the
            // method returns.
            var treeid = Guid.NewGuid();
            // The exception is created but never thrown. Its message tells the user to cancel the
            // original referral and create a new one.
            var ex = new NotSupportedException("Operace změny žádanky již není dostupná.\nNáhradní postup: stornujte původní žádanku a založte novou.");
            // Logging comes first, so the log records the exception even if the pickup step
            // throws.
            Logger.Exception(ex);
            // OuterXml is read inside the using block, so the queued message, of type exception,
            // holds a finished XML string and does not rely on the writer after disposal.
            using (var writer = new ExceptionWriter(ex))
                ComStarter.Pickup.AppendWaitList(treeid.ToString(), new PickupMessage(treeid.ToString(), "exception", writer.ToXml().OuterXml));

            // Returned in the default Guid text form, 32 hex digits grouped 8-4-4-4-12 with
            // hyphens, which is the same string used as the pickup key.
            return treeid.ToString();
        }



        /// <see cref="ServicesEnum.ZADANKA_STORNOVAT"/>
        [ComVisible(true)]
        public string StornovatXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_STORNOVAT, config, pozadavek).ToString();

        /// <see cref="ServicesEnum.ZADANKA_STORNOVAT"/>
        [ComVisible(true)]
        public string StornovatStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_STORNOVAT, config, pozadavek).ToString();



        /// <see cref="ServicesEnum.ZADANKA_PRIJMOUT"/>
        [ComVisible(true)]
        public string PrijmoutXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_PRIJMOUT, config, pozadavek).ToString();

        /// <see cref="ServicesEnum.ZADANKA_PRIJMOUT"/>
        [ComVisible(true)]
        public string PrijmoutStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_PRIJMOUT, config, pozadavek).ToString();



        /// <see cref="ServicesEnum.ZADANKA_VYRID"/>
        [ComVisible(true)]
        public string VyriditXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_VYRID, config, pozadavek).ToString();

        /// <see cref="ServicesEnum.ZADANKA_VYRID"/>
        [ComVisible(true)]
        public string VyriditStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_VYRID, config, pozadavek).ToString();



        /// <see cref="ServicesEnum.ZADANKA_NACIST"/>
        [ComVisible(true)]
        public string NacistXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_NACIST, config, pozadavek).ToString();

        /// <see cref="ServicesEnum.ZADANKA_NACIST"/>
        [ComVisible(true)]
        public string NacistStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_NACIST, config, pozadavek).ToString();



        /// <see cref="ServicesEnum.ZADANKA_ZAZNAC_NEPROVEDITELNOST"/>
        [ComVisible(true)]
        public string ZaznacNeproveditelnostXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_ZAZNAC_NEPROVEDITELNOST, config, pozadavek).ToString();

        /// <see cref="ServicesEnum.ZADANKA_ZAZNAC_NEPROVEDITELNOST"/>
        [ComVisible(true)]
        public string ZaznacNeproveditelnostStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_ZAZNAC_NEPROVEDITELNOST, config, pozadavek).ToString();



        /// <see cref="ServicesEnum.ZADANKA_VRAT_DO_OBEHU"/>
        [ComVisible(true)]
        public string VratitDoObehuXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_VRAT_DO_OBEHU, config, pozadavek).ToString();

        /// <see cref="ServicesEnum.ZADANKA_VRAT_DO_OBEHU"/>
        [ComVisible(true)]
        public string VratitDoObehuStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_VRAT_DO_OBEHU, config, pozadavek).ToString();
        #region HealthCheck

        /// <see cref="ServicesEnum.ZADANKA_HEALTH_CHECK"/>
        [ComVisible(true)]
        public string HealthCheckXml(IStream config)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_HEALTH_CHECK, config).ToString();

        /// <see cref="ServicesEnum.ZADANKA_HEALTH_CHECK"/>
        [ComVisible(true)]
        public string HealthCheckStr(string config)
            => ServiceManager.StartServiceAsync(ModulesEnum.EZ, ServicesEnum.ZADANKA_HEALTH_CHECK, config).ToString();
        #endregion
    }
}
