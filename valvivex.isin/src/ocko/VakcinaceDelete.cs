/*
 * Holds the message returned by a dose deletion and writes it back as XML. LoadFromString parses
 * the response. LoadFromXml clears earlier state and reads item/message. SaveToXml outputs that
 * message, the raw failed response or an error message, depending on Result.
 */
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using System;
using System.Runtime.InteropServices;

namespace valvivex.isin.ocko
{
    /// <summary>
    /// Result object for SmazatDavku. Send fills Result before it loads the response.
    /// </summary>
    [ComVisible(false)]
    class VakcinaceDelete : IOckoObjects, IDisposable
    {
        public string Message { get; private set; }
        public string ID { get; set; }
        public OckoCommonProperty Result { get; set; } = new OckoCommonProperty();

        public VakcinaceDelete()
        {
            Logger.Method();
        }

        public void Dispose()
        {
            Clear();
            Logger.Result();
        }

        public Xml SaveToXml(string root = "result")
        {
            Logger.Method();

            Xml xml = null;

            try
            {

                xml = new Xml("<" + root + " />");

                if (Result.HttpResultCode == 0)
                {
                    // On success the whole output is a single vysledek element that holds Message.
                    xml.CreateOrEditSingleValue("vysledek", Message);
                }
                else if (Helper.IsNotNullOrEmpty(Result.HttpResult))
                {
                    xml = new Xml(Result.HttpResult);
                }
                else
                {
                    xml.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                // Here an exception yields null, which the services' output methods treat as
                // nothing to write.
                Logger.Exception(ex, false);
                using (new ExceptionWriter(ex))
                {
                    Result.LastErrorMessage = ex.Message;
                }
                return null;
            }
            Logger.Result();
            return xml;
        }

        public bool LoadFromString(string xml)
        {
            return LoadFromXml(new Xml(xml));
        }

        public bool LoadFromXml(Xml xml)
        {
            string SelectValue(string key)
            {
                var value = xml.SelectSingleValue(key, null);
                // IsEmpty stays true only if it was already true and the message is missing.
                Result.IsEmpty &= value == null;
                return value;
            }

            Logger.Method();

            try
            {
                // Runs before the read, so if the lookup throws, Message is already null.
                Clear();

                Message = SelectValue("item/message");
            }
            catch (Exception ex)
            {
                Result.LastErrorMessage = ex.Message;
                Logger.Exception(ex, false);
                return false;
            }
            return true;
        }

        public void Clear()
        {
            Logger.Method();
            Message = null;
            Result.Clear();
        }
    }
}
