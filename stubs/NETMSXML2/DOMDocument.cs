// Stand-in for the MSXML 6 interop assembly NETMSXML2: the DOM document a COM host may hand in
// where an IStream is expected. Only the member the libraries read.
using System.Runtime.InteropServices;

namespace NETMSXML2
{
    [ComImport]
    [Guid("2933BF95-7B36-11D2-B20E-00C04F983E60")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DOMDocument
    {
        /// <summary>The document as XML text.</summary>
        [DispId(27)]
        string xml { get; }
    }
}
