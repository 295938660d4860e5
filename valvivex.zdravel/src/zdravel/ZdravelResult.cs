using System;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.ADEL;

namespace valvivex.zdravel
{
    /// <summary>
    /// The answer of an asynchronous check, handed to COM clients: an IObservable&lt;string&gt;
    /// that gives the same "code|message" text as the synchronous call.
    /// </summary>
    [Guid("5C0B8E0E-3D1F-4C6B-9E43-2E3B6C1F7A21")]
    [ComVisible(true)]
    public class ZdravelResult : ComObservableStringWrap
    {
        public ZdravelResult(IObservable<string> inner) : base(inner)
        {
        }
    }
}
