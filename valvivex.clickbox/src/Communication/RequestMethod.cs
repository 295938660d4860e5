namespace valvivex.clickbox
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum RequestMethod { GET, POST, PUT };
}
