/*
 * Holds the outcome of an HTTP exchange: status code, raw result, error texts and an emptiness
 * flag. Dispose just calls Clear, which returns the object to its empty state.
 */
using System;

namespace valvivex.isin.ockovani.modules
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class OckoCommonProperty : IDisposable 
    {
        private string _errorMessage;

        public int HttpResultCode { get; set; }
        public string HttpResult { get; set; }
        public string HttpErrorMessage { get; set; }
        public string LastErrorMessage { get; set; }

        public string ErrorMessage
        {
            get
            {
                string result = _errorMessage;
                // With no explicit message, a zero code means no error and returns null; a code of
                // 500 yields the formatted text containing 500.
                if (result == null)
                {
                    if (this.HttpResultCode == 0) return null;
                    result = string.Format("Došlo k chybě komunikace (Chyba č. {0}).", this.HttpResultCode);
                }

                return result;
            }

            set
            {
                _errorMessage = value;
            }
        }

        public bool IsEmpty { get; set; } = true;

        public void Dispose()
        {
            this.Clear();
        }

        /// <summary>
        /// Leaves the ErrorMessage backing field and HttpErrorMessage as they are, so an explicitly
        /// set message persists after Clear.
        /// </summary>
        internal void Clear()
        {
            this.HttpResultCode = 0;
            this.LastErrorMessage = null;
            this.HttpResult = null;
            this.IsEmpty = true;
        }
    }
}
