/*
 * Carries the answer to a vaccination delete request. LoadFromXml takes the server message from
 * item/message, and SaveToXml writes it as vysledek when the HTTP code is 0. For other codes
 * SaveToXml returns the raw HTTP response, or the error message when there is none. A failure
 * while saving returns null rather than error XML, with the exception message kept in
 * Result.LastErrorMessage.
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
	class VakcinaceDeleteW : IOckoDataWrapper
	{
        /// <summary>
        /// Set only by LoadFromXml and reset by Clear.
        /// </summary>
        public string Message { get; private set; }
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();
	    public string ID { get; set; }

	    public VakcinaceDeleteW()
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

                // Example: code 0 and message "ok" give a result root with vysledek "ok".
                if (Result.HttpResultCode == 0)
                    xml.CreateOrEditSingleValue("vysledek", Message);
                else if (Result.HttpResult.IsNotNullOrEmpty())
                    xml = new Xml(Result.HttpResult);
                else
                    xml.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (new ExceptionWriter(ex))
                    Result.LastErrorMessage = ex.Message;
                // Callers of SaveToXml must therefore expect a null result on failure.
                return null;
            }

            Logger.Result();
            return xml;
        }

        public bool LoadFromString(string xml) => LoadFromXml(new Xml(xml));

        public bool LoadFromXml(Xml xml)
        {
            // Result.IsEmpty stays true only if the message element was missing.
            string SelectValue(string key)
            {
                var value = xml.SelectSingleValue(key);
                Result.IsEmpty = Result.IsEmpty && value == null;
                return value;
            }

            Logger.Method();

            try
            {
                // Clear is inside the try, so an exception from it also makes the load return
                // false.
                Clear();
                Message = SelectValue("item/message");
            }
            catch (Exception ex)
            {
                Result.LastErrorMessage = ex.Message;
                Logger.Exception(ex);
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
