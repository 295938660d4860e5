/*
 * Shows a registration error. The errorMessage setter turns an XML error document into the detail
 * label's text; that document is either passed in or built from an exception plus existing XML.
 * Each button disables both buttons and raises ButtonOkClick or ButtonCancelClick for the host to
 * act on. ToString and ToXml build a separate default result document carrying an error code and
 * message.
 */
using valvivex.Tools.Xml;
using System;
using System.Windows.Forms;
using System.Xml;
using valvivex.clickbox.Tools;
using valvivex.clickbox.logger;
using valvivex.clickbox.UI.Controls;


namespace valvivex.clickbox
{
    public partial class RegistrationErrorControl : UserControl, IRegistrStepControl
    {
        public event EventHandler ButtonOkClick;
        public event EventHandler ButtonCancelClick;

        /// <summary>
        /// Designer text is replaced with localized resources; both other constructors chain here
        /// first.
        /// </summary>
        public RegistrationErrorControl()
        {
            this.InitializeComponent();
            this.btnClose.Text = Localization.GetResource("ErrorControl.btnClose");
            this.btnRepair.Text = Localization.GetResource("ErrorControl.btnRepair");
            this.lblError.Text = Localization.GetResource("ErrorControl.Label");
        }
        public RegistrationErrorControl(XmlDocument xmlDocument) : this()
        {
            this.errorMessage = xmlDocument;
        }
        public RegistrationErrorControl(Exception exc, string existXml) : this()
        {
            this.errorMessage = this.BuildXmlError(exc, existXml);
        }

        /// <summary>
        /// Starts from existXml and appends a message element with the exception text only when the
        /// builder is not empty. The setter's fallback later reads a message child of the root when
        /// there are no originalErrors or errorInnerText.
        /// </summary>
        private XmlDocument BuildXmlError(Exception e, string existXml)
        {
            using (var xmlBuilder = new Tools.XmlSimpleBuilder(new Xml(existXml)))
            {
                if (!xmlBuilder.IsEmpty())
                {
                    xmlBuilder.Add("message", e.Message);
                }
                return XmlTool.ToXmlDocument(xmlBuilder.doc);
            }
        }


        private XmlDocument _errorMessage { get; set; }

        public XmlDocument errorMessage
        {
            get
            {
                return this._errorMessage;
            }
            set
            {
                string s = System.Environment.NewLine;
                this._errorMessage = value;

                // A null document clears the label instead of reading nodes.
                if (value != null)
                {
                    string errorCode = value.SelectSingleNode("result/errorCode")?.InnerText;
                    string errorMessage = value.SelectSingleNode("result/errorMessage")?.InnerText;

                    this.lblDetail.Text = string.Format("{0}{1}{1}", errorMessage, s);
                    // Example: errorMessage is "Invalid data" and two originalErrors/errors
                    // entries have messages "A" and "B". The label then reads "Invalid data", two
                    // newlines, "A", newline, "B", newline, since each entry contributes only its
                    // message.
                    if (value.SelectSingleNode("result/originalErrors") != null)
                    {
                        foreach (XmlElement error in value.SelectNodes("result/originalErrors/errors"))
                        {
                            string fieldName = error.SelectSingleNode("fieldName")?.InnerText;
                            string message = error.SelectSingleNode("message")?.InnerText;
                            this.lblDetail.Text += string.Format("{1}{2}", fieldName, message, Environment.NewLine);
                        }
                    }
                    else
                    {
                        // Without originalErrors, the text built above is kept only if the root
                        // has neither errorInnerText nor message. Otherwise the first of these
                        // found replaces it entirely.
                        if (value.DocumentElement.SelectSingleNode("errorInnerText") != null)
                            this.lblDetail.Text = value.DocumentElement.SelectSingleNode("errorInnerText").InnerText;
                        else if (value.DocumentElement.SelectSingleNode("message") != null)
                            this.lblDetail.Text = value.DocumentElement.SelectSingleNode("message").InnerText;
                    }
                }
                else
                    this.lblDetail.Text = "";
            }
        }

        /// <summary>
        /// The Ok flag maps to btnClose and the Cancel flag to btnRepair, matching the events their
        /// clicks raise.
        /// </summary>
        public bool IsButtonOkVisable
        {
            get { return this.btnClose.Visible; }
            set { this.btnClose.Visible = value; }
        }
        public bool IsButtonCancelVisable
        {
            get { return this.btnRepair.Visible; }
            set { this.btnRepair.Visible = value; }
        }


        /// <summary>
        /// Builds a fresh result document with default empty or false fields plus the given code
        /// and message; it does not read the displayed errorMessage.
        /// </summary>
        public string ToString(int errorCode, string internalErrorMessage)
        {
            using (Tools.XmlSimpleBuilder errInfo = new Tools.XmlSimpleBuilder("result", ""))
            {
                errInfo.Add("cgmnumber", "");
                errInfo.Add("life-registered", "false");
                errInfo.Add("superpin-activated", "false");
                errInfo.Add("clickbox-activationlink", "false");
                errInfo.Add("life-activated", "false");
                errInfo.Add("vxinstitutionuid", "");
                errInfo.Add("superpin", "");
                errInfo.Add("institutionkey", "");
                errInfo.Add("internalError", errorCode.ToString());
                errInfo.Add("internalErrorMessage", internalErrorMessage);
                return errInfo.ToString();
            }
        }
        /// <summary>
        /// Parses that same text again and returns the Xml object as the XmlDocument.
        /// </summary>
        public XmlDocument ToXml(int errorCode, string internalErrorMessage)
        {
            return new Xml(this.ToString(errorCode, internalErrorMessage));
        }


        /// <summary>
        /// Both buttons are disabled before the event fires, so a second click cannot raise it
        /// again. Nothing here re-enables them; that is left to whoever handles the event.
        /// </summary>
        private void btnRepair_Click(object sender, EventArgs e)
        {
            this.btnRepair.Enabled = false;
            this.btnClose.Enabled = false;
            this.ButtonCancelClick?.Invoke(sender, e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.btnRepair.Enabled = false;
            this.btnClose.Enabled = false;
            this.ButtonOkClick?.Invoke(sender, e);
        }


        private void RegistrationErrorControl_Load(object sender, EventArgs e)
        {

        }
    }
}
