/*
 * Runs the waiting window for an NIA login. Login opens either the dedicated browser helper or the
 * shell's default browser for the given URL, then starts a 1.5 s timer. On each tick, CheckStav
 * asks the tenant API for the state of the UUID. When the state is OK, getToken fetches the token.
 * The form closes once polling ends, the browser window goes away, or an error occurs. Callers
 * read the outcome from IsLogin, LastErrorMessage, StatusCode and Token, and must call Login
 * before showing the form, because only Login enables the timer.
 */
using valvivex.nia.logger;
using System;
using valvivex.nia.extended;
using Diagnostics = System.Diagnostics;
using Forms = System.Windows.Forms;

namespace valvivex.nia
{
    /// <summary>
    /// Okno pro čekání
    /// </summary>
    public class WaitForm : Forms.Form
    {
        /// <summary>
        /// User settings document: each tick builds the API client from it, and Login writes
        /// Timeout into it; a null or empty document during polling is treated as an aborted login.
        /// </summary>
        private extended.Xml xmlUser { get; set; }

        /// <summary>
        /// Null when the shell browser was used, so every branch that touches the browser process
        /// checks it first.
        /// </summary>
        private VALVIVEXBrowserHelper web;

        public WaitForm(extended.Xml xmlUser)
        {
            Logger.Method();
            InitializeComponent();
            this.xmlUser = xmlUser;
        }

        ~WaitForm() { Logger.Result(); }

        /// <summary>
        /// Set by Login and used to build both the stav/{UUID} and token/{UUID} request paths.
        /// </summary>
        private Guid UUID { get; set; }

        /// <summary>
        /// Returns false only when the dedicated browser fails to show, leaving IsLogin false and a
        /// message in LastErrorMessage; otherwise it starts polling and returns true.
        /// </summary>
        public bool Login(Guid uuid, string urlForBrowser)
        {
            Logger.Method();
            this.UUID = uuid;
            // A missing VALVIVEXBrowser setting counts the same as "1", so the dedicated browser
            // is the default and only an explicit other value falls back to the shell.
            if (xmlUser.DocumentElement.SelectSingleNode("VALVIVEXBrowser") == null
                || xmlUser.SelectSingleValue("VALVIVEXBrowser") == "1")
            {
                web = new VALVIVEXBrowserHelper();
                lblAbout.Dock = Forms.DockStyle.Fill;
            }
            else
            {
                Diagnostics.Process.Start(new Diagnostics.ProcessStartInfo()
                { FileName = urlForBrowser, UseShellExecute = true });
                // Shown only in shell mode, where no browser window is watched, so this button is
                // the user's way to give up.
                btnCancel.Visible = true;
            }

            string error = null;
            if (web != null && !web.ShowBrowser(error, urlForBrowser))
            {
                this.LastErrorMessage = web.ErrorMessage ?? "Nepodařilo se inicializovat VALVIVEX Browser.";
                this.IsLogin = false;
                return false;
            }

            // The stored Timeout is the interval less 100, so 1500 gives "1400"; it is written
            // into xmlUser, from which each tick builds its request.
            timer1.Interval = 1500;
            timer1.Enabled = true;
            xmlUser.InsertUpdateChild("Timeout", (timer1.Interval-100).ToString());
            Logger.Result();
            return true;
        }

        /// <summary>
        /// Kontrola zda je uživatel přihlášen byl uspěšný
        /// </summary>
        public bool IsLogin { get; private set; } = false;

        /// <summary>
        /// zde bude poslední chyba 
        /// </summary>
        public string LastErrorMessage { get; private set; } = null;

        /// <summary>
        /// Stavový kód, pokud se podařilo získat
        /// </summary>
        public int StatusCode { get; private set; }

        /// <summary>
        /// Token vrací pokud se vše povede
        /// </summary>
        public NiaTokenReader Token { get; private set; } = null;

        /// <summary>
        /// The end flag starts true and only the Probiha state clears it, so any other answer stops
        /// polling after this tick. For example, Probiha with the browser still open keeps polling,
        /// while Probiha with the browser closed ends as a user cancel.
        /// </summary>
        private void CheckStav(object sender, EventArgs e)
        {
            bool ukonceni = true;
            // A tick already queued when the timer was disabled must do nothing.
            if (!timer1.Enabled) return; //nic se nemá provádět
            if (xmlUser == null || xmlUser.IsEmpty)
            {
                Logger.Info("CheckStav.TickOnDisabled");
                IsLogin = false; //Došlo k chybě
                ukonceni = false;
                timer1.Enabled = false;
                LastErrorMessage = "Přihlášení bylo nečekaně ukončeno.";
                Close();
                return;
            }

            try
            {
                var api = new SuklNiaTenant(xmlUser);
                api.ApiMethod = string.Format("stav/{0}", UUID);
                api.RequestMethod = RequestMethod.GET;
                SenderResponse response = null;
                // The sender is disposed right after its response is read, so each tick uses a
                // fresh connection object.
                using (var sync = new Sender())
                {
                    sync.Send(api);
                    response = sync.Response;
                }
                if (response.StatusCode == 200)
                {
                    
                    var apiResponse = APIResponse.FromJson(response.Message);

                    if (apiResponse != null)
                    {
                        switch (apiResponse.Stav)
                        {
                            case APIResponse.Stavy.Probiha: //je to v pořádku
                                lblAbout.Text = apiResponse.popisStavu ?? string.Empty;
                                ukonceni = false;
                                break;

                            // IsLogin is set before getToken, so a failed token fetch leaves
                            // IsLogin true with a null Token.
                            case APIResponse.Stavy.OK://OK
                                lblAbout.Text = apiResponse.popisStavu ?? string.Empty;
                                IsLogin = true;
                                timer1.Enabled = false;
                                getToken();
                                break;

                            case APIResponse.Stavy.Expired: //něco se pokazilo
                            default:
                                IsLogin = false;
                                LastErrorMessage = apiResponse.popisChyby;
                                StatusCode = response.StatusCode;
                                break;
                        }
                    }
                    else
                    {
                        Logger.Exception(new Exception("Nepodařilo se vytvořit APIResponse"), false);
                        IsLogin = false; //Došlo k chybě
                        ukonceni = true;
                        timer1.Enabled = false;
                        LastErrorMessage = "Přihlášení bylo nečekaně ukončeno.";
                        StatusCode = -1;
                    }
                }
                else
                {
                    ukonceni = true;
                    LastErrorMessage = string.Format("Neplatné UUID volání ({0}).", UUID);
                }


                // With no helper this stays true, so in shell mode only the API state decides when
                // polling ends.
                var brwIsShow = true;
                if (web != null)
                {
                    brwIsShow = web.IsBrowserShow();
                }

                if (ukonceni || !brwIsShow)
                {
                    timer1.Enabled = false;
                    // The helper's own message is used only when the user closed its window before
                    // login succeeded; in every other case the browser is killed and the form
                    // closes with DialogResult OK.
                    if (web != null && !brwIsShow && !IsLogin)
                    {
                        LastErrorMessage = web.ErrorMessage ?? "Uživatel ukončil přihlašovací dialog bez přihlášení.";
                        IsLogin = false;
                    }
                    else
                    {
                        try
                        {
                            if (web != null && web.Process != null && !web.Process.HasExited) web.Process.Kill();
                        }
                        finally
                        {
                            // Set even if Kill throws. OK here means polling finished, not that
                            // login succeeded, so IsLogin and Token carry the real outcome.
                            DialogResult = Forms.DialogResult.OK;
                        }
                    }
                    Close();
                }

            }
            catch (Exception exc)
            {
                // Any exception from the request, the parsing or killing the browser ends the
                // login as failed, with the exception text appended to the message.
                IsLogin = false; //Došlo k chybě
                ukonceni = false;
                timer1.Enabled = false;
                LastErrorMessage = "Přihlášení bylo nečekaně ukončeno.\n" + exc.Message;
                if (web != null && !web.Process.HasExited) try { web.Process.Kill(); }
                    catch (Exception ex) { Logger.Exception(ex, false); }

                Close();
            }
        }

        /// <summary>
        /// Vrátí token (API už má vydaný)
        /// </summary>
        private void getToken()
        {
            // Called only from the OK branch of CheckStav; on failure Token stays null and
            // LastErrorMessage explains why.
            Logger.Method();
            timer1.Enabled = false;

            try
            {
                var api = new SuklNiaTenant(xmlUser);
                api.ApiMethod = string.Format("token/{0}", UUID);
                api.RequestMethod = RequestMethod.GET;
                using (var sync = new Sender())
                {
                    sync.Send(api);
                    var response = sync.Response;
                    if (response.StatusCode != 200)
                    {
                        Token = null;
                        LastErrorMessage = "Neplatné UUID volání nebo token ještě nebyl vydán, token expiroval.";
                        return;
                    }
                    else
                    {
                        // The token is built from the raw response body; a parse error lands in
                        // the catch below.
                        Token = new NiaTokenReader(response.Message);
                    }
                };
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, false);
                LastErrorMessage = exc.Message;
                Token = null;
            }

            Logger.Result();
        }

        private void OnFormClosed(object sender, Forms.FormClosedEventArgs e)
        {
            // Runs on every close path, including the cancel button and closes from CheckStav, so
            // it also stops polling.
            Logger.Method();
            timer1.Enabled = false;
            if (web != null && !web.Process.HasExited)
                try { web.Process.Kill(); }
                catch (Exception ex) { Logger.Exception(ex, false); }
                finally
                {
                    // Fills the message only when none was set earlier, so a more specific reason
                    // survives; this runs only when a helper process was still running.
                    LastErrorMessage = LastErrorMessage ?? "Uživatel ukončil přihlašovací dialog bez přihlášení.";
                }
        }

        /// <summary>
        /// Reachable only in shell mode, since the button stays hidden when the dedicated browser
        /// is used.
        /// </summary>
        private void OnClick_btnCancel(object sender, EventArgs e)
        {
            Logger.Method();
            IsLogin = false;
            LastErrorMessage = "Uživatel ukončil přihlašovací dialog bez přihlášení.";
            Close();
        }

        #region Designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposing the components container also disposes timer1, which was created
                // inside it.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitForm));
            this.timer1 = new Forms.Timer(this.components);
            this.tableLayoutPanel1 = new Forms.TableLayoutPanel();
            this.panel1 = new Forms.Panel();
            this.lblTitle = new Forms.Label();
            this.btnCancel = new Forms.Button();
            this.lblAbout = new Forms.Label();
            this.pictureBox1 = new Forms.PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.CheckStav);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel1.ColumnStyles.Add(new Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel1.Dock = Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(723, 151);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.lblAbout);
            this.panel1.Dock = Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(203, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(517, 145);
            this.panel1.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Dock = Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(517, 44);
            this.lblTitle.TabIndex = 4;
            this.lblTitle.Text = "Zadejte svoje údaje v přihlašovací obrazovce";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((Forms.AnchorStyles)((Forms.AnchorStyles.Bottom | Forms.AnchorStyles.Left | Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(260, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(248, 36);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.OnClick_btnCancel);
            // 
            // lblAbout
            // 
            this.lblAbout.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblAbout.Location = new System.Drawing.Point(0, 50);
            this.lblAbout.Margin = new Forms.Padding(8, 8, 8, 8);
            this.lblAbout.Name = "lblAbout";
            this.lblAbout.Padding = new Forms.Padding(8, 8, 8, 8);
            this.lblAbout.Size = new System.Drawing.Size(453, 45);
            this.lblAbout.TabIndex = 2;
            this.lblAbout.Tag = "Zadejte svoje údaje v přihlašovací obrazovce";
            this.lblAbout.Text = "Otevírám přihlášení do NIA.";
            this.lblAbout.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::valvivex.nia.Properties.Resources.image_processing20210911_25962_1nrwfxb;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(194, 145);
            this.pictureBox1.SizeMode = Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // WaitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(723, 151);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitForm";
            this.StartPosition = Forms.FormStartPosition.CenterScreen;
            this.Text = "Vyčkejte prosím ...";
            this.FormClosed += new Forms.FormClosedEventHandler(this.OnFormClosed);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Ticks go to CheckStav; the timer stays disabled until Login turns it on.
        /// </summary>
        private Forms.Timer timer1;
        private Forms.TableLayoutPanel tableLayoutPanel1;
        private Forms.Panel panel1;
        private Forms.Button btnCancel;
        private Forms.Label lblAbout;
        private Forms.PictureBox pictureBox1;
        private Forms.Label lblTitle;

        #endregion
    }
}
