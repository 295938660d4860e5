/*
 * Copies the product name, serial number and machine id from a UnifiedLog's KeyForSending and
 * turns the log's timestamp into two text fields.
 */
using System;
using System.Globalization;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;

namespace VALVIVEX.Tools.Log.EventReporting.Model
{
    public class UnifiedJson : KeyForSending, IUnifiedJson
    {
        public UnifiedJson(UnifiedLog unifiedLog)
        {
            this.unifiedLog = unifiedLog;
            this.ProductName = unifiedLog.KeyForSending.ProductName;
            this.SerialNo = unifiedLog.KeyForSending.SerialNo;
            this.MachineId = unifiedLog.KeyForSending.MachineId;
            this.SetTimeStampAndRestTicks(unifiedLog.DateTimeOffset);
        }

        public string Timestamp { get; set; }
        public string RestNanoseconds { get; set; }

        private void SetTimeStampAndRestTicks(DateTimeOffset dateTimeOffset)
        {
            // Six fractional digits and a literal Z. The offset is not converted, so the text is
            // UTC only when the value is, as UnifiedLog's constructors set it.
            this.Timestamp = dateTimeOffset.ToString("yyyy-MM-ddTHH:mm:ss.ffffffZ", CultureInfo.InvariantCulture);
            string strTicks = dateTimeOffset.UtcTicks.ToString(CultureInfo.InvariantCulture);
            // Takes the last digit of the UTC ticks (one tick is 100 ns) and appends "00". For
            // example, ticks ending in 7 give "700", the nanoseconds below the six-digit fraction
            // in Timestamp.
            this.RestNanoseconds =
                (string.IsNullOrEmpty(strTicks)
                    ? "0"
                    : strTicks.Substring(strTicks.Length - 1, 1)) + "00";
        }

        private readonly UnifiedLog unifiedLog;
    }
}
