/*
 * Decides whether a server folder holds a non-demo medical-net licence. IsConfiguredMedicalNet
 * builds the licence file path from the given folder and, when that file exists, asks
 * IsDemoLicence, which reads the installation id from the XML. A failure while reading the licence
 * is caught and traced and yields false. One shared static switch governs the step-by-step
 * tracing.
 */
using valvivex.lib;
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace VALVIVEX.Tools
{
    public class MedicalNetConfiguration : IMedicalNetConfiguration
    {
        /// <summary>
        /// The default value "1" keeps the switch enabled unless configuration for a switch named
        /// after the class sets it otherwise. Its display name prefixes each trace line.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(String.Format("{0}", typeof(MedicalNetConfiguration).Name), "Protokoluje cinnost tridy MedicalNetConfiguration", "1");

        /// <summary>
        /// Test if exist medicalnet shared folder and true license
        /// </summary>
        /// <param name="cgmserverpath"></param>
        /// <returns></returns>
        public bool IsConfiguredMedicalNet(string cgmserverpath)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+IsConfiguredMedicalNet|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cgmserverpath));

            bool result = false;
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|cgmserverpath|{1}|{2} ", ssIntf.DisplayName, DateTime.Now.ToString("o"), cgmserverpath));

                // A null, empty or whitespace folder skips the lookup and returns false.
                if (!string.IsNullOrWhiteSpace(cgmserverpath))
                {
                    // The relative part is appended under the folder, so "C:\srv" gives
                    // "C:\srv\data\medical-net\License\license.xml".
                    string licensePath = Path.Combine(cgmserverpath, @"data\medical-net\License\license.xml");

                    Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|hcs.medconnect.service licencepath|{1}|{2} ", ssIntf.DisplayName, DateTime.Now.ToString("o"), licensePath));

                    if (File.Exists(licensePath))
                    {
                        bool isDemoLic = IsDemoLicence(licensePath);

                        Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|isDemoLic|{1}|{2} ", ssIntf.DisplayName, DateTime.Now.ToString("o"), isDemoLic));

                        if (!isDemoLic)
                        {
                            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|stopped hcs.medconnect.service|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|EXCEPTION IsConfiguredMedicalNet|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                // The exception text is written even when the switch is off. An unreadable or
                // malformed licence file that makes IsDemoLicence throw ends here and leaves
                // result false.
                Trace.WriteLine(ex.ToString());
            }

            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-IsConfiguredMedicalNet|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));

            return result;
        }

        /// <summary>
        /// Decide whether medical net license is demo
        /// </summary>
        /// <param name="licensePath">Absolute path to medical net license file</param>
        /// <returns>True if medical net license is demo</returns>
        public bool IsDemoLicence(string licensePath)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+IsDemoLicence|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), licensePath));

            bool isDemo = false;

            XmlDocument licenceXmlDocument = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            licenceXmlDocument.XmlResolver = null;
            licenceXmlDocument.Load(licensePath);

            // The path is relative to the document, so it only matches a root element named
            // MedicalNet. A missing InstallationId, or one with no text, leaves the licence
            // counted as not demo.
            XmlNode installationIdNode = licenceXmlDocument.SelectSingleNode("MedicalNet/InstallationId/text()");
            if (installationIdNode != null)
            {
                string installationId = installationIdNode.Value;
                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|installationId|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), installationId));

                // Upper-casing makes the match ignore case, and the marker may appear anywhere
                // within the id.
                if (installationId.ToUpper().Contains("CZUNKNOWN.SERVER.S"))
                {
                    isDemo = true;
                }
            }

            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-IsDemoLicence|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), isDemo));

            return isDemo;
        }

    }
}
