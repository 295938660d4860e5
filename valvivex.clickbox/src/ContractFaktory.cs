/*
 * Drives the contract step of an institution registration: it fetches a list of ICO values for a
 * SAP id, asks the starter to generate a contract PDF, shows that PDF in a viewer for signing,
 * then uploads the signed document and relays progress and completion. In NEW mode the constructor
 * starts a background task that fills icoContractFetchList and raises OnFetchListDownloaded, and
 * IsNeedContract later reads that list. CreateNewContract stores the registration data that
 * GenerujPdf and SendToNcc read, so it must run first. contractDocument must also be set before
 * SendToNcc. As the flow moves on, the parent control's DialogControl is switched from the PDF
 * viewer to a progress view.
 */
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI.Controls;
using valvivex.clickbox.UI.Forms;
using valvivex.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.clickbox
{
    [ComVisible(false)]
    public class ContractFaktory : IDisposable
    {
        /// <summary>
        /// Host form control. Its Starter is taken in the constructor, and its DialogControl is
        /// replaced by the PDF viewer in CreateNewContract and by the progress view in SendToNcc.
        /// </summary>
        private RegistrFormControl parentControl;

        /// <summary>
        /// Handle of the background fetch started by the constructor in NEW mode; it stays null in
        /// other modes.
        /// </summary>
        private Task fetchContract;

        #region constructor
        public ContractFaktory(RegistrFormControl parentControl, XmlDocument xmlUser, string sapId, FormMode formMode)
        {
            Logger.MethodAndTrace(new LoggerParams("CorporateSapId", sapId));
            this.starter = parentControl.Starter;
            this.xmlUser = new Xml(xmlUser);
            this.formMode = formMode;
            this.parentControl = parentControl;

            // Only NEW mode fetches the list; outside NEW mode icoContractFetchList stays empty.
            if (formMode == FormMode.NEW)
            {
                // The fetch runs on a thread-pool task, so the list fills and
                // OnFetchListDownloaded fires off the constructing thread, possibly after the
                // constructor has returned.
                fetchContract = Task.Factory.StartNew(() =>
                {
                    // A null or empty SAP id skips the fetch, so no event is raised and the list
                    // stays empty.
                    if (sapId.IsNotNullOrEmpty())
                    {
                        Logger.Method();
                        string xmlOutput = null;
                        using (XmlSimpleBuilder xmlInput = new XmlSimpleBuilder("data"))
                        {
                            xmlInput.Add("sapid", sapId);
                            // Sends the user XML together with a data element holding the sapid;
                            // the reply comes back as an XML string in xmlOutput.
                            starter.InstitutionContractFetchStr(xmlUser.OuterXml, xmlInput.ToString(), out xmlOutput);
                        }
                        using (Xml xml = new Xml(xmlOutput))
                        {
                            // An empty reply ends the task without raising OnFetchListDownloaded.
                            if (xml.IsEmpty)
                                return;

                            // Each child element of the reply root contributes the text of its ico
                            // child. Entries without one, or with an empty value, are skipped, so
                            // the list holds only non-empty strings.
                            foreach (XmlElement item in xml.DocumentElement)
                            {
                                var ico = item.SelectSingleNode("ico")?.InnerText;
                                if (ico.IsNotNullOrEmpty())
                                    icoContractFetchList.Add(ico);
                            }
                        }
                        Logger.Result(new LoggerParams("fetchContract", icoContractFetchList.Count().ToString()));
                        Logger.Info("OnFetchListDownloaded");
                        // Subscribers receive the live list object itself, not a snapshot.
                        OnFetchListDownloaded?.Invoke(this, new EventContractFetchDownload() { Count = icoContractFetchList.Count, Items = icoContractFetchList });
                    }
                });
            }

            Logger.ResultAndTrace();
        }
        #endregion

        #region public properties
        /// <summary>
        /// Filled only by the constructor's background task. IsNeedContract looks values up here
        /// and Dispose clears it.
        /// </summary>
        public List<string> icoContractFetchList { get; } = new List<string>();

        /// <summary>
        /// progress value status
        /// </summary>
        private ShowProgressCustom progress { get; set; }

        /// <summary>
        /// failed upload
        /// </summary>
        int sendContractNum = 1;

        /// <summary>
        /// service for pdf contract save and send
        /// </summary>
        private ContractUploadService contractService { get; set; }

        /// <summary>
        /// registration input pdf file from server
        /// </summary>
        private string inputFile { get; set; }

        public ViewPdfControl pdfView { get; set; }

        /// <summary>
        /// Path of the signed contract file. SendContractToNcc sends it as the filepath element, so
        /// it must be set before SendToNcc is called.
        /// </summary>
        public string contractDocument { get; set; }

        private Institution registrationData { get; set; }

        public ComStarter starter { get; private set; }

        /// <summary>
        /// User XML, wrapped once in the constructor and passed to the fetch, the PDF generation
        /// and the upload service.
        /// </summary>
        private Xml xmlUser { get; set; }

        private FormMode formMode { get; set; }

        public event EventHandler<MessageEventArgs> OnProgressMessageChange;

        public event EventHandler<EventContractFetchDownload> OnFetchListDownloaded;

        /// <summary>
        /// Raised with code 508 when PDF generation fails; the viewer's OnPdgSign is also wired to
        /// the handlers stored here.
        /// </summary>
        public event EventHandler<PdfSignArgs> OnPdfSign;

        public event EventHandler<FinishedAsyncEventArgs> OnFinished;
        #endregion

        #region public functions
        /// <summary>
        /// Answers by membership in icoContractFetchList. EDIT mode or ComStarter.IsArmy() gives
        /// false at once. Otherwise First looks for a matching entry; a match is non-empty, because
        /// the list holds only non-empty strings, so the result is false. When nothing matches,
        /// First throws and the catch returns true. Example: with the list ["123"], ico "123" gives
        /// false, while "456" or null gives true.
        /// </summary>
        internal bool IsNeedContract(string ico, FormMode formMode)
        {
            Logger.Method();
            if (formMode == FormMode.EDIT || ComStarter.IsArmy())
            {
                Logger.Result(new LoggerParams("IsNeedContract", false));
                return false;
            }
            try
            {
                var res = icoContractFetchList.First(item => item == ico);
                Logger.Result(new LoggerParams("IsNeedContract", string.IsNullOrEmpty(res)));
                return string.IsNullOrEmpty(res);
            }
            catch
            {
                Logger.Result(new LoggerParams("IsNeedContract", false));
                // contract is not in list -> problem in previous phase
                return true;
            }
        }

        /// <summary>
        /// Returns null when no contract is needed, 508 when PDF generation fails, with error XML
        /// in xmlOutput, and 0 once the viewer is shown. In the 0 and null cases xmlOutput is a
        /// bare result root.
        /// </summary>
        internal int? CreateNewContract(Institution registrationData, out string xmlOutput)
        {
            Logger.MethodAndTrace();
            int? result = 0;
            // Stored first because GenerujPdf, and later SendToNcc, read the registration fields
            // from this property.
            this.registrationData = registrationData;
            xmlOutput = Xml.Root("result").ToString();
            if (IsNeedContract(registrationData.Ico, formMode))
            {
                OnProgressMessageChange?.Invoke(this, new MessageEventArgs(Localization.GetResource("RegistrationProcess.ContractDocument")));

                // A false result means either a non-zero code from the starter or no file path in
                // its reply.
                if(!GenerujPdf(starter, xmlUser.ToString(), registrationData, out string xmlOutputPdf))
                {
                    Logger.Info(new LoggerParams("GenerujPdf", "false"));
                    using (XmlSimpleBuilder sb = new XmlSimpleBuilder("result"))
                    {
                        sb.Add("exception", "UserException");
                        sb.Add("errorCode", "509");
                        sb.Add("errorMessage", Localization.GetResource("RegistrationProcess.ContractDocException"));
                        xmlOutput = sb.ToString();
                        Logger.Result(new LoggerParams("result", 508));
                        // The failure is reported through both xmlOutput and OnPdfSign, together
                        // with the certificate, and the viewer is never created.
                        OnPdfSign?.Invoke(starter, new PdfSignArgs(508, sb.ToString(), registrationData.CM));
                        return 508;
                    }
                }

                Logger.Info(new LoggerParams("GenerujPdf", "true"));

                OnProgressMessageChange?.Invoke(this, new MessageEventArgs(Localization.GetResource("RegistrationProcess.WaitForSign")));
                // The viewer is configured from the certificate's XML, or from an empty config
                // element when there is no certificate.
                pdfView = new ViewPdfControl(registrationData.CM?.ToXml() ?? new Xml("<config/>"));
                // Adds the delegate currently stored in OnPdfSign, because delegates are
                // immutable. Handlers subscribed to OnPdfSign after this line are not reached by
                // the viewer's event, and if OnPdfSign is null nothing is attached.
                pdfView.OnPdgSign += OnPdfSign;

                pdfView.Certificate = registrationData.CM;
                // The viewer replaces the parent's dialog before it loads inputFile, the path that
                // GenerujPdf has just set.
                parentControl.DialogControl = pdfView;
                Logger.Info(new LoggerParams("pdfView", "Show"));
                pdfView.ShowView(inputFile);
                pdfView.Refresh();
            }
            else
                result = null;

            Logger.ResultAndTrace(new LoggerParams("result", result));
            return result;
        }

        /// <summary>
        /// Second phase, after signing: it puts a progress view into the parent control, which
        /// OnContractUploadChangeStatus then updates. It then starts the upload with the SAP id and
        /// ICO saved by CreateNewContract and the given uid.
        /// </summary>
        internal void SendToNcc(string uid)
        {
            Logger.MethodAndTrace();
            progress = new ShowProgressCustom("ProgressForm.About", args: Localization.GetResource("Part.Zalozeni"));
            parentControl.DialogControl = progress;
            progress.ShowProgressAbout = Localization.GetResource("RegistrationProcess.SaveContract");
            SendContractToNcc(registrationData.CorporateSapId, registrationData.Ico, uid);
            Logger.ResultAndTrace();
        }

        /// <summary>
        /// Builds the contract request from registrationData, asks the starter to create the PDF,
        /// and keeps the returned file path in inputFile. Returns true only when the starter
        /// returns 0 and the reply has a non-empty result/file.
        /// </summary>
        internal bool GenerujPdf(ComStarter starter, string xmlUser, Institution vstupniData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("vstupniData", vstupniData.ToString()));
            Logger.Info(new LoggerParams("cm", vstupniData.CM?.ToString()));
            // Cleared first so that a failed call never leaves the previous contract's path for
            // the viewer.
            inputFile = null;
            string sXmlInput = null;
            xmlOutput = null;
            using (XmlSimpleBuilder data = new XmlSimpleBuilder("data"))
            {
                data.Add("ico", registrationData.Ico);
                data.Add("nazev", registrationData.Zarizeni);
                data.Add("sidlo", registrationData.Sidlo);
                data.Add("emailregistracni", registrationData.EmailContact);
                // The tariff is sent as its numeric enum value. The price text below depends on
                // the same tariff, with "0" for any tariff other than Plus or Profi.
                data.Add("tarif", (int)registrationData.TarifEnum);

                switch (registrationData.TarifEnum)
                {
                    case TarifEnum.Plus:
                        data.Add("cena", "60");
                        break;
                    case TarifEnum.Profi:
                        data.Add("cena", "dle platné smlouvy v");
                        break;
                    default:
                        data.Add("cena", "0");
                        break;
                }
                // Signature fields are added only when the certificate has a subject; otherwise
                // the request carries none.
                if(registrationData.CM?.Subject != null)
                {
                    data.Add("podpisposkytovatel", "Petra Nováková");
                    data.Add("podpisuzivatelcn", registrationData.CM.Subject.CN);
                    data.Add("podpisuzivatelo", registrationData.CM.Subject.O);
                    data.Add("podpisuzivatelsn", registrationData.CM.Subject.SerialNumber);
                }
                sXmlInput = data.ToString();
            }
            Xml xmlUserDoc = new Xml(xmlUser);
            // Retry back-off: sendContractNum starts at 1 and grows on each call until a success
            // resets it. The timeout read from the user XML (30000 when absent) is multiplied by
            // it, so the first call uses 30000 and the next after a failure uses 60000. From the
            // third consecutive call on, the count stays at 3 and the timeout is sent unchanged.
            // Each call parses xmlUser afresh, so the products never compound.
            if (sendContractNum < 3)
            {
                int timeout = xmlUserDoc.SelectSingleValue("timeout").ToInt(30000).GetValueOrDefault(30000);
                timeout *= sendContractNum;
                xmlUserDoc.InsertUpdateChild("timeout", timeout);
                sendContractNum++;
            }
            int res = starter.InstitutionContractNew(xmlUserDoc.OuterXml, sXmlInput, out string contractOutput);
            if (res == 0)
            {
                // A success resets the counter, so the next contract starts again at the base
                // timeout.
                sendContractNum = 1;
                using (Xml xml = new Xml(contractOutput))
                {
                    inputFile = xml.SelectSingleNode("result/file")?.InnerText;
                }
            }
            else 
                return false;

            Logger.ResultAndTrace(new LoggerParams("result", inputFile));
            return !string.IsNullOrEmpty(inputFile);
        }

        /// <summary>
        /// Builds the upload request (sapid, ico, filepath from contractDocument, and uid) and
        /// hands it to a new ContractUploadService. Progress and completion come back through the
        /// two handlers below.
        /// </summary>
        public void SendContractToNcc(string sapId, string ico, string uid)
        {
            Logger.MethodAndTrace();
            using (var data = Xml.Root("data"))
            {
                // A null SAP id is sent as the text "null".
                data.InsertChild("sapid", sapId ?? "null", true);
                data.InsertChild("ico", ico, true);
                data.InsertChild("filepath", contractDocument, true);
                data.InsertChild("uid", uid, true);

                contractService = new ContractUploadService(xmlUser, data);
                // Removing a handler before adding it keeps a single subscription of each handler
                // on this service instance.
                contractService.OnStatusChange -= OnContractUploadChangeStatus;
                contractService.OnStatusChange += OnContractUploadChangeStatus;

                contractService.OnFinished -= ContractService_OnFinished;
                contractService.OnFinished += ContractService_OnFinished;

                // The request XML is disposed when this using block ends, right after SendToNcc
                // returns.
                contractService.SendToNcc();
            }
            Logger.ResultAndTrace();
        }

        /// <summary>
        /// Re-raises the service's result with this object as the sender.
        /// </summary>
        private void ContractService_OnFinished(object sender, FinishedAsyncEventArgs e)
        {
            OnFinished?.Invoke(this, e);
        }

        #region event functions
        /// <summary>
        /// Mirrors each status description into the progress view. SendToNcc creates that view, so
        /// these updates assume the upload was started through SendToNcc.
        /// </summary>
        private void OnContractUploadChangeStatus(object sender, AsyncChangeStatusArgs e)
        {
            progress.ShowProgressAbout = e.Description;
            // On completion the handlers are detached before the service is disposed, and
            // OnFinished is raised with result code 0, false and no data.
            if (e.IsCompleted)
            {
                contractService.OnFinished -= ContractService_OnFinished;
                contractService.OnStatusChange -= OnContractUploadChangeStatus;
                contractService.Dispose();
                ContractService_OnFinished(this, new FinishedAsyncEventArgs(0, false, null));
            }
        }
        #endregion

        /// <summary>
        /// Sends the signing certificate's issuer, serial number, expiry, thumbprint and subject
        /// names to ContractService and returns its XML reply. Any exception is logged and yields
        /// null.
        /// </summary>
        internal string PushContractSignature(Classes.CertificateManipulator certificate)
        {
            Logger.Method();
            string xmlOutput = null;
            try
            {
                // Without a loaded certificate the text fields are empty, and validTo falls back
                // to the current local time in the form yyyy-MM-ddTHH:mm:ss.
                var xmlSend = new XDocument();
                xmlSend.Add(new object[]
                {
                    new XElement("data", new object[] {
                        new XElement("issuer", certificate.certificate?.Issuer ?? ""),
                        new XElement("serial", certificate.certificate?.SerialNumber ?? ""),
                        new XElement("validTo", (certificate.certificate?.NotAfter ?? DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss")),
                        new XElement("fingerprint", certificate.certificate?.Thumbprint ?? ""),
                        new XElement("subject",  new object[] {
                            new XElement("cn", certificate.Subject.CN ),
                            new XElement("ou",  certificate.Subject.OU ),
                            new XElement("o", certificate.Subject.O)
                        })
                    })
                });
                // The XDocument is converted to an XmlDocument, wrapped, and passed both to the
                // service constructor and to PutContractSignature.
                var jsonInput = new Xml(global::valvivex.Tools.Xml.XmlTool.ToXmlDocument(xmlSend));
                using (var service = new ContractService(xmlUser, jsonInput))
                {
                    service.PutContractSignature(jsonInput, out xmlOutput);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
            }
            Logger.Result();
            return xmlOutput;
        }
        #endregion

        #region IDispose implementation
        /// <summary>
        /// Disposes the viewer and the registration data and empties the fetched list. The upload
        /// service is disposed in OnContractUploadChangeStatus instead.
        /// </summary>
        public void Dispose()
        {
            pdfView?.Dispose();
            registrationData?.Dispose();
            icoContractFetchList.Clear();
        }
        #endregion
    }
}
