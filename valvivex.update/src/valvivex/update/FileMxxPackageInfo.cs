/*
 * Reads package metadata from a zip file whose archive comment holds a summaryInfo XML document.
 * LoadFromMxxx checks the zip signature, decodes the comment and copies single summaryInfo child
 * nodes into a string dictionary, adding the file's absolute path and byte length. The protected
 * constructor turns that dictionary into typed fields, parsing install type, size and nested
 * package XML once. The properties expose the fields, with fallbacks for Name and Description. A
 * file that is not a zip gives null, and a failure while reading is traced and rethrown as
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Dialog.Win32;
using Trace = System.Diagnostics.Trace;

namespace valvivex.update
{
    /// <summary>
    /// Unlike FileInstallInfo, Size reports the real file length, and the nested package element is
    /// parsed once in the constructor rather than on each read.
    /// </summary>
    public class FileMxxPackageInfo : IInstallInfo, IInstalledInfo
    {
        /// <summary>
        /// installType is read with the indexer, so a dictionary without that key makes the
        /// constructor throw KeyNotFoundException. The comparison ignores case: "h" or "H" gives a
        /// hotfix, and any other value gives a full install.
        /// </summary>
        protected FileMxxPackageInfo(Dictionary<string, string> fhi)
        {
            if (fhi["installType"].ToLower() == "h")
                installType = InstallType.H;
            else installType = InstallType.I;

            fhi.TryGetValue("lastSaveDateString", out lastSaveDateString);
            fhi.TryGetValue("changesInnerXml", out changesInnerXml);
            fhi.TryGetValue("description", out description);
            string tmp; fhi.TryGetValue("location", out tmp);
            location = new Uri(tmp);
            fhi.TryGetValue("minhotfixdate", out minhotfixdate);
            fhi.TryGetValue("minProductDateString", out minProductDateString);
            fhi.TryGetValue("mismsiinstall", out mismsiinstall);
            // The key exists only when the package had a misPrerequeusites node; otherwise the
            // field stays null and InstallInfoXml leaves that attribute out.
            if (fhi.ContainsKey("misPrereuesite"))
                fhi.TryGetValue("misPrereuesite", out misPrereuesite);
            fhi.TryGetValue("name", out name);
            // A full install without a hotfixName node gets an empty name. A hotfix without one
            // keeps null here, and the Name property still returns an empty string for it.
            if ((name == null) && (InstallType == InstallType.I))
                name = "";
            fhi.TryGetValue("upgradeCode", out upgradeCode);
            fhi.TryGetValue("productCode", out productCode);
            fhi.TryGetValue("requiredServerVersion", out requiredServerVersion);
            fhi.TryGetValue("revision", out revision);
            fhi.TryGetValue("serverVersion", out serverVersion);
            string tmpSize;
            fhi.TryGetValue("size", out tmpSize);
            // A missing or non-numeric size leaves size at 0, because TryParse writes 0 when it
            // fails.
            long.TryParse(tmpSize, out size);
            fhi.TryGetValue("version", out version);

            string nestedPackageInfoXml;
            // The XML is the inner XML of the nestedMsiPackage node. If its root is not amiupInfo,
            // SelectSingleNode finds nothing and amiupInfo ends up null.
            fhi.TryGetValue("NestedMsiPackage", out nestedPackageInfoXml);
            if (nestedPackageInfoXml != null)
            {
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(nestedPackageInfoXml);
                amiupInfo = (XmlElement)xd.SelectSingleNode("/amiupInfo");
            }
            else
                amiupInfo = null;

        }

        public string ChangesInnerXml
        {
            get { return changesInnerXml; }
            set { changesInnerXml = value; }
        }

        public string Description
        {
            // Falls back to a text built from Name when the package had no hotfixDescription node.
            get { return description ?? string.Format("Aktualizace jménem {0}", Name); }
        }

        public InstallType InstallType
        {
            get { return installType; }
        }

        public string LastSaveDateString
        {
            get { return lastSaveDateString; }
            set { lastSaveDateString = value; }
        }

        public Uri Location
        {
            get { return location; }
        }

        public string MinHotfixDateString
        {
            get { return minhotfixdate; }
        }

        public string MinProductDateString
        {
            get { return minProductDateString; }
        }

        public string MisMsiInstall
        {
            get { return mismsiinstall; }
        }

        public string MisPrerequeusites
        {
            get { return misPrereuesite; }
        }


        public string Name
        {
            get { return name ?? string.Empty; }
        }

        /// <summary>
        /// Returns null when there is no nested package. Otherwise each read returns a new
        /// one-element list wrapping the same parsed element.
        /// </summary>
        public IEnumerable<IAmiupInfo> NestedMsiPackage
        {
            get
            {
                List<IAmiupInfo> retValue = null;
                if (amiupInfo != null)
                {
                    IAmiupInfo ininfo;
                    ininfo = new AmiupInfo(amiupInfo);
                    retValue = new List<IAmiupInfo>();
                    retValue.Add(ininfo);
                }
                return retValue;
            }
        }

        public string ProductCode
        {
            get { return productCode; }
        }

        public string RequiredServerVersion
        {
            get { return requiredServerVersion; }
        }

        public string Revision
        {
            get { return revision; }
        }

        public string ServerVersion
        {
            get { return serverVersion; }
        }

        public long Size
        {
            get { return size; }
        }

        public string UpgradeCode
        {
            get { return upgradeCode; }
        }

        public string Version
        {
            get { return version; }
        }

        /// <summary>
        /// Returns null when the file has fewer than two bytes or does not start with the zip
        /// signature "PK". A zip with a missing or malformed comment makes XmlDocument.Load throw,
        /// and that ends in the InvalidOperationException below.
        /// </summary>
        public static FileMxxPackageInfo LoadFromMxxx(string fullpath)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            try
            {
                using (FileStream fs = new FileStream(fullpath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    byte[] buf = new byte[2];
                    if (fs.Read(buf, 0, buf.Length) == 2)
                    {
                        if (buf[0] == (byte)'P' && buf[1] == (byte)'K')
                        {
                            // Seeking to the end returns the file length, which is stored later as
                            // size. The stream must go back to the start before ZipFile reads it.
                            long fileLength = fs.Seek(0, SeekOrigin.End);
                            fs.Seek(0, SeekOrigin.Begin);
                            using (ZipFile zf = new ZipFile(fs))
                            {
                                string comment = zf.ZipFileComment;
                                // The comment is encoded with the OEM code page of the current
                                // thread's culture before XmlDocument parses it. XmlResolver is
                                // null, so external references in the comment are not resolved.
                                byte[] info = Encoding.GetEncoding(Thread.CurrentThread.CurrentCulture.TextInfo.OEMCodePage).GetBytes(comment);
                                XmlDocument xmlDocument = new XmlDocument { XmlResolver = null };
                                using (MemoryStream ms = new MemoryStream(info))
                                {
                                    xmlDocument.Load(ms);
                                }
                                // minhotfixdate, description, minProductDateString and
                                // NestedMsiPackage are always added, with null when their node is
                                // missing; the other keys are added only when their node is found.
                                // The constructor treats both cases the same way, because
                                // TryGetValue yields null for an absent key too.
                                XmlNode xhx = xmlDocument.SelectSingleNode("/summaryInfo/minHotfixDate/text()");
                                if (xhx != null)
                                {
                                    d.Add("minhotfixdate", xhx.Value);
                                }
                                else
                                    d.Add("minhotfixdate", null);

                                XmlNode xcx = xmlDocument.SelectSingleNode("/summaryInfo/changesXml");
                                if (xcx != null)
                                {
                                    // InnerXml keeps the child markup of changesXml, which
                                    // IInstallInfoWithChangesToXml can later put back as the
                                    // content of a changes element.
                                    d.Add("changesInnerXml", xcx.InnerXml);
                                }

                                XmlNode xdsc = xmlDocument.SelectSingleNode("/summaryInfo/hotfixDescription");
                                if (xdsc != null)
                                {
                                    d.Add("description", xdsc.InnerText);
                                }
                                else
                                    d.Add("description", null);

                                XmlNode xlsds = xmlDocument.SelectSingleNode("/summaryInfo/lastSaveDateString");
                                if (xlsds != null)
                                {
                                    d.Add("lastSaveDateString", xlsds.InnerText);
                                }

                                XmlNode xmm = xmlDocument.SelectSingleNode("/summaryInfo/misMsiInstall/text()");

                                if (xmm != null)
                                {
                                    d.Add("mismsiinstall", xmm.Value);
                                }

                                XmlNode xuc = xmlDocument.SelectSingleNode("/summaryInfo/upgradeCode/text()");

                                if (xuc != null)
                                {
                                    d.Add("upgradeCode", xuc.Value);
                                }
                                XmlNode xmp = xmlDocument.SelectSingleNode("/summaryInfo/misPrerequeusites/text()");
                                if (xmp != null)
                                {
                                    d.Add("misPrereuesite", xmp.Value);
                                }

                                // InstallInfoXml writes this location back through
                                // Uri.OriginalString for this type, so the path text is kept as
                                // given here.
                                d.Add("location", Path.GetFullPath(fullpath));

                                XmlNode xpd = xmlDocument.SelectSingleNode("/summaryInfo/minProductDate");
                                if (xpd != null)
                                {
                                    d.Add("minProductDateString", xpd.InnerText);
                                }
                                else
                                    d.Add("minProductDateString", null);

                                // Without an installType node the key is never added. The
                                // constructor then throws KeyNotFoundException directly to the
                                // caller, not wrapped, because it runs after the try block.
                                XmlNode xItype = xmlDocument.SelectSingleNode("/summaryInfo/installType/text()");
                                if (xItype != null)
                                {
                                    d.Add("installType", xItype.Value);
                                }

                                // productVersion takes precedence; hotfixVersion is read only when
                                // there is no productVersion node.
                                XmlNode xProductVersion = xmlDocument.SelectSingleNode("/summaryInfo/productVersion/text()");
                                if (xProductVersion != null)
                                {
                                    d.Add("version", xProductVersion.Value);
                                }
                                else
                                {
                                    xProductVersion = xmlDocument.SelectSingleNode("/summaryInfo/hotfixVersion/text()");
                                    d.Add("version", xProductVersion.Value);
                                }

                                XmlNode xnv = xmlDocument.SelectSingleNode("/summaryInfo/hotfixName");
                                if (xnv != null)
                                {
                                    d.Add("name", xnv.InnerText);
                                }

                                XmlNode xpc = xmlDocument.SelectSingleNode("/summaryInfo/productCode");
                                if (xpc != null)
                                {
                                    d.Add("productCode", xpc.InnerText);
                                }

                                XmlNode xrsv = xmlDocument.SelectSingleNode("/summaryInfo/requiredServerVersion/text()");
                                if (xrsv != null)
                                {
                                    d.Add("requiredServerVersion", xrsv.Value);
                                }

                                XmlNode xr = xmlDocument.SelectSingleNode("/summaryInfo/revision");
                                if (xr != null)
                                {
                                    d.Add("revision", xr.InnerText);
                                }

                                XmlNode xnmp = xmlDocument.SelectSingleNode("/summaryInfo/nestedMsiPackage");
                                if (xnmp != null)
                                {
                                    d.Add("NestedMsiPackage", xnmp.InnerXml);
                                }
                                else
                                    d.Add("NestedMsiPackage", null);

                                XmlNode xsv = xmlDocument.SelectSingleNode("/summaryInfo/serverVersion/text()");
                                if (xsv != null)
                                {
                                    d.Add("serverVersion", xsv.Value);
                                }
                                // size is the whole file length in bytes, taken before the zip was
                                // opened.
                                d.Add("size", fileLength.ToString());
                            }
                        }
                        else
                            return null;
                    }
                    else
                        return null;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including XML and zip errors, is traced with its full text and
                // replaced by an InvalidOperationException whose message carries the path and the
                // original exception text.
                Trace.WriteLine("Selhalo nacteni mxx souboru: " + fullpath + "  " + ex.ToString());
                throw new InvalidOperationException(string.Format("selhalo nacteni informaci z mxx souboru: {0} chyba: {1}  \r\n {2}", fullpath, ex.Message, ex.ToString()));
            }
            return new FileMxxPackageInfo(d);
        }


        private XmlElement amiupInfo;
        private string changesInnerXml;
        private string description;
        private InstallType installType;
        private string lastSaveDateString;
        private Uri location;
        private string minhotfixdate;
        private string minProductDateString;
        private string mismsiinstall;
        private string misPrereuesite;
        private string name;
        private string productCode;
        private string requiredServerVersion;
        private string revision;
        private string serverVersion;
        private long size;
        private string upgradeCode;
        private string version;

    }
}
