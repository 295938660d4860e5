/*
 * A base form for registration windows that adds commands to the window's system menu and handles
 * them in WndProc. The constructor inserts a separator and three entries at fixed positions; a
 * successful service login through ServisniPristupForm adds two more. The product-specific
 * constructor picks the window icon from the product id. For one product it also switches the
 * shared Localization instance to Slovak, which affects every later lookup in the process. Escape
 * closes the hosting parent form if there is one, otherwise this form.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using valvivex.clickbox.logger;
using valvivex.clickbox.Properties;
using valvivex.clickbox.UI.Forms;

namespace valvivex.clickbox
{
    [Guid("5C4F3B57-E9E1-47CD-9D90-9D5E1314C129")]
    [ComVisible(false)]
    public class RegisterFormBase : FormBase
    {
        /// <summary>
        /// Command ids of the custom system menu entries; WndProc matches WParam against them.
        /// </summary>
        public const int _OpenLogDir = 12001;
        public const int _OpenErrorLog = 12002;
        public const int _SystemLogin = 12003;
        public const int _DeleteSetting = 12004;
        public const int _Unhide = 12005;
        private readonly string idProduct;
        /// <summary>
        /// Handle of the window's system menu, kept so a later service login can insert more
        /// entries.
        /// </summary>
        private IntPtr systemMenuHandle;
        private System.ComponentModel.IContainer components;
        public FormMode Mode { get; set; }
        // Pokud je formulář registrace instituce spuštěn přes service login (vzdálenská správa)
        public string DefaultServerID { get; set; }
        public bool IsServiceLogin { get; set; }

        // Konstruktor pro loading pro settings
        public RegisterFormBase()
        {
            Icon = Resources.VALVIVEX;
            InitializeComponent();
            // Reading Handle creates the native window here, so the system menu exists and can be
            // changed inside the constructor.
            systemMenuHandle = NativeMethods.GetSystemMenu(Handle, false);
            // přidání separatoru
            NativeMethods.InsertMenu(systemMenuHandle, 5, ((int)MFlags.MF_BYPOSITION | (int)MFlags.MF_SEPARATOR), 0, string.Empty);
            NativeMethods.InsertMenu(systemMenuHandle, 6, ((int)MFlags.MF_BYPOSITION | (int)MFlags.MF_STRING), RegisterFormBase._OpenLogDir, "&Otevřít adresář s logy");
            NativeMethods.InsertMenu(systemMenuHandle, 7, ((int)MFlags.MF_BYPOSITION | (int)MFlags.MF_STRING), RegisterFormBase._OpenErrorLog, "&Otevřít error log");
            NativeMethods.InsertMenu(systemMenuHandle, 8, ((int)MFlags.MF_BYPOSITION | (int)MFlags.MF_STRING), RegisterFormBase._SystemLogin, "Systémové přihlášení");
        }

        public RegisterFormBase(string idProduct) : this()
        {
            this.idProduct = idProduct;
            // Replaces the icon set by the parameterless constructor, which runs first through
            // this().
            Icon = GetDefaultIcon();

            // aktuálně není ani czech ani slovencina podporovaná, takže se výchozí nastaví na czech.
            // Localization cultura se v raději nenastavuje explicitně, aby se to pak nevybalilo nacpu v něčem jinym na jiná místa než chceme.
            if (idProduct == Resources.PRODUCT_NAME_FOR_ADAM)
                Localization.Instance.supportLocalize = Localization.SupportLocalize.SK;
        }

        protected override void WndProc(ref Message m)
        {
            // Only messages with code 0x0112 are examined, and every message, handled or not,
            // still goes on to base.WndProc.
            if (m.Msg == 0x0112)
            {
                int id = m.WParam.ToInt32();
                switch (id)
                {
                    case RegisterFormBase._OpenLogDir:
                        Logger.OpenFolderLogs();
                        break;
                    case RegisterFormBase._OpenErrorLog:
                        // Explorer is opened only when the fail file exists in the temp folder;
                        // the /select argument opens its folder with that file highlighted.
                        string failfile = Path.Combine(Path.GetTempPath(), "clickbox_register_fail.xml");
                        if (File.Exists(failfile))
                        {
                            string argument = "/select, \"" + failfile + "\"";
                            Process.Start("explorer.exe", argument);
                        }
                        break;
                    case RegisterFormBase._SystemLogin:
                        var serviceLoginForm = new ServisniPristupForm();
                        // Overwritten on every attempt, so a cancelled later login sets it back to
                        // false.
                        IsServiceLogin = serviceLoginForm.ShowDialog() == DialogResult.OK;
                        if (IsServiceLogin)
                        {
                            NativeMethods.InsertMenu(systemMenuHandle, 9, ((int)MFlags.MF_BYPOSITION | (int)MFlags.MF_STRING), RegisterFormBase._DeleteSetting, "Smazat nastavení formuláře");
                            NativeMethods.InsertMenu(systemMenuHandle, 10, ((int)MFlags.MF_BYPOSITION | (int)MFlags.MF_STRING), RegisterFormBase._Unhide, "Zpřístupnit všechny prvky");
                        }
                        break;
                    case RegisterFormBase._DeleteSetting:
                        UIHelper.DeleteUserPreferences();
                        break;
                }
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Reached through KeyPreview whichever control has focus; when this form is hosted inside
        /// another form, Escape closes that parent instead.
        /// </summary>
        public void InstutionRegisterForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                if (ParentForm != null)
                    ParentForm.Close();
                else
                    Close();
        }

        new public void Dispose()
        {
            base.Dispose();
        }
        /// <summary>
        /// Compares idProduct with each product name by exact string equality and returns the first
        /// matching icon, or the generic icon when none matches.
        /// </summary>
        public Icon GetDefaultIcon()
        {
            if (idProduct == Resources.PRODUCT_NAME_FOR_AMICUS)
                return Properties.Resources.Amicus;
            if (idProduct == Resources.PRODUCT_NAME_FOR_PCDOKTOR)
                return Resources.Pcdoktor;
            if (idProduct == Resources.PRODUCT_NAME_FOR_PCDENT)
                return Resources.Pcdent;
            if (idProduct == Resources.PRODUCT_NAME_FOR_MEDICUS)
                return Resources.Medicus;
            if (idProduct == Resources.PRODUCT_NAME_FOR_DENTIST)
                return Resources.Dentist;
            if (idProduct == Properties.Resources.PRODUCT_NAME_FOR_ADAM)
                return Properties.Resources.adam;

            return Resources.valvivex_clickbox;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RegisterFormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(726, 678);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterFormBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Registrace nové instituce do Clickboxu";
            this.Load += new System.EventHandler(this.InstutionRegisterForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InstutionRegisterForm_KeyDown);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Brings the window to the foreground when it first loads.
        /// </summary>
        private void InstutionRegisterForm_Load(object sender, EventArgs e)
        {
            NativeMethods.SetForegroundWindow(Handle);
        }
    }
}
