using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using valvivex.clickbox.Classes;

namespace valvivex.clickbox.UI.Forms
{
    /// <summary>
    /// The agreement box of the registration and tariff screens: ticking it picks the certificate
    /// the contract is signed with. It stays ticked only when a certificate was picked; the pick is
    /// handed to the registration data (Institution.CM), which the contract signing reads.
    /// </summary>
    [ComVisible(false)]
    public class CheckAgreementControl : UserControl
    {
        private readonly CheckBox chkAgree = new CheckBox();
        private readonly Label lblCertificate = new Label();
        private bool wrapCertificateInfo;
        private bool changing;

        public event EventHandler AgreementChanged;

        public CertificateManipulator certMan { get; private set; }

        public bool IsChecked => chkAgree.Checked && certMan?.certificate != null;

        /// <summary>The certificate line goes under the box (true) or beside it (false).</summary>
        public bool WrapCertificateInfo
        {
            get => wrapCertificateInfo;
            set { wrapCertificateInfo = value; LayoutParts(); }
        }

        public CheckAgreementControl()
        {
            chkAgree.AutoSize = true;
            chkAgree.Text = "Souhlasím se smlouvou a podepíšu ji svým certifikátem";
            chkAgree.CheckedChanged += OnCheckedChanged;
            lblCertificate.AutoSize = true;
            lblCertificate.ForeColor = Color.Blue;
            Controls.Add(chkAgree);
            Controls.Add(lblCertificate);
            LayoutParts();
        }

        public void BeforeShow()
        {
            changing = true;
            chkAgree.Checked = certMan?.certificate != null;
            changing = false;
            ShowCertificate();
        }

        private void OnCheckedChanged(object sender, EventArgs e)
        {
            if (changing) return;
            if (chkAgree.Checked)
            {
                var picked = new CertificateManipulator((int)ComStarter.DlgOwner, true);
                if (picked.certificate == null)
                {
                    changing = true;
                    chkAgree.Checked = false;
                    changing = false;
                }
                else
                {
                    certMan = picked;
                    if (RegistrFormControl.DataContract != null)
                        RegistrFormControl.DataContract.CM = picked;
                }
            }
            ShowCertificate();
            AgreementChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ShowCertificate()
        {
            lblCertificate.Text = chkAgree.Checked && certMan?.certificate != null
                ? certMan.Subject?.CN + " (" + certMan.certificate.NotAfter.ToShortDateString() + ")"
                : string.Empty;
        }

        private void LayoutParts()
        {
            chkAgree.Location = new Point(4, 4);
            lblCertificate.Location = wrapCertificateInfo ? new Point(22, 22) : new Point(420, 5);
        }
    }
}
