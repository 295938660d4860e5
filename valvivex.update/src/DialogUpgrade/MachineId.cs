/*
 * Builds an identifier for the current machine: on NT-family systems it is the machine account's
 * SID in base64, elsewhere it is the ProductId registry value, and it is null whenever neither can
 * be read. The ID property picks the branch from the platform ID on each read, without caching.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace DialogUpgrade
{
    /// <summary>
    /// Identifikace aktuálního stroje.
    /// </summary>
    public class MachineId
    {
        [DllImport("advapi32", CharSet=CharSet.Auto, SetLastError=true)]
        private static extern bool LookupAccountName([In, MarshalAs(UnmanagedType.LPTStr)] string lpSystemName,
            [In, MarshalAs(UnmanagedType.LPTStr)] string lpAccountName, IntPtr pSid, ref int cbSid,
            StringBuilder DomainName, ref int cbDomainName, ref int peUse);

        /// <summary>
        /// ID stroje.
        /// </summary>
        /// <remarks>
        /// Vrací u Win98 PID (z HKLM/Software/Microsoft/Windows/CurrentVersion/ProductId, není uložen v base64)
        /// U NT SID stroje zakódovaný v base64
        /// </remarks>
        public static string ID
        {
            get
            {
                string rc;
                if (Environment.OSVersion.Platform ==  PlatformID.Win32NT)
                    rc = getNTmachineId();
                else
                    rc = get9xmachineId();

                return rc;
            }
        }

        #region getting machineID

        private static string get9xmachineId()
        {
            string rc=null;

            // The key is opened read-only, and a missing key or a value that is not a string
            // leaves the result null.
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion", false))
            {
                if (regKey != null)
                {
                    rc = regKey.GetValue("ProductId") as string;
                }
            }
            return rc;
        }

        private static string getNTmachineId()
        {
            string rc=null;

            int cbSid = 0;
            int cbDomainName = System.Environment.MachineName.Length;
            int peUse = 0;

            // This first call passes no buffers only to learn the sizes, and a failure with error
            // 122 means cbSid and cbDomainName now hold the sizes needed by the second call.
            LookupAccountName(null,System.Environment.MachineName,IntPtr.Zero,ref cbSid,null,ref cbDomainName,ref peUse);
            if (Marshal.GetLastWin32Error() == 122 /*ERROR_INSUFFICIENT_BUFFER*/)
            {
                StringBuilder szcbDomainName = new StringBuilder(cbDomainName);
                IntPtr sid=Marshal.AllocHGlobal(cbSid);
                try
                {
                    if (LookupAccountName(null,System.Environment.MachineName,sid,ref cbSid,szcbDomainName,
                            ref cbDomainName,ref peUse))
                    {
                        // Only the cbSid bytes reported by the second call are copied and encoded,
                        // so the text is the SID's raw bytes in base64.
                        byte[] btSid = new Byte[cbSid];
                        Marshal.Copy(sid,btSid,0,cbSid);
                        rc = Convert.ToBase64String(btSid);
                    }
                }
                finally
                {
                    // Frees the unmanaged SID buffer even if the lookup or copy throws; any other
                    // first-call error skips all of this and returns null.
                    Marshal.FreeHGlobal(sid);
                }
            }
            return rc;
        }
         
        #endregion getting machineID
    }
}
