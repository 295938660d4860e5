using System.ComponentModel;

namespace valvivex.lib.Alcatraz
{
    /// <summary>
    /// Nástroje instance Modulu pre podpis pozostatku a šifrovanie dát (Alcatraz 2.0).
    /// </summary>
    public interface IAlcatrazTools2
    {

        /// <summary>
        /// Zašifruje odovzdaný text pomocou odovzdaného verejného kľúča.
        /// </summary>
        /// <param name="publicKey">Verejný kľúč.</param>
        /// <param name="text">Text na zašifrovanie.</param>
        /// <returns>Zašifrovaný text.</returns>
        [Description("Zašifruje odovzdaný text pomocou odovzdaného verejného kľúča.")]
        string EncryptText(string publicKey, string text);
    }

}
