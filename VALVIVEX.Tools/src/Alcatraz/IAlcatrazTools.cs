using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Alcatraz
{
    /// <summary>
    /// Every method records its failure per thread; after a call fails, read GetLastException and
    /// GetLastErrorCode on that same thread, because another thread sees its own values. The DPAPI
    /// methods read all of each input stream and write the result to outputData. HashPasswordPBKDF2
    /// writes cbOutput bytes derived with iterationCount rounds, and a higher count makes each hash
    /// slower. The Ex variants encrypt for the given public keys and also for a password, and
    /// IsEncryptedByPassword reports whether that second recipient is present. The text and data
    /// methods exchange PEM strings, while the stream methods use the COM IStream declared in
    /// ComTypes.
    /// </summary>
    [ComVisible(true)]
    [Guid("EBD849A3-DD2B-4CA4-A00E-3C9E9942A6CE")]
    public interface IAlcatrazTools
    {
        /// <summary>
        /// Vráti poslednú výnimku z tohto rozhrania v tomto vlákne.
        /// </summary>
        [Description("Vráti poslednú výnimku z tohto rozhrania v tomto vlákne.")]
        Exception GetLastException();

        /// <summary>
        /// Vráti error kód pre poslednú vyhodenú výnimku z tohto rozhrania v tomto vlákne.
        /// </summary>
        [Description("Vráti error kód pre poslednú vyhodenú výnimku z tohto rozhrania v tomto vlákne.")]
        ErrorCodes GetLastErrorCode();

        /// <summary>
        /// Vytvorí inštanciu triedy SecretManager a inicializuje ju zadaným heslom.
        /// </summary>
        [Description("Vytvorí inštanciu triedy SecretManager a inicializuje ju zadaným heslom.")]
        ISecretManager CreateSecretManager(string password);

        /// <summary>
        /// Zapíše do streamu kryptograficky silné pseudonáhodné dáta o požadovanej dĺžke.
        /// </summary>
        [Description("Zapíše do streamu kryptograficky silné pseudonáhodné dáta o požadovanej dĺžke.")]
        void GenerateRandomData(int byteLength, ComTypes.IStream outputStream);

        /// <summary>
        /// Pomocou Data Protection API (DPAPI) zašifruje dáta, ktoré prečíta zo vstupného streamu a výsledok zapíše do výstupného streamu.
        /// </summary>
        [Description("Pomocou Data Protection API (DPAPI) zašifruje dáta, ktoré prečíta zo vstupného streamu a výsledok zapíše do výstupného streamu.")]
        void EncryptDataDPAPI(ComTypes.IStream userData, ComTypes.IStream optionalEntropy, ComTypes.IStream outputData);

        /// <summary>
        /// Pomocou Data Protection API (DPAPI) dešifruje dáta, ktoré prečíta zo vstupného streamu a výsledok zapíše do výstupného streamu.
        /// </summary>
        [Description("Pomocou Data Protection API (DPAPI) dešifruje dáta, ktoré prečíta zo vstupného streamu a výsledok zapíše do výstupného streamu.")]
        void DecryptDataDPAPI(ComTypes.IStream encryptedData, ComTypes.IStream optionalEntropy, ComTypes.IStream outputData);

        /// <summary>
        /// Vytvorí hash hesla použitím algoritmu PBKDF2 (HMAC-SHA1) podľa PKCS#5 (RFC 8018)
        /// </summary>
        [Description("Vytvorí hash hesla použitím algoritmu PBKDF2 (HMAC-SHA1) podľa PKCS#5 (RFC 8018)")]
        void HashPasswordPBKDF2(string password, ComTypes.IStream salt, int iterationCount, int cbOutput, ComTypes.IStream output);

        /// <summary>
        /// Vytvorí BCRYPT hash hesla kompatibilný s OpenBSD.
        /// </summary>
        [Description("Vytvorí BCRYPT hash hesla kompatibilný s OpenBSD.")]
        string HashPasswordBcryptOpenBSD(string password);

        /// <summary>
        /// Overí zhodu hesla s jeho BCRYPT odtlačkom.
        /// </summary>
        [Description("Overí zhodu hesla s jeho BCRYPT odtlačkom.")]
        bool VerifyPasswordBcryptOpenBSD(string bcryptString, string password);

        /// <summary>
        /// Overí podľa verzie, že odovzdaný hash hesla je stále bezpečný.
        /// </summary>
        [Description("Overí podľa verzie, že odovzdaný hash hesla je stále bezpečný.")]
        bool VerifySecurityBcryptOpenBSD(string bcryptString);

        /// <summary>
        /// Vytvorí inštanciu triedy CredentialPackage a inicializuje ju heslom a (nepovinnou) dvojicou kľúčov.
        /// </summary>
        [Description("Vytvorí inštanciu triedy CredentialPackage a inicializuje ju heslom a (nepovinnou) dvojicou kľúčov.")]
        ICredentialPackage CreateCredentialPackage(string password, string publicKey, string encryptedPrivateKey);

        /// <summary>
        /// Zašifruje odovzdaný text pomocou odovzdaného verejného kľúča alebo kľúčov.
        /// </summary>
        [Description("Zašifruje odovzdaný text pomocou odovzdaného verejného kľúča alebo kľúčov.")]
        string EncryptText(string publicKeys, string text);

        /// <summary>
        /// Zašifruje odovzdané dáta pomocou odovzdaného verejného kľúča alebo kľúčov.
        /// </summary>
        [Description("Zašifruje odovzdané dáta pomocou odovzdaného verejného kľúča alebo kľúčov.")]
        string EncryptData(string publicKeys, ComTypes.IStream data);

        /// <summary>
        /// Zašifruje odovzdané dáta pomocou odovzdaného verejného kľúča alebo kľúčov a zároveň aj pomocou hesla.
        /// </summary>
        [Description("Zašifruje odovzdané dáta pomocou odovzdaného verejného kľúča alebo kľúčov a zároveň aj pomocou hesla.")]
        string EncryptTextEx(string publicKeys, string password, string text);

        /// <summary>
        /// Zašifruje odovzdaný text pomocou odovzdaného verejného kľúča alebo kľúčov a zároveň aj pomocou hesla.
        /// </summary>
        [Description("Zašifruje odovzdaný text pomocou odovzdaného verejného kľúča alebo kľúčov a zároveň aj pomocou hesla.")]
        string EncryptDataEx(string publicKeys, string password, ComTypes.IStream data);

        /// <summary>
        /// Dešifruje text pomocou odovzdaného hesla.
        /// </summary>
        [Description("Dešifruje text pomocou odovzdaného hesla.")]
        string DecryptTextByPassword(string password, string pemData);

        /// <summary>
        /// Dešifruje dáta pomocou odovzdaného hesla.
        /// </summary>
        [Description("Dešifruje dáta pomocou odovzdaného hesla.")]
        ComTypes.IStream DecryptDataByPassword(string password, string pemData);

        /// <summary>
        /// Zistí, či odovzdané zašifrované dáta boli zašifrované aj pomocou hesla.
        /// </summary>
        [Description("Zistí, či odovzdané zašifrované dáta boli zašifrované aj pomocou hesla.")]
        bool IsEncryptedByPassword(string pemData);
    }
}
