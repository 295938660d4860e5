/*
 * Wraps an IObservable<string> in a COM-visible class with a fixed GUID, and Subscribe forwards
 * each observer to the wrapped source and returns its subscription.
 */
using System;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ADEL
{
    [Guid("47E73F64-9176-467C-B3B0-98ED86D454DB")]
    [ComVisible(true)]
    public class ComObservableStringWrap : IObservable<string>
    {
        private readonly IObservable<string> inner;

        public ComObservableStringWrap(IObservable<string> inner)
        {
            this.inner = inner;
        }
        public IDisposable Subscribe(IObserver<string> observer)
        {
            return inner.Subscribe(observer);
        }
    }
}
