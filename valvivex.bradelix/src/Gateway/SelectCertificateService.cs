/*
 * Bridges COM callers to a local certificate picker and returns the choice as an XML string. The
 * IStream overload reads the input XML into a string, delegates to the string overload and writes
 * the result back into the output stream. The string overload resolves a repository factory,
 * creates a local certificate repository for the owner window, and then calls
 * SelectCertificateFromRepository. That method parses or creates a selector, shows the picker and
 * serializes the chosen certificate to UTF-8 XML. Exceptions are logged, and the result is left
 * null.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using valvivex.lib;
using valvivex.lib.Certificates;
using System;
using System.Dynamic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.Gateway
{
    [ComVisible(false)]
    class SelectCertificateService : IDisposable
    {
        public bool Disposed { get; private set; } = false;

        public void Dispose()
        {
            if (Disposed) return;

            Disposed = true;
        }

        [ComVisible(false)]
        internal void SelectCertificateFromLocalStorege(int dlgOwner,
            System.Runtime.InteropServices.ComTypes.IStream pMessageXml,
            System.Runtime.InteropServices.ComTypes.IStream pReturnXml)
        {
            string returnXml = null;

            SelectCertificateFromLocalStorege(dlgOwner, ConverterAdapter.ToString(pMessageXml), out returnXml);

            pReturnXml.ToIStream(returnXml);
        }


        [ComVisible(false)]
        internal void SelectCertificateFromLocalStorege(int dlgOwner, string pMessageXml, out string pReturnXml)
        {
            // Assigned before the try block, so any exception below leaves the caller with null.
            pReturnXml = null; 

            try
            {
                Logger.Method();

                ValvivexContainer valvivexContainer = new ValvivexContainer();
                ICertificateRepositoryFactory2 factory = valvivexContainer.Resolve<ICertificateRepositoryFactory2>();
                factory.CreateLocalCertificateRepository(dlgOwner, "IsinCertificates");
                SelectCertificateFromRepository(dlgOwner, pMessageXml, out pReturnXml);

                Logger.Result();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }


        }

        /// <summary>
        /// Abstract method pro lokální a centrální repo. podle parametrů
        /// </summary>
        /// <param name="dlgOwner"></param>
        /// <param name="pMessageXml"></param>
        /// <param name="pReturnXml"></param>
        [ComVisible(false)]
        internal void SelectCertificateFromRepository(int dlgOwner, string pMessageXml, out string pReturnXml)
        {
            ValvivexContainer valvivexContainer = new ValvivexContainer();
            System.IO.Stream stream = new System.IO.MemoryStream();
            pReturnXml = null;

            try
            {
                var CertificateUI = valvivexContainer.Resolve<IValvivexCertificateUI2>();

                ICertificateSelector csel = null;
                // Null or empty input falls back to a default selector instead of parsing.
                if (pMessageXml.IsNotNullOrEmpty())
                    csel = CertificateUI.LoadCertificateSelector(pMessageXml);
                else
                    csel = CertificateUI.CreateCertificateSelector();

                // The integer owner is wrapped as a window handle for the picker dialog.
                ICertificateDescriptor cd = CertificateUI.SelectCertificateFromPersonalStore(new IntPtr(dlgOwner), csel);

                XmlWriterSettings settings = new XmlWriterSettings();
                // Passing false omits the byte order mark, so the decoded string does not begin
                // with U+FEFF.
                settings.Encoding = new UTF8Encoding(false);

                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    writer.WriteStartElement("SelectCertificateFromServerStoreResult");

                    // When no descriptor comes back, the output is only the XML declaration
                    // followed by an empty SelectCertificateFromServerStoreResult element.
                    if (cd != null)
                    {
                        writer.WriteStartElement("SelectedCertificate");

                        writer.WriteElementString("EnhancedKeyUsage", cd.EnhancedKeyUsage);
                        writer.WriteElementString("FriendlyName", cd.FriendlyName);
                        // XmlConvert writes lowercase "true" or "false".
                        writer.WriteElementString("HasPrivateKey", XmlConvert.ToString(cd.HasPrivateKey));
                        writer.WriteElementString("Issuer", cd.Issuer);
                        writer.WriteElementString("KeyUsage", cd.KeyUsage);
                        // The "o" round-trip format keeps fractional seconds and the kind or
                        // offset information.
                        writer.WriteElementString("NotAfter", cd.NotAfter.ToString("o"));
                        writer.WriteElementString("NotBefore", cd.NotBefore.ToString("o"));
                        writer.WriteElementString("SerialNumber", cd.SerialNumber);
                        writer.WriteElementString("Subject", cd.Subject);
                        writer.WriteElementString("Thumbprint", cd.Thumbprint);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                // Disposing the writer at the end of the using block already pushed all output
                // into the stream. ToArray returns every written byte regardless of the stream's
                // current position.
                stream.Flush();
                byte[] stringAsBytes = ((MemoryStream)stream).ToArray();
                pReturnXml = Encoding.UTF8.GetString(stringAsBytes);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            finally
            {
                // Runs on both the success and the failure path.
                stream?.Dispose();
            }
        }

    }
}
