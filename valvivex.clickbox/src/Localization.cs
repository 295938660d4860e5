/*
 * A process-wide singleton that looks up UI strings in either the Czech or the Slovak resource set
 * and formats them. The language chosen through supportLocalize also sets the culture passed to
 * each lookup. Because every caller shares Instance, a change of language affects all later
 * lookups. GetResource is the static entry point: it goes through GetString to the resource lookup
 * and then through Format. LocalizeForm walks a control tree and uses it to set control texts by
 * key.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace valvivex.clickbox
{
    [System.Runtime.InteropServices.ComVisible(false)]
    sealed public class Localization
    {
        /// <summary>
        /// Created lazily under padlock by Instance.
        /// </summary>
        private static Localization instance = null;
        private static readonly object padlock = new object();
        public enum SupportLocalize
        {
            CZ,
            SK
        }
        /// <summary>
        /// Defaults to CZ, the enum's first member, which matches the default cs-CZ culture below.
        /// </summary>
        SupportLocalize _supportLocalize { set; get; }
        public SupportLocalize supportLocalize {
            get
            {
                return _supportLocalize;
            }
            // Keeps the lookup culture in step with the chosen language.
            set
            {
                _supportLocalize = value;
                if (value == SupportLocalize.SK)
                    currentCultureInfo = new CultureInfo("sk-SK");
                if (value == SupportLocalize.CZ)
                    currentCultureInfo = new CultureInfo("cs-CZ");
            }
        }
        CultureInfo currentCultureInfo { get; set; } = new CultureInfo("cs-CZ");

        Localization()
        {
        }

        public static Localization Instance
        {
            get
            {
                // Locking every read keeps two threads from creating separate instances.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new Localization();
                    }
                    return instance;
                }
            }
        }

        public static string GetResource(string resourceName, params object[] args)
        {
            return Instance.GetString(resourceName, args);
        }

        public string GetString(string resourceName, params object[] args)
        {
            return Format(GetString(resourceName), args);
        }

        /// <summary>
        /// Keys are controlName plus "." plus the control's Name, e.g. a button btnSave under
        /// "ItemsEditForm" reads "ItemsEditForm.btnSave". A label, button or group box whose Tag is
        /// "0" keeps its text, and a missing resource leaves the current text in place.
        /// </summary>
        public static void LocalizeForm(Control controls, string controlName)
        {
            foreach (Control control in controls.Controls)
            {
                if (control is Form)
                {
                    var res = GetResource(controlName);
                    if (res != null)
                        control.Text = res;
                }
                // Labels and buttons end the step with continue, so their children are not
                // searched; group boxes and any other control with children are searched
                // recursively with the same controlName.
                if (control is Label label && label.Tag?.ToString() != "0")
                {
                    var res = GetResource(controlName + "." + label.Name);
                    if (res == null) continue;
                    label.Text = res;
                    continue;
                }
                if (control is Button button && button.Tag?.ToString() != "0")
                {
                    var res = GetResource(controlName + "." + button.Name);
                    if (res == null) continue;
                    button.Text = res;
                    continue;
                }
                if (control is GroupBox gbx && gbx.Tag?.ToString() != "0")
                {
                    var res = GetResource(controlName + "." + gbx.Name);
                    if (res != null)
                        gbx.Text = res;
                    LocalizeForm(control, controlName);
                    continue;
                }
                if (control.Controls.Count > 0)
                {
                    LocalizeForm(control, controlName);
                }
                    
            }
        }

        /// <summary>
        /// A new ResourceManager is built on each call. For a missing key, rm.GetString returns
        /// null, Replace then throws, and the catch returns null, which the null checks in
        /// LocalizeForm rely on. Replace turns the two-character sequence backslash-n stored in
        /// resources into a real newline.
        /// </summary>
        public string GetString(string resourceName)
        {
            ResourceManager rm;

            if (supportLocalize == SupportLocalize.SK)
            {
                rm = new ResourceManager("valvivex.clickbox.LocalizationSlovak", typeof(LocalizationSlovak).Assembly);
            }
            else
            {
                rm = new ResourceManager("valvivex.clickbox.LocalizationCzech", typeof(LocalizationCzech).Assembly);
            }
            
            string ret = string.Empty;
            try
            {
                ret = rm.GetString(resourceName, currentCultureInfo).Replace("\\n", "\n");
            }
            catch
            {
                ret = null;
            }

            return ret;
        }

        public string Format(string resourceString, params object[] args)
        {
            // Without arguments the text is returned untouched, so braces in it are not treated as
            // format placeholders.
            if (args.Count() > 0)
            {
                return string.Format(resourceString, args);
            }
            return resourceString;
        }
    }
}
