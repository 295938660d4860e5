/*
 * Defines four method values: Status, Login, Logout and Refresh.
 */
namespace valvivex.nia
{
    public enum SuklNiaMethod
    {
        Status, Login, Logout, Refresh
    };
}
