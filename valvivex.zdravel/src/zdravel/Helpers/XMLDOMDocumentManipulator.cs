using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.zdravel.Helpers
{
    [ComVisible(false)]
    class XMLDOMDocumentManipulator
    {
        private const string IXMLDOMDocument_IID = "2933BF81-7B36-11D2-B20E-00C04F983E60";

        private IStream outputXmlObject;
        private Type outputXmlObjectType;

        public XMLDOMDocumentManipulator(IStream outputXmlObject)
        {
            this.outputXmlObject = outputXmlObject;
            this.outputXmlObjectType = outputXmlObject.GetType();
        }

        public bool IsXMLDOMDocumentSupported()
        {
            // check if IXMLDOMDocument interface is supported by testing its IID
            bool isXMLDOMDocument;
            // Any exception during the query is treated as not supported.
            try
            {
                // get the IUnknown interface from object
                IntPtr pIUnknown = Marshal.GetIUnknownForObject(this.outputXmlObject);
                try
                {
                    // using GUID, request the required interface index
                    Guid iidIXMLDOMDocument = new Guid(IXMLDOMDocument_IID);
                    IntPtr pIXMLDOMDocument;
                    // A non-negative HRESULT means the object implements IXMLDOMDocument. The
                    // returned pointer is released at once because only the answer is needed.
                    int result = Marshal.QueryInterface(pIUnknown, ref iidIXMLDOMDocument, out pIXMLDOMDocument);
                    try
                    {
                        isXMLDOMDocument = result >= 0;
                    }
                    finally
                    {
                        // release unmanaged references
                        if (result >= 0)
                            Marshal.Release(pIXMLDOMDocument);
                    }
                }
                finally
                {
                    // release unmanaged references
                    if (!IntPtr.Zero.Equals(pIUnknown))
                        Marshal.Release(pIUnknown);
                }
            }
            catch
            {
                // exception means that object does not support the interface
                isXMLDOMDocument = false;
            }

            return isXMLDOMDocument;
        }

        public void SaveToXMLDOMDocument(byte[] data)
        {
            // The runtime type of a COM object is only a wrapper, so this call is resolved late
            // through IDispatch. MSXML's load accepts a byte array and parses it as the document.
            object loaded = this.outputXmlObjectType.InvokeMember("load", System.Reflection.BindingFlags.InvokeMethod, null, this.outputXmlObject, new object[] { data });
            if (loaded is bool && !(bool)loaded)
                throw new InvalidOperationException("The data could not be loaded into the XML DOM document.");
        }
    }
}
