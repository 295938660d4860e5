/*
 * Exposes vaccination-dose operations to COM callers as pairs of methods: one variant reads its
 * input from IStream objects and writes its result into a caller stream, and the other takes
 * strings and returns text through an out string. Every public method wraps the user and data
 * input in Xml objects and hands PostHlaseni a callback that runs one VakcinaceServices operation
 * and reports its int result. PostHlaseni creates the service, runs the callback, and then
 * produces output according to its type argument. Exceptions are either rethrown or turned into
 * error XML plus an error code, depending on ComMainStarter.ShowErrorRequested.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using valvivex.isin.logger;
using valvivex.isin.ockovani.modules.vakcinace;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ocko {
    /// <summary>
    /// Datovy model pro Vakcinaci
    /// </summary>
    [ComVisible(true)]
    [Guid( "C7C9DE04-50B4-476D-B6ED-BA921F3DED0E" )]
    public class ComOckoVakcinace : IDisposable {
        /// <summary>
        /// Trace switch keyed by the lowercased class name. Its default value "1" turns interface
        /// logging on unless configuration sets the switch otherwise, and every Logger call in this
        /// class passes it.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(
           typeof( ComOckoVakcinace ).Name.ToLowerInvariant(),
           string.Format( "Protokoluje rozhraní {0}", typeof( ComOckoVakcinace ) ),
           "1"
       );

        /// <summary>
        /// Probehne zruseni objektu
        /// </summary>
        public bool Disposing { get; private set; } = false;

        /// <summary>
        /// Inicializuje nový objekt
        /// </summary>
        public ComOckoVakcinace() {
            Logger.Method( ssIntf );
        }

        /// <summary>
        /// Uvolneni interni pameti
        /// </summary>
        public void Dispose() {
            // The guard turns repeated Dispose calls into no-ops. The class holds nothing to
            // release, so disposal only sets the flag and logs once.
            if( Disposing )
                return;
            Disposing = true;

            Logger.Result( ssIntf );
        }

        /// <summary>
        /// Shared pipeline for every public method. T selects the output form, string or IStream.
        /// The first callback runs the service operation and passes its int result back, and the
        /// second writes stream output. Returns the service result, or an error code when an
        /// exception is absorbed.
        /// </summary>
        [ComVisible(false)]
        private int PostHlaseni<T>(
            Xml xmlUser,
            Xml xmlData,
            Action<VakcinaceServices, Action<int>> zavolejMetodu,
            Action<VakcinaceServices, T> zpracujVystup,
            out string xmlOutput, IStream vystup = null ) {
            // protokolujeme volani metody
            Logger.MethodAndTrace( ssIntf );
            // res is captured both by the result callback and by the catch block, so it keeps
            // whatever the operation returned before any later failure.
            int res = 0;
            xmlOutput = null;
            try {
                // A new service is built for each call from the user and data XML. The using block
                // disposes it even when the operation or the output step throws.
                using( VakcinaceServices service = new VakcinaceServices( xmlUser, xmlData ) ) {


                    // The callback's argument stores the operation's return code in res. If the
                    // operation throws before reporting, res stays 0.
                    zavolejMetodu.Invoke( service, newAction => { res = newAction; } );


                    // Output is chosen by T alone. string reads the whole service result as text.
                    // IStream delegates to zpracujVystup with a default argument, because the
                    // wrapper lambdas write to the caller stream they captured. Any other T
                    // produces no output.
                    if( typeof( T ) == typeof( string ) ) {
                        xmlOutput = service.ToString();
                    } else if( typeof( T ) == typeof( IStream ) ) {
                        zpracujVystup( service, default( T ) );

                    }

                }
            } catch( Exception ex ) when( ComMainStarter.ShowErrorRequested == false ) {
                // The filter is evaluated before unwinding. When no error display was requested,
                // the exception is only logged and rethrown unchanged to the caller, and no output
                // or code is produced here.
                Logger.Exception( ex, false );
                throw;

            } catch (Exception e) {
                // When error display was requested, the exception is absorbed instead and reported
                // through the normal return value and output channel.
                Logger.Exception( e, false );
                using (ExceptionWriter writer = new ExceptionWriter(e)){
                    // A nonzero code already returned by the operation takes precedence, and the
                    // writer's error code only replaces 0. Example: if the operation returns 3 and
                    // ToString then throws, the result is 3; if the operation throws first, the
                    // result is writer.ErrorCode.
                    if (res==0)
                        res=writer.ErrorCode;

                    // Error output uses the same channel as success output, so a string caller
                    // gets error XML in xmlOutput in place of the service text.
                    if (typeof(T) == typeof(string)) {
                        xmlOutput = writer.ToXmlAsString();
                    }
                    else if (typeof(T) == typeof(IStream)) {
                        // The stream branch writes into the caller's stream, handed in as vystup.
                        writer.ToXml()?.ToIStream( vystup );
                    }
                }

            }
            // Logs the final code under the name "return" before handing it back.
            Logger.ResultAndTrace( ssIntf, new LoggerParams("return", res) );
            return res;
        }

        #region Pokus
        /// <summary>
        /// Stream variant: the input is read from the two caller streams, and the result is written
        /// into xmlOutput. The same stream is also passed to PostHlaseni as the destination for
        /// error XML.
        /// </summary>
        [ComVisible( true )]
        public int VytvoritNeboZmenitDavkuXml(
           System.Runtime.InteropServices.ComTypes.IStream xmlUser,
           System.Runtime.InteropServices.ComTypes.IStream xmlData,
           System.Runtime.InteropServices.ComTypes.IStream xmlOutput ) {
            // For streams the out string is discarded, and xmlOutput serves as both the success
            // and the error destination.
            return PostHlaseni<System.Runtime.InteropServices.ComTypes.IStream>(
                new Xml( xmlUser ), 
                new Xml( xmlData ), 
                (service, res) => {
                    res( service.VytvoritNeboZmenitDavku() );
                },
                (service, outputStream) => {
                    // Writes into the captured xmlOutput stream, not into the outputStream
                    // argument, which receives the default value from PostHlaseni.
                    service.ToIStream( xmlOutput );
                },
                out _, xmlOutput );
        }

        /// <summary>
        /// String variant of the same operation. The returned text comes from service.ToString()
        /// inside PostHlaseni, or is error XML when the exception is absorbed.
        /// </summary>
        [ComVisible( true )]
        public int VytvoritNeboZmenitDavkuStr( string          xmlUser,
                                               string          xmlData,
                                               out string xmlOutput ) {

            // The return value is the operation's code, or the writer's error code when a failure
            // left it at 0.
            return PostHlaseni<string>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.VytvoritNeboZmenitDavku() );
                },
                (service, outputStream) => {
                    outputStream = service.ToString();
                },
                out xmlOutput );
        }

        /// <summary>
        /// Same stream pattern around service.NacistDavkyPacienta; its result code becomes the
        /// return value.
        /// </summary>
        [ComVisible( true )]
        public int NacistDavkyPacientaXml(
           System.Runtime.InteropServices.ComTypes.IStream xmlUser,
           System.Runtime.InteropServices.ComTypes.IStream xmlData,
           System.Runtime.InteropServices.ComTypes.IStream xmlOutput ) {
            return PostHlaseni<System.Runtime.InteropServices.ComTypes.IStream>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.NacistDavkyPacienta() );
                },
                (service, outputStream) => {
                    service.ToIStream( xmlOutput );
                },
                out _, xmlOutput );
        }

        /// <summary>
        /// String form of NacistDavkyPacienta; the output text and the return code follow
        /// PostHlaseni's rules.
        /// </summary>
        [ComVisible( true )]
        public int NacistDavkyPacientaStr( string          xmlUser,
                                        string          xmlData,
                                        out string xmlOutput ) {

            return PostHlaseni<string>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.NacistDavkyPacienta() );
                },
                (service, outputStream) => {
                    outputStream = service.ToString();
                },
                out xmlOutput );
        }

        /// <summary>
        /// Stream form of service.NacistDavku; the result and any error XML are written into
        /// xmlOutput.
        /// </summary>
        [ComVisible( true )]
        public int NacistDavkuXml(
           System.Runtime.InteropServices.ComTypes.IStream xmlUser,
           System.Runtime.InteropServices.ComTypes.IStream xmlData,
           System.Runtime.InteropServices.ComTypes.IStream xmlOutput ) {
            return PostHlaseni<System.Runtime.InteropServices.ComTypes.IStream>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.NacistDavku() );
                },
                (service, outputStream) => {
                    service.ToIStream( xmlOutput );
                },
                out _, xmlOutput );
        }

        /// <summary>
        /// String form of NacistDavku; xmlOutput receives the service text or error XML.
        /// </summary>
        [ComVisible( true )]
        public int NacistDavkuStr( string          xmlUser,
                                        string          xmlData,
                                        out string xmlOutput ) {

            return PostHlaseni<string>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.NacistDavku() );
                },
                (service, outputStream) => {
                    outputStream = service.ToString();
                },
                out xmlOutput );
        }

        /// <summary>
        /// Stream form of service.SmazatDavku; its int result is returned unless an absorbed
        /// exception replaces a zero with an error code.
        /// </summary>
        [ComVisible( true )]
        public int SmazatDavkuXml(
          System.Runtime.InteropServices.ComTypes.IStream xmlUser,
          System.Runtime.InteropServices.ComTypes.IStream xmlData,
          System.Runtime.InteropServices.ComTypes.IStream xmlOutput ) {
            return PostHlaseni<System.Runtime.InteropServices.ComTypes.IStream>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.SmazatDavku() );
                },
                (service, outputStream) => {
                    service.ToIStream( xmlOutput );
                },
                out _, xmlOutput );
        }

        /// <summary>
        /// String form of SmazatDavku with the same output and error rules.
        /// </summary>
        [ComVisible( true )]
        public int SmazatDavkuStr( string          xmlUser,
                                 string          xmlData,
                                 out string xmlOutput ) {

            return PostHlaseni<string>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.SmazatDavku() );
                },
                (service, outputStream) => {
                    outputStream = service.ToString();
                },
                out xmlOutput );
        }

        /// <summary>
        /// Stream form of service.StavDavky; the output goes to xmlOutput.
        /// </summary>
        [ComVisible( true )]
        public int StavDavkyXml(
          System.Runtime.InteropServices.ComTypes.IStream xmlUser,
          System.Runtime.InteropServices.ComTypes.IStream xmlData,
          System.Runtime.InteropServices.ComTypes.IStream xmlOutput ) {
            return PostHlaseni<System.Runtime.InteropServices.ComTypes.IStream>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.StavDavky() );
                },
                (service, outputStream) => {
                    service.ToIStream( xmlOutput );
                },
                out _, xmlOutput );
        }

        /// <summary>
        /// String form of StavDavky; the returned text is the service's full string form.
        /// </summary>
        [ComVisible( true )]
        public int StavDavkyStr( string          xmlUser,
                                 string          xmlData,
                                 out string xmlOutput ) {

            return PostHlaseni<string>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.StavDavky() );
                },
                (service, outputStream) => {
                    outputStream = service.ToString();
                },
                out xmlOutput );
        }

        /// <summary>
        /// Stream form of service.OckovaciPrukaz; the result and any error XML are written to the
        /// caller stream.
        /// </summary>
        [ComVisible( true )]
        public int OckovaciPrukazXml(
          System.Runtime.InteropServices.ComTypes.IStream xmlUser,
          System.Runtime.InteropServices.ComTypes.IStream xmlData,
          System.Runtime.InteropServices.ComTypes.IStream xmlOutput ) {
            return PostHlaseni<System.Runtime.InteropServices.ComTypes.IStream>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.OckovaciPrukaz() );
                },
                (service, outputStream) => {
                    service.ToIStream( xmlOutput );
                },
                out _, xmlOutput );
        }

        /// <summary>
        /// String form of OckovaciPrukaz with the same return-code rules.
        /// </summary>
        [ComVisible( true )]
        public int OckovaciPrukazStr( string          xmlUser,
                                 string          xmlData,
                                 out string xmlOutput ) {

            return PostHlaseni<string>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.OckovaciPrukaz() );
                },
                (service, outputStream) => {
                    outputStream = service.ToString();

                },
                out xmlOutput );
        }

        /// <summary>
        /// Stream form of service.ChybyOdeslani; the output goes into xmlOutput.
        /// </summary>
        [ComVisible( true )]
        public int ChybyOdeslaniXml(
           System.Runtime.InteropServices.ComTypes.IStream xmlUser,
           System.Runtime.InteropServices.ComTypes.IStream xmlData,
           System.Runtime.InteropServices.ComTypes.IStream xmlOutput ) {
            return PostHlaseni<System.Runtime.InteropServices.ComTypes.IStream>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.ChybyOdeslani() );
                },
                (service, outputStream) => {
                    service.ToIStream( xmlOutput );
                },
                out _, xmlOutput );
        }

        /// <summary>
        /// String form of ChybyOdeslani; on an absorbed exception xmlOutput holds error XML.
        /// </summary>
        [ComVisible( true )]
        public int ChybyOdeslaniStr( string          xmlUser,
                                 string          xmlData,
                                 out string xmlOutput ) {

            return PostHlaseni<string>(
                new Xml( xmlUser ),
                new Xml( xmlData ),
                (service, res) => {
                    res( service.ChybyOdeslani() );
                },
                (service, outputStream) => {
                    outputStream = service.ToString();
                },
                out xmlOutput );
        }

        #endregion fakt




    }
}
