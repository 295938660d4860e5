/*
 * Wraps the registration control in a standalone dialog, passing XML in and out. The full
 * constructor turns on full logging, initialises the control, closes the form if that fails and
 * shows the account name field only for test accounts. Both ShowDialog overloads prepare the
 * control before opening. On closing, unsaved edits produce a user cancel result, and DisposedXml
 * returns the control's XmlOutput.
 */
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;
using System;
using System.Windows.Forms;

namespace valvivex.clickbox.UI.Forms
{
    public partial class RegisterFormStandalone : RegisterFormBase, IRegisterForm
    {
        private const int WM_SYSCOMMAND = 0x0112;

        public int ErrorCode { get; private set; }
        public FormType FormType => FormType.STANDALLONE;

        public RegisterFormStandalone(string idProduct)
            : base(idProduct)
        {
            InitializeComponent();
        }

        public RegisterFormStandalone(ComStarter starter, string xmlUser, string xmlInput, FormMode formMode, Services.AliveWrapper aliveWrapper)
            : this(ComStarter.Core.AisType)
        {
            // Full logging is switched on for every standalone form, before the control is
            // initialised.
            LoggerSettings.Settings.FullLog();

            Mode = formMode;

            if (!regForm.Initalize(starter, xmlUser, xmlInput, formMode, aliveWrapper))
            {
                // Clearing IsEdited lets Close skip the confirmation prompt and the user cancel
                // result.
                regForm.IsEdited = false;
                Close();
            }

            if (regForm != null)
            {
                regForm.institutionDetail.AccountName.Visible = regForm.Contract.TestAccount;
            }
        }
        public void addedDoctorFromXml(string extendedSourceXml)
        {
            if (regForm != null)
                regForm.AddedDoctorFromXml(extendedSourceXml);
        }
        public int fromXml(string sourceXml)
        {
            return (regForm != null) ? regForm.FromXml(sourceXml) : -4;
        }
        public new string ToString()
        {
            return (regForm != null) ? regForm.ToString() : "<result></result>";
        }

        private void RegisterFormFromAis_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The designer sets IsEdited to true at start, so unless the control clears it,
            // closing asks for confirmation, and answering No keeps the form open.
            if (regForm.IsEdited &&
               MessageBox.Show(Localization.GetResource("Dialog.Question.CancelRegistration"),
                        Localization.GetResource("Dialog.Caption.Question"), MessageBoxButtons.YesNo,
                       MessageBoxIcon.Exclamation) == DialogResult.No)
            {
                e.Cancel = true;
            }
            else
            {
                // closing without save
                if (regForm.IsEdited)
                {
                    // Unlike the AIS form, this handler does not turn a recorded exception into a
                    // result; it writes only a user cancel.
                    Logger.Info((Mode == FormMode.Registration ? "Registrace" : "Editace ") + " instituce zrušena uživatelem bez uložení změn.");
                    regForm.SetResultXml(Xml.Cancel("UserCancel", null).ToString());
                }
            }
        }
        /// <summary>
        /// Both overloads hide the Form methods with new, so BeforeShowDialog runs only when the
        /// call goes through a RegisterFormStandalone reference.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            regForm.BeforeShowDialog();

            return base.ShowDialog();
        }
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            regForm.BeforeShowDialog();

            return base.ShowDialog(owner);
        }

        public string DisposedXml()
        {
            return regForm.XmlOutput;
        }

        private void regForm_Load(object sender, EventArgs e)
        {

        }

        private void RegisterFormStandalone_KeyDown(object sender, KeyEventArgs e)
        {
            if (IsDisposed == true)
            {
                return;
            }

            if ((e.Control && ((e.Alt) && (e.KeyCode == Keys.I))) == true)
            {
                regForm.Contract.TestAccount = ((regForm.Contract != null) && (regForm.Contract.TestAccount == false));
                regForm.TestAccount = regForm.Contract.TestAccount;
            }

            if (e.Control && e.Alt && e.KeyCode == Keys.U)
            {
                regForm.institutionDetail.Unhide();
                regForm.customerDetail.Unhide();                
            }
        }
        protected override void WndProc(ref Message m)
        {
            // A system command whose parameter equals the base class's _Unhide value reveals the
            // same fields as Ctrl+Alt+U, and normal handling then continues.
            if (m.Msg == WM_SYSCOMMAND && m.WParam.ToInt32() == _Unhide)
            {
                regForm.institutionDetail.Unhide();
                regForm.customerDetail.Unhide();
            }
            base.WndProc(ref m);
        }

        bool IRegisterForm.IsDisposed => IsDisposed;
    }
}
