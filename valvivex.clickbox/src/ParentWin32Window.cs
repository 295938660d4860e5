/*
 * Exposes an integer window handle through IWin32Window, the type WinForms dialogs accept as their
 * owner.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.clickbox
{
  [ComVisible(false)]
  public class ParentWin32Window : System.Windows.Forms.IWin32Window
  {
    public ParentWin32Window(int dlgOwner)
    {
      Handle = new IntPtr(dlgOwner);
    }

    public nint Handle { get; }
  }
}
