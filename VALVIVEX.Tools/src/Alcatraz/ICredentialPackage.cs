using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.ComTypes;

namespace VALVIVEX.Tools.Alcatraz
{
    /// <summary>
    /// Predstavuje rozhranie pre batoh s prístupovými údajmi (credentials)
    /// </summary>
    [ComVisible(true)]
    [Guid("CBCD5258-D791-4D0C-8F07-A45039E10494")]
    [Description("Predstavuje rozhranie pre batoh s prístupovými údajmi (credentials)")]
    public interface ICredentialPackage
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
        /// Inicializuje inštanciu heslom a (nepovinnou) dvojicou kľúčov.
        /// </summary>
        [Description("Inicializuje inštanciu heslom a (nepovinnou) dvojicou kľúčov.")]
        void Initialize(string password, string publicKey, string encryptedPrivateKey);

        /// <summary>
        /// Inicializuje inštanciu tým, že jej dodá inicializovaný SecretManager.
        /// </summary>
        [Description("Inicializuje inštanciu tým, že jej dodá inicializovaný SecretManager.")]
        void InitializeBySecretManager(ISecretManager secretManager);

        /// <summary>
        /// Vráti verejný kľúč používateľa vo formáte PEM.
        /// </summary>
        [Description("Vráti verejný kľúč používateľa vo formáte PEM.")]
        string GetPublicKey();

        /// <summary>
        /// Vráti privátny kľúč zašifrovaný pomocou hesla, vo formáte PEM.
        /// </summary>
        [Description("Vráti privátny kľúč zašifrovaný pomocou hesla, vo formáte PEM.")]
        string GetEncryptedPrivateKey();

        /// <summary>
        /// Vráti počet prístupových údajov (credentials), ktoré táto inštancia obsahuje
        /// </summary>
        int Count { [Description("Vráti počet prístupových údajov (credentials), ktoré táto inštancia obsahuje")] get; }

        /// <summary>
        /// Pridá prístupový údaj (credential). Ak prístupový údaj so zadaným target už bol pridaný, nahradí ho.
        /// </summary>
        [Description("Pridá prístupový údaj (credential). Ak prístupový údaj so zadaným target už bol pridaný, nahradí ho.")]
        void SetCredential(string target, string loginName, string encryptedPassword, string tag);

        /// <summary>
        /// Vráti prístupový údaj (credential) podľa poradia index.
        /// </summary>
        [Description("Vráti prístupový údaj (credential) podľa poradia index.")]
        ICredentialDescriptor GetCredential(int index);

        /// <summary>
        /// Vyhľadá a vráti prístupový údaj (credential) podľa odovzdaného target.
        /// </summary>
        [Description("Vyhľadá a vráti prístupový údaj (credential) podľa odovzdaného target.")]
        ICredentialDescriptor GetCredentialByTarget(string target);

        /// <summary>
        /// Vráti zoznam prístupových údajov (credentials) ako XML dokument.
        /// </summary>
        [Description("Vráti zoznam prístupových údajov (credentials) ako XML dokument.")]
        string GetCredentialsXml();
    }
}
