/*
 * Holds the transport outcome that each result object shares: the HTTP status code, the raw reply
 * body, the last exception message and an emptiness flag. ErrorMessage is derived from the code
 * and is null while the code is 0. Dispose only runs Clear, which resets the other four.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.isin.ocko
{
    [ComVisible(false)]
    public class OckoCommonProperty : IDisposable
    {
        public bool IsEmpty { get; set; } = true;

        public int HttpResultCode { get; set; }

        public string HttpResult { get; set; }

        public string LastErrorMessage { get; set; }

        public string ErrorMessage
        {
            get => HttpResultCode == 0 ? null : $"Došlo k chybě komunikace (Chyba č. {HttpResultCode}).";
        }

        public void Dispose() => Clear();

        internal void Clear()
        {
            HttpResultCode = 0;
            LastErrorMessage = null;
            HttpResult = null;
            IsEmpty = true;
        }
    }
}
