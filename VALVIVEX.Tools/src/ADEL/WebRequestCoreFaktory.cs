using VALVIVEX.Tools.Certificates;
using Newtonsoft.Json;
using Org.BouncyCastle.Utilities.Zlib;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web;


namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Návratové hodnoty pro jednotlivé spojovací protokoly ADEL API. 
    /// </summary>
    internal class WebRequestCoreFaktory : WebRequestCore
    {
        /// <summary>
        /// Informuje o tom zda je třída uvolněna. 
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// Konstrktor třídy. 
        /// </summary>
        public WebRequestCoreFaktory()
        {
        }

        /// <summary>
        /// NAhrazeno pro opravdu Disposed. ak něasiluje gc. 
        /// </summary>
        public void Dispose()
        {
            if (Disposed)
                return;
            // The base is disposed before the flag is set, so if base.Dispose throws, a later call
            // tries again.
            base.Dispose();
            Disposed = true;
            // Clears the reference to the data after disposal.
            Data = null;
        }

        /// <summary>
        /// Ověřuje certifikát. 
        /// </summary>
        /// <param name="sender">Objekt vyvolavatel. </param>
        /// <param name="certificate">Certifikát ke zjištění. </param>
        /// <param name="chain">Kolekce certifikátů ve stromu pro kontrolu. </param>
        /// <param name="sslPolicyErrors">Informace o stavu testování. </param>
        /// <returns></returns>
        public override bool ValidateServerCertificate(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts the server only when there is no SSL policy error of any kind.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
