/*
 * Works out from files under the server root directory whether this installation is listed as a
 * participant. GetMailbox reads the licence XML and takes the first dot-separated part of its
 * InstallationId text. isActive then looks for that value inside any MailAddress of the
 * participant directory XML. It builds the query with XPathLiteral so that quote characters in the
 * value cannot break the XPath expression.
 */
using System;
using System.Xml;
using System.IO;

namespace medicalnet.info
{
    class MedicalNetInfo
    {
        
        /// <summary>
        /// Relative to the directory returned by ServerUpdates.getServerRootDirPath; GetLicencePath
        /// combines the two.
        /// </summary>
        public static readonly string MEDICAL_NET_LICENCE_RELATIVE_PATH = @"data\medical-net\License\license.xml";

        public static readonly string MEDICAL_NET_PARTICIPANT_RELATIVE_PATH = @"data\medical-net\workingdata\ParticipantDirectory.xml";

        public static string GetLicencePath()
        {
            return Path.Combine(ServerUpdates.ServerUpdates.getServerRootDirPath(), MEDICAL_NET_LICENCE_RELATIVE_PATH);
        }

        /// <summary>
        /// Returns null when the file is missing, is zero bytes long or has no
        /// MedicalNet/InstallationId text. Otherwise it returns the text before the first '.'; for
        /// "abc.def.1" that is "abc", and text with no dot is returned whole.
        /// </summary>
        public static string GetMailbox(string licencePath)
        {
            string mailBox = null;

            FileInfo licenceFileInfo = new FileInfo(licencePath);

            if (licenceFileInfo.Exists && licenceFileInfo.Length > 0)
            {
                XmlDocument licDoc = new XmlDocument();

                // Runs only after the size check, so an empty licence file returns null instead of
                // making Load throw.
                licDoc.Load(licencePath);

                XmlNode installationNode = licDoc.SelectSingleNode("MedicalNet/InstallationId/text()");

                if (installationNode != null)
                {

                    string[] vs = installationNode.Value.Split('.');

                    if (vs.Length != 0) mailBox = vs[0];
                }
            }

            return mailBox;
        }

        /// <summary>
        /// Same root directory as GetLicencePath, with the participant directory file under
        /// workingdata.
        /// </summary>
        public static string GetParticipantDirectoryPath()
        {
            return Path.Combine(ServerUpdates.ServerUpdates.getServerRootDirPath(), MEDICAL_NET_PARTICIPANT_RELATIVE_PATH);
        }

        /// <summary>
        /// Zjisti zda patri instalace do rizeni MN
        /// </summary>
        /// <returns></returns>
        public static bool isActive()
        {
            string installationPath = ServerUpdates.ServerUpdates.getServerRootDirPath();
            string licencePath = GetLicencePath();
            string participantDirecotryPath = GetParticipantDirectoryPath();

            bool active = false;

            XmlDocument participantDirDoc = new XmlDocument();

            string mailBox = GetMailbox(licencePath);

            // The participant file is loaded only when a mailbox was found, so a missing licence
            // never touches that file.
            if (mailBox != null)
            {
                participantDirDoc.Load(participantDirecotryPath);

                // Matches a substring: a MailAddress that merely contains the mailbox text, such
                // as "abc@host" for "abc", counts as a match.
                if (participantDirDoc.SelectSingleNode(string.Format("Participants/Participant/MailAddress[contains(., {0})]", XPathLiteral(mailBox))) != null)
                {
                    active = true;
                }
            }

            return active;
        }

        /// <summary>
        /// Chooses a quoting form the value cannot break: single quotes when there is no
        /// apostrophe, double quotes when there is no double quote, and a concat() otherwise. For
        /// a'b"c the result is concat('a',"'",'b"c').
        /// </summary>
        private static string XPathLiteral(string value)
        {
            if (!value.Contains("'")) return "'" + value + "'";
            if (!value.Contains("\"")) return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }
    }
}
