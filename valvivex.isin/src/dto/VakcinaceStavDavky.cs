/*
 * Holds the processing state of one vaccine dose as returned in XML and writes it out as a result
 * document. LoadFromXml clears earlier errors, then reads cisloPacienta and stav from each item
 * element and collects errors/errors nodes as ChybaOdeslani entries. SaveToXml chooses its output
 * by Result.HttpResultCode. A code of zero gives the loaded fields or a not-found message. Any
 * other code returns the stored HTTP result text, or the error message when that text is empty. ID
 * appears only in the not-found message.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using valvivex.isin.ocko;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;
using valvivex.isin.logger;


namespace valvivex.isin.dto
{
    class VakcinaceStavDavky : IOckoObjects
    {
        /// <summary>
        /// Nastaveni vlastnosti ze vstupu
        /// </summary>
        /// <param name="xml">string ve formatu xml s daty</param>
        /// <returns></returns>
        public bool LoadFromString(string xml)
        {
            return LoadFromXml(new Xml(xml));
        }

        /// <summary>
        /// Nastaveni vlastnosti ze vstupu
        /// </summary>
        /// <param name="xml">XML dokument s daty</param>
        /// <returns></returns>
        public bool LoadFromXml(Xml xml)
        {
            Logger.Method();
            bool result = true;
            try
            {
                // Clear only empties Chyby, so CisloPacienta and Stav keep their earlier values
                // until an item overwrites them.
                Clear();
                foreach (XmlNode item in xml.DocumentElement.SelectNodes("item"))
                {
                    // These fields are overwritten for each item, so with several items the values
                    // of the last one remain.
                    CisloPacienta = item.SelectSingleNode("cisloPacienta")?.InnerText;
                    Stav = item.SelectSingleNode("stav")?.InnerText;

                    // The errors/errors path is evaluated on the whole xml, not on item, and each
                    // match becomes one ChybaOdeslani appended to Chyby.
                    foreach (XmlNode error in xml.SelectNodes(@"errors/errors"))
                    {
                        ChybaOdeslani chybaOdeslani = new ChybaOdeslani();
                        chybaOdeslani.LoadFromXml(error);
                        Chyby.Add(chybaOdeslani);
                    }

                    this.Result.IsEmpty = this.Result.IsEmpty;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                result = false;
                using (var exception = new ExceptionWriter(ex))
                {
                    Result.LastErrorMessage = ex.Message;
                }
            }
            Logger.Result();
            return result;
        }

        public Xml SaveToXml(string root = "result")
        {
            Logger.Method();
            Xml xml = null;
            try
            {
                // Two outputs are prepared: xDoc serves the zero-code branch, and the empty root
                // in xml serves the fallback that writes vysledek.
                XDocument xDoc = new XDocument(new XElement(root));
                xml = new Xml("<" + root + " />");

                if (this.Result.HttpResultCode == 0)
                {
                    // An empty or missing cisloPacienta counts as not found, and then the output
                    // holds only a stav message naming ID.
                    if (Helper.IsNullOrEmpty(CisloPacienta))
                    {
                        Helper.AddElement(xDoc, "stav", $"Vakcinační dávka '{ID}' nenalezena.");
                    }
                    else
                    {
                        Helper.AddElement(xDoc, "cisloPacienta", CisloPacienta);
                        Helper.AddElement(xDoc, "stav", Stav);

                        if (Chyby.Count > 0)
                        {
                            XDocument errorsXDoc = new XDocument(new XElement(@"errors"));
                            foreach (ChybaOdeslani chybaOdeslani in Chyby)
                            {
                                // XElement ignores null content, so each error element holds only
                                // the fields that are set. The date is written as
                                // yyyy-MM-ddTHH:mm:ss, while ChybaOdeslani.SaveToXml writes it
                                // without dashes in the date part.
                                errorsXDoc.Root.Add(new XElement("error",
                                    chybaOdeslani.ChybaZpracovani != null ? new XElement("chybaZpracovani", chybaOdeslani.ChybaZpracovani) : null,
                                    chybaOdeslani.Typ != null ? new XElement("typ", chybaOdeslani.Typ) : null,
                                    chybaOdeslani.Cislo != null ? new XElement("cislo", chybaOdeslani.Cislo) : null,
                                    chybaOdeslani.DatumChyby != null ? new XElement("datumChyby", chybaOdeslani.DatumChyby?.ToString("yyyy-MM-ddTHH:mm:ss")) : null
                                    ));
                            }
                            xDoc.Root.Add(errorsXDoc.Root);
                        }
                    }
                    xml = new Xml(Tools.XmlHelper.XmlHelper.ToXmlDocument(xDoc));
                }
                else if (Helper.IsNotNullOrEmpty(this.Result.HttpResult))
                {
                    xml = new Xml(this.Result.HttpResult);
                }
                else
                {
                    xml.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (var exception = new ExceptionWriter(ex))
                {
                    xml = new Xml(exception.ToXmlAsString());
                    this.Result.LastErrorMessage = ex.Message;
                }
            }
            Logger.Result();
            return xml;
        }

        #region Property
        public string CisloPacienta { get; private set; }
        public string Stav { get; private set; }

        /// <summary>
        /// Identifikator externiho systemu - umisteny ve webove sluzbe
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Pomocna trida
        /// </summary>
        public OckoCommonProperty Result { get; set; } = new OckoCommonProperty();

        public List<ChybaOdeslani> Chyby { get; private set; } = new List<ChybaOdeslani>();
        #endregion

        #region Dispose        
        public void Clear()
        {
            Logger.Method();
            Chyby.Clear();
        }
        /// <summary>
        /// Dispose only logs. Chyby is emptied by Clear, which LoadFromXml calls at its start.
        /// </summary>
        public void Dispose()
        {
            Logger.Method();
        }
        #endregion    
    }
}
