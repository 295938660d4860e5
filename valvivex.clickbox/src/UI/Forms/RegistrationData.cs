/*
 * A disposable type with no state; its constructor and Dispose do nothing.
 */
using System;

namespace valvivex.clickbox.UI.Forms
{
    public class RegistrationData : IDisposable
    {
        #region IDisposable Support
        public void Dispose()
        {

        }

        public RegistrationData()
        {
        }
        #endregion
    }
}
