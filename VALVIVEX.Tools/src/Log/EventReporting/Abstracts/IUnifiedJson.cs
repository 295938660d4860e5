/*
 * Sending key extended with a timestamp string and its remaining nanoseconds.
 */
namespace VALVIVEX.Tools.Log.EventReporting.Abstracts
{
    public interface IUnifiedJson : IKeyForSending
    {
        string Timestamp { get; }

        string RestNanoseconds { get; }
    }
}
