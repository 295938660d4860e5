/*
 * Wraps the registration control in a dialog for the AIS caller, passing XML in and out. The full
 * constructor initialises the control and closes the form if that fails. Callers then load data
 * through fromXml or addedDoctorFromXml, open the form with ShowDialog and read the result XML. On
 * closing, the form writes a cancel result into the control when edits or an exception are
 * pending.
 */
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;
using System;
using System.Windows.Forms;

namespace valvivex.clickbox.UI.Forms
{
    public partial class RegisterFormFromAis : RegisterFormBase, IRegisterForm
    {
        private const int WM_SYSCOMMAND = 0x0112;

        public int ErrorCode { get; private set; }
        public FormType FormType => FormType.AIS;

        public bool IsDispose { get; private set; }

        public RegisterFormFromAis( string idProduct)
            : base(idProduct)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The product id handed to the base is always ComStarter.Core.AisType, whatever starter is
        /// passed.
        /// </summary>
        public RegisterFormFromAis(ComStarter starter, string xmlUser, string xmlInput, FormMode formMode, Services.AliveWrapper aliveWrapper = null)
            : this(ComStarter.Core.AisType)
        {
            Mode = formMode;

            if (!regForm.Initalize(starter, xmlUser, xmlInput, formMode, aliveWrapper))
            {
                // Clearing IsEdited lets the closing handler skip the confirmation prompt.
                regForm.IsEdited = false;
                IsDispose = true;
                Close();
            }
        }
        public void addedDoctorFromXml(string extendedSourceXml)
        {
            if (regForm != null)
                regForm.AddedDoctorFromXml(extendedSourceXml);
        }
        public int fromXml(string sourceXml)
        {
            // Returns -4 when there is no control, and otherwise whatever the control's parser
            // returns.
            return (regForm != null) ? regForm.FromXml(sourceXml) : -4;
        }
        public new string ToString()
        {
            return (regForm != null) ? regForm.ToString() : Xml.Root("result").ToString();
        }

        private void RegisterFormFromAis_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (regForm.IsEdited &&
               MessageBox.Show(Localization.GetResource("Dialog.Question.CancelRegistration"),
                        Localization.GetResource("Dialog.Caption.Question"), MessageBoxButtons.YesNo,
                       MessageBoxIcon.Exclamation) == DialogResult.No)
            {
                e.Cancel = true;
            }
            else
            {
                // A recorded exception takes precedence over edits: a UserException becomes an
                // Application cancel and any other exception an Exception cancel, each carrying
                // its message. With neither, the result XML stays as the control set it.
                if (regForm.IsEdited || (regForm.LastException != null))
                {
                    if (regForm.LastException != null)
                    {
                        if (regForm.LastException is UserException)
                            regForm.SetResultXml(Xml.Cancel("Application", regForm.LastException.Message).ToString());
                        else
                            regForm.SetResultXml(Xml.Cancel("Exception", regForm.LastException.Message).ToString());
                    }
                    else
                    {
                        Logger.Info((Mode == FormMode.Registration ? "Registrace" : "Editace ") + " instituce zrušena uživatelem bez uložení změn.");
                        regForm.SetResultXml(Xml.Cancel("UserCancel", null).ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Like ToString, this method hides the Form method instead of overriding it, so
        /// BeforeShowDialog runs only when the call goes through this type.
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            regForm.BeforeShowDialog();

            return base.ShowDialog(owner);
        }

        private void RegisterFormFromAis_KeyDown(object sender, KeyEventArgs e)
        {
            if (IsDisposed == true)
            {
                return;
            }

            if ((e.Control && ((e.Alt) && (e.KeyCode == Keys.I))) == true)
            {
                regForm.institutionDetail.IsInternalAccount = !regForm.institutionDetail.IsInternalAccount;
            }

            if (e.Control && e.Alt && e.KeyCode == Keys.U)
            {
                regForm.institutionDetail.Unhide();
                regForm.customerDetail.Unhide();
                regForm.tarifDetail.IsServiceLogin = true;
            }
        }

        public string DisposedXml()
        { 
            return regForm.ToString();
        }

        /// <summary>
        /// A system command whose parameter equals the base class's _Unhide value reveals the same
        /// fields as Ctrl+Alt+U but leaves service login unchanged. The message is then passed on
        /// to the base.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_SYSCOMMAND && m.WParam.ToInt32() == _Unhide)
            {
                regForm.institutionDetail.Unhide();
                regForm.customerDetail.Unhide();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// The interface's IsDisposed reports the form's own disposed state, not the IsDispose
        /// flag.
        /// </summary>
        bool IRegisterForm.IsDisposed => IsDisposed;
    }
}
