/*
 * Sends a notification that a banner was clicked, for COM and .NET callers, and reports whether
 * the server accepted it. Each SendAs method converts its input to a JSON object (an XML stream or
 * string is converted, a JObject is used as given) and stores it in inner. It then calls Send,
 * which fills in a missing campaignId from starter.CampaignLabelList. Send passes the object to a
 * short-lived InformaceOKliknutiServices that performs the POST and returns its success flag.
 * Errors go through starter.ProcessException and are rethrown only when it returns false.
 */
using VALVIVEX.Tools.Converters;
using VALVIVEX.Tools.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Fabrika pro odesvlání notifikace informační dotazy o kliknutí na banner.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("4D1745FD-1341-4492-BCAC-5F92E60A12F9")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InformaceOKliknutiFaktory : IDisposable
    {
        // Private commons
        private bool Disposing;
        private AdelComStarter _starter;

        /// <summary>
        /// Null is refused with ArgumentNullException unless Disposing is already true, which is
        /// the one case where Dispose clears it.
        /// </summary>
        private AdelComStarter starter
        {
            get => _starter;
            set
            {
                if (value is null && !Disposing)
                {
                    throw new ArgumentNullException("InformaceOKliknutiFaktory.starter");
                }
                _starter = value;
            }
        }
        /// <summary>
        /// Request JSON of the current call; it is shared with the service created in Send, which
        /// reads connection settings and data from it.
        /// </summary>
        private JObject inner;

        /// <summary>
        /// Instance fabriky odesvlání notifikace informační dotazy o kliknutí na banner.
        /// </summary>
        /// <param name="starter">Instance minipřepínače</param>
        public InformaceOKliknutiFaktory(AdelComStarter starter)
        {
            starter.WriteLog("+InformaceOKliknutiFaktory", ".ctor");
            this.starter = starter;
        }

        /// <summary>
        /// Uvolnění instance fabriky odesvlání notifikace informační dotazy o kliknutí na banner.
        /// </summary>
        public void Dispose()
        {
            // Disposing has to be set before starter is cleared, or the setter would throw; the
            // log entry is written while starter is still available.
            Disposing = true;
            inner = null;
            starter.WriteLog("-InformaceOKliknutiFaktory.Dispose", "");
            starter = null;
        }

        /// <summary>
        /// Spuštění operace notifikace informační dotazy o kliknutí na banner ze vstupu XML
        /// </summary>
        /// <param name="input">Objektový proud obsahující zašrotované XML</param>
        public bool SendAsXml(IStream input)
        {
            starter.WriteLog("+InformaceOKliknutiFaktory.SendAsXml", "");
            var result = false;
            // Clears starter's last error at the start of every call.
            starter.ResetLastError();
            if (input is null)
            {
                var ex = new ArgumentNullException("InformaceOKliknutiFaktory", "V parametru musí být předán objekt typu IStream.");
                if (!starter.ProcessException("!InformaceOKliknutiFaktory.SendAsXml.ArgumentNullException", ex, true))
                {
                    throw ex;
                }
            }
            try
            {
                var utils = new StreamAdaptor(input);
                // The XML from the COM stream is turned into the JSON request object by
                // StreamConverterHelper.ToJson (passing "request").
                inner = StreamConverterHelper.ToJson(utils, "request");
                result = Send();
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("!InformaceOKliknutiFaktory.SendAsXml", ex))
                {
                    throw;
                }
            }
            starter.WriteLog("-InformaceOKliknutiFaktory.SendAsXml", "");
            return result;
        }

        /// <summary>
        /// Spuštění operace notifikace informační dotazy o kliknutí na banner ze vstupního řetězce
        /// </summary>
        /// <param name="input">Řetězcový vstup obsahující format XML</param>
        public bool SendAsStr(string input)
        {
            var result = false;
            starter.WriteLog("+InformaceOKliknutiFaktory.SendAsStr", "");
            starter.ResetLastError();
            if (string.IsNullOrEmpty(input))
            {
                var ex = new ArgumentNullException("InformaceOKliknutiFaktory", "V parametru musí být předán objekt typu string.");
                if (!starter.ProcessException("!InformaceOKliknutiFaktory.SendAsStr.ArgumentNullException", ex, true))
                {
                    throw ex;
                }
            }
            try
            {
                var utils = new StringAdaptor(input);
                // The string goes through the same conversion as the XML stream, using
                // StringAdaptor in place of StreamAdaptor.
                inner = StreamConverterHelper.ToJson(utils, "request");
                result = Send();
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("!InformaceOKliknutiFaktory.SendAsStr", ex))
                {
                    throw;
                }
            }
            starter.WriteLog("-InformaceOKliknutiFaktory.SendAsStr", "");
            return result;
        }

        /// <summary>
        /// Spuštění operace notifikace informační dotazy o kliknutí na banner z parametru JSON
        /// </summary>
        /// <param name="input">JSON struktura vstpní parametrů</param>
        [ComVisible(false)]
        public bool SendAsJson(JObject input)
        {
            bool result = false;
            starter.ResetLastError();
            starter.WriteLog("+InformaceOKliknutiFaktory.SendAsJson", "");
            if (input is null)
            {
                var ex = new ArgumentNullException("InformaceOKliknutiFaktory", "V parametru musí být předán objekt typu string.");
                if (!starter.ProcessException("!InformaceOKliknutiFaktory.SendAsStr.ArgumentNullException", ex, true))
                {
                    throw ex;
                }
            }
            try
            {
                // Stored without copying, so when Send adds campaignId the caller's own object
                // changes too.
                inner = input;
                result = Send();
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("!InformaceOKliknutiFaktory.SendAsJson", ex))
                {
                    throw;
                }
            }
            starter.WriteLog("-InformaceOKliknutiFaktory.SendAsJson", "");
            return result;
        }

        private bool Send()
        {
            // Clears starter's last error again, so every entry point starts Send from the same
            // state.
            starter.ResetLastError();
            var result = false;
            try
            {
                using (var services = new InformaceOKliknutiServices(starter, inner))
                {
                    try
                    {
                        // Example: inner {"campaignLabel":"L"} without campaignId, with
                        // CampaignLabelList mapping "L" to "7", gets "campaignId":"7" added at the
                        // top level. A campaignId property that exists, even as JSON null, is not
                        // C# null and stops the lookup.
                        var campaignLabel = inner["campaignLabel"]?.ToString();
                        string campaignId;
                        if (inner["campaignId"] is null
                                && !string.IsNullOrEmpty(campaignLabel)
                                && starter.CampaignLabelList.TryGetValue(campaignLabel, out campaignId))
                        {
                            inner.Add(new JProperty("campaignId", campaignId));
                        }
                    }
                    finally
                    {
                        // Because it sits in finally, the notification is sent even when the
                        // lookup throws; that exception still reaches the catch below, and result
                        // keeps the value services.Send returned.
                        result = services.Send();
                    }
                }
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("!InformaceOKliknutiFaktory.Send", ex))
                {
                    throw;
                }
            }
            return result;
        }
    }
}
