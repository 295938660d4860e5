/*
 * ASN.1 DER universal tag bytes; SEQUENCE and SET include the constructed bit 0x20.
 */
namespace VALVIVEX.Tools.Cms
{
    internal enum CmsTags : byte
    {
        OBJECT_IDENTIFIER = 0x06,
        SEQUENCE = 0x30,
        INTEGER = 0x02,
        SET = 0x31,
        NULL = 0x05,
        PRINTABLE_STRING = 0x13,
        UTF8_STRING = 0x0C,
        OCTET_STRING = 0x04,
        BMP_STRING = 0x1E
    }
}
