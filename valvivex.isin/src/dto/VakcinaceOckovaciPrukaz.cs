/*
 * Collects the vaccination entries of a patient record returned as XML. LoadFromXml first clears
 * earlier entries, then builds one Ockovani per item element under the document root. Each entry
 * gets a copy of ID, so its not-found message names the record. SaveToXml wraps each entry as an
 * ockovani element under one root, or falls back to the stored HTTP result when there are no
 * entries. On failure both methods log the exception and keep its message in
 * Result.LastErrorMessage, and SaveToXml also returns ExceptionWriter XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.InteropServices;
using valvivex.isin.ocko;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.logger;

namespace valvivex.isin.dto
{
    [ComVisible(false)]
    class VakcinaceOckovaciPrukaz : IOckoObjects
    {
        /// <summary>
        /// Identifikator externiho systemu - umisteny ve webove sluzbe
        /// </summary>
        public string ID { get; set; }

        public void Clear()
        {
            Logger.Method();
            Result.Clear();
            // Each entry is cleared and then disposed; Ockovani.Dispose tolerates the nulls that
            // its Clear leaves behind.
            foreach (Ockovani _ockovani in OckovaniList)
            {
                _ockovani.Clear();
                _ockovani.Dispose();
            }
            OckovaniList.Clear();
        }
        public void Dispose()
        {
            this.Clear();
            Logger.Result();
        }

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
                Clear();
                // Only item elements that are direct children of the root are read; other elements
                // are ignored.
                foreach (XmlNode item in xml.DocumentElement.SelectNodes("item"))
                {
                    // ID is copied once, when the entry is created, so it must be set on this
                    // object before LoadFromXml is called.
                    Ockovani _ockovani = new Ockovani()
                    {
                        ID = ID
                    };
                    _ockovani.LoadFromXml(item);
                    this.Result.IsEmpty = this.Result.IsEmpty;
                    OckovaniList.Add(_ockovani);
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
                xml = new Xml("<" + root + " />");
                // With no entries and a non-empty HttpResult, that text is parsed and becomes the
                // whole output instead of the empty root. With neither, an empty root element is
                // returned.
                if (OckovaniList.Count > 0)
                {
                    foreach (Ockovani _ockovani in OckovaniList)
                    {
                        xml.InsertXml(_ockovani.SaveToXml("ockovani"));
                    }
                }
                else if (Helper.IsNotNullOrEmpty(Result.HttpResult))
                {
                    xml = new Xml(this.Result.HttpResult);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (var exception = new ExceptionWriter(ex))
                {
                    // On failure the returned XML comes from ExceptionWriter, and the message is
                    // also kept in Result.
                    xml = new Xml(exception.ToXmlAsString());
                    this.Result.LastErrorMessage = ex.Message;
                }
            }
            Logger.Result();
            return xml;
        }

        #region Property
        public List<Ockovani> OckovaniList { get; set; } = new List<Ockovani>();

        public OckoCommonProperty Result { get; set; } = new OckoCommonProperty();
        #endregion Property
    }
}
