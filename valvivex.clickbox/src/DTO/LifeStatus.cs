/*
 * Fills registration and activation state from an XML response by reading lowercase child elements
 * of its document element. A text field keeps its empty default unless its element exists and its
 * text is not the literal "null". Flags other than active stay null when their element is missing,
 * so null means "not reported". A present flag element gives true only when its text equals
 * "true", ignoring case.
 */
using System;
using System.Xml;

namespace valvivex.clickbox.dto
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class LifeStatus : IDisposable
    {
        /// <summary>
        /// Load always assigns active: a missing element yields false, not null.
        /// </summary>
        public Boolean? active { get; set; }
        public Boolean? clickboxActivationLink { get; set; }
        public Boolean? clickboxActivated { get; set; }
        public Boolean? lifeActivated { get; set; }
        public Boolean? superpinCreated { get; set; }

        public string lifeRegistered { get; set; } = "";
        public string lifeActivationDateTime { get; set; } = "";
        public string lifeRegistrationDate { get; set; } = "";
        public string clickboxActivationLinkDate { get; set; } = "";
        public string clickboxActivationDate { get; set; } = "";

        /// <summary>
        /// Načte stav registrace z XML odpovědi
        /// </summary>
        /// <param name="data">XML odpověď</param>
        public void Load(XmlDocument data)
        {
            // A document without a root element makes these helpers throw NullReferenceException.
            bool Exists(string path) => data.DocumentElement.SelectSingleNode(path) != null;
            string Read(string path) => data.DocumentElement.SelectSingleNode(path)?.InnerText;
            bool HasText(string path) => Exists(path) && Read(path) != "null";
            bool IsTrue(string path) => Read(path)?.ToLower() == "true";

            // Load overwrites only what the document supplies, so a second call keeps earlier
            // values of absent text fields and optional flags.
            if (HasText("liferegistered"))
                lifeRegistered = Read("liferegistered");

            if (HasText("liferegistrationdate"))
                lifeRegistrationDate = Read("liferegistrationdate");

            if (HasText("lifeactivationdate"))
                lifeActivationDateTime = Read("lifeactivationdate");

            if (HasText("clickboxactivationlinkdate"))
                clickboxActivationLinkDate = Read("clickboxactivationlinkdate");

            if (HasText("clickboxactivationdate"))
                clickboxActivationDate = Read("clickboxactivationdate");

            active = IsTrue("active");

            if (Exists("clickboxactivated"))
                clickboxActivated = IsTrue("clickboxactivated");

            if (Exists("clickboxactivationlink"))
                clickboxActivationLink = IsTrue("clickboxactivationlink");

            if (Exists("lifeactivated"))
                lifeActivated = IsTrue("lifeactivated");

            if (Exists("superpincreated"))
                superpinCreated = IsTrue("superpincreated");
        }

        public void Dispose()
        {
        }
    }
}
