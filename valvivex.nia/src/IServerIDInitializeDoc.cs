namespace valvivex.nia
{
    /// <summary>
    /// Modeluje obsah  Inicializačního XMLDocu
    /// </summary>
    internal interface IServerIDInitializeDoc
    {
        /// <summary>
        /// Nazev server
        /// </summary>
        string ServerName { get; }
        /// <summary>
        /// port, kde server poslouchá
        /// </summary>
        string ServerPort { get; }
    }
}
