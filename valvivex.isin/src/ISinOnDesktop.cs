/*
 * Lets a COM caller pick a certificate from a local certificate store through a dialog owned by
 * the caller's window. The choice is written as XML into a stream the caller supplies.
 * SelectSuklCertificateFromLocalStore resolves the "IsinCertificates" repository and delegates to
 * SelectCertificateFromRepository. That method opens the streams, picks the output path, shows the
 * selector and writes the result. ParentWin32Window wraps an integer window handle as an
 * IWin32Window.
 */
using valvivex.lib;
using valvivex.lib.Certificates;
using valvivex.Tools;
using valvivex.isin.Tools.Xml;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace valvivex.isin
{
    /// <summary>
    /// Exposes a window handle received as an int through the WinForms IWin32Window interface.
    /// </summary>
    [ComVisible(false)]
    internal class ParentWin32Window : IWin32Window
    {
        private IntPtr hwnd;


        public ParentWin32Window(int dlgOwner)
        {
            hwnd = new IntPtr(dlgOwner);
        }

        public IntPtr Handle
        {
            get { return hwnd; }
        }
    }

    public partial class ComMainStarter
    {
        [ComVisible(true)]
        public void SelectSuklCertificateFromLocalStore(int dlgOwner, IStream pMessageXml, IStream pReturnXml,
            string caption = null, string hash = null)
        {
            try
            {
                // A new container is created on every call. The handle is passed on as the owner
                // of any dialog the repository shows.
                var certificateRepository = new ValvivexContainer().Resolve<ICertificateRepositoryFactory2>()
                    .CreateLocalCertificateRepository(dlgOwner, "IsinCertificates");

                SelectCertificateFromRepository(dlgOwner, pMessageXml, pReturnXml, certificateRepository, caption, hash);
            }
            catch (Exception e)
            {
                // Failures are not returned to the COM caller. They go to FailException, and the
                // return stream may be left unwritten.
                ValvivexContainer.FailException(e, "App_DispatcherUnhandledException",
                    new System.Diagnostics.StackTrace(true));
            }
        }

        private void SelectCertificateFromRepository(
            int dlgOwner,
            IStream pMessageXml,
            IStream pReturnXml,
            ICertificateRepository certificateRepository,
            string caption,
            string hash = null)
        {
            // A separate container instance is used for resolving the certificate UI.
            var cont = new ValvivexContainer();

            Stream streamIn = null;
            Stream streamOut = null;
            bool returnIstreamAsMemoryStream = false;
            try
            {
                // pMessageXml may be null. In that case no input stream is created.
                if (pMessageXml != null)
                {
                    streamIn = pMessageXml.CreateFromIStream();
                }

                // pReturnXml is effectively required. If it is null, streamOut stays null and
                // XmlWriter.Create throws ArgumentNullException.
                if (pReturnXml != null)
                {
                    var document = new XMLDOMDocumentManipulator(pReturnXml);
                    // An MSXML DOM document cannot take raw writes. The XML is buffered in memory
                    // and loaded into the document after writing. Any other stream is written
                    // straight through an adapter.
                    if (document.IsXMLDOMDocumentSupported())
                    {
                        streamOut = new MemoryStream();
                        returnIstreamAsMemoryStream = true;
                    }
                    else
                    {
                        streamOut = pReturnXml.CreateFromIStream();
                    }
                }

                var certsUi = cont.Resolve<IValvivexCertificateUI2>();
                var selector = certsUi.CreateCertificateSelector();
                // A thumbprint is set on the selector only when hash is non-empty.
                if (!string.IsNullOrEmpty(hash))
                {
                    selector.Thumbprint = hash;
                }
                // selectedCert is null when nothing was chosen. The result then has an empty root
                // element.
                var selectedCert = certsUi.SelectCertificateFromRepository(
                    new IntPtr(dlgOwner),
                    null,
                    selector,
                    certificateRepository,
                    caption);

                // ulozit data
                var settings = new XmlWriterSettings();
                // UTF8Encoding(false) writes the XML without a byte order mark.
                settings.Encoding = new UTF8Encoding(false);
                using (var outWrtr = XmlWriter.Create(streamOut, settings))
                {
                    // The output is SelectCertificateFromServerStoreResult with an optional
                    // SelectedCertificate child that holds one element per certificate property.
                    outWrtr.WriteStartElement("SelectCertificateFromServerStoreResult");
                    if (selectedCert != null)
                    {
                        outWrtr.WriteStartElement("SelectedCertificate");
                        outWrtr.WriteElementString("EnhancedKeyUsage", selectedCert.EnhancedKeyUsage);
                        outWrtr.WriteElementString("FriendlyName", selectedCert.FriendlyName);
                        outWrtr.WriteElementString("HasPrivateKey",
                            XmlConvert.ToString(selectedCert.HasPrivateKey));
                        outWrtr.WriteElementString("Issuer", selectedCert.Issuer);
                        outWrtr.WriteElementString("KeyUsage", selectedCert.KeyUsage);
                        // The "o" format is the ISO 8601 round-trip form, which keeps the offset
                        // and fractional seconds.
                        outWrtr.WriteElementString("NotAfter", selectedCert.NotAfter.ToString("o"));
                        outWrtr.WriteElementString("NotBefore", selectedCert.NotBefore.ToString("o"));
                        outWrtr.WriteElementString("SerialNumber", selectedCert.SerialNumber);
                        outWrtr.WriteElementString("Subject", selectedCert.Subject);
                        outWrtr.WriteElementString("Thumbprint", selectedCert.Thumbprint);
                        outWrtr.WriteEndElement();
                    }

                    outWrtr.WriteEndElement();
                }

                // The writer's using block has already finished, so streamOut holds the complete
                // XML at this point.
                streamOut.Flush();
                if (returnIstreamAsMemoryStream)
                {
                    // ToArray copies the whole buffer whatever the stream position, then the bytes
                    // are loaded into the caller's DOM document.
                    byte[] msArr = ((MemoryStream)streamOut).ToArray();
                    var doc = new XMLDOMDocumentManipulator(pReturnXml);
                    doc.SaveToXMLDOMDocument(msArr);
                }
            }
            finally
            {
                // Both streams are disposed on success and on failure.
                streamIn?.Dispose();
                streamOut?.Dispose();
            }
        }
    }
}
