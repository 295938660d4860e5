/*
 * Tells a user that their account is not activated, and offers to send the activation link through
 * the ComStarter when a registration email is stored. Show reads the registration data and the
 * starter, so it must run before Dispose clears them. xmlOutput separately builds a cancel result
 * that carries a cause text.
 */
using valvivex.clickbox.Tools;
using System;
using System.Windows.Forms;

namespace valvivex.clickbox
{
    public class ActivateWarningHelper : IDisposable
    {
        private Institution registrationData;
        private ComStarter starter;
        private readonly string xmlUser;

        public ActivateWarningHelper(Institution registrationData, ComStarter starter, string xmlUser)
        {
            this.registrationData = registrationData;
            this.starter = starter;
            this.xmlUser = xmlUser;
        }

        public void Dispose()
        {
            starter = null;
            registrationData = null;
        }

        public void Show()
        {
            string email = registrationData.EmailRegistr;
            // The else branch covers two cases, an empty email and the user answering No; both end
            // with the plain warning.
            if (!string.IsNullOrEmpty(email)
                && MessageBox.Show(Localization.GetResource("Dialog.UserNotActivatedClickBoxWithLink", email), Localization.GetResource("Dialog.Caption.Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string xmlData;
                using (XmlSimpleBuilder XmlStrBuilder = new XmlSimpleBuilder("data"))
                {
                    // The request payload is an XML string with root "data" holding the registered
                    // email, passed along with the caller's user XML.
                    XmlStrBuilder.Add("email", email);
                    starter.InstitutionActivateLinkStr(xmlUser, XmlStrBuilder.ToString(), out xmlData);
                }
            }
            else
            {
                MessageBox.Show(Localization.GetResource("Dialog.UserNotActivatedClickBox"), Localization.GetResource("Dialog.Caption.Warning"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        internal string xmlOutput(string message)
        {
            using (XmlSimpleBuilder XmlStrBuilder = new XmlSimpleBuilder("result"))
            {
                // true.ToString() yields "True", so ToLower produces the literal "true".
                XmlStrBuilder.Add("cancel", true.ToString().ToLower());
                XmlStrBuilder.Add("cause", message);
                return XmlStrBuilder.ToString();
            }
        }
    }
}
