using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using valvivex.lib.Certificates;

namespace VALVIVEX.Tools.UI.Certificates
{
    /// <summary>
    /// The dialog that lists certificates (subject, issuer, valid to) and returns the one the user picks.
    /// </summary>
    public class CertificateSelectForm : Form
    {
        private readonly ListView list;
        private readonly IList<ICertificateDescriptor> certificates;

        public CertificateSelectForm(string caption, IList<ICertificateDescriptor> certificates, ICertificateSelector preferred)
        {
            this.certificates = certificates;
            Text = string.IsNullOrEmpty(caption) ? "Výběr certifikátu" : caption;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 320);
            list = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, Location = new Point(8, 8), Size = new Size(624, 270) };
            list.Columns.Add("Vydáno pro", 240);
            list.Columns.Add("Vydavatel", 240);
            list.Columns.Add("Platnost do", 120);
            foreach (var c in certificates)
            {
                var item = new ListViewItem(new[] { c.Subject, c.Issuer, c.NotAfter.ToShortDateString() });
                list.Items.Add(item);
                item.Selected = CertificateSelector.Names(preferred, c);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(476, 286), Size = new Size(75, 25) };
            var cancel = new Button { Text = "Zrušit", DialogResult = DialogResult.Cancel, Location = new Point(557, 286), Size = new Size(75, 25) };
            list.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; Close(); };
            Controls.AddRange(new Control[] { list, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public ICertificateDescriptor Selected => list.SelectedIndices.Count == 1 ? certificates[list.SelectedIndices[0]] : null;
    }
}
