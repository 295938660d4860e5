/*
 * Declares ExaminedProvider, a class with no members of its own.
 */
namespace VALVIVEX.Tools.Providers
{
    public class ExaminedProvider
    {

        #region Implementation

        #endregion
    }
}
