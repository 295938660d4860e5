using valvivex.isin.logger;
using valvivex.isin.Modules.NRPZS.ObsazenostLuzek;
using valvivex.isin.Tools.dll;
using valvivex.Tools;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.isin.Modules.NRPZS
{
    /// <summary>
    /// Trida zpracovavajici volni luzka ve zdravotnickych zarizenich
    /// </summary>
    [ComVisible(true)]
    [Guid("589211C1-FDA1-4544-899F-F99487692F85")]
    public class ComObsazenostLuzek : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose call and never cleared; nothing else in this class reads it.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; private set; }

        /// <summary>
        /// Repeated calls return early, so calling Dispose more than once is harmless. The method
        /// only sets the flag and releases no resources.
        /// </summary>
        [ComVisible(false)]
        public void Dispose()
        {
            if (Disposing)
                return;

            Disposing = true;
        }


        /// <summary>
        /// Odesle notifikaci o aktualnich volnych luzkach a uvolnena lužka ve zdravotnických zařízeních (ve formátu XML)
        /// </summary>
        /// <param name="xmlUser">serverID - ID účtu v Lékárnickém modulu VALVIVEX ERE</param>
        /// <param name="xmlData">data - volna luzka</param>
        /// <param name="xmlOutput">Vraci JSON-objekt v XML</param>
        /// <returns>Stav operace</returns>
        [ComVisible(true)]
        public int VolnaLuzkaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // Seeded with an empty string, so the output stream is written even if the call leaves
            // it unchanged.
            string outputString = string.Empty;
            // Each Xml variant converts its COM streams to strings and delegates to the Str
            // variant, so the logging and the gateway call live in one place.
            int intRes = VolnaLuzkaStr(
                StreamConventor.ToString(xmlUser),
                StreamConventor.ToString(xmlData),
                out outputString
            );
            // The output stream is written before the status is returned, whatever the status code
            // is.
            StreamConventor.StringToIStream(xmlOutput, outputString);
            return intRes;
        }

        /// <summary>
        /// Odesle notifikaci o aktualnich volnych luzkach a uvolnena lužka ve zdravotnických zařízeních (ve formátu XML)
        /// </summary>
        /// <param name="xmlUser">testServerId - ID od vývojáře, ServerID - ID účtu v Lékárnickém modulu VALVIVEX ERE</param>
        /// <param name="xmlData">data - test hodnoty, serverid - ktery dostane kazdy osetrujici lekar z ereceptu</param>
        /// <param name="xmlOutput">Vraci JSON-objekt ve forme stringu</param>
        /// <returns>Stav operace</returns>
        [ComVisible(true)]
        public int VolnaLuzkaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // The raw XML is logged before it is lower-cased or parsed, so the trace shows exactly
            // what the caller sent.
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            // The serializer matches the lower-case element names declared on DTO_VolnaLuzka. That
            // is why the tag names are lower-cased before deserializing.
            XmlSerializer serializer = new XmlSerializer(typeof(DTO_VolnaLuzka));

            //Převedeme název současných značek na malá písmena
            string webServiceXml = ConverterHelper.TagNameToLower(xmlData);

            // Stays null only if deserialization throws, and in that case SendTo is never reached.
            JObject jWebServiceData = null; //JSON pro webovou službu

            // Both readers are disposed before the request is sent, so the XML input is not held
            // open during the network call.
            using (StringReader reader = new StringReader(webServiceXml))
            {
                using (XmlReader xmlReader = XmlReader.Create(reader))
                {
                    // Every handler throws. An unknown element, attribute or node, or an
                    // unreferenced object, rejects the whole message instead of being silently
                    // skipped, so misspelled fields are never dropped without notice. These
                    // exceptions are not caught here and reach the COM caller.
                    XmlDeserializationEvents events = new XmlDeserializationEvents
                    {
                        OnUnreferencedObject = (sender, e) => { throw new Exception("Neodkazovaný objekt během deserializace XML: " + e.UnreferencedId); },
                        OnUnknownElement = (sender, e) => { throw new Exception($"Neznámý element během deserializace XML: {e.Element.Name} v {e.LineNumber}:{e.LinePosition}"); },
                        OnUnknownAttribute = (sender, e) => { throw new Exception($"Neznámý atribut během deserializace XML: {e.Attr.Name} v {e.LineNumber}:{e.LinePosition}"); },
                        OnUnknownNode = (sender, e) => { throw new Exception($"Neznámý uzel během deserializace XML: {e.Name} v {e.LineNumber}:{e.LinePosition}"); }
                    };

                    // The DTO's JsonProperty attributes set the camel-case JSON names and decide
                    // which null codes are left out of the body.
                    jWebServiceData = JObject.FromObject((DTO_VolnaLuzka)serializer.Deserialize(xmlReader, events));
                }
            }
            // This is the only POST in the class and the only call that sends a body. All the
            // Nacti* methods pass null for the body and use GET.
            int intRes = ComNRPZS.SendTo("ObsazenostLuzek", "VolnaLuzka", RequestMethod.POST, "application/json",
                                       xmlUser, null,
                                       out xmlOutput, jWebServiceData);
            // Only the status code is logged on exit; the response text returned in xmlOutput is
            // not.
            Logger.ResultAndTrace(new LoggerParams("return", intRes));
            return intRes;
        }

        /// <summary>
        /// Načítá seznam forem péče ve zdravotnických zařízeních (ve formátu XML)
        /// </summary>
        /// <param name="xmlUser">serverID - ID účtu v Lékárnickém modulu VALVIVEX ERE</param>
        /// <param name="xmlOutput">Vraci JSON-objekt v XML</param>
        /// <returns>Stav operace</returns>
        [ComVisible(true)]
        public int NactiFormyPeceXml(IStream xmlUser, IStream xmlOutput)
        {
            string outputString = string.Empty;
            int intRes = NactiFormyPeceStr(
                StreamConventor.ToString(xmlUser),
                out outputString
            );
            StreamConventor.StringToIStream(xmlOutput, outputString);
            return intRes;
        }

        /// <summary>
        /// Načítá seznam forem péče ve zdravotnických zařízeních
        /// </summary>
        /// <param name="xmlUser">testServerId - ID od vývojáře, ServerID - ID účtu v Lékárnickém modulu VALVIVEX ERE</param>
        /// <param name="xmlOutput">Vraci JSON-objekt ve formě stringu</param>
        /// <returns>Stav operace</returns>
        [ComVisible(true)]
        public int NactiFormyPeceStr(string xmlUser, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser)
            );

            // The first two arguments name the module and the service on the gateway; the
            // remaining Nacti* methods differ only in the service name.
            int intRes = ComNRPZS.SendTo("ObsazenostLuzek", "NactiFormyPece", RequestMethod.GET, "application/json",
                                       xmlUser, null,
                                       out xmlOutput, null);
            Logger.ResultAndTrace(new LoggerParams("return", intRes));
            return intRes;
        }

        /// <summary>
        /// Načítá seznam oborů péče ve zdravotnických zařízeních (ve formátu XML)
        /// </summary>
        /// <param name="xmlUser">serverID - ID účtu v Lékárnickém modulu VALVIVEX ERE</param>
        /// <param name="xmlOutput">Vraci JSON-objekt v XML</param>
        /// <returns>Stav operace</returns>
        [ComVisible(true)]
        public int NactiOboryPeceXml(IStream xmlUser, IStream xmlOutput)
        {
            string outputString = string.Empty;
            int intRes = NactiOboryPeceStr(
                StreamConventor.ToString(xmlUser),
                out outputString
            );
            StreamConventor.StringToIStream(xmlOutput, outputString);
            return intRes;
        }

        /// <summary>
        /// Načítá seznam oborů péče ve zdravotnických zařízeních
        /// </summary>
        /// <param name="xmlUser">testServerId - ID od vývojáře, ServerID - ID účtu v Lékárnickém modulu VALVIVEX ERE</param>
        /// <param name="xmlOutput">Vraci JSON-objekt ve formě stringu</param>
        /// <returns>Stav operace</returns>
        [ComVisible(true)]
        public int NactiOboryPeceStr(string xmlUser, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser)
            );

            int intRes = ComNRPZS.SendTo("ObsazenostLuzek", "NactiOboryPece", RequestMethod.GET, "application/json",
                                       xmlUser, null,
                                       out xmlOutput, null);
            Logger.ResultAndTrace(new LoggerParams("return", intRes));
            return intRes;
        }

        /// <summary>
        /// Načítá seznam skupin pacientů ve zdravotnických zařízeních (ve formátu XML)
        /// </summary>
        /// <param name="xmlUser">serverID - ID účtu v Lékárnickém modulu VALVIVEX ERE</param>
        /// <param name="xmlOutput">Vraci JSON-objekt v XML</param>
        /// <returns>Stav operace</returns>
        [ComVisible(true)]
        public int NactiSkupinyPacientuXml(IStream xmlUser, IStream xmlOutput)
        {
            string outputString = string.Empty;
            int intRes = NactiSkupinyPacientuStr(
                StreamConventor.ToString(xmlUser),
                out outputString
            );
            StreamConventor.StringToIStream(xmlOutput, outputString);
            return intRes;
        }

        /// <summary>
        /// Načítá seznam skupin pacientů ve zdravotnických zařízeních
        /// </summary>
        /// <param name="xmlUser">testServerId - ID od vývojáře, ServerID - ID účtu v Lékárnickém modulu VALVIVEX ERE</param>
        /// <param name="xmlOutput">Vraci JSON-objekt ve formě stringu</param>
        /// <returns>Stav operace</returns>
        [ComVisible(true)]
        public int NactiSkupinyPacientuStr(string xmlUser, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser)
            );

            int intRes = ComNRPZS.SendTo("ObsazenostLuzek", "NactiSkupinyPacientu", RequestMethod.GET, "application/json",
                                       xmlUser, null,
                                       out xmlOutput, null);
            Logger.ResultAndTrace(new LoggerParams("return", intRes));
            return intRes;
        }

        /// <summary>
        /// Načítá seznam vybavenosti ve zdravotnických zařízeních (ve formátu XML)
        /// </summary>
        /// <param name="xmlUser">serverID - ID účtu v Lékárnickém modulu VALVIVEX ERE</param>
        /// <param name="xmlOutput">Vraci JSON-objekt v XML</param>
        /// <returns>Stav operace</returns>
        [ComVisible(true)]
        public int NactiVybaveniXml(IStream xmlUser, IStream xmlOutput)
        {
            string outputString = string.Empty;
            int intRes = NactiVybaveniStr(
                StreamConventor.ToString(xmlUser),
                out outputString
            );
            StreamConventor.StringToIStream(xmlOutput, outputString);
            return intRes;
        }

        /// <summary>
        /// Načítá seznam vybavenosti ve zdravotnických zařízeních
        /// </summary>
        /// <param name="xmlUser">testServerId - ID od vývojáře, ServerID - ID účtu v Lékárnickém modulu VALVIVEX ERE</param>
        /// <param name="xmlOutput">Vraci JSON-objekt ve formě stringu</param>
        /// <returns>Stav operace</returns>
        [ComVisible(true)]
        public int NactiVybaveniStr(string xmlUser, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser)
            );

            int intRes = ComNRPZS.SendTo("ObsazenostLuzek", "NactiVybaveni", RequestMethod.GET, "application/json",
                                       xmlUser, null,
                                       out xmlOutput, null);
            Logger.ResultAndTrace(new LoggerParams("return", intRes));
            return intRes;
        }

        /// <summary>
        /// Načítá seznam zdravotnických zaříení (ve formátu XML)
        /// </summary>
        /// <param name="xmlUser">serverID - ID účtu v Lékárnickém modulu VALVIVEX ERE</param>
        /// <param name="xmlOutput">Vraci JSON-objekt v XML</param>
        /// <returns>Stav operace</returns>
        [ComVisible(true)]
        public int NactiZdravotnickeZarizeniXml(IStream xmlUser, IStream xmlOutput)
        {
            string outputString = string.Empty;
            int intRes = NactiZdravotnickeZarizeniStr(
                StreamConventor.ToString(xmlUser),
                out outputString
            );
            StreamConventor.StringToIStream(xmlOutput, outputString);
            return intRes;
        }

        /// <summary>
        /// Načítá seznam zdravotnických zařízeních
        /// </summary>
        /// <param name="xmlUser">testServerId - ID od vývojáře, ServerID - ID účtu v Lékárnickém modulu VALVIVEX ERE</param>
        /// <param name="xmlOutput">Vraci JSON-objekt ve formě stringu</param>
        /// <returns>Stav operace</returns>
        [ComVisible(true)]
        public int NactiZdravotnickeZarizeniStr(string xmlUser, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser)
            );

            int intRes = ComNRPZS.SendTo("ObsazenostLuzek", "NactiZdravotnickeZarizeni", RequestMethod.GET, "application/json",
                                       xmlUser, null,
                                       out xmlOutput, null);
            Logger.ResultAndTrace(new LoggerParams("return", intRes));
            return intRes;
        }
    }
}
