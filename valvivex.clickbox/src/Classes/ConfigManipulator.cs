/*
 * Wraps a user header XML and a request body, and exchanges them with the service to export or
 * import a configuration. The constructors read both from COM streams or from strings, and
 * AddElementName edits the header before a call. Export and Import post header and body and return
 * the service status code, where 0 means success. Import makes a second request for institution
 * properties unless the body asks only to save, and in every non-throwing path it tags its output
 * with a configSaved element. The IStream overloads run the string overloads and copy the text
 * into the caller's stream.
 */
using valvivex.clickbox.Tools;
using valvivex.logger;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System;
using valvivex.Tools;

namespace valvivex.clickbox.Classes
{
    [ComVisible(false)]
    class ConfigManipulator : IDisposable
    {
        /// <summary>
        /// Header document sent as the header of every request; AddElementName changes it and
        /// Dispose releases it.
        /// </summary>
        XmlSimpleBuilder xml;

        /// <summary>
        /// Request body, kept as text and sent unchanged; Import also reads its onlysave flag from
        /// it.
        /// </summary>
        string xmlData;

        public ConfigManipulator(IStream xmlUser, IStream xmlData)
        {
            this.xml = new XmlSimpleBuilder(xmlUser);
            this.xmlData = StreamConventor.ToStr(xmlData);
        }

        public ConfigManipulator(string xmlUser, string xmlData)
        {
            this.xml = new XmlSimpleBuilder("", xmlUser);
            this.xmlData = xmlData;
        }

        /// <summary>
        /// Sets a header child by name: an existing root child gets the new value, otherwise
        /// xml.Add creates the element.
        /// </summary>
        public void AddElementName(string elementName, string elementValue)
        {
            if(xml.doc.Root.Element(elementName) != null)
            {

                xml.doc.Root.Element(elementName).Value = elementValue;
            } else
            {
                xml.Add(elementName, elementValue);
            }
        }

        public void Dispose()
        {
            this.xml?.Dispose();
        }

        public int Export(out string xmlOutput)
        {
            // Posts header and body to config-export; the code is passed through unchanged and
            // xmlOutput holds whatever the service answered.
            int ret = SendToService.Json("config-export", xml.ToString(), xmlData, out xmlOutput, RequestMethod.POST);
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput));
            return ret;
        }
        public int Export(IStream xmlOutput)
        {
            string xml;
            int ret = this.Export(out xml);
            // The stream receives the text even when ret is nonzero, so callers must check the
            // return value, not the stream's contents.
            StreamConventor.ToIStream(xml, xmlOutput);

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput));
            return ret;
        }

        public int Import(out string xmlOutput)
        {
            // The first call saves the configuration; its response is reused below, to read the
            // new institution id or, on failure, as the base of the output.
            int ret = SendToService.Json("config-import", xml.ToString(), xmlData, out xmlOutput, RequestMethod.POST) ;
            bool onlySave = false;
            try
            {

                using (var cfg = new Xml(xmlData))
                {
                    // Only the exact value "1" enables save-only mode; any other value or a
                    // missing element keeps the properties lookup on.
                    onlySave = cfg.SelectSingleValue("onlysave") == "1";
                }
            }
            finally
            {
                // Because this runs in finally, the output is rebuilt even if parsing xmlData
                // throws (onlySave then stays false); the exception still propagates afterwards
                // and skips the final log call.
                if (ret != 0)
                {
                    using (XmlSimpleBuilder xsb = new XmlSimpleBuilder(null, xmlOutput))
                    {
                        // bool.ToString writes "False" and "True", so consumers see capitalised
                        // values in configSaved.
                        xsb.Add("configSaved", false.ToString());
                        xmlOutput = xsb.ToString();
                    }
                }
                else
                {
                    if (onlySave)
                    {
                        Logger.Info("Stažení detailu o instituci není požadováno.");
                        // A save-only success returns a fresh data document instead of the service
                        // response.
                        using (XmlSimpleBuilder xsb = new XmlSimpleBuilder("data", ""))
                        {
                            xsb.Add("configSaved", true.ToString());
                            xsb.Add("message", "Stažení detailu není požadováno.");
                            xmlOutput = xsb.ToString();
                        }
                    }
                    else
                    {
                        //Načtu informace o instituci a zkontroluju jejich stav
                        try
                        {
                            using (XmlSimpleBuilder xsb = new XmlSimpleBuilder("data", ""))
                            {
                                // The id from the import response becomes vxinstitutionuid, the
                                // body of the properties request.
                                xsb.Add("vxinstitutionuid", new Xml(xmlOutput).SelectSingleValue("id"));

                                // ret is overwritten here, so whenever this branch runs the
                                // method's result reflects the properties lookup, not the import.
                                ret = SendToService.Json("institution-properties-get", xml.ToString(), xsb.ToString(), out xmlOutput, RequestMethod.POST);

                                if(ret == 0)
                                {
                                    using (var res = new Xml(xmlOutput))
                                    {
                                        using (Institution institution = new Institution())
                                        {
                                            // The item element is parsed into an Institution and
                                            // serialised again, so the caller gets
                                            // Institution.Save output plus configSaved, not the
                                            // raw response.
                                            institution.LoadFromElementName(res, "item");
                                            using (Xml result = new Xml(institution.Save(false)))
                                            {
                                                result.InsertUpdateChild("configSaved", true.ToString());
                                                xmlOutput = result.ToString();
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    using (var res = new Xml(xmlOutput))
                                    {
                                        res.InsertUpdateChild("configSaved", false.ToString());
                                        xmlOutput = res.ToString();
                                    }
                                }
                                
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure in the lookup, including an unparsable import response,
                            // becomes exception XML with configSaved False; ret keeps its last
                            // value, so it can still be 0 here.
                            Logger.Exception(ex);
                            using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
                            using (Xml result = exceptionWriter.ToXml())
                            {
                                result.InsertUpdateChild("configSaved",false.ToString());
                                xmlOutput = result.ToString();
                            }
                            
                        }
                    }
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput));
            return ret;
        }

        public int Import(IStream xmlOutput)
        {
            string xml;
            int ret = Import(out xml);
            StreamConventor.ToIStream(xml, xmlOutput);

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput));
            return ret;
        }
    }
}
