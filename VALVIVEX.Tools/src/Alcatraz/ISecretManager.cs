using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.ComTypes;

namespace VALVIVEX.Tools.Alcatraz
{
    /// <summary>
    /// Spravuje mnoho dôležitých, citlivých dát aplikácie. Poskytuje komplexný prístup ku kryptografickým metódam a službám pre prácu so zabezpečenými dátami.
    /// </summary>
    [ComVisible(true)]
    [Guid("DC23354B-2100-4867-A195-614A5AFFEE84")]
    public interface ISecretManager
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
        /// Inicializuje modul heslom používateľa. Slúži aj na zmenu hesla.
        /// </summary>
        [Description("Inicializuje modul heslom používateľa. Slúži aj na zmenu hesla.")]
        void SetPassword(string password);

        /// <summary>
        /// Nastaví modulu pár kľúčov pre asymetrické šifrovanie.
        /// </summary>
        [Description("Nastaví modulu pár kľúčov pre asymetrické šifrovanie.")]
        void SetKeyPair(string publicKey, string encryptedPrivateKey);

        /// <summary>
        /// Vygeneruje dvojicu kľúčov asymetrickej šifry.
        /// </summary>
        [Description("Vygeneruje dvojicu kľúčov asymetrickej šifry.")]
        void GenerateKeyPair();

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
        /// Zašifruje text pomocou verejného kľúča. Výsledok vráti ako CMS vo formáte PEM.
        /// </summary>
        [Description("Zašifruje text pomocou verejného kľúča. Výsledok vráti ako CMS vo formáte PEM.")]
        string EncryptText(string text);

        /// <summary>
        /// Dešifruje text pomocou privátneho kľúča.
        /// </summary>
        [Description("Dešifruje text pomocou privátneho kľúča.")]
        string DecryptText(string encryptedText);

        /// <summary>
        /// Zašifruje dáta pomocou verejného kľúča. Výsledok vráti ako CMS vo formáte PEM.
        /// </summary>
        [Description("Zašifruje dáta pomocou verejného kľúča. Výsledok vráti ako CMS vo formáte PEM.")]
        string EncryptData(IStream inputStream);

        /// <summary>
        /// Dešifruje dáta pomocou privátneho kľúča.
        /// </summary>
        [Description("Dešifruje dáta pomocou privátneho kľúča.")]
        void DecryptData(string encryptedData, IStream outputStream);
    }
}
