/*
 * Plain settable carrier of login and client details for both ILoginInfo and ILoginInfoGlobal. It
 * has no logic, and G2ExtendedInfo starts as an empty string while the other strings start null.
 */
using valvivex.lib.service;
using System;

namespace VALVIVEX.Tools.ADEL
{
    internal class LoginInfo : ILoginInfo, ILoginInfoGlobal
    {
        public string AisType { get; set; }
        public string AisUrl { get; set; }
        public int AisUserId { get; set; }
        public string AisAuthUserId { get; set; }
        public string AisUserName { get; set; }
        public string ClientId { get; set; }
        public string CompName { get; set; }
        public string ClientVer { get; set; }
        public Guid AisDbId { get; set; }
        public string G2ExtendedInfo { get; set; } = "";
    }
}
