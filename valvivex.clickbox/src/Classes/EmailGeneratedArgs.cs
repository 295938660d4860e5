/*
 * Carries one e-mail address as event data; the address stays settable after construction.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.clickbox.Classes
{
    [ComVisible(false)]
    public class EmailGeneratedArgs : EventArgs
    {
        public EmailGeneratedArgs(string emailAddress)
        {
            EmailAddress = emailAddress;
        }

        public string EmailAddress { get; set; }
    }
}
