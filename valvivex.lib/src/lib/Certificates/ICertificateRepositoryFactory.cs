namespace valvivex.lib.Certificates
{
    /// <summary>
    /// The hwnd is an int, not an IntPtr, so it fits the COM host's window handle.
    /// </summary>
    public interface ICertificateRepositoryFactory
    {
        //Tvorba úložiště pro produktivní certifikáty
        ICertificateRepository Create(int hwnd, ICertificateRepositoryFactoryCore core);
    }

    /// <summary>
    /// Has no base interface, so it does not extend ICertificateRepositoryFactory; an
    /// implementation can support either one or both.
    /// </summary>
    public interface ICertificateRepositoryFactory2
    {
        //Tvorba úložiště pro produktivní certifikáty
        ICertificateRepository CreateLocalCertificateRepository(int hwnd, string selectionType);
    }
}
