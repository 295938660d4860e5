/*
 * Wait dialog that shows localized title and detail text, the elapsed seconds and an estimated
 * duration, with a cancel button. A timer started in the constructor measures elapsed time from
 * startTime. Once the estimate is passed, the timer raises it in 30-second steps. Text setters and
 * Success go through Helper.SafeCall instead of touching the labels directly.
 */
using valvivex.clickbox.Properties;
using valvivex.clickbox.Tools;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using valvivex.clickbox.logger;
using EventHandler = System.EventHandler;

namespace valvivex.clickbox.UI.Forms
{
    [ComVisible(false)]
    public class WaitForm : Form
    {
        public event EventHandler<EventArgs> CancelClick;
        public string OdhadText { get => lblOdhad.Text; set => Helper.SafeCall(this, () => { lblOdhad.Text = value; }); }
        public string TitleText { get => lblTitle.Text; set => Helper.SafeCall(this, () => { lblTitle.Text = value; }); }
        public string DetailText { get => lblDetail.Text; set => Helper.SafeCall(this, () => { lblDetail.Text = value; }); }
        public bool OdhadVisible { get => lblOdhad.Visible; set => Helper.SafeCall(this, () => { lblOdhad.Visible = value; }); }
        /// <summary>
        /// Taken when the form object is constructed, not when it is shown, so the elapsed time
        /// includes any delay before showing.
        /// </summary>
        DateTime startTime = DateTime.Now;
        public WaitForm()
        {
            InitializeComponent();
            // No Interval is set, so the WinForms timer ticks at its default of 100 ms.
            timer1.Enabled = true;
            Text = Localization.GetResource("WaitForm");
            btnCancel.Text = Localization.GetResource("WaitForm.btnCancel");
            OdhadText = Localization.GetResource("WaitForm.lblOdhad", 60);
            TitleText = Localization.GetResource("WaitForm.lblTitle");
            DetailText = Localization.GetResource("WaitForm.lblDetail");
            lblTimer.Text = Localization.GetResource("WaitForm.lblTimer", 0);
        }
        public WaitForm(Xml xmlUser) : this()
        {
            // When littleWaitForm is 1 in the user settings, the width becomes the form's height
            // plus 20 pixels.
            if (xmlUser.SelectSingleInt("littleWaitForm", 0).GetValueOrDefault() == 1)
            {
                Width = Height + 20;
                Refresh();
            }
        }
        private void OnClick_btnCancel(object sender, EventArgs e)
        {
            // Subscribers are notified before the form closes; the button's DialogResult is also
            // Cancel.
            CancelClick?.Invoke(sender, e);
            Close();
        }
        internal void Success()
        {
            Helper.SafeCall(this, () =>
            {
                Close();
            });
        }
        private void Tick_DurationTime(object sender, EventArgs e)
        {
            // Hiding the estimate also stops the elapsed-time label from updating.
            if (lblOdhad.Visible == false)
            {
                return;
            }
            var time = DateTime.Now - startTime;
            var sec = (int)(time.TotalSeconds);
            lblTimer.Text = Localization.GetResource("WaitForm.lblTimer", (int)(time.TotalSeconds));
            // The estimate is kept in lblOdhad.Tag, which the designer sets to "60". Once the
            // elapsed seconds pass it, the estimate grows by 30 and the text is rewritten.
            // Example: at 61 s, 60 becomes 90, and at 91 s it becomes 120. After the first raise
            // the Tag holds an int, which ToString still parses.
            if (Int32.TryParse(lblOdhad.Tag.ToString(), out int val))
            {
                if (val < sec)
                {
                    lblOdhad.Tag = val + 30;
                    lblOdhad.Text = Localization.GetResource("WaitForm.lblOdhad", val + 30);
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
                this.components = new System.ComponentModel.Container();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitForm));
                this.layout = new System.Windows.Forms.TableLayoutPanel();
                this.gradientPanel1 = new valvivex.clickbox.UI.Controls.GradientPanel();
                this.lblDetail = new System.Windows.Forms.Label();
                this.lblTitle = new System.Windows.Forms.Label();
                this.btnCancel = new System.Windows.Forms.Button();
                this.pnlProgress = new System.Windows.Forms.Panel();
                this.lblTimer = new System.Windows.Forms.Label();
                this.lblOdhad = new System.Windows.Forms.Label();
                this.waitImage = new System.Windows.Forms.PictureBox();
                this.timer1 = new System.Windows.Forms.Timer(this.components);
                this.layout.SuspendLayout();
                this.gradientPanel1.SuspendLayout();
                this.pnlProgress.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.waitImage)).BeginInit();
                this.SuspendLayout();
                // 
                // layout
                // 
                this.layout.ColumnCount = 2;
                this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
                this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
                this.layout.Controls.Add(this.gradientPanel1, 1, 0);
                this.layout.Controls.Add(this.pnlProgress, 0, 0);
                this.layout.Dock = System.Windows.Forms.DockStyle.Fill;
                this.layout.Location = new System.Drawing.Point(0, 0);
                this.layout.Name = "layout";
                this.layout.RowCount = 1;
                this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
                this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
                this.layout.Size = new System.Drawing.Size(564, 151);
                this.layout.TabIndex = 1;
                // 
                // gradientPanel1
                // 
                this.gradientPanel1.Angle = 0F;
                this.gradientPanel1.Controls.Add(this.lblDetail);
                this.gradientPanel1.Controls.Add(this.lblTitle);
                this.gradientPanel1.Controls.Add(this.btnCancel);
                this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.gradientPanel1.FromColor = System.Drawing.Color.White;
                this.gradientPanel1.Location = new System.Drawing.Point(203, 3);
                this.gradientPanel1.Name = "gradientPanel1";
                this.gradientPanel1.Size = new System.Drawing.Size(358, 145);
                this.gradientPanel1.TabIndex = 2;
                // 
                // lblDetail
                // 
                this.lblDetail.BackColor = System.Drawing.Color.Transparent;
                this.lblDetail.Dock = System.Windows.Forms.DockStyle.Top;
                this.lblDetail.Location = new System.Drawing.Point(0, 44);
                this.lblDetail.Name = "lblDetail";
                this.lblDetail.Size = new System.Drawing.Size(358, 49);
                this.lblDetail.TabIndex = 2;
                this.lblDetail.Text = "Probíhá generování seznamu ...";
                this.lblDetail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // lblTitle
                // 
                this.lblTitle.BackColor = System.Drawing.Color.Transparent;
                this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
                this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
                this.lblTitle.Location = new System.Drawing.Point(0, 0);
                this.lblTitle.Name = "lblTitle";
                this.lblTitle.Size = new System.Drawing.Size(358, 44);
                this.lblTitle.TabIndex = 1;
                this.lblTitle.Text = "Prosím vyčkejte na dokončení úlohy.";
                this.lblTitle.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                // 
                // btnCancel
                // 
                this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
                this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.btnCancel.Location = new System.Drawing.Point(193, 100);
                this.btnCancel.Name = "btnCancel";
                this.btnCancel.Size = new System.Drawing.Size(156, 36);
                this.btnCancel.TabIndex = 0;
                this.btnCancel.Text = "Zrušit";
                this.btnCancel.UseVisualStyleBackColor = true;
                this.btnCancel.Click += new System.EventHandler(this.OnClick_btnCancel);
                // 
                // pnlProgress
                // 
                this.pnlProgress.Controls.Add(this.lblTimer);
                this.pnlProgress.Controls.Add(this.lblOdhad);
                this.pnlProgress.Controls.Add(this.waitImage);
                this.pnlProgress.Dock = System.Windows.Forms.DockStyle.Fill;
                this.pnlProgress.Location = new System.Drawing.Point(3, 3);
                this.pnlProgress.Name = "pnlProgress";
                this.pnlProgress.Size = new System.Drawing.Size(194, 145);
                this.pnlProgress.TabIndex = 3;
                // 
                // lblTimer
                // 
                this.lblTimer.BackColor = System.Drawing.Color.Transparent;
                this.lblTimer.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.lblTimer.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
                this.lblTimer.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
                this.lblTimer.Location = new System.Drawing.Point(0, 112);
                this.lblTimer.Name = "lblTimer";
                this.lblTimer.Size = new System.Drawing.Size(194, 33);
                this.lblTimer.TabIndex = 9;
                this.lblTimer.Tag = "";
                this.lblTimer.Text = "Uplynulý čas 0 sec.";
                this.lblTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // lblOdhad
                // 
                this.lblOdhad.BackColor = System.Drawing.Color.Transparent;
                this.lblOdhad.Dock = System.Windows.Forms.DockStyle.Top;
                this.lblOdhad.ForeColor = System.Drawing.Color.Gray;
                this.lblOdhad.Location = new System.Drawing.Point(0, 0);
                this.lblOdhad.Name = "lblOdhad";
                this.lblOdhad.Size = new System.Drawing.Size(194, 31);
                this.lblOdhad.TabIndex = 8;
                this.lblOdhad.Tag = "60";
                this.lblOdhad.Text = "Odhadovaný čas 60 sec.";
                this.lblOdhad.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // waitImage
                // 
                this.waitImage.Dock = System.Windows.Forms.DockStyle.Fill;
                this.waitImage.Image = global::valvivex.clickbox.Properties.Resources.image_processing20210911_25962_1nrwfxb;
                this.waitImage.Location = new System.Drawing.Point(0, 0);
                this.waitImage.Margin = new System.Windows.Forms.Padding(0);
                this.waitImage.Name = "waitImage";
                this.waitImage.Size = new System.Drawing.Size(194, 145);
                this.waitImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                this.waitImage.TabIndex = 7;
                this.waitImage.TabStop = false;
                // 
                // timer1
                // 
                this.timer1.Tick += new System.EventHandler(this.Tick_DurationTime);
                // 
                // WaitForm
                // 
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
                this.BackColor = System.Drawing.Color.White;
                this.CancelButton = this.btnCancel;
                this.ClientSize = new System.Drawing.Size(564, 151);
                this.Controls.Add(this.layout);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "WaitForm";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.Text = "Vyčkejte prosím...";
                this.layout.ResumeLayout(false);
                this.gradientPanel1.ResumeLayout(false);
                this.pnlProgress.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.waitImage)).EndInit();
                this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel layout;
        private valvivex.clickbox.UI.Controls.GradientPanel gradientPanel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblDetail;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel pnlProgress;
        private System.Windows.Forms.Label lblTimer;
        private System.Windows.Forms.Label lblOdhad;
        private System.Windows.Forms.PictureBox waitImage;
    }
}
