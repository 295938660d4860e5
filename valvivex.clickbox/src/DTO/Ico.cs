/*
 * Holds two public string fields, both null until assigned.
 */
namespace valvivex.clickbox.dto
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Ico
    {
        public string ico;
        public string ID;
    }
}
