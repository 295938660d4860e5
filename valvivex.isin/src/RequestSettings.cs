using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace valvivex.isin
{
    /// <summary>
    /// Trída nastavení pro wscalctrl
    /// </summary>
    [ComVisible(false), Guid("17B8F1EE-A623-4E99-8ABF-765891B4C1B4"), ClassInterface(ClassInterfaceType.None), Description("Nastavení Http komunikace (header, body)")]
    public class RequestSettings : IDisposable
    {

        /// <summary>
        /// Vrátí zda spravný adresář je bez imediátního lomítka.
        /// </summary>
        /// <returns></returns>
        public bool canRemoveLastSlash
        {
            get
            {
                // The node counts only with text exactly "1"; without a document or the node, the
                // slash is kept.
                if (!(xml?.DocumentElement?.SelectSingleNode("removelastslash") is XmlNode node))
                    return false;
                return node.InnerText == "1";
            }
        }

        private XmlDocument xml { get; set; }

        /// <summary>
        /// Kód chyby, který se zde ukládá v případě exception
        /// </summary>
        public int ErrorCode { get; set; }
        private string apiMethod { get; set; } = String.Empty;
        /// <summary>
        /// Požadovaný název ws, který se použije v HTTP api requestu
        /// </summary>
        public string ApiMethod { get => apiMethod; set => apiMethod = value; }
        private JObject json { get; set; }
        /// <summary>
        /// Data pro odeslání na server.
        /// </summary>
        public JObject Json
        {
            get => json;
            set => json = value;
        }

        /// <summary>
        /// Urcuje zda zakodovana data jsou JSON Array
        /// </summary>
        public bool DataIsJArray { get; set; }

        /// <summary>
        /// Urcuje zda navratova data maji byt ziskany ve forme JSON Array
        /// </summary>  
        public bool ResponseIsArray { get; set; }

        public int WaitFormDelayMilisec
        {
            get
            {
                int waitFormDelay = 2500;
                // Overrides the default wait-dialog delay of 2500 ms with waitForm/delayMilisec.
                if (xml?.DocumentElement?.SelectSingleNode("waitForm/delayMilisec") != null && int.TryParse(xml.DocumentElement.SelectSingleNode("waitForm/delayMilisec").InnerText, out int delay))
                {
                    waitFormDelay = delay;
                }
                return waitFormDelay;
            }
        }

        /// <summary>
        /// IWin32Window, které si "zapamatuje" parent ke kterému se má "přilepit" Dialogové okno v případě delší doby odchozího požadavku
        /// </summary>
        public IWin32Window Owner
        {
            get
            {
                int mOwner = 0;
                // Handle 0 is passed through when dlgOwner is missing or not a number.
                if (xml?.DocumentElement?.SelectSingleNode("dlgOwner") != null && int.TryParse(xml.DocumentElement.SelectSingleNode("dlgOwner").InnerText, out int m_Owner))
                {
                    mOwner = m_Owner;
                }
                return new ParentWin32Window(mOwner);
            }
        }

        /// <summary>
        /// Originální byty jako znaky - řetězec než došlo k parsingu do objektu.
        /// </summary>
        public string OriginalContent { get; internal set; }

        /// <summary>
        /// HTTP Post, HTTP Get
        /// </summary>
        public RequestMethod RequestMethod { get; set; } = RequestMethod.POST;

        /// <summary>
        /// Definuje datový typ (Content-type)
        /// </summary> 
        public string ContentType { get; set; } = "application/json";

        /// <summary>
        /// Hlavička pozadovaneho vystupu
        /// </summary>

        public string AcceptType { get; set; } = "application/json";

        /// <summary>
        /// Zakladni URL adresa WebApi serveru.
        /// </summary>
        public string ApiRoot { get; set; } = string.Empty;

        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="xml"></param>
        public RequestSettings(XmlDocument xml)
        {
            if (null != xml)
            {
                this.xml = xml;
            }
        }

        public void Dispose()
        {
            json = null;
            Json = null;
            GC.Collect();
        }

        public int RequestTimeout(int defaultTimeoutInMilisec)
        {
            // Converts to whole seconds and back, so e.g. 60500 ms becomes 60000; the XML timeout
            // value is taken as seconds.
            int _seconds = defaultTimeoutInMilisec / 1000;
            if (xml != null && xml.DocumentElement.SelectSingleNode("timeout") != null && int.TryParse(xml.DocumentElement.SelectSingleNode("timeout").InnerText, out int result))
            {
                _seconds = result;
            }
            return _seconds * 1000;
        }

        /// <summary>
        /// Smaze chyby z requestu
        /// </summary>
        public void ClearErrorCode()
        {
            ErrorCode = 0;
        }

        /// <summary>
        /// Konvertuje data z JSON, JArray do pole bytu pro komunikaci HTTP
        /// </summary>
        /// <returns></returns>
        public byte[] GetData()
        {
            byte[] data;
            if (DataIsJArray)
            {
                // With DataIsJArray the payload is the array stored as text under the "Code" token
                // of Json.
                JArray array = JArray.Parse(Json.SelectToken("Code").ToString());
                data = valvivex.Tools.JsonTool.ConvertJsonToData(array);
                array.Clear();
            }
            else
            {
                // No Json means an empty body, which makes SendingCall skip writing a request
                // stream.
                data = Json != null ? valvivex.Tools.JsonTool.ConvertJsonToData(Json) : new byte[] { };
            }
            return data;
        }

        /// <summary>
        /// Sestavi základní URL požadavku její obecnou strukturu
        /// </summary>
        /// <param name="serverSettigs"></param>
        /// <returns></returns>
        public string GetUrl(IServerSettings serverSettigs)
        {

            string url = serverSettigs.TargetServerName;

            // An empty ApiMethod still fills {1}, so the URL ends in a slash that removelastslash
            // can strip.
            url = !string.IsNullOrEmpty(ApiMethod) ? string.Format(serverSettigs.Url, ApiRoot, ApiMethod) : string.Format(serverSettigs.Url, ApiRoot, "");

            if (canRemoveLastSlash && url.EndsWith("/"))
            {
                url = url.Substring(0, url.Length - 1);
            }

            return url;
        }

    }
}
