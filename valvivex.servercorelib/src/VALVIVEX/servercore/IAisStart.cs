using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using valvivex.servercorelib;
using static valvivex.servercore.AdConfig;

namespace valvivex.servercore
{
    /// <summary>
    /// Rozhrani pro spusteni aplikace a mechanismu aktualizace prislusne verze DB
    /// </summary>
    public interface IAisStart : ICurrentDomainNameResolver
    {
        /// <summary>
        /// Spusteni iAISu od pouziti databaze
        /// </summary>
        /// <param name="dbId">Identifikator databaze, se kterou se bude pracovat</param>
        /// <param name="serial">Seriove cislo pro kontrolu platnosti</param>
        /// <param name="key">Klic pro validaci licence vzhledem k HW (je prednost pred serial)</param>
        /// <param name="productCodes">Kody produktu</param>
        void AisStart(Guid dbId, string serial, string key, string[] productCodes);

        /// <summary>
        /// Vrati update view
        /// </summary>
        /// <param name="serial">Seriove cislo, pro ktere chci zjistit adresu pro update</param>
        /// <param name="queryString">QueryString pro verzi a fabriku, kvuli zpetne kompatibilite</param>
        /// <returns>Adresa pro update</returns>
        XmlDocument GetUpdates(string serial, string queryString);

        /// <summary>
        /// Vrati cestu k lokalnimu updater.xml
        /// </summary>
        /// <param name="serial">Seriove cislo, pro ktere chci zjistit adresu pro update</param>
        /// <param name="queryString">QueryString pro verzi a fabriku, kvuli zpetne kompatibilite</param>
        /// <returns>Adresa pro lokalni</returns>
        XmlDocument GetLocalUpdates(string serial, string queryString);
    }
}
