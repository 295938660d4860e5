using System;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using valvivex.nia.logger;

namespace valvivex.nia
{
    /// <summary>
    /// Třída pro zpracování vyjímek z WebExceptions
    /// </summary>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class WebExceptionInfo : IDisposable
    {
        /// <summary>
        /// Vyvolaná vyjímka
        /// </summary>
        public Exception inner { get;private set; }

        /// <summary>
        /// Kod chyby. 600 - neznámá
        /// </summary>
        public int ErrorCode { get; set; } = 600;

        /// <summary>
        /// Chybová zpráva bez detailu
        /// </summary>
        public string ErrorMessage { get => inner.Message; }

        /// <summary>
        /// Pokud je k dispozici, jinak null
        /// vyvolaná iněrní excetption bez popisu
        /// </summary>
        public string InnerMessage 
        {
            get 
            {
                if (inner.InnerException == null) return null;

                return inner.InnerException.ToString();
            }
        }


        /// <summary>
        /// Poslední chyba
        /// </summary>
        public string LastErrorMessage { get; set; } = String.Empty;


        /// <summary>
        /// Třída pro zpracování vyjímek z WebExceptions
        /// </summary>
        public WebExceptionInfo(Exception exc)
        {
            this.inner = exc;
            TryGetErrorCodeByHttp();
        }

        /// <summary>
        /// Dispose only drops the exception reference; properties that read inner fail after this.
        /// </summary>
        public void Dispose()
        {
            this.inner = null;
        }

        /// <summary>
        /// Get http web response
        /// </summary>
        public string ResponseUri()
        {
            string response = null;
            if (webException() != null && webException().Response != null)
            {
                string uri = webException().Response?.ResponseUri.OriginalString;
                int queryStart = uri.LastIndexOf("?");
                if (queryStart > 0) uri = uri.Substring(0, queryStart);
                response = uri;
            }

            // Without a response URI, the inner exception message with the localized
            // connection-refused phrase removed, or the exception message itself, stands in for
            // the address.
            if (response == null)
            {
                // Here the wrapped exception is read directly, so a non-WebException also yields
                // a message.
                if (inner.InnerException != null)
                {
                    response = inner.InnerException.Message.ToString().Replace("Nemohlo být vytvořeno žádné připojení, protože cílový počítač je aktivně odmítl", "");
                }
                else
                {
                    response = inner.Message;
                }
            }
            return response.Trim();
        }

        /// <summary>
        /// Wrap httpwebresponse.header to logger
        /// </summary>
        public void WriteHeaderToLog()
        {
            if (webException() != null)
            Logger.HttpResponse((HttpWebResponse)webException().Response);
        }

        /// <summary>
        /// Kod chyty byl dodán, vrátí jej. Pokud ne, pokusí se jej zjistit sám
        /// </summary>
        private int TryGetErrorCodeByHttp()

        {
            // Prefer the real HTTP status; without a response, such as on a timeout or refused
            // connection, fall back to parsing the message.
            if (webException() != null)
            {
                try
                {
                    HttpWebResponse response = (HttpWebResponse)webException().Response; //null kvuli web ktery je nedorazi.
                    if (response != null)
                    {
                        ErrorCode = (int)response.StatusCode;
                    }
                    else
                    {
                        ErrorCode = TryGetErrorCode();
                    }
                    response = null;
                }
                catch
                {
                    ErrorCode = TryGetErrorCode();
                }
            }
            else
            {
                try
                {
                    ErrorCode = TryGetErrorCode();
                }
                catch
                {
                    ErrorCode = 600;
                }
            }

            return ErrorCode;
            
        }

        private int TryGetErrorCode()
        {
            try
            {
                // Matches a lone three-digit number, e.g. "(404) Not Found" yields " (404)" and
                // parses to 404 after stripping parentheses; longer digit runs are skipped.
                string rx = @"([^\d]|^)\d{3}([^\d]|$)";
                RegexOptions options = RegexOptions.Multiline;
                foreach (Match item in Regex.Matches(inner.Message, rx, options))
                {
                    // The surrounding non-digit chars must be parentheses or whitespace for
                    // TryParse to succeed, so "HTTP 500." fails on the dot and later matches are
                    // tried.
                    if (Int32.TryParse(item.Value.Replace("(", "").Replace(")", ""), out var id))
                    {
                        ErrorCode = id;
                        break;
                    }
                }
                // 600 means nothing was found; a localized timeout message then maps to 408.
                if (ErrorCode == 600)
                {
                    if (inner.Message.Contains("Platnost operace vypršela.")) ErrorCode = 408;
                }
            }
            catch { ErrorCode = 601; }

            return ErrorCode;
        }

        private WebException webException()
        {
            if (inner is WebException exc) { return exc; }
            return null;
        }

    }//class
}//namespace
