using System;
using System.ComponentModel;

namespace valvivex.lib.Alcatraz
{
    /// <summary>
    /// Inštancia modulu pre spravovanie osobných tajomstiev používateľa (Alcatraz 2.0).
    /// </summary>
    public interface ISecretManager2
    {

        /// <summary>
        /// Dešifruje text pomocou privátneho kľúča.
        /// </summary>
        /// <param name="encryptedText">Zašifrovaný text.</param>
        /// <returns>Dešifrovaný text.</returns>
        [Description("Dešifruje text pomocou privátneho kľúča.")]
        string DecryptText(string encryptedText);

        /// <summary>
        /// Zašifruje text pomocou verejného kľúča. Výsledok vráti ako CMS vo formáte PEM.
        /// </summary>
        /// <param name="text">Text na zašifrovanie.</param>
        /// <returns>Zašifrovaný text.</returns>
        [Description("Zašifruje text pomocou verejného kľúča. Výsledok vráti ako CMS vo formáte PEM.")]
        string EncryptText(string text);

        /// <summary>
        /// Vygeneruje dvojicu kľúčov asymetrickej šifry.
        /// </summary>
        [Description("Vygeneruje dvojicu kľúčov asymetrickej šifry.")]
        void GenerateKeyPair();

        /// <summary>
        /// Vráti privátny kľúč zašifrovaný pomocou hesla, vo formáte PEM.
        /// </summary>
        /// <returns>Privátny kľúč.</returns>
        [Description("Vráti privátny kľúč zašifrovaný pomocou hesla, vo formáte PEM.")]
        string GetEncryptedPrivateKey();

        /// <summary>
        /// Vráti poslednú výnimku z tohto rozhrania v tomto vlákne.
        /// </summary>
        /// <returns>Posledná výnimka.</returns>
        [Description("Vráti poslednú výnimku z tohto rozhrania v tomto vlákne.")]
        Exception GetLastException();

        /// <summary>
        /// Vráti verejný kľúč používateľa vo formáte PEM.
        /// </summary>
        /// <returns>Verejný kľúč.</returns>
        [Description("Vráti verejný kľúč používateľa vo formáte PEM.")]
        string GetPublicKey();

        /// <summary>
        /// Nastaví modulu pár kľúčov pre asymetrické šifrovanie.
        /// </summary>
        /// <param name="publicKey">Verejný kľúč.</param>
        /// <param name="encryptedPrivateKey">Privátny kľúč zašifrovaný heslom.</param>
        [Description("Nastaví modulu pár kľúčov pre asymetrické šifrovanie.")]
        void SetKeyPair(string publicKey, string encryptedPrivateKey);

        /// <summary>
        /// Inicializuje modul heslom používateľa. Slúži aj na zmenu hesla.
        /// </summary>
        /// <param name="password">Heslo používateľa.</param>
        [Description("Inicializuje modul heslom používateľa. Slúži aj na zmenu hesla.")]
        void SetPassword(string password);
    }
}
