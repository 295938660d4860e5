using System.Runtime.InteropServices;

namespace valvivex.lib.qrcode
{
    [Guid("6847D3BF-D288-4C41-81EE-112FDE91F05E")]
    public interface IQRCodePngOptions : IQRCodeOptions
    {
        int PixelsPerModule { get; set; }
        /// <summary>
        /// RGBA renk bileşeni ([Kırmızı、 Yeşil、 Mavi、 Alfa] )
        /// </summary>
        byte[] DarkColorRgba { get; set; }
        /// <summary>
        /// RGBA renk bileşeni ([Kırmızı、 Yeşil、 Mavi、 Alfa] )
        /// </summary>
        byte[] LightColorRgba { get; set; }
        /// <summary>
        /// Sessiz alanlar çizilmiş resmi üretilmiş
        /// </summary>
        bool DrawQuietZones { get; set; }
    }
}
