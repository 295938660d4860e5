/*
 * Dialog that installs a list of update nodes one at a time on a background worker and shows the
 * progress. For each package the worker asks the remote server to install it, polls the install
 * log, then reads the report file to get the result. The worker never touches controls directly.
 * It edits a small <progressInfo> XML document and passes it through ReportProgress, and the
 * UI-thread handler changes controls according to which child elements are present. The success
 * and failure lists live in fields, so they persist across runs when the user presses continue
 * after a failure.
 */
using valvivex.update;
using System;
using System.Windows.Forms;

namespace progressbarServerupdates
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Xml;

    public partial class Form1 : Form
    {

        /// <summary>
        /// Hold hotfixInfo descriptions, not nodes. Together they mark packages already attempted,
        /// and DoWork skips those on later runs.
        /// </summary>
        List<string> failToInstall = new List<string>();
        List<string> successInstall = new List<string>();

        /// <summary>
        /// Supplied once by the constructor and reused on every run. Its Count is the total shown
        /// in status text and the progress bar maximum.
        /// </summary>
        XmlNodeList updatesToInstall;
        RemoteServerUrl remoteServerUrl;

        /// <summary>
        /// True when the log view is expanded; showDetails reads it to size the form.
        /// </summary>
        protected bool detail;
        /// <summary>
        /// Replaced for each package inside DoWork; the progress handler for log lines is attached
        /// to each new instance.
        /// </summary>
        private LogFile logfile;
        private System.ComponentModel.BackgroundWorker m_oWorker;

        /// <summary>
        /// initProgress starts the first run at once, so installation begins as soon as the form is
        /// constructed.
        /// </summary>
        public Form1(XmlNodeList updatesinfo, RemoteServerUrl rsu)
        {
            InitializeComponent();

            updatesToInstall = updatesinfo;
            remoteServerUrl = rsu;

            initProgress();
        }
        /// <summary>
        /// Also called by continuebtn_Click to start a new run with a fresh worker. RunWorkerAsync
        /// is called before the layout reset below; progress events still reach the controls only
        /// through the UI thread's message loop.
        /// </summary>
        public void initProgress()
        {
            m_oWorker = new System.ComponentModel.BackgroundWorker();
            m_oWorker.DoWork += m_oWorker_DoWork;
            m_oWorker.ProgressChanged += m_oWorker_ProgressChanged;
            m_oWorker.RunWorkerCompleted += m_oWorker_RunWorkerCompleted;
            m_oWorker.WorkerReportsProgress = true;
            m_oWorker.WorkerSupportsCancellation = false;
            m_oWorker.RunWorkerAsync();

            // Returns the form to the compact 250-pixel layout with the log hidden, whatever a
            // previous failed run had shown.
            richTextBox1.Visible = false;
            this.Height = 250;
            this.Width = 507;
            this.richTextBox1.Visible = detail;
            this.progressBar2.MarqueeAnimationSpeed = 5;
            this.actionLabel.Text = "";
            this.detailButton.Enabled = true;
            this.continuebtn.Visible = false;
            this.failLabel.Visible = false;
        }

        /// <summary>
        /// detailButton_Click toggles between the compact layout and the expanded log view. The
        /// progress handler disables the button after a failure and forces the log open.
        /// </summary>
        private void detailButton_Click(object sender, EventArgs e)
        {
            if (this.detailButton.Enabled)
            {
                this.detail = !this.detail;
                this.showDetails();
            }
        }

        /// <summary>
        /// Both ok buttons do the same thing: set an OK result, dispose the child controls, then
        /// close.
        /// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.destroy();
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.destroy();
            this.Close();
        }

        private void continuebtn_Click(object sender, EventArgs e)
        {

            // A new run starts only after the previous worker has finished. The new DoWork skips
            // every package already in the success or failure list and continues with the rest.
            if (!m_oWorker.IsBusy)
            {
                m_oWorker.Dispose();
                initProgress();
                this.Refresh();

            }
        }

        /// <summary>
        /// Disposes each child control by hand and then the form itself.
        /// </summary>
        private void destroy()
        {
            this.progresLabel.Dispose();
            this.progressBar1.Dispose();
            this.progressBar2.Dispose();
            this.logLabel.Dispose();
            this.continuebtn.Dispose();
            this.ok.Dispose();
            this.detailButton.Dispose();
            this.button1.Dispose();
            this.failLabel.Dispose();
            this.label1.Dispose();
            this.lblStatus.Dispose();
            this.richTextBox1.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Maps the installInfo codes the server returns when it refuses to start. Any other code
        /// gives null, so the error description is then blank.
        /// </summary>
        private string getInstallErrorMessage(string message)
        {
            string description = null;

            switch (message)
            {
                case "Running":
                    description = "Instalace balíčku již běží.";
                    break;
                case "OtherInstallationPending":
                    description = "Právě probíhá instalace jiného serverového bíčku";
                    break;
                case "AlreadyInstalled":
                    description = "Balíček je již nainstalován.";
                    break;


            }

            return description;
        }

        /// <summary>
        /// Runs on the worker thread. It stops after the first refused start or failed package and
        /// leaves the rest for a later run started with continue. The done counter is local, so it
        /// restarts at 0 each run.
        /// </summary>
        private void m_oWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            int done = 0;
 
            XmlDocument doc = new XmlDocument();
            XmlElement statusel;
            XmlElement actionel;
            XmlElement failel;
            XmlElement progressbar2el;
            XmlElement progressbar1el;
            XmlElement okel;
            XmlElement continueel;
            XmlElement installstateEl;


            // Builds the shared progress document. The out parameters hand back elements that
            // later steps fill in or attach only when their case occurs.
            this.prepareProgressXml(done, doc, out statusel, out actionel, out failel, out progressbar2el, out progressbar1el, out okel, out continueel, out installstateEl);

            foreach (XmlNode node in updatesToInstall)
            {
                Trace.WriteLine(String.Format("m_oWorker_DoWork instaluje se updateInfo {0}", node.OuterXml));
                
                // The description attribute is the package's identity for the skip check. Two
                // nodes with the same description count as one package, and the second is skipped.
                string packageName = node.SelectSingleNode("hotfixInfo/@description").Value;

                if (successInstall.Contains(packageName) || failToInstall.Contains(packageName))
                {
                    RemoteServerUrl.invokeWebMethod(null, remoteServerUrl.CleanUrl);
                    continue;
                }

                // The server's reply carries installInfo, installLogUrl and reportFileUrl, all
                // read below.
                XmlElement installRequestIxml = RemoteServerUrl.invokeWebMethod((XmlElement)node,remoteServerUrl.InstallUrl);

                string installInfo = installRequestIxml.GetAttribute("installInfo");

                // Any reply other than CanRun attaches the installstate element. The progress
                // handler then replaces the whole screen with the start-failure message and the
                // second ok button, and the run ends.
                if (installInfo != "CanRun")
                {
                    installstateEl.SetAttribute("errorCode", installInfo);
                    installstateEl.SetAttribute("errorDescription", getInstallErrorMessage(installInfo));
                    doc.DocumentElement.AppendChild(installstateEl);
                    m_oWorker.ReportProgress(5, doc.DocumentElement);

                    RemoteServerUrl.invokeWebMethod(null, remoteServerUrl.CleanUrl);
                    return;
                }

                // These assignments need the empty text nodes that prepareProgressXml created;
                // without them SelectSingleNode would return null.
                doc.DocumentElement.SelectSingleNode("status/text()").Value = string.Format("Hotovo {0} z {1}", done.ToString(), this.updatesToInstall.Count);
                doc.DocumentElement.SelectSingleNode("progressLabel/text()").Value = string.Format("Instaluje se: {0}", packageName);
                

                Uri logFile = new Uri(installRequestIxml.GetAttribute("installLogUrl"));

                logfile = new LogFile(logFile);

                // Each log line from LogFile is written into logmessage and reported. The clone
                // sends a snapshot, because the worker keeps editing the same document while the
                // UI thread reads it.
                this.logfile.ProgressReadingLog += (s, k) =>
                    {
                        doc.DocumentElement.SelectSingleNode("logmessage/text()").Value = k.LogMessage;
                        m_oWorker.ReportProgress(5, doc.DocumentElement.CloneNode(true));
                    };

                // Polls the log every 100 ms until Read returns false; only then is the report
                // file read.
                while (this.logfile.Read())
                {

                    System.Threading.Thread.Sleep(100);
                }

                ReportFiles.ReportFile rf = new ReportFiles.ReportFile(new Uri(installRequestIxml.GetAttribute("reportFileUrl")));

                XmlElement retCode = rf.GetReturnedCodeOfInstallation();

                string errorCode = retCode.GetAttribute("errorCode");
                string errorMessage = retCode.GetAttribute("installMessage");

                // An errorCode of "0" in the report means success; any other value, including a
                // blank one, counts as a failure.
                if (errorCode != "0")
                {
                    failToInstall.Add(packageName);
                    // The text node placed in faillabel is what makes the progress handler show
                    // the red message and force the log view open.
                    failel.AppendChild(doc.CreateTextNode(String.Format("Chyba při instalaci {0} \r\nchybový kód: {1} \r\nchybový text: {2}", packageName, errorCode, errorMessage)));
                    doc.DocumentElement.AppendChild(failel);

                    m_oWorker.ReportProgress(5, doc.DocumentElement);

                    // odstraneni adresarove struktury vytvorene pro instalaci na serveru
                    RemoteServerUrl.invokeWebMethod(null, remoteServerUrl.CleanUrl);

                    progressbar1el.SetAttribute("MarqueeAnimationSpeed", "0");
                    actionel.AppendChild(doc.CreateTextNode(string.Empty));
                    // Attaching ok with Enabled=true lets the user close the form after a failure.
                    okel.SetAttribute("Enabled", "true");
                    doc.DocumentElement.AppendChild(okel);

                    // For example, with 3 updates, 1 success and 1 failure, remainingUpdates = 3 -
                    // (1 + 1) = 1, so the continue button is shown.
                    int remainingUpdates = updatesToInstall.Count - (failToInstall.Count + successInstall.Count);

                    if (remainingUpdates > 0)
                    {
                        continueel.SetAttribute("Visible", "true");
                        doc.DocumentElement.AppendChild(continueel);
                        RemoteServerUrl.invokeWebMethod(null, remoteServerUrl.CleanUrl);
                    }

                    m_oWorker.ReportProgress(5, doc.DocumentElement);
                    return;
                }
                else
                {

                    // Recording the success before the status text is updated lets a later
                    // continue run skip this package.
                    successInstall.Add(packageName);
                    actionel.AppendChild(doc.CreateTextNode(string.Empty));
                    m_oWorker.ReportProgress(5, doc.DocumentElement);

                    // odstraneni adresarove struktury vytvorene pro instalaci na serveru
                    RemoteServerUrl.invokeWebMethod(null, remoteServerUrl.CleanUrl);

                    done++;

                    // With done = 2 of 3 updates the status reads "Hotovo 2 z 3". progressbar2
                    // value moves to 2, and the marquee stops until the next package.
                    statusel.SelectSingleNode("text()").Value = string.Format("Hotovo {0} z {1}", done.ToString(), this.updatesToInstall.Count);

                    progressbar2el.SetAttribute("value", done.ToString());
                    progressbar1el.SetAttribute("MarqueeAnimationSpeed", "0");

                    m_oWorker.ReportProgress(5, doc.DocumentElement);
                    RemoteServerUrl.invokeWebMethod(null, remoteServerUrl.CleanUrl);
                }
            }

        }

        /// <summary>
        /// Runs on the UI thread for every ReportProgress call. Each section of the report is
        /// applied only when its element or text node is present, so one handler serves both
        /// partial updates and failure reports.
        /// </summary>
        private void m_oWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {

            try
            {
                this.progressBar2.Maximum = this.updatesToInstall.Count;

                // UserState is the progressInfo root element itself or, for log lines, a clone of
                // it.
                XmlElement installInfoEl = (XmlElement)e.UserState;
                XmlNode logMessageTextNode = installInfoEl.SelectSingleNode("logmessage/text()");
                string logMessage = null;
                if (logMessageTextNode != null)
                {
                    logMessage = logMessageTextNode.Value;
                    // The action label changes only when LogFile.getLogMsiAction returns a
                    // non-empty string for the line, so lines without an action leave the previous
                    // text in place.
                    string actionString = LogFile.getLogMsiAction(logMessage);

                    if (!string.IsNullOrEmpty(actionString))
                    {
                        string actionDescriptionString = string.Format("Probíha: {0}", actionString);
                        this.actionLabel.Text = actionDescriptionString;
                    }
                }

                XmlNode status = installInfoEl.SelectSingleNode("status/text()");
                if (status != null)
                {
                    this.lblStatus.Text = status.Value;
                }

                // Present only after the server refused to start an install. It hides the progress
                // controls and shows label1 and button1 with the error code and description.
                XmlNode installStateEl = installInfoEl.SelectSingleNode("installstate");

                if (installStateEl != null)
                {

                    XmlElement installState = (XmlElement)installStateEl;
                    string errorDescription = installState.GetAttribute("errorDescription");
                    string errorCode = installState.GetAttribute("errorCode");

                    this.progressBar1.Visible = false;
                    this.progressBar2.Visible = false;
                    this.progresLabel.Visible = false;
                    this.ok.Visible = false;
                    this.detailButton.Visible = false;

                    string errLabelText = string.Format("Selhalo spuštění instalace serverových balíčků! \r\n Chybový kód: {0} \r\n Popis chyby: {1} \r\n ", errorCode,   errorDescription);

                    this.lblStatus.Text = errLabelText;
                    this.Height = 250;
                    this.richTextBox1.Visible = false;
                    this.label1.Visible = true;
                    this.button1.Visible = true;

                    this.label1.Text = string.Format("Instalace serverových balíčků Vám bude opět nabídnuta při \r\n dalším spuštění programu.");
                }

                // progressbar2 is attached in prepareProgressXml, so max and value are present in
                // every report of a run.
                XmlElement progressbar2El = (XmlElement)installInfoEl.SelectSingleNode("progressbar2");

                this.progressBar2.Maximum = int.Parse(progressbar2El.GetAttribute("max"));

                if (!String.IsNullOrEmpty(progressbar2El.GetAttribute("value")))
                {
                    this.progressBar2.Value = Int32.Parse(progressbar2El.GetAttribute("value"));
                }

                XmlNode progressLabelEl = installInfoEl.SelectSingleNode("progressLabel/text()");

                if (progressLabelEl != null)
                {
                    this.progresLabel.Text = progressLabelEl.Value;
                }

                // Each reported log line is appended, so the rich text box builds up the whole log
                // even while it is hidden.
                if (!String.IsNullOrEmpty(logMessage))
                {
                    this.richTextBox1.AppendText(logMessage);
                    this.richTextBox1.Refresh();
                }

                // Present only after a package failed. detail is set to true before showDetails,
                // so the log opens and cannot be collapsed because the detail button is disabled.
                XmlNode failLb = installInfoEl.SelectSingleNode("faillabel/text()");

                if (failLb != null)
                {
                    this.failLabel.Text = failLb.Value;
                    this.failLabel.Visible = true;
                    this.failLabel.Refresh();
                    this.actionLabel.Visible = false;

                    this.detailButton.Enabled = false;
                    this.progressBar1.Value = 0;
                    this.progressBar1.MarqueeAnimationSpeed = 0;

                    this.logLabel.Visible = false;
                    this.detail = true;
                    this.showDetails();
                }

                // Failure and success reports set MarqueeAnimationSpeed to 0 so the marquee stops
                // between packages.
                XmlNode progressbar1Node = installInfoEl.SelectSingleNode("progressbar1");

                if (progressbar1Node != null)
                {

                    XmlElement progressbar1El = (XmlElement)progressbar1Node;
                    this.progressBar1.MarqueeAnimationSpeed = int.Parse(progressbar1El.GetAttribute("MarqueeAnimationSpeed"));
                }

                // ok and continue are attached only on the failure path, so their states change
                // only then.
                XmlNode okNode = installInfoEl.SelectSingleNode("ok");

                if (okNode != null)
                {

                    XmlElement okEl = (XmlElement)okNode;
                    this.ok.Enabled = Boolean.Parse(okEl.GetAttribute("Enabled"));
                }

                XmlNode continueNode = installInfoEl.SelectSingleNode("continue");

                if (continueNode != null)
                {

                    XmlElement continueElement = (XmlElement)continueNode;
                    this.continuebtn.Visible = Boolean.Parse(continueElement.GetAttribute("Visible"));
                }

                if (e.ProgressPercentage == 100)
                {
                    this.progressBar2.MarqueeAnimationSpeed = 0;
                    this.actionLabel.Text = "";
                }

                this.Refresh();

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Called on the UI thread after DoWork returns or throws. An exception from DoWork arrives
        /// in e.Error and shows a general failure with ok enabled.
        /// </summary>
        private void m_oWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Trace.WriteLine(e.Error.ToString());
                this.progressBar1.MarqueeAnimationSpeed = 0;
                this.actionLabel.Text = "";
                this.lblStatus.Text = string.Format("Selhala instalace serverových balíčků! \r\n Popis chyby: {0}", e.Error.Message);
                this.ok.Enabled = true;
                this.Refresh();
                return;
            }
            // Changes the layout only when every package has been attempted and at least one
            // succeeded. If all failed, or some are still left for continue, the screen from the
            // last progress report stays.
            if ((this.successInstall.Count + this.failToInstall.Count) == this.updatesToInstall.Count && this.failToInstall.Count != this.updatesToInstall.Count)
            {
                //instalace dokoncena
                this.actionLabel.Visible = false;
                // No failures: a compact success layout with only the ok button.
                if (this.failToInstall.Count == 0)
                {
                    this.Height = 200;
                    this.Width = 440;
                    this.detailButton.Visible = false;
                    this.ok.Enabled = true;
                    this.lblStatus.Text = string.Format("Instalace všech balíčků proběhla úspěšně.");
                    this.progresLabel.Text = "Pro dokončení stisknete tlačítko ok";
                    this.progressBar1.Visible = false;
                    this.ok.Location = new System.Drawing.Point(170, 135);
                    this.progresLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
                }
                else if (this.successInstall.Count > 0)
                {
                    // Partial success: the failure screen is replaced by a summary that lists the
                    // failed packages, with button1 and the detail button side by side.
                    this.progressBar2.MarqueeAnimationSpeed = 0;
                    this.progressBar1.Visible = false;
                    this.progressBar2.Visible = false;
                    this.ok.Visible = false;
                    this.button1.Visible = true;

                    System.Text.StringBuilder builder = new System.Text.StringBuilder();

                    // Joins the names with commas; each name after the first ends a line. For
                    // failures a and b the text is "a,b" followed by a line break.
                    foreach (string s in this.failToInstall)
                    {
                        if (builder.Length > 0)
                        {
                            builder.AppendLine("," + s);
                        }
                        else
                        {
                            builder.Append(s);
                        }
                    }

                    this.Width = 460;
                    // Resetting detail makes the next press of the detail button open the log.
                    this.detail = false;

                    this.lblStatus.Text = string.Format("Instalace proběhla z části úspěšně.\r\n Nenainstalované balíčky: {0} \r\n ", builder.ToString());

                    this.progresLabel.Visible = true;
                    this.progresLabel.AutoSize = true;
                    this.progresLabel.Text = "Instalační protokoly zobrazíte tlačítkem detail. \r\n Pro dokončení stisknete tlačítko ok";

                    this.button1.Location = new System.Drawing.Point(165, 184);
                    this.detailButton.Location = new System.Drawing.Point(250, 184);
                }

            }


            this.Refresh();
        }

        /// <summary>
        /// Builds the document shared by every report of one run. status, logmessage, progressbar2,
        /// progressbar1 and progressLabel are attached now. faillabel, ok, continue and
        /// installstate are only created, so the progress handler reacts to them only once DoWork
        /// attaches them.
        /// </summary>
        private void prepareProgressXml(int done, XmlDocument doc, out XmlElement statusel, out XmlElement actionel, out XmlElement failel, out XmlElement progressbar2el, out XmlElement progressbar1el, out XmlElement okel, out XmlElement continueel, out XmlElement installstateEl)
        {
            // LoadXml replaces any earlier content, so each run starts with a fresh document.
            doc.LoadXml("<progressInfo/>");

            statusel = doc.CreateElement("status");
            XmlElement logel = doc.CreateElement("logmessage");
            actionel = doc.CreateElement("actiontext");
            XmlElement progressLabel = doc.CreateElement("progressLabel");
            // The empty text nodes are required: DoWork and the log handler assign .Value through
            // "…/text()" selectors, which would return null without them.
            progressLabel.AppendChild(doc.CreateTextNode(string.Empty));

            failel = doc.CreateElement("faillabel");
            progressbar2el = doc.CreateElement("progressbar2");
            progressbar1el = doc.CreateElement("progressbar1");
            okel = doc.CreateElement("ok");
            continueel = doc.CreateElement("continue");
            installstateEl = doc.CreateElement("installstate");

            // max is the total number of updates and value starts at the done count passed in,
            // which DoWork always passes as 0.
            progressbar2el.SetAttribute("max", this.updatesToInstall.Count.ToString());
            statusel.AppendChild(doc.CreateTextNode(string.Empty));
            progressbar2el.SetAttribute("value", done.ToString());
            logel.AppendChild(doc.CreateTextNode(string.Empty));
            progressbar1el.SetAttribute("MarqueeAnimationSpeed", "10");
            doc.DocumentElement.AppendChild(progressbar1el);

            doc.DocumentElement.AppendChild(statusel);
            doc.DocumentElement.AppendChild(logel);
            doc.DocumentElement.AppendChild(progressbar2el);
            doc.DocumentElement.AppendChild(progressbar1el);

            doc.DocumentElement.AppendChild(progressLabel);
        }

        #region showDetails

        /// <summary>
        /// Shows or hides the log box and its label together with detail. The form grows to 494
        /// pixels when the log is shown and returns to 250 by 507 when it is hidden.
        /// </summary>
        private void showDetails()
        {
            this.richTextBox1.Visible = this.detail;
            this.logLabel.Visible = this.detail;

            if (this.detail)
            {
                this.Height = 494;
                this.richTextBox1.Refresh();
            }
            else
            {
                this.Height = 250;
                this.Width = 507;
            }
        }
        #endregion
    }
}
