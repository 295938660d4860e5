/*
 * Fetches the XML update document for one serial number, either from a web update service or from
 * a file kept in the local updates folder. The constructor stores the serial, password and
 * associated database id, and GetUserUpdateDocument then picks the source by whether a URL was
 * given. The web path authenticates with the serial and password as network credentials and lets
 * download or parse errors propagate. The local path logs any error and returns null. The database
 * id only appears in trace output.
 */
using valvivex.serverupdatelib;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Xml;
using VALVIVEX.Tools;

namespace webupdateservice
{
    /// <summary>
    /// Information about defined buffer for downloading updates into valvivex server
    /// </summary>
    public class UserUpdatesDocument
    {
        private const string cgmserverProductCode = "{8FE2C676-72E8-4024-9066-710FE32112E8}";
        /// <summary>
        /// Database id - for test and data connection signature
        /// </summary>
        string dbid;

        /// <summary>
        /// Serial and password are required and throw ArgumentNullException when null; the database
        /// id may be null.
        /// </summary>
        public UserUpdatesDocument(string se, string pass, string asociatedDbid)
        {
            if (se == null)
            {
                throw new ArgumentNullException("Nebylo zadáno seriové číslo");
            }
            if (pass == null)
            {
                throw new ArgumentNullException("Nebylo zadán licenční klíč");
            }
            this.serial = se;
            this.password = pass;
            this.dbid = asociatedDbid;
        }

        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(UserUpdatesDocument).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(UserUpdatesDocument).ToString(), "1");
        /// <summary>
        /// Resolves the updates folder through CgmserverInfo and appends the "available" subfolder,
        /// giving for example &lt;updates dir&gt;/available.
        /// </summary>
        string getDirectoryWithUpdatesDocument()
        {
            string updatedDir = CgmserverInfo.GetMxxDirPath(CgmserverInfo.DirType.updates);
            updatedDir = Path.Combine(updatedDir, "available");
            return updatedDir;
        }
        /// <summary>
        /// Looks for a file named after the serial, such as "ABC123.xml" for serial ABC123, and
        /// loads the first match. Returns null when no file matches, and also when any step throws,
        /// such as a missing folder or malformed XML, after tracing the exception.
        /// </summary>
        XmlDocument GetUpdateDocumentFromLocalDir()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetUpdateDocumentFromLocalDir|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            XmlDocument result = null;
            try
            {
                string updatesDocumentDir = this.getDirectoryWithUpdatesDocument();
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|updatesDocumentDir|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), updatesDocumentDir));
                string[] files = Directory.GetFiles(updatesDocumentDir, String.Format("{0}.xml", serial));
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|userUpdatesFiles|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), files != null ? files.Length.ToString() : "null"));
                if (files.Length != 0)
                {
                    result = new XmlDocument();
                    // With no resolver, external resources referenced by the document, such as a
                    // DTD, are not fetched while loading.
                    result.XmlResolver = null;
                    result.Load(files[0]);
                };

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetUpdateDocumentFromLocalDir|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result, result?.DocumentElement));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Downloads the whole response into memory before parsing. A WebException from the request
        /// or an XmlException from the content reaches the caller uncaught, unlike the local path,
        /// which returns null.
        /// </summary>
        XmlDocument GetUpdateDocumentFromWeb(string updateServiceUrl)
        {
            XmlDocument serverCurrentVersions = new XmlDocument();
            serverCurrentVersions.XmlResolver = null;
            using (WebClient wc = new WebClient())
            {
                // The serial and password act as the user name and password for the update
                // service.
                wc.Credentials = new NetworkCredential(serial, password);
                byte[] buffer = wc.DownloadData(updateServiceUrl);
                using (MemoryStream ms = new MemoryStream(buffer))
                {
                    serverCurrentVersions.Load(ms);
                }
            }
            return serverCurrentVersions;
        }

        /// <summary>
        /// With an update service url the document is downloaded from it; with null only the
        /// document kept in the local updates folder is read (null when there is none).
        /// </summary>
        public XmlDocument GetUserUpdateDocument(string updateServiceUrl)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetUserUpdateDocument|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), serial, dbid));
            // Only a null URL selects the local file; an empty string still goes to the web path.
            XmlDocument result = updateServiceUrl == null ? GetUpdateDocumentFromLocalDir() : GetUpdateDocumentFromWeb(updateServiceUrl);
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetUserUpdateDocument|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result != null));
            return result;
        }

        private string serial;
        private string password;

    }
}
