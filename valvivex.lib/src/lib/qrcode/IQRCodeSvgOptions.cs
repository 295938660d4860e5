/*
 * SVG QR settings, with an optional ISvgLogo that supplies the logo as a data URI or a raw object
 * and reports its media type and size percent.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.lib.qrcode
{
    [Guid("A3B2CB09-B13A-41FE-AD56-0B6AD89ECF17")]
    public interface IQRCodeSvgOptions : IQRCodeOptions
    {
        int PixelsPerModule { get; set; }
        string DarkColorHex { get; set; }
        string LightColorHex { get; set; }
        bool DrawQuietZones { get; set; }
        QrCodeSizingMode SizingMode { get; set; }
        ISvgLogo Logo { get; set; }
    }

    public interface ISvgLogo
    {
        bool IsEmbedded();
        ISvgMediaType GetMediaType();
        string GetDataUri();
        bool FillLogoBackground();
        int GetIconSizePercent();
        object GetRawLogo();
    }

    public enum ISvgMediaType
    {
        /// <summary>
        /// QrCodeStringValue attaches the MIME type text to each member.
        /// </summary>
        [QrCodeStringValue("image/png")]
        PNG,
        [QrCodeStringValue("image/svg+xml")]
        SVG
    }
}
