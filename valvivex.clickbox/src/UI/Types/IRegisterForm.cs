using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace valvivex.clickbox
{
    /// <summary>A registration form as RegisterExecutor drives it (the AIS form or the standalone one).</summary>
    [ComVisible(false)]
    public interface IRegisterForm : IDisposable
    {
        FormType FormType { get; }
        int ErrorCode { get; }
        bool IsDisposed { get; }
        string DisposedXml();
        int fromXml(string sourceXml);
        void addedDoctorFromXml(string extendedSourceXml);
        DialogResult ShowDialog(IWin32Window owner);
        string ToString();
    }

    /// <summary>A step of the registration wizard that ends with OK or Cancel.</summary>
    [ComVisible(false)]
    public interface IRegistrStepControl
    {
        event EventHandler ButtonOkClick;
        event EventHandler ButtonCancelClick;
    }

    /// <summary>Where the screens keep the user's settings (window places, column layouts).</summary>
    [ComVisible(false)]
    public interface IUserPreferencesPersistor
    {
        string this[string key, string name] { get; set; }
        void Save();
        void DeleteAll();
    }
}
