using System.Drawing;
using System.Runtime.InteropServices;

namespace valvivex.lib.qrcode
{
    /// <summary>
    /// ComVisible(false) hides this interface from COM even though it has a Guid, because it
    /// exposes Bitmap and Color types.
    /// </summary>
    [Guid("41684CE5-A537-40E5-9DFA-507D7A420102")]
    [ComVisible(false)]
    public interface IQRCodeBitmapOptions : IQRCodeOptions
    {
        /// <summary>
        /// Boyut, resimin keneri için dikdörtgene sahip tek modulun
        /// </summary>
        int PixelsPerModule { get; set; }
        /// <summary>
        /// QR kodu için kullanılan koyu renk
        /// </summary>
        Color DarkColor { get; set; }
        /// <summary>
        /// QR kodu için kullanılan açık renk
        /// </summary>
        Color LightColor { get; set; }
        /// <summary>
        /// QR kodunun ortasında kullanılan bitmap simgesi
        /// </summary>
        Bitmap Icon { get; set; }
        /// <summary>
        /// Simgenin yüzdesi o kadar büyük tutulmalı
        /// </summary>
        int IconSizePercent { get; set; }
        /// <summary>
        /// Kenarlık simgesinin Simge arasındaki boşluk
        /// </summary>
        int IconBorderWidth { get; set; }
        /// <summary>
        /// Sessiz alanlar çizilmiş resmi üretilmiş
        /// </summary>
        bool DrawQuietZones { get; set; }
    }
}
