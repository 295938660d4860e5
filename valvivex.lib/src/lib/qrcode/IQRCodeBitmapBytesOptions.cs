using System.Runtime.InteropServices;

namespace valvivex.lib.qrcode
{
    /// <summary>
    /// This has the same colour format as the Base64 options but no quiet-zone flag.
    /// </summary>
    [Guid("9D530E8D-075C-404B-A7D3-107CAFB7F5B9")]
    public interface IQRCodeBitmapBytesOptions : IQRCodeOptions
    {
        /// <summary>
        /// Boyut, resimin keneri için dikdörtgene sahip tek modulun
        /// </summary>
        int PixelsPerModule { get; set; }

        /// <summary>
        /// QR kodu için kullanılan koyu renk
        /// </summary> 
        string DarkColorHtmlHex { get; set; }

        /// <summary>
        /// QR kodu için kullanılan açık renk
        /// </summary>
        string LightColorHtmlHex { get; set; }
    }
}
