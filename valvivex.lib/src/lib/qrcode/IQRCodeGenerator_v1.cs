/*
 * One generator method per output format, each taking its own options interface; bitmaps come back
 * as Bitmap, text formats as string, and PDF, PNG and raw bitmap data as byte arrays.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace valvivex.lib.qrcode
{

    [Guid("4C647470-0710-47EF-87DE-799F54926414")]
    public interface IQRCodeGenerator_v1 : IQRCodeGenerator
    {
        Bitmap GetBitmapQRCode(IQRCodeBitmapOptions options);
        Bitmap GetArtQRCode(IQRCodeArtOptions options);
        string GetSvgQRCode(IQRCodeSvgOptions options);
        string GetAsciiQRCode(IQRCodeAsciiOptions options);
        string GetBase64QRCode(IQRCodeBase64Options options);
        byte[] GetBitmapBytesQRCode(IQRCodeBitmapBytesOptions options);
        byte[] GetPdfQRCode(IQRCodePdfOptions options);
        byte[] GetPngQRCode(IQRCodePngOptions options);
        string GetPostscriptQRCode(IQRCodePostscriptOptions options);
    }

}
