/*
 * Fixed-size, top-most wait dialog without a taskbar entry, showing a picture, a bold notice, a
 * detail message and a cancel button. The constructor builds the controls and then replaces the
 * designer's caption and message with the given values. btnCancel is public so the owner can
 * attach its click handler. On load the Close item of the system menu is disabled, and
 * CreateParams adds extra style flags, so the dialog cannot be closed from its title bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using valvivex.isin.logger;
using valvivex.isin.Properties;

namespace valvivex.isin
{
    public class WaitFrm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Panel pnlMain;
        public Button btnCancel;
        private PictureBox pictureBox1;
        private Label lblDetailMessage;
        private Label lblDetail;
        private TableLayoutPanel tableLayoutPanel1;

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        const int MF_BYCOMMAND = 0x00000000;
        const int MF_DISABLED = 0x00000002;
        const int SC_CLOSE = 0xF060;
        const int CP_NOCLOSE_BUTTON = 0x200;

        [DllImport("user32")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

        protected override CreateParams CreateParams
        {
            get
            {
                const int WS_EX_NOACTIVATE = 0x8000000;
                const int WS_EX_TOOLWINDOW = 0x80;

                CreateParams cp = base.CreateParams;
                // The flags are ORed into the ClassStyle of the base parameters and apply when the
                // window handle is created.
                cp.ClassStyle |= CP_NOCLOSE_BUTTON | WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW;
                return cp;
            }
        }

        public WaitFrm(string formCaption, string detailInfoMessage, string aisType)
        {
            Logger.Method(new LoggerParams("formCaption", formCaption), new LoggerParams("detailInfoMessage", detailInfoMessage));
            this.Icon = this.GetDefaultIcon(aisType);
            this.InitializeComponent();
            // Must follow InitializeComponent, which assigns default texts that would otherwise
            // overwrite these.
            this.Text = formCaption;
            this.lblDetailMessage.Text = detailInfoMessage;
            // Replaces the Font scaling mode set in InitializeComponent.
            this.AutoScaleMode = AutoScaleMode.Dpi;
        }

        /// <summary>
        /// Hides rather than overrides the inherited Dispose, so the logging runs only when called
        /// through a WaitFrm reference; base.Dispose() then reaches Dispose(bool).
        /// </summary>
        public void Dispose()
        {
            Logger.Result();
            base.Dispose();
        }

        /// <summary>
        /// No delay is applied here; it is a plain modal ShowDialog.
        /// </summary>
        public void ShowDialogDelay(IWin32Window owner)
        {
            ShowDialog(owner);
        }

        /// <summary>
        /// Exact, case-sensitive comparison with the product-name resources; null or any unmatched
        /// value falls back to Resources.VALVIVEX.
        /// </summary>
        public Icon GetDefaultIcon(string aisType)
        {
            if (aisType == Resources.PRODUCT_NAME_FOR_AMICUS)
            {
                return Resources.Amicus;
            }
            else if (aisType == Resources.PRODUCT_NAME_FOR_PCDOKTOR)
            {
                return Resources.Pcdoktor;
            }
            else if (aisType == Resources.PRODUCT_NAME_FOR_PCDENT)
            {
                return Resources.Pcdent;
            }
            else if (aisType == Resources.PRODUCT_NAME_FOR_DENTIST)
            {
                return Resources.Dentist;
            }
            else if (aisType == Resources.PRODUCT_NAME_FOR_MEDICUS)
            {
                return Resources.Medicus;
            }
            else
            {
                return Resources.VALVIVEX;
            }
        }

        private void OnLoad_WaitFrm(object sender, EventArgs e)
        {
            // Disabling SC_CLOSE in the system menu also greys out the title-bar close button;
            // without a menu handle the form is left unchanged.
            IntPtr hMenu = GetSystemMenu(this.Handle, false);
            if (hMenu != IntPtr.Zero)
                EnableMenuItem(hMenu, SC_CLOSE, MF_BYCOMMAND | MF_DISABLED);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Two columns (180 px for the picture, the rest for text) and three rows (50%, 50%, 45
        /// px). The picture spans all rows, lblDetail docks to the bottom of row 0 and
        /// lblDetailMessage to the top of row 1 so they meet in the middle, and the button fills
        /// row 2 inside 45 px side margins.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitFrm));
            this.pnlMain = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.btnCancel = new Button();
            this.pictureBox1 = new PictureBox();
            this.lblDetail = new Label();
            this.lblDetailMessage = new Label();
            this.pnlMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.tableLayoutPanel1);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(495, 149);
            this.pnlMain.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblDetail, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblDetailMessage, 1, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));
            this.tableLayoutPanel1.Size = new Size(495, 149);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // btnCancel
            // 
            this.btnCancel.Dock = DockStyle.Fill;
            this.btnCancel.Location = new Point(225, 107);
            this.btnCancel.Margin = new Padding(45, 3, 45, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(225, 30);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Přerušit";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Image = Resources.waiting;
            this.pictureBox1.Location = new Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.tableLayoutPanel1.SetRowSpan(this.pictureBox1, 3);
            this.pictureBox1.Size = new Size(174, 143);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.WaitOnLoad = true;
            // 
            // lblDetail
            // 
            this.lblDetail.AutoSize = true;
            this.lblDetail.Dock = DockStyle.Bottom;
            this.lblDetail.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lblDetail.Location = new Point(183, 36);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Padding = new Padding(0, 0, 0, 3);
            this.lblDetail.Size = new Size(309, 16);
            this.lblDetail.TabIndex = 6;
            this.lblDetail.Text = "Vyčkejte chvilku prosím.\r\n";
            this.lblDetail.TextAlign = ContentAlignment.TopCenter;
            // 
            // lblDetailMessage
            // 
            this.lblDetailMessage.AutoSize = true;
            this.lblDetailMessage.Dock = DockStyle.Top;
            this.lblDetailMessage.Location = new Point(183, 52);
            this.lblDetailMessage.Name = "lblDetailMessage";
            this.lblDetailMessage.Padding = new Padding(0, 3, 0, 0);
            this.lblDetailMessage.Size = new Size(309, 16);
            this.lblDetailMessage.TabIndex = 7;
            this.lblDetailMessage.Text = "Probíhá komunikace se serverem ...";
            this.lblDetailMessage.TextAlign = ContentAlignment.TopCenter;
            // 
            // WaitFrm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(495, 149);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Probíhá komunikace ...";
            this.TopMost = true;
            this.Load += new EventHandler(this.OnLoad_WaitFrm);
            this.pnlMain.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
