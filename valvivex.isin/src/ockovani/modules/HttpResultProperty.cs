using valvivex.isin.logger;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace valvivex.isin.ockovani.modules {
    /// <summary>
    /// Uchovává informaci o přenosu. Při neúspěchu informaci o chybě
    /// </summary>
    [ComVisible(false)]
    [Guid("912FB2CD-B034-41E7-BDC6-3A5B3DBC937E")]
    public class HttpResultProperty : IDisposable {
        /// <summary>
        /// Default "1" turns interface tracing on unless configuration disables it.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(
            typeof(HttpResultProperty).Name.ToLowerInvariant(),
            string.Format("Protokoluje rozhraní {0}", typeof(HttpResultProperty)),
            "1"
        );

        /// <summary>
        /// Obsah zadany v metode,
        /// pokud je v posilaném content nase session ID
        /// je tato hodnota maskovana na GUID.Empty.
        /// V logu pak nepouzivat HttpSessionId obsahující ID session
        /// ale OriginalContent
        /// </summary>
        public string OriginalContent { get; set; }

        /// <summary>
        /// Probehne zruseni objektu
        /// </summary>
        public bool Disposing { get; private set; } = false;

        /// <summary>
        /// Inicializuje nový objekt
        /// </summary>
        public HttpResultProperty() {
            Logger.Method( ssIntf );
        }

        /// <summary>
        /// Uvolneni interni pameti
        /// </summary>
        public void Dispose() {
            // Guards against a second Dispose so Clear and the log run only once.
            if( Disposing )
                return;
            Disposing = true;

            Clear();
            Logger.Result( ssIntf );
        }

        /// <summary>
        /// Resets the transfer outcome to the empty state; HttpErrorMessage, OriginalContent and
        /// the explicit ErrorMessage are left as they are.
        /// </summary>
        internal void Clear() {
            Logger.Method( ssIntf );
            HttpResultCode = 0;
            LastErrorMessage = null;
            HttpResult = null;
            IsEmpty = true;
        }

        /// <summary>
        /// Probehlo provedeni v klekovi
        /// </summary>
        public bool IsEmpty { get; set; } = true;

        /// <summary>
        /// Vrati status charakter poslední akce
        /// </summary>
        public int HttpResultCode { get; set; }

        /// <summary>
        /// Vrati vysledek
        /// </summary>
        public string HttpResult { get; set; }

        /// <summary>
        /// Chybové hlášení z http clienta
        /// </summary>
        public string HttpErrorMessage { get; set; }

        /// <summary>
        /// Poslední hlášení o chybě z uživatrské akce
        /// </summary>
        public string LastErrorMessage { get; set; }

        /// <summary>
        /// Nastaví se v připadě špatného uživatele
        /// </summary>
        public string ErrorMessage {
            get {
                // An explicitly set message takes precedence over the generated one.
                if (_errorMessage != null)
                    return _errorMessage;

                // Code 0 means no recorded HTTP failure, so there is no message.
                if (this.HttpResultCode == 0)
                    return null;

                // For example code 500 gives "Došlo k chybě komunikace (Chyba č. 500)."
                return $"Došlo k chybě komunikace (Chyba č. {this.HttpResultCode}).";
            }
            set {
                this._errorMessage = value;
            }
        }
        private string _errorMessage = null;
    }
}
