/*
 * Event data carrying a signing result code, its XML output and the certificate; ContractFaktory
 * raises it on PDF failure and passes it on from the PDF viewer.
 */
using valvivex.clickbox.Classes;
using System;
using System.Runtime.InteropServices;

namespace valvivex.clickbox
{
    [ComVisible(false)]
    public class PdfSignArgs : EventArgs
    {
        public PdfSignArgs(int result, string xmlOutput, CertificateManipulator certificate)
        {
            this.Result = result;
            this.XmlOutput = xmlOutput;
            this.Certificate = certificate;
        }

        public int Result { get; set; }
        public string XmlOutput { get; set; }
        public CertificateManipulator Certificate { get; private set; }
    }
}
