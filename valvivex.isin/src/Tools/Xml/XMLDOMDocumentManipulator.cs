/*
 * Wraps a COM stream object that may also be a DOM document. IsXMLDOMDocumentSupported asks the
 * object, through QueryInterface, for the IXMLDOMDocument interface named by the IID constant.
 * SaveToXMLDOMDocument calls the object's 'load' member by late binding to hand it a byte array.
 * The two calls are independent: SaveToXMLDOMDocument does no check of its own, and InvokeMember
 * throws if the object has no 'load' member.
 */
namespace valvivex.isin.Tools.Xml
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ComVisibleAttribute(false)]
    public class XMLDOMDocumentManipulator
    {
        private const string c_IXMLDOMDocument_IID = "2933BF81-7B36-11D2-B20E-00C04F983E60";
        private readonly IStream outputXmlObject;
        private readonly Type outputXmlObjectType;

        public XMLDOMDocumentManipulator(IStream outputXmlObject)
        {
            this.outputXmlObject = outputXmlObject;
            // The runtime type is captured once and reused by every reflection call in
            // SaveToXMLDOMDocument; a null stream throws here.
            this.outputXmlObjectType = outputXmlObject.GetType();
        }

        public bool IsXMLDOMDocumentSupported()
        {
            bool isSupportedObject = false;
            // GetIUnknownForObject adds a COM reference, which the outer finally releases.
            IntPtr pUnk = Marshal.GetIUnknownForObject(outputXmlObject);
            try
            {
                Guid iid = new Guid(c_IXMLDOMDocument_IID);
                IntPtr ppvObject;
                // A non-negative HRESULT means success, and on success ppvObject holds an extra
                // reference that is released at once, since only the yes/no answer is kept.
                int qiResult = Marshal.QueryInterface(pUnk, ref iid, out ppvObject);
                try
                {
                    isSupportedObject = qiResult >= 0;
                }
                finally
                {
                    if (ppvObject != IntPtr.Zero)
                    {
                        Marshal.Release(ppvObject);
                    }
                }

            }
            finally
            {
                Marshal.Release(pUnk);
            }


            return isSupportedObject;
        }

        public void SaveToXMLDOMDocument(byte[] data)
        {
            // InvokeMember with InvokeMethod dispatches by name on the runtime type, which for a
            // COM object goes through IDispatch, with the byte array as the single argument.
            this.outputXmlObjectType.InvokeMember(
                  "load",
                  System.Reflection.BindingFlags.InvokeMethod,
                  null,
                  outputXmlObject,
                  new object[] { data });
        }
    }
}
