/*
 * Runs the registration dialog for one call: it holds the user and input XML, checks connectivity
 * and both remote services, opens a standalone or FromAis form, and collects the form's XML as
 * output. The constructors route both documents through property setters that log them, with the
 * user token masked, and that seed ComStarter.Token. Run returns 0 on success and -1 on any early
 * failure, with xmlOutput describing the outcome; callers then read it through OutputToString or
 * ToIStream.
 */
using valvivex.clickbox.Classes;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI.Forms;
using valvivex.Tools;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices.ComTypes;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace valvivex.clickbox
{
    class RegisterExecutor : IDisposable
    {
        /// <summary>
        /// Parent window value handed to ParentWin32Window when the dialog is shown.
        /// </summary>
        private int dlgParent;

        #region Parameters

        private Xml _xmlUser;

        private Xml xmlUser
        {
            get => _xmlUser;
            set
            {
                _xmlUser = value;
                // An existing token is kept; only an empty ComStarter.Token is filled from this
                // document's token element.
                if (Helper.IsNullOrEmpty(ComStarter.Token))
                    ComStarter.Token = value.SelectSingleValue("token");

                // Logged with every token element masked, unlike xmlInput, which is logged as is.
                logger.Logger.Params(new logger.LoggerParams("xmlUser", MaskToken(value.ToString())));
            }
        }

        private Xml _xmlInput;

        private Xml xmlInput
        {
            get => _xmlInput;
            set
            {
                _xmlInput = value;
                logger.Logger.Params(new logger.LoggerParams("xmlInput", value.ToString()));
            }
        }

        private Xml xmlOutput = new Xml("");

        public string OutputToString
        {
            get
            {
                logger.Logger.Params(new logger.LoggerParams("xmlOutput", xmlOutput.ToString()), new logger.LoggerParams("return", result));
                return xmlOutput?.ToString();
            }
        }

        public void ToIStream(IStream output)
        {
            xmlOutput.ToIStream(output);
        }

        private int result;
        public event EventHandler<EventArgs> BeforeShowForm;

        #endregion

        #region Constructors

        public RegisterExecutor(int dlgParent, IStream xmlUser, IStream xmlInput)
        {
            logger.Logger.MethodAndTrace();
            this.dlgParent = dlgParent;
            this.xmlUser = new Xml(xmlUser);
            this.xmlInput = new Xml(xmlInput);
        }

        public RegisterExecutor(int dlgParent, string xmlUser, string xmlInput)
        {
            logger.Logger.MethodAndTrace();
            this.dlgParent = dlgParent;
            this.xmlInput = new Xml(xmlInput);
            this.xmlUser = new Xml(xmlUser);
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            xmlInput.RemoveAll();
            xmlUser.RemoveAll();
            xmlOutput.RemoveAll();

            logger.Logger.MethodAndTrace();
        }

        #endregion Dispose

        public int Run(FormMode formMode)
        {
            var errorCode = 0;

            // Without a network, the offline description becomes the output and no service is
            // contacted.
            if (InternetUtils.IsNetworkAvailable(out Xml offline) == false)
            {
                xmlOutput = offline;
                return -1;
            }

            var alive = new AliveWrapper(xmlUser.ToString(), true, true);
            alive.TestAliveFailed += TestAliveFailed;

            // The Clickbox check runs only if the Life check passed; the message of the failing
            // check becomes the output.
            if (alive.LifeService(out var outputMessage, true) == false || alive.ClickboxService(out outputMessage, true) == false)
            {
                xmlOutput.Assign(outputMessage);
                return -1;
            }

            try
            {
                // The standalone form is chosen only when the input's standalone element text is
                // exactly 1.
                IRegisterForm form = xmlInput.DocumentElement.SelectSingleNode("standalone")?.InnerText == "1"
                                         ? new RegisterFormStandalone(ComStarter.Starter, xmlUser.ToString(), xmlInput.ToString(), formMode, alive)
                                         : new RegisterFormFromAis(ComStarter.Starter, xmlUser.ToString(), xmlInput.ToString(), formMode, alive);

                // A form that disposed itself while being constructed reports why through
                // DisposedXml; that XML is returned with -1.
                if (form.IsDisposed)
                {
                    xmlOutput.Assign(form.DisposedXml());
                    return -1;
                }

                try
                {
                    // ADD takes its error code from fromXml; EDIT only merges doctors and keeps 0;
                    // any other mode goes straight to the dialog.
                    switch (formMode)
                    {
                        case FormMode.ADD:
                            errorCode = form.fromXml(xmlInput.ToString());
                            break;
                        case FormMode.EDIT:
                            form.addedDoctorFromXml(xmlInput.ToString());
                            break;
                    }

                    // The dialog opens only if preparation returned 0, and BeforeShowForm fires
                    // just before it.
                    if (errorCode == 0)
                    {
                        BeforeShowForm?.Invoke(this, EventArgs.Empty);
                        form.ShowDialog(new ParentWin32Window(dlgParent));
                        errorCode = form.ErrorCode;

                        xmlOutput.Assign(form.ToString());
                    }
                }
                catch (Exception e)
                {
                    // Errors while preparing or showing the form are also shown to the user;
                    // errors before that, such as in form construction, are only logged and
                    // returned.
                    logger.Logger.Exception(e);
                    errorCode = -1;
                    xmlOutput.Assign(ExceptionMessage.ExceptionToString(e, new StackTrace()));
                    MessageBox.Show(e.Message,
                                    Localization.GetResource("Dialog.Caption.Error"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                form.Dispose();
            }
            catch (Exception e)
            {
                logger.Logger.Exception(e);
                errorCode = -1;
                xmlOutput.Assign(ExceptionMessage.ExceptionToString(e, new StackTrace()));
            }

            // The early -1 returns above skip this result log.
            logger.Logger.ResultAndTrace(new logger.LoggerParams("xmlOutput", xmlOutput), new logger.LoggerParams("return", errorCode.ToString()));
            return errorCode;
        }

        private void TestAliveFailed(object sender, MessageEventArgs e)
        {
            MessageBox.Show(e.Message,
                            Localization.GetResource("Dialog.Caption.Error"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static string MaskToken(string xml)
        {
            if (xml == null) return null;
            // A lazy, single-line, case-insensitive match, so each token element is replaced even
            // if its value spans lines: <token>abc</token> becomes <token>***</token>.
            return Regex.Replace(xml, "<token>.*?</token>", "<token>***</token>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        }
    }
}
