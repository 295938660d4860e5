using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using valvivex.clickbox.logger;

namespace valvivex.clickbox
{
    /// <summary>
    /// Checks of the registration fields. A field that fails is marked (bold, orange-red) and
    /// unmarked once it passes; echoToConsole writes the failure to the log too. An empty optional
    /// field passes.
    /// </summary>
    [ComVisible(false)]
    internal static class ValidationHelper
    {
        private const string MandatoryTag = "10|";

        /// <summary>Czech company ID (IČO): 8 digits, the last a mod-11 check digit of the first seven weighted 8..2.</summary>
        public static bool ValidateICO(int ico, bool echoToConsole)
        {
            return IsValidIco(ico.ToString("D8"), echoToConsole);
        }

        public static bool ValidateICO(object sender, bool echoToConsole)
        {
            return Mark(sender, text => text.Length == 0 || IsValidIco(text, echoToConsole), echoToConsole, "ICO");
        }

        /// <summary>House number as written on the sign: digits, optionally followed by a letter.</summary>
        public static bool ValidateCisloOrientacni(object sender, bool echoToConsole)
        {
            return Mark(sender, text => text.Length == 0 || Regex.IsMatch(text, @"^\d{1,4}[a-zA-Z]?$"), echoToConsole, "CisloOrientacni");
        }

        /// <summary>Phone number: 9 digits, with an optional international prefix (+420, 00421 …); spaces are ignored.</summary>
        public static bool ValidatePhoneNumber(object sender, bool echoToConsole)
        {
            return Mark(sender, text => text.Length == 0 || Regex.IsMatch(text.Replace(" ", ""), @"^(\+|00)?\d{0,3}\d{9}$"), echoToConsole, "PhoneNumber");
        }

        public static bool ValidateEmail(object sender, bool echoToConsole)
        {
            return Mark(sender, text => text.Length == 0 || Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"), echoToConsole, "Email");
        }

        /// <summary>Postal code: five digits, optionally split 3+2 by a space.</summary>
        public static bool ValidatePSC(object sender, bool echoToConsole)
        {
            return Mark(sender, text => text.Length == 0 || Regex.IsMatch(text, @"^\d{3} ?\d{2}$"), echoToConsole, "PSC");
        }

        /// <summary>
        /// Every visible field whose Tag is "10|labelName" must be filled in. The error lists the
        /// captions of the empty ones, one "• caption" line each.
        /// </summary>
        public static bool MandatoryValidation(Control parent, out string error)
        {
            var sb = new StringBuilder();
            CollectMandatory(parent, parent, sb);
            error = sb.ToString();
            return error.Length == 0;
        }

        private static void CollectMandatory(Control root, Control parent, StringBuilder sb)
        {
            foreach (Control control in parent.Controls)
            {
                string tag = control.Tag as string;
                if (tag != null && tag.StartsWith(MandatoryTag, StringComparison.Ordinal) && control.Visible
                    && !(control is Button) && string.IsNullOrWhiteSpace(control.Text))
                {
                    string labelName = tag.Substring(MandatoryTag.Length);
                    Control[] labels = root.Controls.Find(labelName, true);
                    string caption = labels.Length > 0 ? labels[0].Text : control.Name;
                    sb.Append("• ").Append(caption.Trim().TrimEnd(':', '*').Trim()).Append(Environment.NewLine);
                    SetMark(control, false);
                }
                if (control.HasChildren)
                    CollectMandatory(root, control, sb);
            }
        }

        private static bool IsValidIco(string text, bool echoToConsole)
        {
            text = text.Trim();
            if (!Regex.IsMatch(text, @"^\d{8}$")) return false;
            int sum = 0;
            for (int i = 0; i < 7; i++)
                sum += (text[i] - '0') * (8 - i);
            int check = (11 - sum % 11) % 10;
            bool ok = check == text[7] - '0';
            if (!ok && echoToConsole)
                Logger.Info(new LoggerParams("ValidateICO", text));
            return ok;
        }

        private static bool Mark(object sender, Func<string, bool> test, bool echoToConsole, string what)
        {
            var control = sender as Control;
            string text = (control?.Text ?? sender as string ?? string.Empty).Trim();
            bool ok = test(text);
            if (control != null)
                SetMark(control, ok);
            if (!ok && echoToConsole)
                Logger.Info(new LoggerParams("Validate" + what, text));
            return ok;
        }

        private static void SetMark(Control control, bool ok)
        {
            control.Font = new Font(control.Font, ok ? FontStyle.Regular : FontStyle.Bold);
            control.BackColor = ok ? SystemColors.Window : Color.OrangeRed;
            control.ForeColor = ok ? SystemColors.WindowText : Color.White;
        }
    }
}
