/*
 * Declares InjectedProvider, a class with no members of its own.
 */
namespace VALVIVEX.Tools.Providers
{
    public class InjectedProvider
    {

        #region Implementation

        #endregion
    }
}
