using System;
using System.Runtime.InteropServices;

namespace valvivex.isin
{
    /// <summary>
    /// A server's answer in one content type (JSON, PDF, plain text), released after use.
    /// </summary>
    [ComVisible(false)]
    public interface IResponse : IResponseObject, IDisposable
    {
    }
}
