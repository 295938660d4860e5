using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ClickboxExample
{
    /// <summary>
    /// With auto=1 the example also plays the user at the registration wizard, for a run without a
    /// person at the screen (not the host's part): it picks the Plus tariff, ticks the agreement
    /// (which picks the signing certificate), confirms the form, signs the contract shown, and
    /// closes the last step; message boxes are confirmed. With shots=DIR each new screen is saved
    /// there as a PNG.
    /// </summary>
    internal static class WizardUser
    {
        private static Timer timer;
        private static string shots;
        private static bool busy;
        private static readonly HashSet<string> Seen = new HashSet<string>();

        public static void Start(string shotFolder)
        {
            shots = shotFolder;
            timer?.Dispose();
            timer = new Timer { Interval = 1500 };
            timer.Tick += (s, e) =>
            {
                if (busy) return;
                busy = true;
                try { Step(); }
                catch (Exception ex) { Console.WriteLine("  [user] " + ex.Message); }
                finally { busy = false; }
            };
            timer.Start();
        }

        public static void Stop() => timer?.Stop();

        private static void Step()
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name != "Form");
            if (form == null) return;
            string screen = form.GetType().Name + ":" + string.Join(",", Visible(form).Select(c => c.GetType().Name).Where(n => n.EndsWith("Control")).Distinct());
            if (Seen.Add(screen))
            {
                Console.WriteLine("  [user] sees " + screen + " \"" + form.Text + "\"");
                Shot(form, Seen.Count);
            }
            switch (form.GetType().Name)
            {
                case "ChangeTarifForm":
                    Check(form, "rbPlus");
                    Click(form, "btnOK");
                    return;
                case "RegisterFormFromAis":
                case "RegisterFormStandalone":
                    if (Click(form, "btnSign") || Click(form, "btnClose")) return;
                    var agreement = form.Controls.Find("checkAgreement", true).FirstOrDefault();
                    var box = agreement?.Controls.OfType<CheckBox>().FirstOrDefault();
                    if (box != null && !box.Checked)
                    {
                        Console.WriteLine("  [user] ticks the agreement");
                        box.BeginInvoke((MethodInvoker)(() => box.Checked = true));
                        return;
                    }
                    Click(form, "btnOK");
                    return;
                default:
                    // Message boxes and the certificate list: the default (accept) button.
                    var text = string.Join(" ", Visible(form).OfType<Label>().Select(l => l.Text));
                    Console.WriteLine("  [user] answers \"" + form.Text + "\": " + text.Replace(Environment.NewLine, " "));
                    var button = form.AcceptButton as Button ?? Visible(form).OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.OK || b.DialogResult == DialogResult.Yes);
                    if (button != null) button.BeginInvoke((MethodInvoker)button.PerformClick);
                    return;
            }
        }

        private static IEnumerable<Control> Visible(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (!c.Visible) continue;
                yield return c;
                foreach (var inner in Visible(c)) yield return inner;
            }
        }

        private static bool Click(Form form, string name)
        {
            var button = Visible(form).OfType<Button>().FirstOrDefault(b => b.Name == name && b.Enabled);
            if (button == null) return false;
            Console.WriteLine("  [user] clicks " + name + " \"" + button.Text + "\"");
            button.BeginInvoke((MethodInvoker)button.PerformClick);
            return true;
        }

        private static void Check(Form form, string name)
        {
            if (form.Controls.Find(name, true).FirstOrDefault() is RadioButton radio && !radio.Checked)
                radio.Checked = true;
        }

        private static void Shot(Form form, int number)
        {
            if (string.IsNullOrEmpty(shots)) return;
            Directory.CreateDirectory(shots);
            using (var bitmap = new Bitmap(Math.Max(form.Width, 1), Math.Max(form.Height, 1)))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.CopyFromScreen(form.Location, Point.Empty, form.Size);
                string file = Path.Combine(shots, number.ToString("D2") + "-" + form.GetType().Name + ".png");
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                Console.WriteLine("  [user] screenshot " + file);
            }
        }
    }
}
