/*
 * Builds a device identifier from WMI data about the computer product, the baseboard and the
 * motherboard device, through three searchers owned and disposed by each instance. Each accessor
 * keeps the value from the last returned row. When there are no rows or a query fails, it falls
 * back to "" (null for the UUID) and logs the error under the class's trace switch.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices; 

namespace VALVIVEX.Tools.Helpers
{
    [ComVisible(false)]
    public class DeviceHelper : IDisposable
    {
        /// <summary>
        /// Defaults to "1", so the error lines are written unless configuration disables the
        /// switch.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(DeviceHelper).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(DeviceHelper)}", "1");

        private ManagementObjectSearcher baseboardSearcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_BaseBoard");
        private ManagementObjectSearcher motherboardSearcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_MotherboardDevice");
        private ManagementObjectSearcher computerSearcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT UUID FROM Win32_ComputerSystemProduct");

        public void Dispose()
        {
            this.baseboardSearcher.Dispose();
            this.computerSearcher.Dispose();
            this.motherboardSearcher.Dispose();
        }

        public static string GetDeviceId()
        {
            string result = "";

            using (var dh = new DeviceHelper())
            {
                // Example: UUID "U1", serial "A/B", system name "PC 1" and manufacturer "Ab Co."
                // give "U1A.BPC1.ABCO"; a null UUID adds nothing to the result.
                result = $"{dh.ComputerSystemProductUUID()}{dh.MotherboardInfoSerialNumber().Replace("/", ".")}{dh.MotherboardInfoSystemName().Replace(" ", "")}.{dh.MotherboardInfoManufacturer().ToUpper().Replace(" ", "").Replace(".", "")}";
            }

            return result;
        }

        public string ComputerSystemProductUUID()
        {
            string result = null;
            try
            {
                foreach (var simpleObject in from ManagementObject queryObj in computerSearcher.Get() select queryObj)
                {
                    // A null property value makes ToString throw; the catch then logs it and the
                    // method returns whatever value was stored before.
                    result = simpleObject["UUID"].ToString();
                }
            }
            catch (Exception ex)
            {
                WriteLog("!ComputerSystemProductUUID", ex.Message);
            }

            return result;
        }

        public string MotherboardInfoSerialNumber()
        {
            string result = "";
            try
            {
                foreach (var simpleObject in from ManagementObject queryObj in baseboardSearcher.Get() select queryObj)
                {
                    result = simpleObject["SerialNumber"].ToString();
                }
            }
            catch (Exception ex)
            {
                WriteLog("!MotherboardSerialNumber", ex.Message);
            }

            return result;
        }

        public string MotherboardInfoManufacturer()
        {
            string result = "";
            try
            {
                // The baseboard query is run again here, separately from
                // MotherboardInfoSerialNumber.
                foreach (var simpleObject in from ManagementObject queryObj in baseboardSearcher.Get() select queryObj)
                {
                    result = simpleObject["Manufacturer"].ToString();
                }
            }
            catch (Exception ex)
            {
                WriteLog("!MotherboardManufacter", ex.Message);
            }

            return result;
        }

        public string MotherboardInfoSystemName()
        {
            string result = "";
            try
            {
                foreach (var simpleObject in from ManagementObject queryObj in motherboardSearcher.Get() select queryObj)
                {
                    result = simpleObject["SystemName"].ToString();
                }
            }
            catch (Exception ex)
            {
                WriteLog("!MotherboardSystemName", ex.Message);
            }

            return result;
        }

        private void WriteLog(string ident, string message = "")
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[valvivex.tools.adel.DeviceHelper.{ssIntf.DisplayName}]|{DateTime.Now:o}|{ident}|{message}");
        }
    }
}
