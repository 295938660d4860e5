// Stand-in for the O2S PDF viewer's page view: a plain control that shows which page of which
// document is current and keeps the page number and zoom the toolbar drives. It renders no page.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace O2S.Components.PDFView4NET
{
    public class PDFPageView : Control
    {
        private PDFDocument document;
        private int pageNumber;
        private double zoom = 100;
        private PDFZoomMode zoomMode;

        public PDFPageView()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.White;
        }

        public event EventHandler<EventArgs> PageNumberChanged;

        public event EventHandler<EventArgs> ZoomChanged;

        public PDFDocument Document
        {
            get => document;
            set
            {
                document?.PDFPageViews.Remove(this);
                document = value;
                document?.PDFPageViews.Add(this);
                DocumentLoaded();
            }
        }

        /// <summary>Zero-based number of the current page.</summary>
        public int PageNumber
        {
            get => pageNumber;
            set
            {
                int last = Math.Max((document?.PageCount ?? 0) - 1, 0);
                int page = Math.Max(0, Math.Min(value, last));
                if (page == pageNumber) return;
                pageNumber = page;
                Invalidate();
                PageNumberChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public double Zoom
        {
            get => zoom;
            set
            {
                if (value <= 0 || value == zoom) return;
                zoom = value;
                zoomMode = PDFZoomMode.Custom;
                Invalidate();
                ZoomChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public PDFZoomMode ZoomMode
        {
            get => zoomMode;
            set
            {
                zoomMode = value;
                if (value != PDFZoomMode.Custom && zoom != 100)
                {
                    zoom = 100;
                    ZoomChanged?.Invoke(this, EventArgs.Empty);
                }
                Invalidate();
            }
        }

        public PDFAnnotationToolTip AnnotationToolTips { get; set; }
        public double DefaultEllipseAnnotationBorderWidth { get; set; }
        public double DefaultInkAnnotationWidth { get; set; }
        public double DefaultRectangleAnnotationBorderWidth { get; set; }
        public bool DownscaleLargeImages { get; set; }
        public bool EnableRepeatedKeys { get; set; }
        public Color RenderingProgressColor { get; set; }
        public Color RequiredFormFieldHighlightColor { get; set; }
        public Point ScrollPosition { get; set; }
        public object SubstituteFonts { get; set; }
        public UserInteractiveWorkMode WorkMode { get; set; }

        public void GoToFirstPage() => PageNumber = 0;

        public void GoToPrevPage() => PageNumber = pageNumber - 1;

        public void GoToNextPage() => PageNumber = pageNumber + 1;

        public void GoToLastPage() => PageNumber = (document?.PageCount ?? 1) - 1;

        internal void DocumentLoaded()
        {
            pageNumber = 0;
            Invalidate();
            PageNumberChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string text = document?.FileName == null
                ? "(žádný dokument)"
                : Path.GetFileName(document.FileName) + Environment.NewLine + "strana " + (pageNumber + 1) + " / " + document.PageCount + Environment.NewLine + Math.Round(zoom) + " %";
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }

    /// <summary>Plain panels in place of the viewer's side views (bookmarks, attachments, thumbnails).</summary>
    public class PDFBookmarksView : Control
    {
        public PDFDocument Document { get; set; }
    }

    public class PDFFileAttachmentsView : Control
    {
        public PDFDocument Document { get; set; }
    }

    public class PDFPageThumbnailView : Control
    {
        public PDFDocument Document { get; set; }
    }
}
