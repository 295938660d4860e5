/*
 * Styled bitmap QR settings: colours, background image, quiet zones and finder pattern image.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace valvivex.lib.qrcode
{
    [Guid("6548B2ED-85B6-4079-B0B1-FEB2384639BF")]
    public interface IQRCodeArtOptions : IQRCodeOptions
    {
        /// <summary>
        /// Each module, one QR cell, becomes PixelsPerModule pixels square; a version 1 code is 21
        /// modules wide, so 10 gives 210 pixels before quiet zones.
        /// </summary>
        int PixelsPerModule { get; set; }
        Color DarkColor { get; set; }
        Color LightColor { get; set; }
        Color BackgroundColor { get; set; }
        Bitmap BackgroundImage { get; set; }
        double PixelSizeFactor { get; set; }
        bool DrawQuietZones { get; set; }
        QrCodeQuietZoneStyle QuietZoneRenderingStyle { get; set; }
        QrCodeBackgroundImageStyle BackgroundImageStyle { get; set; }
        Bitmap FinderPatternImage { get; set; }
    }
}
