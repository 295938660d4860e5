// Stand-in for the O2S PDF viewer (O2S.Components.PDFView4NET), which no registry serves: a plain
// document holder that loads a PDF file, counts its pages and saves it again. It renders nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using O2S.Components.PDFView4NET.Printing;

namespace O2S.Components.PDFView4NET
{
    public enum PDFPageLayout { SinglePage, OneColumn, TwoColumnLeft, TwoColumnRight }

    public enum PDFPageMode { UseNone, UseOutlines, UseThumbs }

    public enum PDFZoomMode { Custom, FitWidth, FitVisible, FitPage }

    public enum UserInteractiveWorkMode { None, PanAndScan, Select }

    public class PDFDocument : Component
    {
        private byte[] content;

        public PDFDocument()
        {
        }

        public PDFDocument(IContainer container) : this()
        {
            container?.Add(this);
        }

        public bool DelayedLoadForFileAttachments { get; set; }

        public object Metadata { get; set; }

        public PDFPageLayout PageLayout { get; set; }

        public PDFPageMode PageMode { get; set; }

        public string FileName { get; private set; }

        /// <summary>The number of page objects ("/Type /Page") in the loaded file; 0 when none is loaded.</summary>
        public int PageCount { get; private set; }

        /// <summary>The page views that show this document.</summary>
        public List<PDFPageView> PDFPageViews { get; } = new List<PDFPageView>();

        public void Load(string fileName)
        {
            content = File.ReadAllBytes(fileName);
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(content);
            if (!text.StartsWith("%PDF", StringComparison.Ordinal))
                throw new InvalidDataException("Soubor není dokument PDF: " + fileName);
            FileName = fileName;
            PageCount = Regex.Matches(text, @"/Type\s*/Page(?![s\w])").Count;
            foreach (var view in PDFPageViews)
                view.DocumentLoaded();
        }

        public void Save(string fileName)
        {
            if (content == null) throw new InvalidOperationException("Není načten žádný dokument.");
            File.WriteAllBytes(fileName, content);
        }

        /// <summary>Prints one sheet per page, naming the file and the page (this stand-in renders no page content).</summary>
        public void Print(PDFPrintSettings settings)
        {
            if (content == null) return;
            using (var print = new System.Drawing.Printing.PrintDocument())
            {
                if (settings?.PrinterSettings != null) print.PrinterSettings = settings.PrinterSettings;
                if (settings?.DocumentName != null) print.DocumentName = settings.DocumentName;
                int page = 0;
                print.PrintPage += (s, e) =>
                {
                    page++;
                    using (var font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10))
                        e.Graphics.DrawString(Path.GetFileName(FileName) + " – " + page + "/" + PageCount, font, System.Drawing.Brushes.Black, e.MarginBounds.Location);
                    e.HasMorePages = page < PageCount;
                };
                print.Print();
            }
        }

        public void Close()
        {
            content = null;
            FileName = null;
            PageCount = 0;
            foreach (var view in PDFPageViews)
                view.DocumentLoaded();
        }
    }

    public class PDFAnnotationToolTip
    {
        public string Title { get; set; }
    }
}

namespace O2S.Components.PDFView4NET.Printing
{
    public enum PageScaling { None, FitToPrinterMargins, ShrinkToPrinterMargins }

    public class PDFPrintSettings
    {
        public PDFPrintSettings(System.Drawing.Printing.PrinterSettings printerSettings)
        {
            PrinterSettings = printerSettings;
        }

        public System.Drawing.Printing.PrinterSettings PrinterSettings { get; }

        public PageScaling PageScaling { get; set; }

        public string DocumentName { get; set; }

        public bool AutoRotate { get; set; }
    }
}
