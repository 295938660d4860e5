using valvivex.bradelix.logger;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace valvivex.bradelix.forms;

[ComVisible(false)]
internal class ParentWin32Window : IWin32Window
{
    private nint _hwnd;
    public nint Handle
    {
        get
        {
            return _hwnd;
        }
    }

    /// <summary>
    /// Wraps a native window handle given as an int so that it can be passed as the owner of
    /// Windows Forms dialogs.
    /// </summary>
    /// <summary>True when an owner window handle was handed in.</summary>
    public bool IsValid => Handle != 0;

    public ParentWin32Window(int dlgOwner)
    {
        _hwnd = new System.IntPtr(dlgOwner);
    }
}
