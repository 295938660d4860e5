using System.Runtime.InteropServices;

namespace valvivex.nia
{
    /// <summary>
    /// Rozhraní pro držení parametrů požadavku na server.
    /// </summary>
    [ComVisible(false)]
    public interface IServerRequest
    {
        /// <summary>
        /// Aplikace IRequest
        /// </summary>
        string Token { get; }
        /// <summary>
        /// Url na serveru.
        /// </summary>
        string Url { get; }
        /// <summary>
        /// Metoda v url
        /// </summary>
        string ApiMethod { get; }
        /// <summary>
        /// Politika validace certifikátu serveru
        /// </summary>
        ServerCertificatePolicy ServerCertPolicy { get; }
        /// <summary>
        /// Aplikace IRequest
        /// </summary>
        string ValvivexAuthorization { get; }
        /// <summary>
        /// Aplikace IRequest
        /// </summary>
        int ServerId { get; }
        /// <summary>
        /// Server timeout
        /// </summary>
        int Timeout { get; }
        /// <summary>
        /// GET POST ...
        /// </summary>
        RequestMethod RequestMethod { get; }

        /// <summary>
        /// Odchozí data požadavku
        /// </summary>
        IRequestWriter DataWriter { get; }
        /// <summary>
        /// Příchozí odpověď
        /// </summary>
        SenderResponse Response { get; set; }
        /// <summary>
        /// Nastaví se když je něco spatne. kód urči který problém je 
        /// </summary>
        int ErrorCode { get; set; }
        /// <summary>
        /// Parametry certifikátu.
        /// </summary>
        ICertificateInfo Certificate { get; set; }
    }
}
