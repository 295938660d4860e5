/*
 * Builds an HTTP authorization value: null for NONE, otherwise the lower-cased method name, a
 * space and the credentials, such as "basic abc".
 */
using valvivex.clickbox.Communication;
using System;

namespace valvivex.clickbox.Communication.ServersClients
{
    internal class AutetificationWrapper : IAuthorization
    {
        public AutentificateMethod AutentificateMethod { get; set; }
        public string Credentials { get; set; }
        public string Autentification
        {
            get => AutentificateMethod == AutentificateMethod.NONE ? null : AutentificateMethod.ToString().ToLower() + " " + Credentials;
            set => Credentials = value;
        }
    }
}
