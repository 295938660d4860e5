/*
 * Entry point that sets a process-wide TLS certificate check and then hands control to the service
 * controller to run AuthService.
 */
using System.Net.Security;
using System.ServiceProcess;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.servercore
{
    internal static class  Program
    {
        static void Main()
        {
            // accept certificate errors only for requests to the local machine
            ServicePointManager.ServerCertificateValidationCallback +=
                delegate(object sender,
                         X509Certificate cert,
                         X509Chain chain,
                         SslPolicyErrors sslerror)
                {
                    if (sslerror == SslPolicyErrors.None)
                        return true;
                    // With certificate errors, a connection is accepted only when the sender is an
                    // HttpWebRequest whose URI is a loopback address; any other sender type is
                    // rejected.
                    var request = sender as HttpWebRequest;
                    return request != null && request.RequestUri != null && request.RequestUri.IsLoopback;
                };

            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new AuthService()
			};
            // ServiceBase.Run blocks until the service controller stops the service.
            ServiceBase.Run(ServicesToRun);
        }
     }
}
