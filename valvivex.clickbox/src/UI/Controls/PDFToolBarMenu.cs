using valvivex.clickbox.logger;
using O2S.Components.PDFView4NET;
using O2S.Components.PDFView4NET.Printing;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace valvivex.clickbox.UI.Controls
{
	/// <summary>
	/// Panel obsahtující podobnou lištu nástrojů jako je ve standartním prohlížeči PDF souborů od firmy Adobe.<br></br>
	/// Tento panel obsahuje tlačítka pro ovládání akcí stávajícího prohlížeče PDF.<br></br>
	/// Tato lišta musí mít přiřazené pole O2S.Components.PDFView4NET.PDFDocument a PDFPageView.<br></br>
	/// Toto přiřazení se dělá metodou "AssignPageView()". Popisky tlačítek se načítají z jazykových resources.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class PDFToolBarMenu : UserControl
	{
        private IContainer components;
        private PrintDialog printDialog;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripPrint;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripFirst;
        private ToolStripButton toolStripPrevious;
        private ToolStripButton toolStripNext;
        private ToolStripButton toolStripLast;
        private ToolStripTextBox toolStripTextAkt;
        private ToolStripLabel toolStripLabel1;
        private ToolStripLabel toolStripLabCount;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripOut;
        private ToolStripButton toolStripIn;
        private ToolStripComboBox toolStripComboZoom;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripWidth;
        private ToolStripButton toolStripVisible;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripPDFReader;

        private Process[] processArray;

        /// <summary>
        /// Aktuální nastavení viditelnosti ovládacích prvků na liště.
        /// </summary>
        private ControlView viewControl = ControlView.AllPrinting;

        /// <summary>
        /// Zkratka na instanci O2S.Components.PDFView4NET.PDFDocument. Touto instancí se načítá a vykresluje pdf do pdfPageViewControl.
        /// </summary>
        private PDFDocument pdfDocument { get; set; }

        /// <summary>
        /// Zkratka na instanci O2S.Components.PDFView4NET.PDFPageView. Tato instance slouží k vykreslení pdf
        /// </summary>
        private PDFPageView2 pdfPageViewControl { get; set; }

        /// <summary>
        /// Proměnná ukládající implicitní, nebo uživatelský pohled.
        /// </summary>
        private DefaultView viewDefault { get; set; }

        /// <summary>
        /// Událost spuštěná po úspěšném tisku dokumentu tlačítkem tisk na liště.
        /// </summary>
        public event EventHandler<EventArgs> OnPdfPrinted;
               

        ///<summary>
        /// Nastavení viditelnosti ovládacích prvků na liště.
        ///</summary>
        [DefaultValue(ControlView.AllPrinting)]
		public ControlView ViewControl
		{
            get
            {
                return viewControl;
            }
            set
            {
                viewControl = value;

                // The print button and its separator are hidden only for None and ToolStrip. In
                // TabControl they stay enabled even though the whole strip is hidden below.
                if (viewControl == ControlView.None || viewControl == ControlView.ToolStrip)
                {
                    toolStripPrint.Enabled = false;
                    toolStripPrint.Visible = false;
                    toolStripSeparator1.Visible = false;
                }
                else
                {
                    toolStripPrint.Enabled = true;
                    toolStripPrint.Visible = true;
                    toolStripSeparator1.Visible = true;
                }

                // The strip is hidden for None and TabControl. A value not listed here leaves the
                // strip as it was.
                switch (viewControl)
                {
                    case ControlView.None:
                        toolStrip.Enabled = false;
                        toolStrip.Visible = false;
                        break;

                    case ControlView.All:
                        toolStrip.Enabled = true;
                        toolStrip.Visible = true;
                        break;

                    case ControlView.AllPrinting:
                        toolStrip.Enabled = true;
                        toolStrip.Visible = true;
                        break;

                    case ControlView.TabControl:
                        toolStrip.Enabled = false;
                        toolStrip.Visible = false;
                        break;

                    case ControlView.ToolStripPrinting:
                        toolStrip.Enabled = true;
                        toolStrip.Visible = true;
                        break;

                    case ControlView.ToolStrip:
                        toolStrip.Enabled = true;
                        toolStrip.Visible = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Aktuální měřítko zobrazení v procentech. Nastavení se uplatní jen v uživatelském pohledu a v rozmezí podporovaných měřítek.
        /// </summary>
        public double Zoom
        {
            get
            {
                // Without an assigned view this reports 100. Otherwise it reports the view's zoom
                // rounded to one decimal.
                if (this.pdfPageViewControl != null)
                    return Math.Round(this.pdfPageViewControl.Zoom, 1);

                return 100d;
            }
            set
            {
                if (this.pdfPageViewControl == null)
                    return;

                // Values are applied only while the view is in the custom mode, and only within
                // Zoom_MIN..Zoom_MAX inclusive. Anything else is ignored without notice, including
                // every value while a fit mode is active.
                if (this.viewDefault == DefaultView.Custom)
                {
                    if (value >= (int)Enum.Parse(typeof(zoomStep), zoomStep.Zoom_MIN.ToString()))
                    {
                        if (value <= (int)Enum.Parse(typeof(zoomStep), zoomStep.Zoom_MAX.ToString()))
                            this.pdfPageViewControl.Zoom = value;
                    }
                }
            }
        }

        /// <summary>
        /// Cesta k souboru pdf. Je zde nutnost uložit tuto cestu, protože externí čtečku je nutno zavolat ze souboru, nikoliv z dočasného pdf souboru.
        /// </summary>
        public string fileNamePDF { get; set; }

        /// <summary>
        /// Obsluha události kliknutí tlačítkem tisk.<br></br>
        /// Po úspěšném tisku spustí událost OnPdfPrinted.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripPrint_Click(object sender, EventArgs e)
        {
            // The event is raised only when printing was sent. A cancelled dialog or a failure
            // raises nothing.
            if (this.PDFPrintDocument(null))
            {
                if (this.OnPdfPrinted != null)
                {
                    this.OnPdfPrinted(sender, e);
                }
            }


        }

        /// <summary>
        /// Metoda nastaví rozsah stránek v PrinterSettings na celý dokument, zobrazí standartní Dialog k tisku a následně vytiskne dokument na zvolenou tiskárnu.
        /// </summary>
        /// <param name="settings">Objekt PrinterSettings, pokud se ovládací prvek používá pro tisk na zvolenou tiskárnu.</param>
        /// <returns>true, pokud byl dokument odeslán k tisku</returns>
        public bool PDFPrintDocument(PrinterSettings settings)
        {
            try
            {
                // This also throws when no document has been assigned. Every failure ends in the
                // catch, which logs it, shows a message and returns false.
                if (this.pdfDocument.PageCount <= 0)
                {
                    throw new ApplicationException(Localization.GetResource("PdfView.NoLoadPdf"));
                }                

                if (settings == null)
                    settings = new PrinterSettings();

                // These settings restrict the dialog's page range to 1..PageCount and preselect
                // the whole document. A PrinterSettings object passed in by the caller is modified
                // in place.
                settings.FromPage = 1;
                settings.MinimumPage = 1;
                settings.MaximumPage = this.pdfDocument.PageCount;
                settings.ToPage = this.pdfDocument.PageCount;

                this.printDialog.PrinterSettings = settings;
                this.printDialog.AllowSomePages = true;
                // This overrides the designer value, so the dialog offers only all pages or a page
                // range.
                this.printDialog.AllowCurrentPage = false;
                this.printDialog.AllowSelection = false;
                this.printDialog.UseEXDialog = true;
                
                if (this.printDialog.ShowDialog(this) == DialogResult.OK)
                {
                    
                    // The print settings are taken from the dialog after the user's choice, so the
                    // chosen printer and range are used. Pages shrink to the printer margins and
                    // are not rotated automatically.
                    PDFPrintSettings ps = new PDFPrintSettings(printDialog.PrinterSettings);
                    ps.PageScaling = O2S.Components.PDFView4NET.Printing.PageScaling.ShrinkToPrinterMargins;
                    ps.DocumentName = "PDF dokument";                    
                    ps.AutoRotate = false;
                    this.pdfDocument.Print(ps);
                    return true;
                }
                else
                    return false;

            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                MessageBox.Show(Localization.GetResource("PdfView.PrintException", new object[] { ex.Message.ToString() }), Localization.GetResource("Dialog.Caption.Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Provede tisk dokumentu, pokud je tlačítko tisku povoleno.
        /// </summary>
        internal void Print()
        {
            // The Enabled state set by ViewControl decides whether printing is possible. This path
            // does not raise OnPdfPrinted.
            if (this.toolStripPrint.Enabled)
                this.PDFPrintDocument(null);
        }

        /// <summary>
        /// Obsluha na událost ToolStrip Přejít na první stránku.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripFirst_Click(object sender, EventArgs e)
        {
            if (this.pdfPageViewControl != null)
                this.pdfPageViewControl.GoToFirstPage();
        }

        /// <summary>
        /// Obsluha na událost ToolStrip Přejít na předchozí stránku.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripPrevious_Click(object sender, EventArgs e)
        {
            if (this.pdfPageViewControl != null)
                this.pdfPageViewControl.GoToPrevPage();

        }

        /// <summary>
        /// Obsluha změny aktuální stránky v pdfPageViewControl. Aktualizuje počet stránek a stav tlačítek.
        /// </summary>
        private void PdfPageViewControl_PageNumberChanged(object sender, EventArgs e)
        {
            this.toolStripLabCount.Text = this.pdfDocument.PageCount.ToString();
            this.NumberChanger(false);
        }

        /// <summary>
        /// Obsluha na událost ToolStrip Přejít na další stránku.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripNext_Click(object sender, EventArgs e)
        {
            if (this.pdfPageViewControl != null)
                this.pdfPageViewControl.GoToNextPage();
        }

        /// <summary>
        /// Obsluha na událost ToolStrip Přejít na poslední stránku pdf dokumentu.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripLast_Click(object sender, EventArgs e)
        {
            if (this.pdfPageViewControl != null)
                this.pdfPageViewControl.GoToLastPage();
        }

        /// <summary>
        /// Obsluha změny měřítka v pdfPageViewControl. Zobrazí aktuální měřítko v kombinačním políčku.
        /// </summary>
        private void PdfPageViewControl_ZoomChanged(object sender, EventArgs e)
        {
            // The value is rounded to one decimal for display. For example, 66.666 is shown as
            // "66.7%".
            this.toolStripComboZoom.Text = Math.Round(this.pdfPageViewControl.Zoom, 1).ToString() + "%";
        }

        /// <summary>
        /// Obsluha na událost ToolStrip Rolovat o jeden stupen na lupě do předu.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripIn_Click(object sender, EventArgs e)
        {
            if (this.pdfPageViewControl == null)
                return;

            double concreteZoom = Math.Round(this.pdfPageViewControl.Zoom, 1);
            // The search starts at Zoom_MAX, so if no step lies above the current zoom, the result
            // is the maximum. Enum.GetValues returns the steps sorted by value, so the first
            // larger step is the next one up.
            double requiredZoom = (int)Enum.Parse(typeof(zoomStep), zoomStep.Zoom_MAX.ToString());

            foreach (zoomStep zoom in Enum.GetValues(typeof(zoomStep)))
            {
                int valZoom = (int)Enum.Parse(typeof(zoomStep), zoom.ToString());

                // The comparison is strict, so a zoom already equal to a step moves on to the
                // following step. For example, with steps 75, 100 and 125, a zoom of 100 or 110
                // becomes 125.
                if (valZoom > concreteZoom)
                {
                    requiredZoom = valZoom;
                    break;
                }
            }

            this.pdfPageViewControl.Zoom = requiredZoom;
            this.toolStripComboZoom.Text = requiredZoom.ToString() + "%";
            // Switching to the custom mode is what lets the Zoom property accept later values.
            this.viewDefault = DefaultView.Custom;
        }

        /// <summary>
        /// Zvětšit displej o následující zoom
        /// </summary>
        /// <param name="sender"></param>
        internal void ZoomIn(object sender)
        {
            this.toolStripIn_Click(sender, null);
        }

        /// <summary>
        /// Obsluha na událost ToolStrip Rolovat o jeden stupen na lupě do zadu.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripOut_Click(object sender, EventArgs e)
        {
            if (this.pdfPageViewControl == null)
                return;

            double concreteZoom = Math.Round(this.pdfPageViewControl.Zoom, 1);
            // The search starts at Zoom_MIN, which remains the result when no step lies below the
            // current zoom.
            double requiredZoom = (int)Enum.Parse(typeof(zoomStep), zoomStep.Zoom_MIN.ToString());

            foreach (zoomStep zoom in Enum.GetValues(typeof(zoomStep)))
            {
                int valZoom = (int)Enum.Parse(typeof(zoomStep), zoom.ToString());

                // This keeps the largest step strictly below the current zoom. For example, with
                // steps 75, 100 and 125, a zoom of 110 becomes 100 and a zoom of 100 becomes 75.
                if (valZoom >= concreteZoom)
                    break;

                requiredZoom = valZoom;
            }

            this.pdfPageViewControl.Zoom = requiredZoom;
            this.toolStripComboZoom.Text = requiredZoom.ToString() + "%";
            this.viewDefault = DefaultView.Custom;
        }

        /// <summary>
        /// Zmenšit displej o předcházející zoom
        /// </summary>
        /// <param name="sender"></param>
        internal void ZoomOut(object sender)
        {
            this.toolStripOut_Click(sender, null);
        }

        /// <summary>
        /// Obsluha na událost ToolStrip Přizpůsobit stránku šířce okna.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripWidth_Click(object sender, EventArgs e)
        {
            if (this.pdfPageViewControl == null)
                return;

            // The zoom mode must be set before Zoom is read, so that the text shows the zoom the
            // fit mode computed rather than the previous value.
            this.pdfPageViewControl.ZoomMode = PDFZoomMode.FitWidth;
            this.viewDefault = DefaultView.FitWidth;
            this.toolStripComboZoom.Text = Math.Round(this.pdfPageViewControl.Zoom, 1).ToString() + "%";
        }

        /// <summary>
        /// Obsluha na událost ToolStrip Přizpůsobit stránku viditelné oblasti okna.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripVisible_Click(object sender, EventArgs e)
        {
            if (this.pdfPageViewControl == null)
                return;
            this.pdfPageViewControl.ZoomMode = PDFZoomMode.FitVisible;
            this.viewDefault = DefaultView.FitVisible;
            this.toolStripComboZoom.Text = Math.Round(this.pdfPageViewControl.Zoom, 1).ToString() + "%";
        }

        /// <summary>
        /// Obsluha na událost zobrazení pdf souboru v externí čtečce. Metoda uloží aktuální pdf dokument do dočasného souboru a zobrazí ho ve čtečce.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripPDFReader_Click(object sender, EventArgs e)
        {
            if(this.pdfPageViewControl == null)
                return;

            if(this.fileNamePDF == null)
                return;

            // Path.GetTempPath ends with a directory separator, so plain concatenation works. The
            // random name plus the ".pdf" suffix gives a new file on every click, which the shell
            // then opens by its extension.
            string fileName = Path.GetTempPath() + Path.GetRandomFileName() + ".pdf";
            try
            {
                if (this.pdfDocument.PageCount <= 0)
                {
                    throw new ApplicationException(Localization.GetResource("PdfView.NoLoadPdf"));
                }

                // A null path has already returned above, so this branch runs only for an empty
                // path and saves the loaded document. A non-empty path is copied byte for byte
                // from disk instead.
                if (string.IsNullOrEmpty(this.fileNamePDF))
                    this.pdfDocument.Save(fileName);
                else
                    File.Copy(this.fileNamePDF, fileName);

                ProcessStartInfo psi = new ProcessStartInfo(fileName);
                psi.Verb = "open";
                psi.WindowStyle = ProcessWindowStyle.Normal;
                // UseShellExecute must stay true: with the "open" verb the shell starts whatever
                // application is associated with .pdf, whereas without it the path would be
                // started as an executable.
                psi.UseShellExecute = true;
                System.Diagnostics.Process pr = System.Diagnostics.Process.Start(psi);
                // The array grows by one slot on every successful open and keeps each started
                // process. Process.Start with shell execute can return null when no new process is
                // started, so entries may be null.
                if (this.processArray == null)
                    this.processArray = new System.Diagnostics.Process[1];
                else
                    Array.Resize<Process>(ref processArray, processArray.Length + 1);

                processArray[processArray.Length - 1] = pr;

            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                MessageBox.Show(Localization.GetResource("PdfView.ExternalOpenException"), Localization.GetResource("Dialog.Caption.Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// Po stisknutí Enteru v políčku čísla stránky přesune focus na pdfPageViewControl, čímž se zadaná hodnota potvrdí.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripTextAkt_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)Keys.Enter))
            {
                // Taking focus away raises Validating on the page box, which performs the page
                // change.
                if (this.pdfPageViewControl != null)
                    this.pdfPageViewControl.Focus();
            }
        }

        /// <summary>
        /// Metoda označí celý text v políčku čísla stránky.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripTextAkt_MouseDown(object sender, MouseEventArgs e)
        {
            // Selecting the whole number lets the next keystrokes replace it.
            this.toolStripTextAkt.SelectionStart = 0;
            this.toolStripTextAkt.SelectionLength = this.toolStripTextAkt.Text.Length;
        }

        /// <summary>
        /// Metoda přejde na stránku zadanou v políčku. Při neplatné hodnotě vrátí do políčka hodnotu pdfPageViewControl.PageNumber + 1.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripTextAkt_Validating(object sender, CancelEventArgs e)
        {
            if (this.pdfPageViewControl == null)
                return;

            try
            {
                if (this.pdfDocument.PageCount > 0)
                {
                    // Non-numeric text throws and is handled by the catch, which restores the
                    // current page.
                    int page = int.Parse(this.toolStripTextAkt.Text);

                    // The box shows a 1-based page while PageNumber is zero-based. For example,
                    // typing 3 sets PageNumber 2, and typing 0 or a number above PageCount only
                    // restores the box.
                    if (page <= 0 || page > this.pdfDocument.PageCount)
                        this.toolStripTextAkt.Text = (this.pdfPageViewControl.PageNumber + 1).ToString();
                    else
                        this.pdfPageViewControl.PageNumber = page - 1;
                }
                else
                    this.toolStripTextAkt.Text = "1";
            }
            catch
            {
                this.toolStripTextAkt.Text = (this.pdfPageViewControl.PageNumber + 1).ToString();
            }
            finally
            {
                this.toolStripTextAkt.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Obsluha události stisknutí Enteru
        /// </summary>
        /// <param name="sender">Objekt sender této události.</param>
        /// <param name="e">Argumenty události stisknutí klávesy.</param>
        private void toolStripComboZoom_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)Keys.Enter))
            {
                // Moving focus away is what triggers Validating, so Enter confirms the typed zoom.
                if (this.pdfPageViewControl != null)
                    this.pdfPageViewControl.Focus();
            }
        }

        /// <summary>
        /// Obsluha na událost výběru z listu v kombinačním políčku.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripComboZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moving focus to the view makes the combo box lose focus and raise Validating, which
            // is where a selected "N%" item is actually applied.
            if (this.pdfPageViewControl != null)
                this.pdfPageViewControl.Focus();
        }

        /// <summary>
        /// Metoda nastavuje měřítko prvku podle hodnoty zadané v kombinačním políčku.
        /// </summary>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripComboZoom_Validating(object sender, CancelEventArgs e)
        {
            if (this.pdfPageViewControl == null)
                return;

            try
            {
                string valueZoom = "";
                // Every '%' is removed wherever it occurs, and the rest is parsed with the current
                // culture. For example, "150%" becomes 150 and "1%50" also becomes 150.
                char[] val = this.toolStripComboZoom.Text.ToCharArray();
                foreach (char ch in val)
                {
                    if (ch != '%')
                        valueZoom += ch.ToString();

                }

                // This sets the view's zoom directly, so the Zoom_MIN..Zoom_MAX check of the Zoom
                // property does not apply here.
                this.pdfPageViewControl.Zoom = double.Parse(valueZoom);
            }
            catch
            {
                MessageBox.Show(Localization.GetResource("PdfView.InvalidNumber"), Localization.GetResource("Dialog.Caption.Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // This runs even after a parse error, so the box always ends up showing the zoom
                // the view really has, and the mode is switched to custom either way.
                this.toolStripComboZoom.Text = Math.Round(this.pdfPageViewControl.Zoom, 1).ToString() + "%";
                this.viewDefault = DefaultView.Custom;
            }
        }

        /// <summary>
        /// Metoda nastavuje viditelnost tlačítek v menu podle pozice na aktuální stránce pdfPageViewControl.PageNumber a podle maximální položky v pdf dokumentu pdfDocument.PageCount.
        /// </summary>
        /// <param name="focus">Nepoužitý parametr.</param>
        public void NumberChanger(bool focus)
        {
            // This requires AssignPageView to have run first. With zero pages the buttons and the
            // page box keep their current state.
            if (this.pdfDocument.PageCount > 0)
            {
                if (this.pdfPageViewControl.PageNumber <= 0)
                {
                    this.toolStripFirst.Enabled = false;
                    this.toolStripPrevious.Enabled = false;

                    if (this.pdfDocument.PageCount == 1)
                    {
                        this.toolStripNext.Enabled = false;
                        this.toolStripLast.Enabled = false;
                    }
                    else
                    {
                        this.toolStripNext.Enabled = true;
                        this.toolStripLast.Enabled = true;
                    }
                }
                else
                {
                    // PageNumber is zero-based, so this is the last page. For example, with 5
                    // pages, PageNumber 4 gives 4 + 1 >= 5.
                    if (this.pdfPageViewControl.PageNumber + 1 >= this.pdfDocument.PageCount)
                    {
                        this.toolStripFirst.Enabled = true;
                        this.toolStripPrevious.Enabled = true;
                        this.toolStripNext.Enabled = false;
                        this.toolStripLast.Enabled = false;
                    }
                    else
                    {
                        this.toolStripFirst.Enabled = true;
                        this.toolStripPrevious.Enabled = true;
                        this.toolStripNext.Enabled = true;
                        this.toolStripLast.Enabled = true;
                    }
                }

                this.toolStripTextAkt.Text = (this.pdfPageViewControl.PageNumber + 1).ToString();

            }
        }

        /// <summary>
        /// Obsluha události na změně textového políčka.
        /// Zde je obsluha zavolání změny měřítka ve zvětšovacím komboboxu na základě hodnot v textovém záznamu.
        /// </summary>
        /// <remarks>
        /// Velikost stránky se v pdfPageViewControl nastavuje v metodě "toolStripComboZoom_Validating()".
        /// </remarks>
        /// <param name="sender">Objekt sender této události</param>
        /// <param name="e">Argumenty této události</param>
        private void toolStripComboZoom_TextChanged(object sender, EventArgs e)
        {
            double result;

            // Only a bare number parses here, so the zoom changes while typing only if the Zoom
            // setter accepts it. Text with a "%" (list items, or text written back by this class)
            // fails TryParse and is applied later in toolStripComboZoom_Validating.
            if (Double.TryParse(this.toolStripComboZoom.Text, out result))
                this.Zoom = result;
        }

        /// <summary>
        /// Přiřadí PDFDocument a PDFPageView do tohoto panelu. Tento panel musí mít jako své vlastní vlastnost PDFPageView obsazenou platným PDFPageView a díky tomu panel funguje.
        /// </summary>
        /// <param name="pdfDokument">Objekt PDFDocument ve kterém bude otevřen příslušný soubor PDF.</param>
        /// <param name="pdfPageView">Objekt PDFPageView na kterém bude tento soubor PDF zobrazen.</param>
        public void AssignPageView(PDFDocument pdfDokument, PDFPageView2 pdfPageView)
        {
            this.pdfDocument = pdfDokument;
            this.pdfPageViewControl = pdfPageView;
            // Call this once per view. Each call adds the handlers again, and handlers on a
            // previously assigned view are not removed.
            this.pdfPageViewControl.PageNumberChanged += new System.EventHandler<System.EventArgs>(this.PdfPageViewControl_PageNumberChanged);
            this.pdfPageViewControl.ZoomChanged += new System.EventHandler<System.EventArgs>(this.PdfPageViewControl_ZoomChanged);
            this.pdfPageViewControl.Resize += new System.EventHandler(this.PdfPageViewControl_Resize);
        }

        /// <summary>
        /// Obsluha události na změnu velikosti instance pdfPageViewControl.
        /// </summary>
        /// <param name="sender">Objekt sender této události.</param>
        /// <param name="e">Argumenty této události.</param>
        private void PdfPageViewControl_Resize(object sender, EventArgs e)
        {
            // In a fit mode the zoom follows the view size, so the displayed value has to be
            // refreshed. A custom zoom does not change on resize.
            if (this.pdfPageViewControl.ZoomMode != PDFZoomMode.Custom)
            {
                this.toolStripComboZoom.Text = Math.Round(this.pdfPageViewControl.Zoom, 1).ToString() + "%";
            }
        }

        /// <summary>
        /// Implicitní konstruktor této instance.
        /// </summary>
        public PDFToolBarMenu() {
            this.InitializeComponent();

            // The list is filled in ascending step order, with each item formatted as "N%".
            foreach (zoomStep zoom in Enum.GetValues(typeof(zoomStep)))
            {
                int valZoom = (int)Enum.Parse(typeof(zoomStep), zoom.ToString());
                this.toolStripComboZoom.Items.Add(valZoom.ToString() + "%");
            }

            this.toolStripPrint.ToolTipText = Localization.GetResource("PdfView.toolTipPrint") + " (ALT+T),(Ctrl+P)";
            this.toolStripFirst.ToolTipText = Localization.GetResource("PdfView.toolTipFirst") + " (Ctrl+Home)";
            this.toolStripPrevious.ToolTipText = Localization.GetResource("PdfView.toolTipPrev") + " (Ctrl+šipka)";
            this.toolStripNext.ToolTipText = Localization.GetResource("PdfView.toolTipNext") + " (Ctrl+šipka)";
            this.toolStripLast.ToolTipText = Localization.GetResource("PdfView.toolTipLast") + " (Ctrl+End)";
            this.toolStripTextAkt.ToolTipText = Localization.GetResource("PdfView.toolTipPage");
            this.toolStripLabCount.ToolTipText = Localization.GetResource("PdfView.toolTipPages");
            this.toolStripOut.ToolTipText = Localization.GetResource("PdfView.toolTipOut") + " (Ctrl+Minus)";
            this.toolStripIn.ToolTipText = Localization.GetResource("PdfView.toolTipIn") + " (Ctrl+Plus)";
            this.toolStripComboZoom.ToolTipText = Localization.GetResource("PdfView.toolTipZoom");
            this.toolStripWidth.ToolTipText = Localization.GetResource("PdfView.toolTipPageWidth");
            this.toolStripVisible.ToolTipText = Localization.GetResource("PdfView.toolTipPageHeight");
            this.toolStripPDFReader.ToolTipText = Localization.GetResource("PdfView.toolTipPdfReader");
            

		}
       
        /// <summary>
        /// Vyčistí paměť od nepotřebných objektů
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// V této metodě se definuje celý formulář ovládacího prvku. V této metodě se nachází celý kód designeru komponent na formuláři.
        /// </summary>
		private void InitializeComponent()
		{       

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFToolBarMenu));
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripFirst = new System.Windows.Forms.ToolStripButton();
            this.toolStripPrevious = new System.Windows.Forms.ToolStripButton();
            this.toolStripNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextAkt = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabCount = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboZoom = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripWidth = new System.Windows.Forms.ToolStripButton();
            this.toolStripVisible = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripPDFReader = new System.Windows.Forms.ToolStripButton();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // printDialog
            // 
            this.printDialog.AllowCurrentPage = true;
            this.printDialog.UseEXDialog = true;
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripPrint,
            this.toolStripSeparator1,
            this.toolStripFirst,
            this.toolStripPrevious,
            this.toolStripNext,
            this.toolStripLast,
            this.toolStripTextAkt,
            this.toolStripLabel1,
            this.toolStripLabCount,
            this.toolStripSeparator2,
            this.toolStripOut,
            this.toolStripIn,
            this.toolStripComboZoom,
            this.toolStripSeparator3,
            this.toolStripWidth,
            this.toolStripVisible,
            this.toolStripSeparator4,
            this.toolStripPDFReader});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(525, 33);
            this.toolStrip.TabIndex = 101;
            // 
            // toolStripPrint
            // 
            this.toolStripPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolStripPrint.Image")));
            this.toolStripPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPrint.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.toolStripPrint.Name = "toolStripPrint";
            this.toolStripPrint.Size = new System.Drawing.Size(23, 30);
            this.toolStripPrint.Click += new System.EventHandler(this.toolStripPrint_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripFirst
            // 
            this.toolStripFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripFirst.Image = ((System.Drawing.Image)(resources.GetObject("toolStripFirst.Image")));
            this.toolStripFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripFirst.Name = "toolStripFirst";
            this.toolStripFirst.Size = new System.Drawing.Size(23, 30);
            this.toolStripFirst.Click += new System.EventHandler(this.toolStripFirst_Click);
            // 
            // toolStripPrevious
            // 
            this.toolStripPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPrevious.Image = ((System.Drawing.Image)(resources.GetObject("toolStripPrevious.Image")));
            this.toolStripPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPrevious.Name = "toolStripPrevious";
            this.toolStripPrevious.Size = new System.Drawing.Size(23, 30);
            this.toolStripPrevious.ToolTipText = "Zobraz předchozí stránku (Ctrl+šipka)";
            this.toolStripPrevious.Click += new System.EventHandler(this.toolStripPrevious_Click);
            // 
            // toolStripNext
            // 
            this.toolStripNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripNext.Image = ((System.Drawing.Image)(resources.GetObject("toolStripNext.Image")));
            this.toolStripNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripNext.Name = "toolStripNext";
            this.toolStripNext.Size = new System.Drawing.Size(23, 30);
            this.toolStripNext.Click += new System.EventHandler(this.toolStripNext_Click);
            // 
            // toolStripLast
            // 
            this.toolStripLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLast.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLast.Image")));
            this.toolStripLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripLast.Name = "toolStripLast";
            this.toolStripLast.Size = new System.Drawing.Size(23, 30);
            this.toolStripLast.Click += new System.EventHandler(this.toolStripLast_Click);
            // 
            // toolStripTextAkt
            // 
            this.toolStripTextAkt.HideSelection = false;
            this.toolStripTextAkt.Margin = new System.Windows.Forms.Padding(1, 5, 1, 5);
            this.toolStripTextAkt.MaxLength = 10;
            this.toolStripTextAkt.Name = "toolStripTextAkt";
            this.toolStripTextAkt.Size = new System.Drawing.Size(30, 23);
            this.toolStripTextAkt.Text = "1";
            this.toolStripTextAkt.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolStripTextAkt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextAkt_KeyPress);
            this.toolStripTextAkt.Validating += new System.ComponentModel.CancelEventHandler(this.toolStripTextAkt_Validating);
            this.toolStripTextAkt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripTextAkt_MouseDown);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(12, 30);
            this.toolStripLabel1.Text = "/";
            // 
            // toolStripLabCount
            // 
            this.toolStripLabCount.Name = "toolStripLabCount";
            this.toolStripLabCount.Size = new System.Drawing.Size(13, 30);
            this.toolStripLabCount.Text = "1";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripOut
            // 
            this.toolStripOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripOut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripOut.Image")));
            this.toolStripOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripOut.Name = "toolStripOut";
            this.toolStripOut.Size = new System.Drawing.Size(23, 30);
            this.toolStripOut.Text = "-";
            this.toolStripOut.Click += new System.EventHandler(this.toolStripOut_Click);
            // 
            // toolStripIn
            // 
            this.toolStripIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripIn.Image = ((System.Drawing.Image)(resources.GetObject("toolStripIn.Image")));
            this.toolStripIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripIn.Name = "toolStripIn";
            this.toolStripIn.Size = new System.Drawing.Size(23, 30);
            this.toolStripIn.Text = "-";
            this.toolStripIn.ToolTipText = "Zvětšení celé stránky (Ctrl+Plus)";
            this.toolStripIn.Click += new System.EventHandler(this.toolStripIn_Click);
            // 
            // toolStripComboZoom
            // 
            this.toolStripComboZoom.AutoSize = false;
            this.toolStripComboZoom.Margin = new System.Windows.Forms.Padding(3, 0, 1, 0);
            this.toolStripComboZoom.MaxLength = 5;
            this.toolStripComboZoom.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripComboZoom.Name = "toolStripComboZoom";
            this.toolStripComboZoom.Size = new System.Drawing.Size(60, 23);
            this.toolStripComboZoom.Tag = "";
            this.toolStripComboZoom.Text = "100%";
            this.toolStripComboZoom.SelectedIndexChanged += new System.EventHandler(this.toolStripComboZoom_SelectedIndexChanged);
            this.toolStripComboZoom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripComboZoom_KeyPress);
            this.toolStripComboZoom.Validating += new System.ComponentModel.CancelEventHandler(this.toolStripComboZoom_Validating);
            this.toolStripComboZoom.TextChanged += new System.EventHandler(this.toolStripComboZoom_TextChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripWidth
            // 
            this.toolStripWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripWidth.Image = ((System.Drawing.Image)(resources.GetObject("toolStripWidth.Image")));
            this.toolStripWidth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripWidth.Name = "toolStripWidth";
            this.toolStripWidth.Size = new System.Drawing.Size(23, 30);
            this.toolStripWidth.ToolTipText = "Vyplnit okno stránkou a rolovat stránkami průběžně";
            this.toolStripWidth.Click += new System.EventHandler(this.toolStripWidth_Click);
            // 
            // toolStripVisible
            // 
            this.toolStripVisible.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripVisible.Image = ((System.Drawing.Image)(resources.GetObject("toolStripVisible.Image")));
            this.toolStripVisible.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripVisible.Name = "toolStripVisible";
            this.toolStripVisible.Size = new System.Drawing.Size(23, 30);
            this.toolStripVisible.ToolTipText = "Vyplnit okno celou stránkou a rolovat po stránkách.";
            this.toolStripVisible.Click += new System.EventHandler(this.toolStripVisible_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripPDFReader
            // 
            this.toolStripPDFReader.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPDFReader.Image = ((System.Drawing.Image)(resources.GetObject("toolStripPDFReader.Image")));
            this.toolStripPDFReader.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPDFReader.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
            this.toolStripPDFReader.Name = "toolStripPDFReader";
            this.toolStripPDFReader.Size = new System.Drawing.Size(23, 30);
            this.toolStripPDFReader.Click += new System.EventHandler(this.toolStripPDFReader_Click);
            // 
            // PDFToolBarMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip);
            this.Name = "PDFToolBarMenu";
            this.Size = new System.Drawing.Size(525, 33);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
	}
}
