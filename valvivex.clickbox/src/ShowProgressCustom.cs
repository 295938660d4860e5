/*
 * Shows a progress panel with a marquee bar, an explanatory text chosen at construction and a step
 * label that callers update through ShowProgressAbout.
 */
using System.Windows.Forms;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI.Controls;

namespace valvivex.clickbox
{
    public partial class ShowProgressCustom : UserControl
    {
        public string ShowProgressAbout { 
            get => this.lblProcessName.Text; 
            set {
                // The write goes through Helper.SafeCall with this control, and Refresh repaints
                // the label at once; the getter reads the label directly.
                Helper.SafeCall(this, (MethodInvoker)(() => 
                    {
                        this.lblProcessName.Text = value;
                        this.lblProcessName.Refresh();
                    }
                ));
            } 
        }

        public ShowProgressCustom(string aboutTextResources, params object[] args)
        {
            this.InitializeComponent();
            this.lblAbout.Text = Localization.GetResource("ProgressForm.About");
            // A null or empty key keeps the default ProgressForm.About text; otherwise args are
            // passed to GetResource with the key.
            if (Helper.IsNullOrEmpty(aboutTextResources))
                return;
            this.lblAbout.Text = Localization.GetResource(aboutTextResources, args);
            this.lblAbout.Refresh();
        }
    }
}
