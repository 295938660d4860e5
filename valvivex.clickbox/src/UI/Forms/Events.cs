/*
 * Two EventArgs types that each carry a single string: EventStringArg's Value is fixed at
 * construction, while EventIcoChanged's ICO stays settable.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.clickbox.UI.Forms
{
    [ComVisible(false)]
    public class EventStringArg : EventArgs
    {
        public EventStringArg(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }

    public class EventIcoChanged : EventArgs
    {
        public string ICO { get; set; }

        public EventIcoChanged(string ico)
        {
            ICO = ico;
        }
    }
}
