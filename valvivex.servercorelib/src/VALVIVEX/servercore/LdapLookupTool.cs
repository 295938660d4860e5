/*
 * Static helpers that look up one user by object guid or list every person in the directory, each
 * opening its own LdapLookup for the call.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.DirectoryServices;

namespace valvivex.servercore
{
    public class LdapLookupTool
    {
        private static String DEMO_UUID = "D443BB3A-6F64-454C-915D-7D12BF203694";

        /// <summary>
        /// A guid equal to the built-in constant skips the directory and yields an AuthInfo holding
        /// only a fixed full name and that guid. Otherwise the directory is searched, and the
        /// method returns true only when an entry was found; authInfo stays null on false.
        /// </summary>
        public static bool Lookup(out AuthInfo authInfo, Guid ObjectGuid, AdConfig adConfig)
        {
            Trace.WriteLine(String.Format("+Lookup|{0}|{1}", ObjectGuid, adConfig));

            bool result = false;
            authInfo = null;


            if (new Guid(DEMO_UUID).Equals(ObjectGuid))
            {
                Trace.WriteLine("cgmuser");
                result = true;
                authInfo = new AuthInfo();
                authInfo.FullName = "VALVIVEX user";
                authInfo.Guid = new Guid(ObjectGuid.ToString());
            }
            else
            {
                Trace.WriteLine("aduser");
                using (LdapLookup ldapLookup = new LdapLookup(adConfig, ObjectGuid))
                {
                    Trace.WriteLine(String.Format("lookup created|{0}", null != ldapLookup));

                    if (null != ldapLookup)
                    {
                        authInfo = ldapLookup.FindOne();
                        if (null != authInfo)
                        {
                            result = true;
                        }
                    }
                }            
            }
            return result;
        }

        public static AuthInfo[] LookupAll(AdConfig adConfig)
        {
            AuthInfo[] authInfos;
            using (LdapLookup ldapLookup = new LdapLookup(adConfig))
            {
                authInfos = ldapLookup.FindAll();
            }
            return authInfos;
        }
    }
}
