/*
 * Exposes COM-callable entry points that take XML input either as COM IStream objects or as
 * strings, run one operation, and return the output XML together with an integer status code.
 * Every entry point follows the same shape: the result starts at 0 and takes the operation's code.
 * On any exception, an ExceptionWriter writes error XML into the same output, and its ErrorCode
 * replaces the result only while the result is still 0. ComOcko groups three sub-objects and
 * disposes them together, and it also offers a probe request. VakcinaceDavkaVysledek reads two
 * top-level values and a nested view from XML, tracks whether anything was found, and writes back
 * the data, a server response or an error.
 */
using valvivex.isin.logger;
using valvivex.isin.Tools.XmlAdaptor;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.ocko
{
    /// <summary>
    /// Root COM object. The fixed Guid gives COM clients a stable class identity, so changing it
    /// breaks clients already registered against it.
    /// </summary>
    [Guid("7D49F90D-7521-465B-A14C-BA6FDD486839")]
    [ComVisible(true)]
    public class ComOcko : IDisposable
    {
        /// <summary>
        /// Each sub-object is created together with the ComOcko instance. The public setters let a
        /// client swap one, and Dispose then disposes whichever instance is set at that moment.
        /// </summary>
        [ComVisible(true)]
        public valvivex.isin.ocko.ComOckoCiselniky Ciselniky { get; set; } = new valvivex.isin.ocko.ComOckoCiselniky();
        [ComVisible(true)]
        public valvivex.isin.ocko.ComOckoPacienti Pacienti { get; set; } = new valvivex.isin.ocko.ComOckoPacienti();
        [ComVisible(true)]
        public ComOckoVakcinace Vakcinace { get; set; } = new ComOckoVakcinace();
        /// <summary>
        /// Disposes the three sub-objects in this order. If one Dispose throws, the ones after it
        /// are not reached.
        /// </summary>
        public void Dispose()
        {
            Ciselniky.Dispose();
            Pacienti.Dispose();
            Vakcinace.Dispose();
        }

        /// <summary>
        /// Sends a GET request named "Probe" under "api/v2" with the caller's XML text, asking for
        /// a JSON response. The response text is wrapped as Xml and copied into xmlOutput. Returns
        /// SendToService's code, or the ExceptionWriter's ErrorCode when no nonzero code was set
        /// before the failure.
        /// </summary>
        public int TestServiceXml(IStream xmlUser, IStream xmlOutput)
        {
            // 0 doubles as "no code yet": the catch uses it to decide whether the exception's own
            // code should be reported.
            int result = 0;
            // Declared outside the try so the log call after the catch can read it. It stays null
            // when the failure comes before the response is wrapped, and the log then records
            // null.
            valvivex.isin.Tools.XmlAdaptor.Xml XmlOut = null;

            try
            {
                string tempResult;
                // Reading the user stream into an Xml and calling ToString turns it into the text
                // form that SendToService receives.
                result = valvivex.isin.SendToServices.SendToService("api/v2"
                        , "Probe"
                        , valvivex.isin.RequestMethod.GET
                        , valvivex.isin.ResponseType.JSON, new valvivex.isin.Tools.XmlAdaptor.Xml(xmlUser).ToString(), null, out tempResult, (JObject)null, true);

                // The response text goes to the Xml constructor as it is. If that throws, the
                // catch writes error XML, and a nonzero code already returned by SendToService is
                // kept.
                XmlOut = new valvivex.isin.Tools.XmlAdaptor.Xml(tempResult);

                XmlOut.ToIStream(xmlOutput);
            }
            catch (System.Exception ex)
            {
                // The error XML goes into the same output stream the success path uses, so the
                // caller always finds something in xmlOutput. For example, if SendToService
                // returned 5 and wrapping then failed, the method still returns 5.
                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    ExcepWrt.ToXml().ToIStream(xmlOutput);
                    if (result == 0) result = ExcepWrt.ErrorCode;
                }
            }

            // Logged after both the success and the error path, so every call records its output
            // and code.
            Logger.Method(
                new LoggerParams("xmlOutput", XmlOut?.ToString())
                , new LoggerParams("return", result.ToString())
            );

            return result;
        }

        /// <summary>
        /// String variant of the probe. xmlUser is sent as given, and a null xmlUser throws at
        /// ToString and ends in the catch with the error XML as output.
        /// </summary>
        public int TestServiceStr(String xmlUser, out String xmlOutput)
        {
            int result = 0;

            try
            {
                string tempResult;
                result = valvivex.isin.SendToServices.SendToService("api/v2"
                        , "Probe"
                        , valvivex.isin.RequestMethod.GET
                        , valvivex.isin.ResponseType.JSON, xmlUser.ToString(), null, out tempResult, (JObject)null, true);

                // Passing the response through Xml means the caller gets the Xml's text form
                // rather than the raw response string.
                xmlOutput = new valvivex.isin.Tools.XmlAdaptor.Xml(tempResult).ToString();

            }
            catch (System.Exception ex)
            {
                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    // xmlOutput must also be assigned here, because an out parameter has to be set
                    // on every path that returns.
                    xmlOutput = ExcepWrt.ToXmlAsString();
                    if (result == 0) result = ExcepWrt.ErrorCode;
                }
            }
            // Both values are logged once, after whichever path ran.
            Logger.Method(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", result.ToString()));
            return result;
        }

    }


    /// <summary>
    /// Seven operations, each in an IStream form and a string form. Each call builds its own
    /// VakcinaceServices from the user and data XML, calls one operation, writes the service's
    /// output, and disposes the service.
    /// </summary>
    [Guid("C7C9DE04-50B4-476D-B6ED-BA921F3DED0E")]
    [ComVisible(true)]
    public class ComOckoVakcinace : IDisposable
    {
        /// <summary>
        /// Nothing to release: the class holds no state, and every call creates and disposes its
        /// own service.
        /// </summary>
        public void Dispose()
        {
        }

        #region INTERFACE

        /// <summary>
        /// Interface pro založení vakcinace
        /// </summary>
        [ComVisible(true)]
        public int VytvoritNeboZmenitDavkuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // MethodAndTrace at entry and ResultAndTrace before the return bracket the call in the
            // log on both the success and the error path.
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                // The using block disposes the service even when the operation or the output write
                // throws, and this happens before the catch runs.
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // The output is written only after the operation returns its code. If the
                    // write then throws, result keeps that code.
                    result = vakcinaceService.VytvoritNeboZmenitDavku();
                    vakcinaceService.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged before the ExceptionWriter is built, so it is recorded
                // even if building the error XML fails.
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    // Example: if the operation returned 3 and ToIStream threw, the method returns
                    // 3. If the service constructor threw, result is still 0 and becomes
                    // ErrorCode.
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }

                    // When ToXml yields null, nothing is written and xmlOutput is left untouched.
                    ExcepWrt.ToXml()?.ToIStream(xmlOutput);                    
                }
            }

            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        /// <summary>
        /// Interface pro založení vakcinace
        /// </summary>
        [ComVisible(true)]
        public int VytvoritNeboZmenitDavkuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // String form of the operation above. The service is built from strings, and its text
            // output is returned through the out parameter.
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                // VakcinaceServices accepts both IStream and string input, so each pair shares one
                // operation method on the service.
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    result = vakcinaceService.VytvoritNeboZmenitDavku();
                    // The service's ToString supplies the text result on success.
                    xmlOutput = vakcinaceService.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }
                    // Assigning the out parameter here keeps it set on the error path too.
                    xmlOutput = ExcepWrt.ToXmlAsString();
                }
            }
            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }


        /// <summary>
        /// Interface pro načtení Vakcinace DRUH_VAKCINACE = '1'
        /// </summary>
        [ComVisible(true)]
        public int NacistDavkyPacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // Same pattern as the pairs above; only the service call to NacistDavkyPacienta
            // differs.
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // The operation's return value is the status code handed back to the COM
                    // caller.
                    result = vakcinaceService.NacistDavkyPacienta();
                    vakcinaceService.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }

                    // A null ToXml result leaves the stream unwritten.
                    ExcepWrt.ToXml()?.ToIStream(xmlOutput);
                }
            }

            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        /// <summary>
        /// Interface pro načtení Vakcinace DRUH_VAKCINACE = '1'
        /// </summary>
        [ComVisible(true)]
        public int NacistDavkyPacientaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // The code from NacistDavkyPacienta is kept even if the later ToString throws.
                    result = vakcinaceService.NacistDavkyPacienta();
                    xmlOutput = vakcinaceService.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }
                    // Error XML is returned as text so the out parameter always carries a document
                    // or a null from the writer.
                    xmlOutput = ExcepWrt.ToXmlAsString();
                }
            }
            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        /// <summary>
        /// Interface pro načtení Vakcinace DRUH_VAKCINACE = '2'
        /// </summary>
        [ComVisible(true)]
        public int NacistDavkuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // Only the operation changes here: NacistDavku.
                    result = vakcinaceService.NacistDavku();
                    vakcinaceService.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }

                    ExcepWrt.ToXml()?.ToIStream(xmlOutput);
                }
            }

            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        /// <summary>
        /// Interface pro načtení Vakcinace DRUH_VAKCINACE = '2'
        /// </summary>
        [ComVisible(true)]
        public int NacistDavkuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // The result is set before ToString, which is what lets a nonzero operation
                    // code survive a later failure.
                    result = vakcinaceService.NacistDavku();
                    xmlOutput = vakcinaceService.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }
                    xmlOutput = ExcepWrt.ToXmlAsString();
                }
            }
            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        /// <summary>
        /// Interface pro založení smazání dávky vakcinace
        /// </summary>
        [ComVisible(true)]
        public int SmazatDavkuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // SmazatDavku runs inside the same using and catch shape, so a failed delete
                    // reports through the same error XML.
                    result = vakcinaceService.SmazatDavku();
                    vakcinaceService.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }

                    ExcepWrt.ToXml()?.ToIStream(xmlOutput);
                }
            }

            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        /// <summary>
        /// Interface pro založení smazání dávky vakcinace
        /// </summary>
        [ComVisible(true)]
        public int SmazatDavkuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // String form of SmazatDavku; its output comes from the service's ToString.
                    result = vakcinaceService.SmazatDavku();
                    xmlOutput = vakcinaceService.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }
                    xmlOutput = ExcepWrt.ToXmlAsString();
                }
            }
            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        /// <summary>
        /// Interface pro načtení Stavu dávky vakcinace
        /// </summary>
        [ComVisible(true)]
        public int StavDavkyXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // StavDavky's code becomes the method's return value unless an exception
                    // occurs before it is assigned.
                    result = vakcinaceService.StavDavky();
                    vakcinaceService.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }

                    ExcepWrt.ToXml()?.ToIStream(xmlOutput);
                }
            }

            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        /// <summary>
        /// Interface pro načtení Stavu dávky vakcinace
        /// </summary>
        [ComVisible(true)]
        public int StavDavkyStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // String form of StavDavky.
                    result = vakcinaceService.StavDavky();
                    xmlOutput = vakcinaceService.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }
                    xmlOutput = ExcepWrt.ToXmlAsString();
                }
            }
            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        /// <summary>
        /// Interface pro načtení Očkovacího průkazu pacienta
        /// </summary>
        [ComVisible(true)]
        public int OckovaciPrukazXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // OckovaciPrukaz's output is streamed only after the call returns.
                    result = vakcinaceService.OckovaciPrukaz();
                    vakcinaceService.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }

                    ExcepWrt.ToXml()?.ToIStream(xmlOutput);
                }
            }

            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        /// <summary>
        /// Interface pro načtení Očkovacího průkazu pacienta
        /// </summary>
        [ComVisible(true)]
        public int OckovaciPrukazStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // String form of OckovaciPrukaz.
                    result = vakcinaceService.OckovaciPrukaz();
                    xmlOutput = vakcinaceService.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }
                    xmlOutput = ExcepWrt.ToXmlAsString();
                }
            }
            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        /// <summary>
        /// Interface pro načtení Seznamu očkovacích záznamů pacienta u kterých není zajištěna komunikace 
        /// se ZISem a a ZIS tedy očkovací záznamy neevidoval
        /// </summary>
        [ComVisible(true)]
        public int ChybyOdeslaniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // ChybyOdeslani follows the same flow as the other operations.
                    result = vakcinaceService.ChybyOdeslani();
                    vakcinaceService.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }

                    ExcepWrt.ToXml()?.ToIStream(xmlOutput);
                }
            }

            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        /// <summary>
        /// Interface pro načtení Seznamu očkovacích záznamů pacienta u kterých není zajištěna komunikace 
        /// se ZISem a a ZIS tedy očkovací záznamy neevidoval
        /// </summary>
        [ComVisible(true)]
        public int ChybyOdeslaniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace();
            int result = 0;

            try
            {
                using (valvivex.isin.ocko.VakcinaceServices vakcinaceService = new valvivex.isin.ocko.VakcinaceServices(xmlUser, xmlData))
                {
                    // String form of ChybyOdeslani; the out parameter is set on both paths.
                    result = vakcinaceService.ChybyOdeslani();
                    xmlOutput = vakcinaceService.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    if (result == 0)
                    {
                        result = ExcepWrt.ErrorCode;
                    }
                    xmlOutput = ExcepWrt.ToXmlAsString();
                }
            }
            Logger.ResultAndTrace(new LoggerParams("return", result));
            return result;
        }

        #endregion
    }

    /// <summary>
    /// ComVisible(false) keeps this class out of what COM clients see. It holds two top-level
    /// strings, a nested VakcinaceDavkaView and an OckoCommonProperty status, all read from and
    /// written to XML.
    /// </summary>
    [ComVisible(false)]
    class VakcinaceDavkaVysledek : valvivex.isin.ocko.IOckoObjects, IDisposable
    {
        #region Properties

        /// <summary>
        /// Created once with the object. Clear and LoadFromXml reuse this same instance rather than
        /// replacing it.
        /// </summary>
        public valvivex.isin.ocko.VakcinaceDavkaView Vakcinace { get; private set; } = new valvivex.isin.ocko.VakcinaceDavkaView();

        /// <summary>
        /// Settable only inside the class. It is null before a load, after Clear, or when the
        /// element is missing.
        /// </summary>
        public string Vysledek { get; private set; }
        public string VysledekZprava { get; private set; }

        /// <summary>
        /// Public and not touched by Clear or LoadFromXml, so it keeps its value across loads.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Its IsEmpty, HttpResultCode, HttpResult and ErrorMessage decide which branch SaveToXml
        /// takes.
        /// </summary>
        public valvivex.isin.ocko.OckoCommonProperty Result { get; set; } = new valvivex.isin.ocko.OckoCommonProperty();
        #endregion Properties

        /// <summary>
        /// Only logs; every property keeps its initializer value.
        /// </summary>
        public VakcinaceDavkaVysledek()
        {
            Logger.Method();
        }

        /// <summary>
        /// Resets the loaded strings and both nested objects, but leaves ID as it was.
        /// </summary>
        public void Clear()
        {
            Logger.Method();
            this.Vysledek = null;
            this.VysledekZprava = null;

            this.Vakcinace.Clear();
            this.Result.Clear();
        }

        /// <summary>
        /// Disposes only the nested view; Result is not disposed here.
        /// </summary>
        public void Dispose()
        {
            this.Vakcinace.Dispose();

            Logger.Result();
        }

        /// <summary>
        /// The string is parsed into Xml before LoadFromXml's try begins, so a parse failure here
        /// propagates instead of returning false.
        /// </summary>
        public bool LoadFromString(string xml)
        {
            return this.LoadFromXml(new Xml(xml));
        }

        /// <summary>
        /// Clears first, then reads the two top-level values and the nested view. Result.IsEmpty
        /// ends up true only if nothing at all was found.
        /// </summary>
        public bool LoadFromXml(Xml xml)
        {
            Logger.Method();
            // Function to retrieve SelectSingleValue, checking for null and return same as none
            string SelectValue(string key)
            {
                // The null default makes a missing element come back as null rather than as some
                // other value.
                string value = xml.SelectSingleValue(key, null);
                // AND fold: IsEmpty stays true only while every read returns null. Example: if
                // vysledek is "OK" and vysledekZprava is missing, the first read sets it false and
                // the second keeps it false.
                this.Result.IsEmpty = this.Result.IsEmpty && value == null;
                return value;
            }

            // Clearing first stops values from an earlier load from leaking in. The fold starts
            // from whatever IsEmpty value Result.Clear leaves.
            this.Clear();

            try
            {
                // SelectValue runs only when called here, after Clear, so it folds against the
                // freshly reset Result.
                this.Vysledek = SelectValue("vysledek");
                this.VysledekZprava = SelectValue("vysledekZprava");

                // The nested view reads its fields from the whole document element or from its
                // first "item". Whatever a null DocumentElement throws is caught below.
                Vakcinace.LoadFromString(xml.DocumentElement?.OuterXml);
                // The result counts as empty only if both the top-level fields and the nested dose
                // view found nothing; this runs after the AND fold above has finished.
                this.Result.IsEmpty = this.Result.IsEmpty && this.Vakcinace.Result.IsEmpty;
            }
            catch (Exception ex)
            {
                // Errors are logged and the method returns false, so callers can tell a failed
                // parse from a good one.
                Logger.Exception(ex, true);
                // Logged on the failure path as well, so every call has a matching result entry.
                Logger.Result();
                return false;
            }
            // Reaching here means both reads and the nested load completed without throwing.
            Logger.Result();
            return true;
        }

        /// <summary>
        /// Builds a document whose root element is named by root. The root name is used only on the
        /// success branch and when no server response text is present.
        /// </summary>
        public Xml SaveToXml(string root = "result")
        {
            Logger.Method();

            // Starts as null so the catch can replace it whatever point the build reached.
            Xml resultXml = null;

            try
            {
                // vytvoér základní xml
                resultXml = new Xml("<" + root + " />");

                // pokud je ok, pak sestavim vystup
                if (this.Result.HttpResultCode == 0)
                {
                    // Fixed fallback texts are written when the loaded values are null, so a
                    // successful lookup that found nothing still yields both elements.
                    resultXml.CreateOrEditSingleValue("vysledek", this.Vysledek ?? "Vakcinace nenalezena.");
                    // The same fallback rule applies to the message element.
                    resultXml.CreateOrEditSingleValue("vysledekZprava", this.VysledekZprava ?? "Nebyla nalezena žádná vakcinace odpovídající zadaným podmínkám.");
                    // The nested element is added only when something was found; otherwise the two
                    // top-level elements stand alone.
                    if (this.Result.IsEmpty == false)
                    {
                        // The nested view serializes itself under an element named "vakcinace",
                        // which is inserted under the root.
                        resultXml.InsertXml(this.Vakcinace.SaveToXml("vakcinace"));
                    }
                }
                else
                {
                    // zapíši chybu
                    // musí nahraditý původní HTML odpoveď z Centrála - protože nejde servirovat výsledek
                    if (valvivex.isin.Tools.Helper.IsNotNullOrEmpty(this.Result.HttpResult))
                    {
                        // The whole document is replaced by the server's response text, so the
                        // root name passed in is not used on this path.
                        resultXml = new Xml(this.Result.HttpResult);
                    }
                    else
                    {
                        // vytvoříme nové xml jen s chybou
                        resultXml.CreateOrEditSingleValue("vysledek", this.Result.ErrorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged without rethrowing; the caller gets error XML instead of an
                // exception.
                Logger.Exception(ex, false);

                using (valvivex.isin.ExceptionWriter ExcepWrt = new valvivex.isin.ExceptionWriter(ex))
                {
                    // The exception's XML becomes the returned document, replacing anything built
                    // so far.
                    resultXml = new Xml(ExcepWrt.ToXmlAsString());

                    // Recording the message on Result lets a caller inspect it after the call,
                    // since the return value is only the XML.
                    this.Result.LastErrorMessage = ex.Message;
                }
            }
            Logger.Result();
            // Returns the document from whichever branch ran: the data, the server response, the
            // error message, or the exception XML.
            return resultXml;
        }
    }

}
