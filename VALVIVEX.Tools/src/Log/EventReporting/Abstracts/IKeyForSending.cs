/*
 * Identifies a sender by machine, product and serial number.
 */
namespace VALVIVEX.Tools.Log.EventReporting.Abstracts
{
    public interface IKeyForSending
    {
        string MachineId { get; }

        string ProductName { get; }

        string SerialNo { get; }
    }
}
