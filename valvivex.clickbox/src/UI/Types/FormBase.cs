using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace valvivex.clickbox
{
    /// <summary>The base of the library's own windows (the registration forms).</summary>
    [ComVisible(false)]
    public class FormBase : Form
    {
    }
}
