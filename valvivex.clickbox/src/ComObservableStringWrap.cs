/*
 * Exposes an existing string observable through a COM-visible class. Subscribe passes each
 * observer straight to the wrapped sequence and returns that sequence's subscription handle.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.clickbox
{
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
