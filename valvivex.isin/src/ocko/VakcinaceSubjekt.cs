/*
 * Holds SubjectIco, NazevPracoviste and JmenoAPrijmeniUzivatele for a dose view. Clear sets all
 * three to null, and Dispose only calls Clear.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.isin.ocko
{
    [ComVisible(false)]
    public class VakcinaceSubjekt : IDisposable
    {
        public int? SubjectIco { get; set; }
        public string NazevPracoviste { get; set; }
        public string JmenoAPrijmeniUzivatele { get; set; }

        public void Dispose()
        {
            Clear();
        }

        public void Clear()
        {
            SubjectIco = default;
            NazevPracoviste = default;
            JmenoAPrijmeniUzivatele = default;
        }
    }
}
