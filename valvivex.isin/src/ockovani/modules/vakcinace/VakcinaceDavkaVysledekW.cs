/*
 * Wraps the server's answer to a dose lookup: a vysledek status, a vysledekZprava message and the
 * dose itself in the inherited Vakcinace. LoadFromXml reads the two text fields and hands the
 * whole root element to Vakcinace, tracking in Result.IsEmpty whether anything was found. When the
 * request succeeded (HttpResultCode 0), SaveToXml writes these fields, filling missing ones with
 * Czech default texts. Otherwise it writes the raw HTTP response or the error message. Clear
 * resets the fields, Vakcinace and Result.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.isin.ocko;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;


namespace valvivex.isin.ockovani.modules.vakcinace
{
	[ComVisible(false)]
	class VakcinaceDavkaVysledekW : VakcinaceDavkaVysledek, IOckoDataWrapper
	{
	    public HttpResultProperty Result { get; set; } = new HttpResultProperty();
	    public string ID { get; set; }

        public VakcinaceDavkaVysledekW()
        {
            Logger.Method();
        }

        public void Clear()
        {
            Logger.Method();

            // Only the two summary fields are nulled here; Vakcinace is cleared through its own
            // Clear.
            Vysledek = null;
            VysledekZprava = null;
            Vakcinace.Clear();
            Result.Clear();
        }

        public void Dispose()
        {
            Vakcinace.Dispose();
            Logger.Result();
        }

        public bool LoadFromString(string xml) => LoadFromXml(new Xml(xml));

        public bool LoadFromXml(Xml xml)
        {
            // Reads one value and keeps Result.IsEmpty true only while every read so far has
            // returned null.
            string SelectValue(string key)
            {
                var value = xml.SelectSingleValue(key);
                Result.IsEmpty = Result.IsEmpty && value == null;
                return value;
            }

            Logger.Method();

            // Clear runs before the try, so each load starts from a cleared Result and Vakcinace.
            Clear();

            try
            {
	            Vysledek = SelectValue("vysledek");
	            VysledekZprava = SelectValue("vysledekZprava");
                // The whole root element is passed, so the dose reader sees vysledek and
                // vysledekZprava as well; the ?. passes null when there is no document element.
                Vakcinace.LoadFromString(xml.DocumentElement?.OuterXml);
                // The result counts as empty only when the two summary fields are missing and the
                // dose itself came back empty.
                Result.IsEmpty = Result.IsEmpty && Vakcinace.Result.IsEmpty;
            }
            catch (Exception ex)
            {
                // Errors are logged and the method returns false, so callers can tell
                // a failed parse from a good one.
                Logger.Exception(ex, true);
                Logger.Result();
                return false;
            }

            Logger.Result();
            return true;
        }

        public Xml SaveToXml(string root = "result")
        {
            Logger.Method();

            Xml xml = null;

            try
            {
                xml = new Xml("<" + root + " />");

                // Code 0 means the call itself succeeded. Missing fields are then replaced by the
                // "not found" texts, so even an empty answer has both elements, e.g. vysledek
                // "Vakcinace nenalezena.".
                if (Result.HttpResultCode == 0)
                {
                    xml.CreateOrEditSingleValue("vysledek", Vysledek ?? "Vakcinace nenalezena.");
                    xml.CreateOrEditSingleValue("vysledekZprava", VysledekZprava ?? "Nebyla nalezena žádná vakcinace odpovídající zadaným podmínkám.");

                    // The dose is nested only when the load found some data.
                    if (!Result.IsEmpty)
                        xml.InsertXml(Vakcinace.SaveToXml("vakcinace"));
                }
                else
                {
                    // With an error code, any HTTP body replaces the document entirely and the
                    // requested root name is lost.
                    if (Result.HttpResult.IsNotNullOrEmpty())
                        xml = new Xml(Result.HttpResult);
                    else
                        xml.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (var w = new ExceptionWriter(ex))
                {
                    xml = new Xml(w.ToXmlAsString());
                    Result.LastErrorMessage = ex.Message;
                }
            }
            
            Logger.Result();
            return xml;
        }
    }
}
