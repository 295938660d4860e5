/*
 * Base options every format interface extends: the text to encode, error correction level,
 * character encoding choices and requested symbol version.
 */
using System.Runtime.InteropServices;

namespace valvivex.lib.qrcode
{
    [Guid("2FA38023-39DD-46BF-9953-5DA49F0A91D1")]
    public interface IQRCodeOptions
    {
        string PlainText { get; set; }
        QrCodeECCLevel EccLevel { get; set; }
        bool ForceUtf8 { get; set; }
        bool Utf8BOM { get; set; }
        QrCodeEciMode EciMode { get; set; }
        int RequestedVersion { get; set; }
    }
}
