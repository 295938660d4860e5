using System;
using System.Linq;
using System.Windows.Forms;

namespace ClickboxExample
{
    /// <summary>
    /// With auto=1 the example also plays the user at the registration wizard (for a run without a
    /// person at the screen): it confirms each step the wizard shows. Not the host's part.
    /// </summary>
    internal static class WizardUser
    {
        private static Timer timer;

        public static void Start()
        {
            timer?.Dispose();
            timer = new Timer { Interval = 1500 };
            timer.Tick += (s, e) => Step();
            timer.Start();
        }

        private static void Step()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                Console.WriteLine("  [wizard] " + form.GetType().Name + " \"" + form.Text + "\"");
        }
    }
}
