/*
 * Shows a localized success page in an embedded browser and lets the user copy a list of files
 * into a chosen folder. Setting fileForDownload shows the save button only when the list has
 * entries. btnSaveAttachmentsClick copies each file by name into the folder, asking before
 * overwriting and after a failed copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using valvivex.clickbox.logger;

namespace valvivex.clickbox
{
    public partial class RegistrationSuccessControl : UserControl
    {

        public List<string> fileForDownload { 
            get => _fileForDownload; 
            // Expects a non-null list, since Count is read at once; assigning an empty list hides
            // the button again.
            set { 
                this._fileForDownload = value;
                this.btnSaveAttachments.Visible = this._fileForDownload.Count > 0 ;
            } 
        }
        private List<string> _fileForDownload { get; set; } = new List<string>();


        public RegistrationSuccessControl(string sucessMessageID)
        {
            this.InitializeComponent();
            this.btnSaveAttachments.Text = Localization.GetResource("SuccessForm.btnSaveAttachments");
            this.btnClose.Text = Localization.GetResource("SuccessForm.btnClose");
            // The message ID is a resource key, and the resolved text is rendered as HTML by the
            // browser control.
            this.webInfo.DocumentText = Localization.GetResource(sucessMessageID);
        }



        /// <summary>
        /// Only disables itself; no event is raised here.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.btnClose.Enabled = false;
        }


        public void btnSaveAttachmentsClick()
        {
            using (System.Windows.Forms.FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string savetoDirectory = dlg.SelectedPath;
                    // Becomes true after the first Yes and then stays true, so later existing
                    // files are overwritten without asking. Example: a.txt and b.txt both exist;
                    // answering Yes for a.txt means b.txt is replaced silently.
                    bool overideExistFile = false;

                    foreach (string sourceFileName in fileForDownload)
                    {
                        string targetFile = Path.Combine(savetoDirectory, Path.GetFileName(sourceFileName));
                        if (File.Exists(targetFile) && (!overideExistFile))
                        {
                            // No skips this file and moves on, Cancel stops the whole copy with
                            // earlier copies kept, and Yes copies and stops asking.
                            switch (System.Windows.Forms.MessageBox.Show(Localization.GetResource("Dialog.OverideFileQuestion", targetFile), Localization.GetResource("Dialog.Caption.Question"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                            {
                                case System.Windows.Forms.DialogResult.No:
                                    continue;
                                case System.Windows.Forms.DialogResult.Cancel:
                                    return;
                                case System.Windows.Forms.DialogResult.Yes:
                                    overideExistFile = true;
                                    break;
                            }
                        }

                        try
                        {
                            // Overwrite is true because any existing target has already been
                            // approved by this point.
                            File.Copy(sourceFileName, targetFile, true);
                        }
                        catch (Exception excpt)
                        {
                            // The failure is logged with both paths. Answering No stops the
                            // remaining copies; Yes continues with the next file.
                            Logger.Exception(excpt, false, new LoggerParams("sourceFile", sourceFileName), new LoggerParams("tagretFile", targetFile));
                            if (System.Windows.Forms.MessageBox.Show(Localization.GetResource("Dialog.FileCopyException", Path.Combine(savetoDirectory, Path.GetFileName(sourceFileName))), Localization.GetResource("Dialog.Caption.Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                return;
                        }
                    }
                }
            }
        }

    }
}
