/*
 * Key names under which KeyNameFormatCompositor stores the parts of a cached file name in
 * FileName.KeyNameIds.
 */
namespace VALVIVEX.Tools.Log.EventReporting.Compositioning
{
    public class ComposioningConstants
    {
        public const string SerialNo = "SerialNo";
        public const string MachineId = "MachineId";
        public const string ContentSha1Hash = "ContentSha1Hash";
        public const string TargetFileName = "TargetFileName";
    }
}
