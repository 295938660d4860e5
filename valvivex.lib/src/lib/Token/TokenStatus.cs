/*
 * NONE has ordinal 0, so an unassigned TokenStatus reads as NONE.
 */
namespace valvivex.lib.Token
{
    public enum TokenStatus
    {
        NONE, VALID, EXPIRED, INVALID, MALFORMED, NCCFAILED, APPFAILED
    }
}
