using System;
using System.IO;
using System.Runtime.InteropServices;

namespace valvivex.logger
{
    /// <summary>
    /// Ukončení logování a uvolnění zámku na log souboru
    /// </summary>
    [ComVisible(false)]
    internal class CurrentStream : IDisposable
    {
        /// <summary>
        /// Uložení datumu otevření
        /// </summary>
        public DateTime Opened { get; set; } = DateTime.Today;

        /// <summary>
        /// FullPath k log souboru
        /// </summary>
        public string FileFullPath { get; set; } = string.Empty;
        private FileStream _current;

        /// <summary>
        /// Uložení streamu log souboru
        /// </summary>
        public FileStream current
        {
            get { return _current; }

            set
            {
                // Setting a stream also resets Opened to today, so the open date always tracks the
                // latest assigned stream.
                _current = value;
                Opened = DateTime.Today;
            }
        }

        /// <summary>
        /// Dispose closes the FileStream itself, then drops the reference and forces a
        /// collection.
        /// </summary>
        public void Dispose()
        {
            _current?.Dispose();
            current = null;
            GC.Collect();
        }
    }
}
