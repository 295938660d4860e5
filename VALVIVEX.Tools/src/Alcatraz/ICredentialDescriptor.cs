using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Alcatraz
{
    /// <summary>
    /// Identifikuje stav objektu CredentialDescriptor
    /// </summary>
    [Guid("B841C007-A18A-429C-8ACD-D630C03B43B3")]
    [ComVisible(true)]
    [Description("Identifikuje stav objektu CredentialDescriptor")]
    public enum CredentialState : int
    {
        /// <summary>
        /// Objekt sa nezmenil od okamihu vloženia funkciou SetCredential
        /// </summary>
        [Description("Objekt sa nezmenil od okamihu vloženia funkciou SetCredential")]
        Unchanged = 0,
        /// <summary>
        /// Objekt v DB ešte neexistuje
        /// </summary>
        [Description("Objekt v DB ešte neexistuje")]
        Added = 1,
        /// <summary>
        /// Objekt bol zmenený od okamihu vloženia funkciou SetCredential
        /// </summary>
        [Description("Objekt bol zmenený od okamihu vloženia funkciou SetCredential")]
        Modified = 2,
        /// <summary>
        /// Objekt bol označený na zmazanie
        /// </summary>
        [Description("Objekt bol označený na zmazanie")]
        Deleted = 3
    }

    /// <summary>
    /// Predstavuje (v databáze) uložený prístupový údaj (credential)
    /// </summary>
    [ComVisible(true)]
    [Guid("EBFF1BD6-E71D-404D-803C-EB5B90F623AD")]
    [Description("Predstavuje (v databáze) uložený prístupový údaj (credential)")]
    public interface ICredentialDescriptor
    {
        /// <summary>
        /// Cieľ pre prístupový údaj (credential target).
        /// </summary>
        [Description("Cieľ pre prístupový údaj (credential target).")]
        string Target { get; }

        /// <summary>
        /// Prihlasovacie meno
        /// </summary>
        [Description("Prihlasovacie meno")]
        string LoginName { get; }

        /// <summary>
        /// Zašifrované heslo
        /// </summary>
        [Description("Zašifrované heslo")]
        string EncryptedPassword { get; }

        /// <summary>
        /// Stav objektu - Unchanged, Added, Modified alebo Deleted
        /// </summary>
        [Description("Stav objektu - Unchanged, Added, Modified alebo Deleted")]
        CredentialState State { get; }

        /// <summary>
        /// Hodnota odovzdaná vo funkcii SetCredential
        /// </summary>
        [Description("Hodnota odovzdaná vo funkcii SetCredential")]
        string Tag { get; }
    }
}
