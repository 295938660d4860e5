namespace valvivex.nia
{
    /// <summary>
    /// Internal enum (collection of constants) GET, POST, PUT
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum RequestMethod { GET, POST, PUT };
}
