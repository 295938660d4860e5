/*
 * Adds an overload that runs the certificate UI's personal-store selection and returns only the
 * Certificate of its result, for callers that need nothing else.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using valvivex.lib.Certificates;

namespace valvivex.lib.Certificates
{
	public static class ValvivexCertificateUIExtensions
	{
		public static X509Certificate2 SelectCertificateFromPersonalStore(this IValvivexCertificateUI input, nint dlgOwner, ICertificateSelector initCertificate)
		{
			return input.SelectCertificateFromPersonalStore(dlgOwner, initCertificate).Certificate;
		}
	}
}
