using System.Runtime.InteropServices;

namespace valvivex.lib.qrcode
{
    [Guid("990D9ACD-DA7C-4BD7-9F58-54AFC82C7507")]
    public interface IQRCodePostscriptOptions : IQRCodeOptions
    {
        /// <summary>
        /// PostScript sizes are given in points, not pixels.
        /// </summary>
        int PointsPerModule { get; set; }
        string DarkColorHex { get; set; }
        string LightColorHex { get; set; }
        /// <summary>
        /// Çizilmiş "Sessiz Alanlar" resmi üretilmiş
        /// </summary>
        bool DrawQuietZones { get; set; }
        /// <summary>
        /// Eğer <c>true</c>, ardından (E) PS (S), .eps formatı üretilir
        /// Eğer <c>false</c>, ardından(PostScript), .ps formatı üretilir
        /// </summary>
        bool EpsFormat { get; set; }
    }
}
