namespace valvivex.lib.Certificates
{
    /// <summary>
    /// Tells where the import went: the store, the database user and the server.
    /// </summary>
    public interface ICertificateImportReport
    {
        //Název XML CertContextu kde je importováno
        string StoreName { get; }

        //Jméno uživatele, pod kterým se připojil k databázi.
        string UserName { get; }

        //Název serveru, na kterém je připojena databáze
        string MachineName { get; }
    }
}
