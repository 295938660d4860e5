using System.Runtime.InteropServices;

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>Which parts of the PDF toolbar show: none, the tool strip alone or with printing, the tabs, or all.</summary>
    [ComVisible(false)]
    public enum ControlView { None, ToolStrip, ToolStripPrinting, TabControl, All, AllPrinting }

    /// <summary>How the PDF page is zoomed: a chosen zoom, the page width, or the whole page.</summary>
    [ComVisible(false)]
    public enum DefaultView { Custom, FitWidth, FitVisible }
}

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>The zoom steps (per cent) of the PDF toolbar, from the smallest to the largest.</summary>
    [ComVisible(false)]
    public enum zoomStep { Zoom_MIN = 10, Zoom_25 = 25, Zoom_50 = 50, Zoom_75 = 75, Zoom_100 = 100, Zoom_125 = 125, Zoom_150 = 150, Zoom_200 = 200, Zoom_300 = 300, Zoom_MAX = 400 }
}
