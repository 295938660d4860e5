/*
 * Lets a user pick a certificate in a dialog owned by a given window handle, and returns the
 * choice as a UTF-8 XML string. The IStream overload reads the request stream into a string, runs
 * the string overload, and writes its result into the return stream. The string path first has a
 * container-resolved factory create a local certificate repository. It then shows the selection
 * dialog through SelectCertificateFromRepository and serializes the chosen certificate's fields.
 * Exceptions are logged and not rethrown, so on failure the result string stays null instead of an
 * exception reaching the caller.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using valvivex.lib;
using valvivex.lib.Certificates;
using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Xml;

namespace valvivex.bradelix.Modules.Gateway
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class SelectCertificateService : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose; any later call returns early because of it.
        /// </summary>
        public bool Disposed { get; private set; }

        public void Dispose()
        {
            if (Disposed) { return; }
            Disposed = true;
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        internal void SelectCertificateFromLocalStorege(int dlgOwner, IStream pMessageXml, IStream pReturnXml)
        {
            string tmpResult;
            // tmpResult stays null if the string overload fails, and it is still handed to
            // ToIStream.
            SelectCertificateFromLocalStorege(dlgOwner, ConverterAdapter.ToString(pMessageXml), out tmpResult);
            ConverterAdapter.ToIStream(pReturnXml, tmpResult);
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        internal void SelectCertificateFromLocalStorege(int dlgOwner, string pMessageXml, out string pReturnXml)
        {
            // An out parameter has to be assigned before any exit, including the path through the
            // catch, so it starts as null.
            pReturnXml = null;
            try
            {
                Logger.Method();
                ValvivexContainer cont = new ValvivexContainer();
                ICertificateRepositoryFactory2 repository = cont.Resolve<ICertificateRepositoryFactory2>();
                // Runs before the selection; if it throws, the dialog is never shown and
                // pReturnXml stays null.
                repository.CreateLocalCertificateRepository(dlgOwner, "IsinCertificates");
                SelectCertificateFromRepository(dlgOwner, pMessageXml, out pReturnXml);
                Logger.Result();
            }
            catch (Exception ex)
            {                
                // The exception is logged with false as the second argument and is swallowed here.
                Logger.Exception(ex, false);
            }
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        internal void SelectCertificateFromRepository(int dlgOwner, string pMessageXml, out string pReturnXml)
        {
            ValvivexContainer cont = new ValvivexContainer();
            // Declared outside the try so the finally block can dispose it on both the success
            // path and the failure path.
            Stream ms = new MemoryStream();
            pReturnXml = null;
            try
            {
                IValvivexCertificateUI2 ui = cont.Resolve<IValvivexCertificateUI2>();
                ICertificateSelector cf = null;
                // A null or empty request gives a default selector from CreateCertificateSelector;
                // otherwise the selector is loaded from the request XML.
                cf = Helper.IsNotNullOrEmpty(pMessageXml) ? ui.LoadCertificateSelector(pMessageXml) : ui.CreateCertificateSelector();        
                // When this returns null, the output is only an empty
                // SelectCertificateFromServerStoreResult element with no SelectedCertificate
                // child.
                ICertificateDescriptor cd = ui.SelectCertificateFromPersonalStore(new IntPtr(dlgOwner), cf);
                Stream outputStream = ms;
                // UTF8Encoding(false) writes no byte order mark, so the string decoded below does
                // not begin with a BOM character.
                XmlWriterSettings settings = new XmlWriterSettings()
                {
                    Encoding = new UTF8Encoding(false),
                };
                // Disposing the writer at the end of this block flushes everything into ms before
                // its bytes are read.
                using (XmlWriter writer = XmlWriter.Create(outputStream, settings))
                {
                    writer.WriteStartElement("SelectCertificateFromServerStoreResult");
                    if (cd != null)
                    {
                        writer.WriteStartElement("SelectedCertificate");

                        writer.WriteElementString("EnhancedKeyUsage", cd.EnhancedKeyUsage);
                        writer.WriteElementString("FriendlyName", cd.FriendlyName);
                        // XmlConvert gives the lowercase XML boolean form, "true" or "false".
                        writer.WriteElementString("HasPrivateKey", XmlConvert.ToString(cd.HasPrivateKey));
                        writer.WriteElementString("Issuer", cd.Issuer);
                        writer.WriteElementString("KeyUsage", cd.KeyUsage);
                        // The "o" format is the ISO 8601 round-trip form, which keeps fractional
                        // seconds and any offset or UTC marker.
                        writer.WriteElementString("NotAfter", cd.NotAfter.ToString("o"));
                        writer.WriteElementString("NotBefore", cd.NotBefore.ToString("o"));
                        writer.WriteElementString("SerialNumber", cd.SerialNumber);
                        writer.WriteElementString("Subject", cd.Subject);
                        writer.WriteElementString("Thumbprint", cd.Thumbprint);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();

                }
                ms.Flush();
                byte[] tmpResult = ((MemoryStream)ms).ToArray();
                // Decoded as UTF-8 to match the encoding the writer used.
                pReturnXml = Encoding.UTF8.GetString(tmpResult);
            }
            catch (Exception ex)
            {
                // Logged without rethrowing; pReturnXml keeps the null assigned above.
                Logger.Exception(ex, false);
            }
            finally
            {
                if (ms != null)
                    ms.Dispose();
            }
        }
    }


}
