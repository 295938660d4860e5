using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.logger;
using valvivex.isin.ockovani.modules.hlaseni;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using LoggerParams = valvivex.isin.logger.LoggerParams;
namespace valvivex.isin.ocko
{
    /// <summary>
    /// COM class for creating, changing and deleting disease reports. Each public method returns a
    /// status code and writes its XML result either to a COM stream or to an out string.
    /// </summary>
    [ComVisible(true)]
    [Guid("FAB74E6B-3C8B-4983-ABE1-920CC3E01AAA")]
    public class ComInfekcniOnemocneni : IDisposable
    {
        /// <summary>
        /// Trace switch named after the lower-case class name, so its config key follows a rename
        /// of the class. The default value "1" turns interface tracing on unless configuration
        /// overrides it.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(
            $"{typeof(ComInfekcniOnemocneni).Name.ToLowerInvariant()}"
            , $"Protokoluje rozhraní {typeof(ComInfekcniOnemocneni)}"
            , "1");

        public bool Disposing { get; private set; }

        public ComInfekcniOnemocneni()
        {
            Logger.Method();
        }

        public void Dispose()
        {
            // Dispose may be called more than once; only the first call logs the result.
            if (Disposing)
                return;
            Disposing = true;
            Logger.Result();
        }

        [ComVisible(false)]
        private int PostHlaseni<T>(
            Xml xmlUser
            , Xml xmlData
            , Action<HlaseniServices, Action<int>> zavolejMetodu
            , Action<HlaseniServices, T> zpracujVystup
            , out string xmlOutput
            , IStream vystup = null)
        {
            // Shared body for every report operation. The caller supplies the service call, and
            // the caller's choice of T picks text or stream output.
            Logger.MethodAndTrace(ssIntf);
            int res = 0;
            xmlOutput = null;
            try
            {
                // Each call builds its own service from the user and report XML and disposes it
                // afterwards, so no state carries over between calls.
                using (var service = new HlaseniServices(xmlUser, xmlData))
                {
                    // The service call reports its status through this callback. That lets the
                    // error branch below see whether a status was already set before the failure.
                    zavolejMetodu(service, newAction => { res = newAction; });
                    // For the text variants the output is read from the service here, so the
                    // lambda passed by the caller is not what fills xmlOutput.
                    if (typeof(T) == typeof(string))
                    {
                        xmlOutput = service.ToString();
                    }
                    else if (typeof(T) == typeof(IStream))
                    {
                        zpracujVystup(service, default);
                    }
                }
            }
            catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
            {
                Logger.Exception(ex);
                throw;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (var writer = new ExceptionWriter(ex))
                {
                    // A nonzero status already returned by the service takes precedence over the
                    // generic error code of the exception.
                    if (res == 0)
                        res = writer.ErrorCode;
                    if (typeof(T) == typeof(string))
                    {
                        xmlOutput = writer.ToXmlAsString();
                    }
                    else if (typeof(T) == typeof(IStream))
                    {
                        writer.ToXml()?.ToIStream(vystup);
                    }
                }
            }
            Logger.ResultAndTrace(ssIntf, new LoggerParams("return", res));
            return res;
        }

        /// <summary>
        /// Z XML dat hlášení vytvoří hlášení.
        /// </summary>
        /// <param name="xmlUser">Údaje pro komunikaci se serverem.</param>
        /// <param name="xmlData">Data hlášení (XML dle API).</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns>status</returns>
        [ComVisible(true)]
        public int VytvoritHlaseniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // Same operation as VytvoritHlaseniStr, but input and output are COM streams.
            return PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
                (service, res) => { res(service.VytvoritHlaseni()); },
                (service, outputStream) => { service.ToIStream(xmlOutput); },
                out _, xmlOutput);
        }

        /// <summary>
        /// Z XML dat hlášení vytvoří hlášení.
        /// </summary>
        /// <param name="xmlUser">Údaje pro komunikaci se serverem.</param>
        /// <param name="xmlData">Data hlášení (XML dle API).</param>
        /// <param name="xmlOutput">Výstupní XML v textu.</param>
        /// <returns>status</returns>
        [ComVisible(true)]
        public int VytvoritHlaseniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // Text variant; xmlOutput receives the service XML on success or the error XML when
            // errors are shown.
            return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
                (service, res) => { res(service.VytvoritHlaseni()); },
                (service, outputStream) => { outputStream = service.ToString(); },
                out xmlOutput);
        }

        /// <summary>
        /// Z XML dat hlášení zpracuje do systému hlášení štábu nemocí.
        /// </summary>
        /// <param name="xmlUser">Údaje pro komunikaci se serverem.</param>
        /// <param name="xmlData">Data hlášení (XML dle API).</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns>status</returns>
        [ComVisible(true)]
        public int ZmenitHlaseniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // Stream variant of ZmenitHlaseniStr.
            return PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
                (service, res) => { res(service.ZmenitHlaseni()); },
                (service, outputStream) => { service.ToIStream(xmlOutput); },
                out _, xmlOutput);
        }

        /// <summary>
        /// Z XML dat hlášení zpracuje do systému hlášení štábu nemocí.
        /// </summary>
        /// <param name="xmlUser">Údaje pro komunikaci se serverem.</param>
        /// <param name="xmlData">Data hlášení (XML dle API).</param>
        /// <param name="xmlOutput">Výstup v textu.</param>
        /// <returns>status</returns>
        [ComVisible(true)]
        public int ZmenitHlaseniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // Text variant of the change operation; status and output follow the same rules as
            // VytvoritHlaseniStr.
            return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
                (service, res) => { res(service.ZmenitHlaseni()); },
                (service, outputStream) => { outputStream = service.ToString(); },
                out xmlOutput);
        }

        /// <summary>
        /// Z XML dat hlášení zpracuje do systému hlášení štábu nemocí.
        /// </summary>
        /// <param name="xmlUser">Údaje pro komunikaci se serverem.</param>
        /// <param name="xmlData">Data hlášení (XML dle API).</param>
        /// <param name="xmlOutput">Výstupní strem.</param>
        /// <returns>status</returns>
        [ComVisible(true)]
        public int SmazatHlaseniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // Stream variant of SmazatHlaseniStr.
            return PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
                (service, res) => { res(service.SmazatHlaseni()); },
                (service, outputStream) => { service.ToIStream(xmlOutput); },
                out _, xmlOutput);
        }

        /// <summary>
        /// Z XML dat hlášení zpracuje do systému hlášení štábu nemocí.
        /// </summary>
        /// <param name="xmlUser">Údaje pro komunikaci se serverem.</param>
        /// <param name="xmlData">Data hlášení (XML dle API).</param>
        /// <param name="xmlOutput">Výstupní text.</param>
        /// <returns>status</returns>
        [ComVisible(true)]
        public int SmazatHlaseniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // Text variant of the delete operation; status and output follow the same rules as
            // VytvoritHlaseniStr.
            return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
                (service, res) => { res(service.SmazatHlaseni()); },
                (service, outputStream) => { outputStream = service.ToString(); },
                out xmlOutput);
        }
    }
}
