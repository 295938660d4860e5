/*
 * Exposes a set of operations to COM clients, each in a stream form and a string form, and routes
 * every one through a single generic helper. The helper builds a SariServices object from the user
 * and data XML and runs the chosen operation on it. The int that the operation reports becomes the
 * return value, and the service's resulting XML goes to the caller's stream or out string.
 * Failures are logged and then either rethrown or, when ComMainStarter.ShowErrorRequested is set,
 * turned into error XML plus an error code. An instance holds no state except a disposed flag, so
 * calls can come in any order.
 */
using valvivex.isin.logger;
using valvivex.isin.Tools.XmlAdaptor;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.isin.ocko
{
    /// <summary>
    /// ComVisible with a fixed Guid gives the class a stable COM class identity. Changing the Guid
    /// leaves registered clients pointing at a class that no longer exists.
    /// </summary>
    [ComVisible(true)]
    [Guid("AB256034-166A-46EB-985F-ED6C9171F26C")]
    public class ComHlaseniSARI : IDisposable
    {
        /// <summary>
        /// Every logging call in the class goes through this one trace switch. Its name is the
        /// lowercased class name, and the default value "1" turns it on unless configuration sets
        /// it otherwise.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ComHlaseniSARI).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(ComHlaseniSARI)}", "1");

        /// <summary>
        /// The first Dispose call sets this so that later calls return at once.
        /// </summary>
        public bool Disposing { get; private set; }

        public ComHlaseniSARI()
        {
            // The constructor only logs its entry; no service is created until an operation is
            // called.
            Logger.Method(ssIntf);
        }
        public void Dispose()
        {
            // Dispose releases nothing itself, and because of this guard only the first call logs.
            if (Disposing)
                return;
            Disposing = true;
            Logger.Result(ssIntf);
        }

        /// <summary>
        /// This is hidden from COM because it is generic. The public wrappers pick T as string or
        /// IStream, and that choice decides whether the output goes to the out string or to the
        /// caller's stream.
        /// </summary>
        [ComVisible(false)]
        int PostHlaseni<T>(Xml xmlUser,
                           Xml xmlData,
                           Action<ockovani.modules.hlaseni.SariServices, Action<int>> zavolejMetodu,
                           Action<ockovani.modules.hlaseni.SariServices, T> zpracujVystup, out string xmlOutput, IStream vystup = null)
        {
            Logger.MethodAndTrace(ssIntf);
            // res changes only if zavolejMetodu invokes the callback. A 0 after an exception
            // therefore means the operation never reported a value.
            int res = 0;
            xmlOutput = null;
            try
            {
                // The service is disposed when the using block ends, including when an exception
                // is thrown. Its output must therefore be read inside the block.
                using (var service = new ockovani.modules.hlaseni.SariServices(xmlUser, xmlData))
                {
                    // The callback writes the captured local res, which is how the wrapped
                    // operation's int result reaches the return statement.
                    zavolejMetodu(service, (newAction) => { res = newAction; });
                    // T is tested at run time. Any T other than string or IStream still runs the
                    // operation but produces no output.
                    if (typeof(T) == typeof(string))
                    {
                        // On the string path the XML comes straight from service.ToString(), and
                        // zpracujVystup is not called here.
                        xmlOutput = service.ToString();
                    }
                    else if (typeof(T) == typeof(IStream))
                    {
                        // On the stream path the work is handed to zpracujVystup with default as
                        // the second argument. The wrappers ignore that argument and write to the
                        // stream they captured.
                        zpracujVystup(service, default);
                    }
                }
            }
            catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
            {
                // When ShowErrorRequested is false the filter matches, so the exception is logged
                // and rethrown with its original stack. The COM caller then sees a failure instead
                // of a return value.
                Logger.Exception(ex);
                throw;
            }
            catch (Exception ex)
            {
                // When ShowErrorRequested is true the error is reported in-band instead. It is
                // logged and turned into error XML and a code, and the method returns normally.
                Logger.Exception(ex);
                using (ExceptionWriter exWriter = new ExceptionWriter(ex))
                {
                    // An operation that already reported a result keeps it. For example, if the
                    // operation reported 5 and writing the output then threw, 5 is returned. If
                    // the operation threw before reporting anything, res is still 0 and is
                    // replaced by exWriter.ErrorCode.
                    if (res == 0)
                        res = exWriter.ErrorCode;
                    if (typeof(T) == typeof(string))
                    {
                        // In the string form, the error XML replaces any output, because xmlOutput
                        // is assigned only here or after a successful call.
                        xmlOutput = exWriter.ToXmlAsString();
                    }
                    else if (typeof(T) == typeof(IStream))
                    {
                        var xmlErr = exWriter.ToXml();
                        // The error XML is written into the same stream the caller supplied for
                        // normal output. The null-conditional skips writing when ToXml returns
                        // null.
                        xmlErr?.ToIStream(vystup);
                    }
                }
            }
            // The return value is logged on both the success path and the in-band error path.
            Logger.ResultAndTrace(ssIntf, ("return", res));
            return res;
        }

        /// <summary>
        /// This is the stream form of VytvoritVstupniHlaseni. xmlOutput is captured for the success
        /// output and also passed as vystup for error XML, and the string out is discarded.
        /// </summary>
        [ComVisible(true)]
        public int VytvoritVstupniHlaseniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return PostHlaseni<IStream>(new Xml(xmlUser),
                  new Xml(xmlData),
                  (service, res) => res(service.VytvoritVstupniHlaseni()),
                  (service, outputStream) => service.ToIStream(xmlOutput),
                  out _, xmlOutput);
        }

       /// <summary>
       /// This is the string form. The helper fills xmlOutput itself from service.ToString() or
       /// from the error XML, so the lambda passed here is not what sets it.
       /// </summary>
       [ComVisible(true)]
        public int VytvoritVstupniHlaseniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return PostHlaseni<string>(new Xml(xmlUser),
                               new Xml(xmlData),
                               (service, res) => res(service.VytvoritVstupniHlaseni()),
                               (service, outputStream) => { outputStream = service.ToString(); },
                               out xmlOutput);
        }

        /// <summary>
        /// This is the stream form of ZmenitVstupniHlaseni, and the caller's stream receives either
        /// the service XML or the error XML.
        /// </summary>
        [ComVisible(true)]
        public int ZmenitVstupniHlaseniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return PostHlaseni<IStream>(new Xml(xmlUser),
                  new Xml(xmlData),
                  (service, res) => res(service.ZmenitVstupniHlaseni()),
                  (service, outputStream) => service.ToIStream(xmlOutput),
                  out _, xmlOutput);
        }

       /// <summary>
       /// This is the string form of ZmenitVstupniHlaseni, returning the operation's int or an
       /// error code.
       /// </summary>
       [ComVisible(true)]
        public int ZmenitVstupniHlaseniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return PostHlaseni<string>(new Xml(xmlUser),
                               new Xml(xmlData),
                               (service, res) => res(service.ZmenitVstupniHlaseni()),
                               (service, outputStream) => { outputStream = service.ToString(); },
                               out xmlOutput);
        }

        /// <summary>
        /// This is the stream form of SmazatVstupniHlaseni, and it follows the same result and
        /// error rules as the other stream wrappers.
        /// </summary>
        [ComVisible(true)]
        public int SmazatVstupniHlaseniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return PostHlaseni<IStream>(new Xml(xmlUser),
                  new Xml(xmlData),
                  (service, res) => res(service.SmazatVstupniHlaseni()),
                  (service, outputStream) => service.ToIStream(xmlOutput),
                  out _, xmlOutput);
        }

       /// <summary>
       /// This is the string form of SmazatVstupniHlaseni.
       /// </summary>
       [ComVisible(true)]
        public int SmazatVstupniHlaseniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return PostHlaseni<string>(new Xml(xmlUser),
                               new Xml(xmlData),
                               (service, res) => res(service.SmazatVstupniHlaseni()),
                               (service, outputStream) => { outputStream = service.ToString(); },
                               out xmlOutput);
        }

        /// <summary>
        /// This is the stream form of VytvoritPrubezneHlaseni.
        /// </summary>
        [ComVisible(true)]
        public int VytvoritPrubezneHlaseniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return PostHlaseni<IStream>(new Xml(xmlUser),
                  new Xml(xmlData),
                  (service, res) => res(service.VytvoritPrubezneHlaseni()),
                  (service, outputStream) => service.ToIStream(xmlOutput),
                  out _, xmlOutput);
        }

       /// <summary>
       /// This is the string form of VytvoritPrubezneHlaseni.
       /// </summary>
       [ComVisible(true)]
        public int VytvoritPrubezneHlaseniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return PostHlaseni<string>(new Xml(xmlUser),
                               new Xml(xmlData),
                               (service, res) => res(service.VytvoritPrubezneHlaseni()),
                               (service, outputStream) => { outputStream = service.ToString(); },
                               out xmlOutput);
        }

        /// <summary>
        /// This is the stream form of ZmenitPrubezneHlaseni.
        /// </summary>
        [ComVisible(true)]
        public int ZmenitPrubezneHlaseniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return PostHlaseni<IStream>(new Xml(xmlUser),
                  new Xml(xmlData),
                  (service, res) => res(service.ZmenitPrubezneHlaseni()),
                  (service, outputStream) => service.ToIStream(xmlOutput),
                  out _, xmlOutput);
        }

       /// <summary>
       /// This is the string form of ZmenitPrubezneHlaseni.
       /// </summary>
       [ComVisible(true)]
        public int ZmenitPrubezneHlaseniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return PostHlaseni<string>(new Xml(xmlUser),
                               new Xml(xmlData),
                               (service, res) => res(service.ZmenitPrubezneHlaseni()),
                               (service, outputStream) => { outputStream = service.ToString(); },
                               out xmlOutput);
        }

        /// <summary>
        /// This is the stream form of SmazatPrubezneHlaseni.
        /// </summary>
        [ComVisible(true)]
        public int SmazatPrubezneHlaseniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return PostHlaseni<IStream>(new Xml(xmlUser),
                  new Xml(xmlData),
                  (service, res) => res(service.SmazatPrubezneHlaseni()),
                  (service, outputStream) => service.ToIStream(xmlOutput),
                  out _, xmlOutput);
        }

       /// <summary>
       /// This is the string form of SmazatPrubezneHlaseni.
       /// </summary>
       [ComVisible(true)]
        public int SmazatPrubezneHlaseniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return PostHlaseni<string>(new Xml(xmlUser),
                               new Xml(xmlData),
                               (service, res) => res(service.SmazatPrubezneHlaseni()),
                               (service, outputStream) => { outputStream = service.ToString(); },
                               out xmlOutput);
        }



        /// <summary>
        /// This is the stream form of VytvoritUkonceniHlaseni.
        /// </summary>
        [ComVisible(true)]
        public int VytvoritUkonceniHlaseniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return PostHlaseni<IStream>(new Xml(xmlUser),
                  new Xml(xmlData),
                  (service, res) => res(service.VytvoritUkonceniHlaseni()),
                  (service, outputStream) => service.ToIStream(xmlOutput),
                  out _, xmlOutput);
        }

       /// <summary>
       /// This is the string form of VytvoritUkonceniHlaseni.
       /// </summary>
       [ComVisible(true)]
        public int VytvoritUkonceniHlaseniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return PostHlaseni<string>(new Xml(xmlUser),
                               new Xml(xmlData),
                               (service, res) => res(service.VytvoritUkonceniHlaseni()),
                               (service, outputStream) => { outputStream = service.ToString(); },
                               out xmlOutput);
        }

        /// <summary>
        /// This is the stream form of ZmenitUkonceniHlaseni.
        /// </summary>
        [ComVisible(true)]
        public int ZmenitUkonceniHlaseniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return PostHlaseni<IStream>(new Xml(xmlUser),
                  new Xml(xmlData),
                  (service, res) => res(service.ZmenitUkonceniHlaseni()),
                  (service, outputStream) => service.ToIStream(xmlOutput),
                  out _, xmlOutput);
        }

       /// <summary>
       /// This is the string form of ZmenitUkonceniHlaseni.
       /// </summary>
       [ComVisible(true)]
        public int ZmenitUkonceniHlaseniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return PostHlaseni<string>(new Xml(xmlUser),
                               new Xml(xmlData),
                               (service, res) => res(service.ZmenitUkonceniHlaseni()),
                               (service, outputStream) => { outputStream = service.ToString(); },
                               out xmlOutput);
        }

        /// <summary>
        /// This is the stream form of SmazatUkonceniHlaseni.
        /// </summary>
        [ComVisible(true)]
        public int SmazatUkonceniHlaseniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return PostHlaseni<IStream>(new Xml(xmlUser),
                  new Xml(xmlData),
                  (service, res) => res(service.SmazatUkonceniHlaseni()),
                  (service, outputStream) => service.ToIStream(xmlOutput),
                  out _, xmlOutput);
        }

       /// <summary>
       /// This is the string form of SmazatUkonceniHlaseni.
       /// </summary>
       [ComVisible(true)]
        public int SmazatUkonceniHlaseniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return PostHlaseni<string>(new Xml(xmlUser),
                               new Xml(xmlData),
                               (service, res) => res(service.SmazatUkonceniHlaseni()),
                               (service, outputStream) => { outputStream = service.ToString(); },
                               out xmlOutput);
        }

        /// <summary>
        /// This is the stream form of AktualniVypis. It uses the same helper, so a failure with
        /// ShowErrorRequested set still writes error XML into xmlOutput.
        /// </summary>
        [ComVisible(true)]
        public int AktualniVypisXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return PostHlaseni<IStream>(new Xml(xmlUser),
                  new Xml(xmlData),
                  (service, res) => res(service.AktualniVypis()),
                  (service, outputStream) => service.ToIStream(xmlOutput),
                  out _, xmlOutput);
        }

        /// <summary>
        /// This is the string form of AktualniVypis. xmlOutput stays null if the exception is
        /// rethrown.
        /// </summary>
        [ComVisible(true)]
        public int AktualniVypisStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return PostHlaseni<string>(new Xml(xmlUser),
                               new Xml(xmlData),
                               (service, res) => res(service.AktualniVypis()),
                               (service, outputStream) => { outputStream = service.ToString(); },
                               out xmlOutput);
        }
    }
}
