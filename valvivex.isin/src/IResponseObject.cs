using Newtonsoft.Json.Linq;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.isin
{
    /// <summary>
    /// Interface pro zpracování výslede operaci na serveru.
    /// </summary>
    [ComVisible(false)]
    [Guid("9F4BEE1A-041D-4182-A9AD-42DE95DEEA18")]
    public interface IResponseObject
    {
        /// <summary>
        /// Vrací kód chyby, pokud je 0 je žádost provedena bez chyby.
        /// </summary>
        int ErrorCode { get; }

        /// <summary>
        /// Vrací MIME typ
        /// </summary>
        string ContentType { get; }

        /// <summary>
        /// Vrací obsah tak, jak byl server vrácen
        /// </summary>
        string OriginalContent { get; }

        /// <summary>
        /// Prevede vyjimku na vysledek
        /// </summary>
        /// <param name="exception">vyjimka, ktera byla vyvolana pri praci s webovym serverem</param>
        void ExceptionToResult(System.Exception exception);

        /// <summary>
        /// plni SimpleWebResult na zaklade Jsn
        /// </summary>
        /// <param name="jsonAsString">objekt JSNu</param>
        void Parse(string jsonAsString);

        /// <summary>
        /// Inicializace pomoci WebResponse
        /// </summary>
        WebResponse webResponse { set; }
    }

    /// <summary>
    /// Internal helper that turns an error into JSON for a response.
    /// </summary>
    [ComVisible(false)]
    [Guid("9C7B013E-CE65-430B-A279-B1B34002029D")]
    interface IExceptionWriter
    {
        /// <summary>
        /// Error code of the error being written.
        /// </summary>
        int ErrorCode { get; }

        /// <summary>
        /// The original response content is passed in so it can be included in the JSON that is
        /// built.
        /// </summary>
        JObject toJson(string originalContent);
    }
}
