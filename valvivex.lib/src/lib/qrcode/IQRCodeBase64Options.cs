/*
 * Settings for a QR image returned as Base64 text, with colours as HTML hex strings and ImgType
 * choosing GIF, JPEG or PNG.
 */
using System.Runtime.InteropServices;

namespace valvivex.lib.qrcode
{
    [Guid("0A68CCC1-A3A3-4175-9E13-75F32F2FC6A0")]
    public interface IQRCodeBase64Options : IQRCodeOptions
    {
        int PixelsPerModule { get; set; }
        string DarkColorHtmlHex { get; set; }
        string LightColorHtmlHex { get; set; }
        bool DrawQuietZones { get; set; }
        QrCodeImageType ImgType { get; set; }
    }
}
