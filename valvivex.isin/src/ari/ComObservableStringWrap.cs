/*
 * Exposes an IObservable<string> to COM by holding another observable and passing each Subscribe
 * call straight to it, so subscriptions and their disposal belong to the wrapped source.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.isin.ari
{
    [ComVisible(true)]
    [Guid("FF69DFFF-2CB7-4366-8FE5-7879E9983A2E")]
    internal class ComObservableStringWrap : IObservable<string>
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
