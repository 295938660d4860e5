using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VALVIVEX.Tools
{
    public class MachineId
    {
        /// <summary>
        ///  индентификатор машины:
        /// </summary>
        public static string ID
        {
            get
            {
                string machine_id;
                // Every NT-based Windows takes the SID path; the registry ProductId is used only
                // on other platforms.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    machine_id = getNTmachineId();
                }
                else
                {
                    machine_id = get9xmachineId();
                }
                return machine_id;
            }
        }
        /// <summary>
        /// attempt to read the Win9x default-generated 
        /// 20-byte machine id from the registry....
        /// also has limitations
        /// </summary>
        /// <returns></returns>
        private static string get9xmachineId()
        {
            string machine_id = null;
            using (RegistryKey current_version = Registry.LocalMachine.OpenSubKey(
                "Software\\Microsoft\\Windows\\CurrentVersion",
                false))
            {
                if (current_version != null)
                {
                    machine_id = current_version.GetValue("ProductId") as string;
                }
            }
            return machine_id;
        }

        [DllImport("advapi32", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool LookupAccountName(
            [In, MarshalAs(UnmanagedType.LPTStr)] string lpSystemName,
            [In, MarshalAs(UnmanagedType.LPTStr)] string lpAccountName,
            IntPtr pSid,
            ref int cbSid,
            StringBuilder DomainName,
            ref int cbDomainName,
            ref int peUse);
        /// <summary>
        /// due to a limitation in GetAccount()...
        /// when the username contains UNICODE chars,
        /// this method doesn't work.
        /// if you don't have super-user privs, you should stash
        /// the SID somewhere so the client can read and send it in
        /// to you in its stead.
        /// </summary>
        /// <returns></returns>
        private static string getNTmachineId()
        {

            string machine_id = null;

            int sid_size = 0;
            // The name length is just a starting size; the first call reports the real sizes back
            // through the ref arguments.
            int domain_name_size = System.Environment.MachineName.Length;
            int pe_use = 0;

            // get the buffer sizes
            LookupAccountName(
                null,
                System.Environment.MachineName,
                IntPtr.Zero,
                ref sid_size,
                null,
                ref domain_name_size,
                ref pe_use);

            // 122 is the Win32 code for an insufficient buffer, the expected result of the sizing
            // call; any other code leaves the ID null.
            if (Marshal.GetLastWin32Error() == 122)
            {
                StringBuilder domain_name = new StringBuilder(domain_name_size);
                IntPtr sid = Marshal.AllocHGlobal(sid_size);

                try
                {
                    // lookup the SID for the account
                    bool success = LookupAccountName(
                          null,
                          System.Environment.MachineName,
                          sid, ref sid_size,
                          domain_name,
                          ref domain_name_size,
                          ref pe_use);
                    if (success)
                    {
                        byte[] sid_byte = new byte[sid_size];
                        Marshal.Copy(sid, sid_byte, 0, sid_size);
                        // The machine account SID bytes, Base64-encoded, form the ID; it is null
                        // when either lookup fails.
                        machine_id = Convert.ToBase64String(sid_byte);
                    }
                }
                finally
                {
                    // The unmanaged buffer is freed even if the lookup or the copy throws.
                    Marshal.FreeHGlobal(sid);
                }
            }
            return machine_id;
        }

    }
}
