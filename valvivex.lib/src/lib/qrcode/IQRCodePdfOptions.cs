/*
 * PDF QR settings: module size in pixels and dark and light colours as HTML hex strings.
 */
using System.Runtime.InteropServices;

namespace valvivex.lib.qrcode
{
    [Guid("9DDF1D3F-A8C2-4A27-9253-C9A2E56C50E4")]
    public interface IQRCodePdfOptions : IQRCodeOptions
    {
        int PixelsPerModule { get; set; }
        string DarkColorHtmlHex { get; set; }
        string LightColorHtmlHex { get; set; }
    }
}
