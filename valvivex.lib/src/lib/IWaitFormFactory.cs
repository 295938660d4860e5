/*
 * Declares a disposable modal wait dialog. A caller shows it through a ShowDialog overload,
 * updates its caption and info text, and ends it with Close, while cancellation is carried by a
 * CancellationTokenSource.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace valvivex.lib
{
    public interface IWaitFormFactory : IDisposable
    {
        /// <summary>
        /// Indikuje, odpovídá-li formulář za zobrazení/skrytí.
        /// </summary>
        bool ShowWaitForm { get; set; }

        /// <summary>
        /// Vrátí zdroj tokenů zrušení.
        /// </summary>
        CancellationTokenSource tokenSource { get; }

        /// <summary>
        /// Indikuje, probíhá-li zrovna likvidace objektu.
        /// </summary>
        bool Disposing { get; }

        void Close(DialogResult dialogResult);

        DialogResult ShowDialog();
        DialogResult ShowDialog(CancellationTokenSource tokenSource);
        DialogResult ShowDialog(bool cancelButtonVisible, CancellationTokenSource tokenSource = null);
        DialogResult ShowDialog(IWin32Window owner, bool cancelButtonVisible, CancellationTokenSource tokenSource = null);
        /// <summary>
        /// A call passing only an owner binds to ShowDialog(IWin32Window). A call passing an owner
        /// and a bool binds to the two-argument overload, because C# prefers a candidate that needs
        /// no default arguments.
        /// </summary>
        DialogResult ShowDialog(IWin32Window owner, CancellationTokenSource tokenSource = null);
        DialogResult ShowDialog(IWin32Window owner, bool cancelButtonVisible);
        DialogResult ShowDialog(IWin32Window owner);


        void Caption(string caption);
        void InfoCaption(string message);
        void InfoDetail(string detail);
    }
}
