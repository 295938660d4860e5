using O2S.Components.PDFView4NET;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>
    /// Control displays a hierarchical document outlines (document bookmarks).
    /// </summary>
    internal class PDFBookmarksView2 : O2S.Components.PDFView4NET.PDFBookmarksView
    {
    }
}

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>
    /// Control that displays a tree of file attachments in a Portfolio or List of file attachments in a document.
    /// </summary>
    internal class PDFFileAttachmentsView2 : O2S.Components.PDFView4NET.PDFFileAttachmentsView
    {
    }
}

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>
    /// Control that displays version of the hierarchically organized tree of PDF document page thumbnails.
    /// </summary>
    internal class PDFPageThumbnailView2 : O2S.Components.PDFView4NET.PDFPageThumbnailView
    {
        /// <summary>
        /// Arrow, Home and End keys on the thumbnail list move the first page view attached to the
        /// document. The base handler still runs afterwards, so the thumbnail control also handles
        /// the key itself.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Up)
                this.Document.PDFPageViews[0].GoToPrevPage();

            else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Down)
                this.Document.PDFPageViews[0].GoToNextPage();

            else if (e.KeyCode == Keys.Home)
                this.Document.PDFPageViews[0].GoToFirstPage();

            else if (e.KeyCode == Keys.End)
                this.Document.PDFPageViews[0].GoToLastPage();

            base.OnPreviewKeyDown(e);
        }
    }
}

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>
    /// Control that constitutes a user interface to the document content accessible through the Page View which displays one document page.
    /// </summary>
    [ComVisible(true)]
    public class PDFPageView2 : O2S.Components.PDFView4NET.PDFPageView
    {
        public PDFPageLayout PageLayout { get; internal set; }

        /// <summary>
        /// Left, Right, Home and End change pages only when Ctrl or Alt is held. Without a modifier
        /// the key goes to the base view, which keeps its own scrolling behaviour.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Control || e.Alt)
            {
                if (e.KeyCode == Keys.Left)
                {
                    // The key press is suppressed so the base view does not also act on it after
                    // the page has changed.
                    e.SuppressKeyPress = true;
                    this.GoToPrevPage();
                    return;
                }
            }
            if (e.Control || e.Alt)
            {
                if (e.KeyCode == Keys.Right)
                {
                    e.SuppressKeyPress = true;
                    this.GoToNextPage();
                    return;
                }
            }
            if (e.Control || e.Alt)
            {
                if (e.KeyCode == Keys.Home)
                {
                    e.SuppressKeyPress = true;
                    this.GoToFirstPage();
                    return;
                }
            }
            if (e.Control || e.Alt)
            {
                if (e.KeyCode == Keys.End)
                {
                    e.SuppressKeyPress = true;
                    this.GoToLastPage();
                    return;
                }
            }

            base.OnKeyDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // In FitPage mode a whole page is visible, so there is nothing to scroll and the wheel
            // turns pages instead. A negative Delta means the wheel turned toward the user and
            // moves to the next page.
            if (this.ZoomMode == PDFZoomMode.FitPage)
            {
                if (e.Delta < 0)
                {
                    this.GoToNextPage();
                }
                else
                {
                    this.GoToPrevPage();
                }
            }
            else
            {
                base.OnMouseWheel(e);
            }
        }
    }
}
