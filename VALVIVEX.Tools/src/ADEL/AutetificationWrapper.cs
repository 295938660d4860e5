/*
 * Holds an authorization method, credentials and token. Autentification joins the method name and
 * credentials with a space, returns null for NONE, and its setter stores only the credentials.
 */
using System.Linq;

namespace VALVIVEX.Tools.ADEL
{
	internal class AutetificationWrapper : IAuthorization
	{

		public AutentificateMethod AutentificateMethod { get; set; }

		public string Credentials { get; set; }

		public string Autentification
		{
			get
			{
				if (AutentificateMethod == AutentificateMethod.NONE)
					return null;
				else
					return AutentificateMethod.ToString() + " " + Credentials;
			}
			set { Credentials = value; }
		}

		public string Token { get; set; }
        public bool IsTokenValid(string token)
        {
            // Shape check only: exactly two dots and a length of 100 or more.
            return token.Count(x => x == '.') == 2 && token.Length >= 100;
        }
	}
}
