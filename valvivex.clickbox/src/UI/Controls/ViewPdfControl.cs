/*
 * Shows a PDF with a toolbar and lets the user either sign it electronically or decline, reporting
 * the outcome through the OnPdgSign event. The constructor links the toolbar to the document and
 * page view, copies the user XML and reads a certificate from it. ShowView(path) then loads the
 * file, keeping the page view hidden and disabled until loading finishes. The sign button raises
 * the event with code 0 and a data XML naming the file, or code 510 with an exception message.
 * Close raises it with code 509. Resources are released once, from either Dispose or the Disposed
 * event.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using O2S.Components.PDFView4NET;

using valvivex.clickbox.Tools;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools.Certifikaty;
using valvivex.clickbox.Classes;

namespace valvivex.clickbox.UI.Controls
{
	public partial class ViewPdfControl : UserControl
	{
		#region Properties

		/// <summary>
		/// Read from the user XML in the constructor; when it is null, signing is skipped and the
		/// unsigned file path is reported instead.
		/// </summary>
		private X509Certificate2 certificate { get; set; }
		/// <summary>
		/// Set only after SignPdf.Sign succeeds; stays null when no certificate was read or signing
		/// fails.
		/// </summary>
		public String outputFile { get; private set; }
		public ControlView ViewControl { get; private set; }
		/// <summary>
		/// Passed unchanged into every PdfSignArgs; this control never assigns it itself.
		/// </summary>
		public CertificateManipulator Certificate { get; internal set; }

		#endregion

		#region Variables

		private String fileNamePDF = null;
		private readonly Xml xmlUser = null;
		/// <summary>
		/// Both Dispose and the Disposed event call ReleaseResources, so this flag makes the second
		/// call a no-op.
		/// </summary>
		private Boolean resourcesReleased = false;

		#endregion

		#region Events

		public event EventHandler<PdfSignArgs> OnPdgSign;

		#endregion

		public ViewPdfControl(System.Xml.XmlDocument xmlDocUser)
		{
			InitializeComponent();
			toolBarMenu.OnPdfPrinted += OnPdfPrinted_toolBarMenu;
			this.Disposed += ReleaseResources;
			toolBarMenu.AssignPageView(pdfDocument, pdfPageView);

			// Built from the serialized text, so the control owns this Xml object and disposes it
			// in ReleaseResources.
			xmlUser = new Xml(xmlDocUser.OuterXml);

			certificate = CertificateInfo.fromXml(xmlDocUser);

			btnSign.Text = Localization.GetResource("PdfView.btnSign");
			btnClose.Text = Localization.GetResource("PdfView.btnCancel");
			lblSigning.Text = Localization.GetResource("PdfView.lblSigning");
		}

		public void Dispose()
		{
			// Signing switches to the wait cursor, so the cursor is reset here before disposal.
			this.Cursor = Cursors.Default;
			ReleaseResources(this, EventArgs.Empty);
			certificate = null;
			// Disposing the base raises Disposed, which calls ReleaseResources again; the flag
			// stops a second Close.
			base.Dispose();
		}

		private void ReleaseResources(Object sender, EventArgs e)
		{
			if (resourcesReleased) return;
			resourcesReleased = true;
			if (pdfDocument != null) pdfDocument.Close();
			if (xmlUser != null) xmlUser.Dispose();
		}

		private void OnPdfPrinted_toolBarMenu(object sender, EventArgs e)
		{
			btnSign.Enabled = true;
		}

		public void ShowView(String fileNamePDF)
		{
			Logger.Method();
			this.fileNamePDF = fileNamePDF;
			toolBarMenu.fileNamePDF = fileNamePDF;
			try
			{
				// A null, empty or missing path throws into the catch below, so every load failure
				// ends in the same logged message box.
				if (String.IsNullOrEmpty(fileNamePDF) || !File.Exists(fileNamePDF))
				{
					throw new ApplicationException(Localization.GetResource("PdfView.FileNotFound", fileNamePDF));
				}

				this.BeforeShowView();
				pdfDocument.Load(fileNamePDF);
				this.ShowView();
			}
			catch (Exception ex)
			{
				Logger.Exception(ex, false);
				MessageBox.Show(Localization.GetResource("PdfView.FileNotFoundException", ex.Message), Localization.GetResource("Dialog.Caption.Error"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				// Returning here skips Logger.Result, so a failed load is logged only as an
				// exception.
				return;
			}

			Logger.Result();
		}

		public X509Certificate2 GetCertificate(X509Certificate2 _certificate)
		{
			VALVIVEX.Tools.Certificates.CertificateInfo certificateInfo = null;
			// A null certificate passes null selection info, so the store dialog opens without a
			// preselected issuer and serial.
			if (_certificate != null)
			{
				certificateInfo = new VALVIVEX.Tools.Certificates.CertificateInfo(_certificate.Issuer, _certificate.SerialNumber);
			}

			return VALVIVEX.Tools.UI.Certificates.CertificateUI.SelectCertificateFromPersonalStore(certificateInfo, ComStarter.DlgOwner);
		}

		private void BeforeShowView()
		{
			pdfPageView.Visible = false;
			pdfPageView.Enabled = false;
			// Custom zoom is a temporary setting; ShowView switches to FitWidth once the document
			// is loaded.
			pdfPageView.ZoomMode = PDFZoomMode.Custom;
			pdfPageView.PageLayout = PDFPageLayout.OneColumn;
		}

		private void ShowView()
		{
			try
			{
				pdfPageView.AnnotationToolTips = new PDFAnnotationToolTip();
				pdfPageView.AnnotationToolTips.Title = "{Author} - {Subject} - {CreationDate}";
				pdfPageView.ZoomMode = PDFZoomMode.FitWidth;
				toolBarMenu.NumberChanger(false);
				pdfPageView.Enabled = true;
				pdfPageView.Visible = true;
				pdfPageView.Focus();
			}
			catch (Exception ex)
			{
				// Only logged; any steps after the failing one are skipped, so the view may stay
				// hidden and disabled.
				Logger.Exception(ex, true);
			}
		}

		private void OnClick_btnSign(Object sender, EventArgs e)
		{
			Logger.Method();

			// Checked before any UI is locked, so a missing network leaves both buttons usable.
			if (!InternetUtils.IsNetworkAvailable(0L))
			{
				MessageBox.Show("Počítač není připojen k síti.\n\nPro práci s komunikačním účtem je zapotřebí, aby počítač byl zapojen do počítačové sítě.", Localization.GetResource("Dialog.Caption.Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Logger.ResultAndTrace(new LoggerParams("NotConnected", "Computer is not connected to LAN."));
				return;
			}

			btnSign.Enabled = false;
			btnClose.Enabled = false;
			lblSigning.Visible = true;
			this.Cursor = Cursors.WaitCursor;
			// Lets the disabled buttons and the label repaint before the blocking signing call
			// runs on the UI thread.
			Application.DoEvents();

			// 0 means success; it is changed to 510 only in the catch below.
			Int32 exceptionType = 0;
			String msg = "<result></result>";

			try
			{
				if (certificate != null)
				{
					// The signed file becomes outputFile, and its path is sent in a data/smlouva
					// element.
					CertText certText = new CertText(new ConfigurationUser(), certificate);

					SignPdf signPdf = new SignPdf(fileNamePDF);

					signPdf.Sign(certText, true);
					outputFile = signPdf.outputFile;

					using (XmlSimpleBuilder xmlException = new XmlSimpleBuilder("data", ""))
					{
                        xmlException.Add("smlouva", signPdf.outputFile);
                        msg = xmlException.ToString();
					}
				}
				else
				{
                    // No certificate: the original file path is reported with code 0, as if
                    // signing had succeeded.
                    using (XmlSimpleBuilder xmlException = new XmlSimpleBuilder("data", ""))
                    {
                        xmlException.Add("smlouva", fileNamePDF);
                        msg = xmlException.ToString();
                    }
                }
			}
			catch (Exception ex)
			{
				Logger.Exception(ex, false);

				exceptionType = 510;
				using (XmlSimpleBuilder xmlException = new XmlSimpleBuilder("exception", ""))
				{
					xmlException.Add("message", ex.Message);
					msg = xmlException.ToString();
				}
			}

			lblSigning.Visible = false;
			Logger.Result();
			// Raised for success and failure alike; with no subscriber, the result is dropped.
			this.OnPdgSign?.Invoke(this, new PdfSignArgs(exceptionType, msg, Certificate));
		}

		private void OnClick_btnClose(Object sender, EventArgs e)
		{
			// Without a subscriber, clicking Close does nothing; this control does not close
			// itself.
			if (this.OnPdgSign != null)
			{
				using (XmlSimpleBuilder xmlException = new XmlSimpleBuilder("exception", ""))
				{
					xmlException.Add("message", Localization.GetResource("PdfView.WarningNoSign"));
					this.OnPdgSign(this, new PdfSignArgs(509, xmlException.ToString(), Certificate));
				}
			}
		}

		private void OnKeyDown_pdfPageView(Object sender, KeyEventArgs e)
		{
			// Ctrl or Alt with the arrows, Home or End pages through the document; suppressing the
			// key keeps the view from handling it too.
			if (e.Control || e.Alt)
			{
				if (e.KeyCode == Keys.Left)
				{
					e.SuppressKeyPress = true;
					pdfPageView.GoToPrevPage();
				}
				else if (e.KeyCode == Keys.Right)
				{
					e.SuppressKeyPress = true;
					pdfPageView.GoToNextPage();
				}
				else if (e.KeyCode == Keys.Home)
				{
					e.SuppressKeyPress = true;
					pdfPageView.GoToFirstPage();
				}
				else if (e.KeyCode == Keys.End)
				{
					e.SuppressKeyPress = true;
					pdfPageView.GoToLastPage();
				}
			}

			// && binds tighter than ||, so this reads (Alt and T) or (Ctrl and P).
			if (e.Alt && (e.KeyCode == Keys.T) || e.Control && (e.KeyCode == Keys.P))
			{
				e.SuppressKeyPress = true;
				toolBarMenu.Print();
			}

			if (e.Control || e.Alt)
			{
				// 107 and 109 are the numeric keypad plus and minus key codes (Keys.Add,
				// Keys.Subtract), so both keyboards zoom.
				if (e.KeyCode == Keys.Oemplus || e.KeyValue == 107)
				{
					e.SuppressKeyPress = true;
					toolBarMenu.ZoomIn(sender);
				}
				else if (e.KeyCode == Keys.OemMinus || e.KeyValue == 109)
				{
					e.SuppressKeyPress = true;
					toolBarMenu.ZoomOut(sender);
				}
			}
		}
	}
}
