using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace VALVIVEX.Tools.UI.Certificates
{
    /// <summary>
    /// Picks a personal certificate (CurrentUser\My, with its private key) for signing: the one the
    /// caller names by issuer and serial number when it is there, else the only one, else the one
    /// the user picks from a list. Null when there is none or the user cancels.
    /// </summary>
    public static class CertificateUI
    {
        public static X509Certificate2 SelectCertificateFromPersonalStore(valvivex.lib.Certificates.ICertificateInfo preferred, IntPtr dlgOwner)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                var candidates = store.Certificates.Cast<X509Certificate2>().Where(c => c.HasPrivateKey).ToList();
                if (preferred != null)
                {
                    var match = candidates.FirstOrDefault(c =>
                        string.Equals(c.Issuer, preferred.Issuer, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(c.SerialNumber, preferred.SerialNumber, StringComparison.OrdinalIgnoreCase));
                    if (match != null) return match;
                }
                if (candidates.Count <= 1) return candidates.FirstOrDefault();
                return PickFromList(candidates, dlgOwner);
            }
            finally
            {
                store.Close();
            }
        }

        private static X509Certificate2 PickFromList(System.Collections.Generic.List<X509Certificate2> candidates, IntPtr dlgOwner)
        {
            using (var form = new Form { Text = "Výběr certifikátu", Width = 560, Height = 320, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                var list = new ListBox { Dock = DockStyle.Fill };
                foreach (var c in candidates)
                    list.Items.Add(c.GetNameInfo(X509NameType.SimpleName, false) + " (" + c.GetNameInfo(X509NameType.SimpleName, true) + ", " + c.NotAfter.ToShortDateString() + ")");
                list.SelectedIndex = 0;
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                list.DoubleClick += (s, e) => { form.DialogResult = DialogResult.OK; };
                var owner = dlgOwner == IntPtr.Zero ? null : new OwnerWindow(dlgOwner);
                return form.ShowDialog(owner) == DialogResult.OK && list.SelectedIndex >= 0 ? candidates[list.SelectedIndex] : null;
            }
        }

        private sealed class OwnerWindow : IWin32Window
        {
            public OwnerWindow(IntPtr handle) { Handle = handle; }
            public IntPtr Handle { get; }
        }
    }
}
