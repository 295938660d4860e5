using O2S.Components.PDFView4NET;

namespace valvivex.clickbox.UI.Controls
{
	partial class ViewPdfControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnSign = new System.Windows.Forms.Button();
			this.pnlDesktop = new System.Windows.Forms.Panel();
			this.pdfPageView = new PDFPageView2();
			this.pdfDocument = new O2S.Components.PDFView4NET.PDFDocument(this.components);
			this.toolBarMenu = new PDFToolBarMenu();
			this.lblSigning = new System.Windows.Forms.Label();
			this.pnlButtons.SuspendLayout();
			this.pnlDesktop.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnClose);
			this.pnlButtons.Controls.Add(this.btnSign);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 615);
			this.pnlButtons.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(1148, 57);
			this.pnlButtons.TabIndex = 21;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(1000, 7);
			this.btnClose.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(136, 37);
			this.btnClose.TabIndex = 17;
			this.btnClose.Text = "Zavřít";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.OnClick_btnClose);
			// 
			// btnSign
			// 
			this.btnSign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSign.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnSign.Location = new System.Drawing.Point(107, 7);
			this.btnSign.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnSign.Name = "btnSign";
			this.btnSign.Size = new System.Drawing.Size(883, 37);
			this.btnSign.TabIndex = 16;
			this.btnSign.Text = "Elektronicky podepsat";
			this.btnSign.UseVisualStyleBackColor = true;
			this.btnSign.Click += new System.EventHandler(this.OnClick_btnSign);
			// 
			// pnlDesktop
			// 
			this.pnlDesktop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlDesktop.Controls.Add(this.pdfPageView);
			this.pnlDesktop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlDesktop.Location = new System.Drawing.Point(0, 41);
			this.pnlDesktop.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.pnlDesktop.Name = "pnlDesktop";
			this.pnlDesktop.Padding = new System.Windows.Forms.Padding(11, 10, 11, 10);
			this.pnlDesktop.Size = new System.Drawing.Size(1148, 574);
			this.pnlDesktop.TabIndex = 24;
			// 
			// pdfPageView
			// 
			this.pdfPageView.DefaultEllipseAnnotationBorderWidth = 1D;
			this.pdfPageView.DefaultInkAnnotationWidth = 1D;
			this.pdfPageView.DefaultRectangleAnnotationBorderWidth = 1D;
			this.pdfPageView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pdfPageView.Document = this.pdfDocument;
			this.pdfPageView.DownscaleLargeImages = false;
			this.pdfPageView.EnableRepeatedKeys = false;
			this.pdfPageView.Location = new System.Drawing.Point(11, 10);
			this.pdfPageView.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.pdfPageView.Name = "pdfPageView";
			this.pdfPageView.PageNumber = 0;
			this.pdfPageView.RenderingProgressColor = System.Drawing.Color.Empty;
			this.pdfPageView.RequiredFormFieldHighlightColor = System.Drawing.Color.Empty;
			this.pdfPageView.ScrollPosition = new System.Drawing.Point(0, 0);
			this.pdfPageView.Size = new System.Drawing.Size(1122, 550);
			this.pdfPageView.SubstituteFonts = null;
			this.pdfPageView.TabIndex = 1;
			this.pdfPageView.WorkMode = UserInteractiveWorkMode.None;
			this.pdfPageView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown_pdfPageView);
			// 
			// pdfDocument
			// 
			this.pdfDocument.DelayedLoadForFileAttachments = true;
			this.pdfDocument.Metadata = null;
			this.pdfDocument.PageLayout = PDFPageLayout.SinglePage;
			this.pdfDocument.PageMode = PDFPageMode.UseNone;
			// 
			// toolBarMenu
			// 
			this.toolBarMenu.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolBarMenu.fileNamePDF = null;
			this.toolBarMenu.Location = new System.Drawing.Point(0, 0);
			this.toolBarMenu.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
			this.toolBarMenu.Name = "toolBarMenu";
			this.toolBarMenu.Size = new System.Drawing.Size(1148, 41);
			this.toolBarMenu.TabIndex = 23;
			this.toolBarMenu.Zoom = 100D;
			// 
			// lblSigning
			// 
			this.lblSigning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblSigning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblSigning.ForeColor = System.Drawing.Color.Blue;
			this.lblSigning.Location = new System.Drawing.Point(617, 11);
			this.lblSigning.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblSigning.Name = "lblSigning";
			this.lblSigning.Size = new System.Drawing.Size(517, 20);
			this.lblSigning.TabIndex = 25;
			this.lblSigning.Text = "Dokument se opatřuje elektronickým podpisem ...";
			this.lblSigning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblSigning.Visible = false;
			// 
			// ViewPdfControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblSigning);
			this.Controls.Add(this.pnlDesktop);
			this.Controls.Add(this.toolBarMenu);
			this.Controls.Add(this.pnlButtons);
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.Name = "ViewPdfControl";
			this.Size = new System.Drawing.Size(1148, 672);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown_pdfPageView);
			this.pnlButtons.ResumeLayout(false);
			this.pnlDesktop.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel pnlButtons;
		public System.Windows.Forms.Button btnClose;
		public System.Windows.Forms.Button btnSign;
		private PDFToolBarMenu toolBarMenu;
		private System.Windows.Forms.Panel pnlDesktop;
		private O2S.Components.PDFView4NET.PDFDocument pdfDocument;
		private PDFPageView2 pdfPageView;
		private System.Windows.Forms.Label lblSigning;
	}
}
