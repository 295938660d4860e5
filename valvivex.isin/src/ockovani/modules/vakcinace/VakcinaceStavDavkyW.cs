/*
 * Holds the parsed status of one vaccination dose (patient number, state text and a list of
 * ChybaOdeslani errors) plus the HTTP result filled in by the caller. LoadFromString and
 * LoadFromXml fill the fields from response XML, and SaveToXml turns them into a result document
 * whose shape depends on the HTTP result code. Both methods catch their own exceptions, log them
 * and store the message in Result.LastErrorMessage.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

using Newtonsoft.Json;

using valvivex.isin.ocko;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;

#endregion

namespace valvivex.isin.ockovani.modules.vakcinace
{
    internal class VakcinaceStavDavkyW : IOckoDataWrapper		
    {
        #region Constructors

        public VakcinaceStavDavkyW() : base() { }
        #endregion

        #region Properties

        public string CisloPacienta { get; private set; } = null;

        public string Stav { get; private set; } = null;

        public string ID { get; set; } = null;

        #endregion
            
        /// <summary>
        /// Empties only Chyby; CisloPacienta and Stav keep earlier values until a loaded item
        /// overwrites them.
        /// </summary>
        public void Clear()
        {
            Logger.Method();
            Chyby.Clear();
        }

        #region Methods
        public void Dispose()
        {
            Logger.Method();
        }

        public bool LoadFromString(string xml)
        {
            return LoadFromXml(new Xml(xml));
        }

        public bool LoadFromXml(Xml xml)
        {
            Logger.Method();

            bool ok = true;
            try
            {
                Clear();
                // Each item overwrites CisloPacienta and Stav, so with several items the last one
                // wins.
                foreach (XmlNode node in xml.DocumentElement.SelectNodes("item"))
                {
                    CisloPacienta = node.SelectSingleNode("cisloPacienta")?.InnerText;
                    Stav = node.SelectSingleNode("stav")?.InnerText;
                    // Error nodes are selected from the whole document, not from the current item
                    // node.
                    foreach (XmlNode cErr in xml.SelectNodes("errors/errors"))
                    {
                        var vak = new ChybaOdeslani();
                        vak.LoadFromXml(cErr);
                        Chyby.Add(vak);
                    }
                    Result.IsEmpty = Result.IsEmpty;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                ok = false;
                using (var exc = new ExceptionWriter(e))
                {
                    Result.LastErrorMessage = e.Message;
                }
            }

            Logger.Result();
            return ok;
        }
        public Xml SaveToXml(string root = "result")
        {
            Logger.Method();

            Xml xml = null;
            try
            {
                XDocument xdoc = new XDocument(new XElement(root));
                // Starts as an empty root element so the final else branch has a document to write
                // vysledek into.
                xml = new Xml("<" + root + " />");
                // A zero code means Send completed and parsed the body, so the output is built
                // from the fields.
                if (Result.HttpResultCode == 0)
                {
                    // No patient number means the dose was not found; the stored ID is embedded in
                    // the stav message.
                    if (Helper.IsNullOrEmpty(CisloPacienta))
                    {
                        xdoc.AddElement("stav", "Vakcinační dávka '" + ID + "' nenalezena.");
                    }
                    else
                    {
                        xdoc.AddElement("cisloPacienta", CisloPacienta);
                        xdoc.AddElement("stav", Stav);
                        if (Chyby.Count > 0)
                        {
                            XDocument cErr = new XDocument(new XElement("errors"));
                            foreach (var vak in Chyby)
                            {
                                // XElement ignores null child content, so each error element
                                // carries only the fields that have values.
                                cErr.Root.Add(new XElement("error",
                                    vak.ChybaZpracovani != null ? new XElement("chybaZpracovani", vak.ChybaZpracovani) : null,
                                    vak.Typ != null ? new XElement("typ", vak.Typ) : null,
                                    vak.Cislo != null ? new XElement("cislo", vak.Cislo) : null,
                                    vak.DatumChyby != null ? new XElement("datumChyby", vak.DatumChyby?.ToString("yyyy-MM-ddTHH:mm:ss")) : null
                                ));
                            }
                            xdoc.Root.Add(cErr.Root);
                        }
                    }
                    xml = new Xml(XmlHelper.ToXmlDocument(xdoc, false));
                }
                else if (Helper.IsNotNullOrEmpty(Result.HttpResult))
                {
                    // On a failed call the raw server body is returned unchanged when one was
                    // received.
                    xml = new Xml(Result.HttpResult);
                }
                else
                {
                    // With neither a zero code nor a body, the output is the empty root with
                    // vysledek holding Result.ErrorMessage.
                    xml.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (var exc = new ExceptionWriter(e))
                {
                    xml = new Xml(exc.ToXmlAsString());
                    Result.LastErrorMessage = e.Message;
                }
            }

            Logger.Result();
            return xml;
        }
        #endregion
        public List<ChybaOdeslani> Chyby { get; private set; } = new List<ChybaOdeslani>();
        public HttpResultProperty Result { get; set; } = new HttpResultProperty();
    } // class VakcinaceStavDavkyW
}
