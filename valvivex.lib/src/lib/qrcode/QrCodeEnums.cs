/*
 * Explicit values fix each member's number; the ECI values 3, 4 and 26 match the ECI designators
 * for ISO-8859-1, ISO-8859-2 and UTF-8.
 */
namespace valvivex.lib.qrcode
{
    public enum QrCodeBackgroundImageStyle
    {
        Fill = 0,
        DataAreaOnly = 1
    }

    /// <summary>
    /// Standard QR error correction levels, from L, the least redundancy, to H, the most.
    /// </summary>
    public enum QrCodeECCLevel
    {
        L = 0,
        M = 1,
        Q = 2,
        H = 3
    }

    public enum QrCodeEciMode
    {
        Default = 0,
        Iso8859_1 = 3,
        Iso8859_2 = 4,
        Utf8 = 26
    }

    public enum QrCodeImageType
    {
        Gif = 0,
        Jpeg = 1,
        Png = 2
    }

    public enum QrCodeQuietZoneStyle
    {
        Dotted = 0,
        Flat = 1
    }

    public enum QrCodeSizingMode
    {
        WidthHeightAttribute = 0,
        ViewBoxAttribute = 1
    }
}
