using System.Runtime.InteropServices;

namespace valvivex.lib.qrcode
{
    /// <summary>
    /// Every option interface that carries a Guid keeps its COM identity across builds, so do not
    /// regenerate these Guids.
    /// </summary>
    [Guid("2B073ABD-83BA-43CA-A1FE-CBA3B9810A5E")]
    public interface IQRCodeAsciiOptions : IQRCodeOptions
    {
        /// <summary>
        /// Boyut, resimin keneri için dikdörtgene sahip tek modulun
        /// </summary>
        int PixelsPerModule { get; set; }

        /// <summary>
        /// QR kodu pikseli için kullanılan koyu renk
        /// </summary>
        string DarkColorString { get; set; }

        /// <summary>
        /// "Beyaz" kullanılan QR kodu da "boşluk" pikseliydi
        /// </summary>
        string WhiteSpaceString { get; set; }

        /// <summary>
        /// Her satırdaki satır sonu işareti
        /// </summary>
        string EndOfLine { get; set; }

        /// <summary>
        /// Çizilmiş "Sessiz Alanlar" resmi üretilmiş
        /// </summary>
        bool DrawQuietZones { get; set; }
    }
}
