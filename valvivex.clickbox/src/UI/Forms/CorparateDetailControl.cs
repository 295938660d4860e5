using System;
using System.Runtime.InteropServices;

namespace valvivex.clickbox.UI.Forms
{
    /// <summary>
    /// The company part of the registration wizard: the customer detail control with the calls the
    /// wizard makes on it (seat row shown or hidden, mode and form type before showing).
    /// </summary>
    [ComVisible(false)]
    public class CorparateDetailControl : CustomerDetailControl
    {
        /// <summary>The wizard listens for the chosen company ID; the base control reports it as text.</summary>
        public new event EventHandler<EventIcoChanged> OnIcoChanged;

        public CorparateDetailControl()
        {
            base.OnIcoChanged += (sender, e) => OnIcoChanged?.Invoke(sender, new EventIcoChanged((e as EventStringArg)?.Value));
        }

        /// <summary>The registered seat row shows only while a new contract will be made.</summary>
        public bool IsSidloVisible
        {
            get => !IsEdit;
            set => IsEdit = !value;
        }

        public void BeforeShowDialog(FormMode mode, FormType formType)
        {
            BeforeShowDialog(mode);
        }
    }
}
