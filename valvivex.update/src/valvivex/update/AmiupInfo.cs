/*
 * Wraps an amiupInfo XML element and exposes its componentId attribute, the MISPREREQUESITES and
 * MISMSIINSTALL texts, and an optional nested amiupInfo child as another instance. Values are read
 * once, in the constructor.
 */
namespace valvivex.update
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    internal class AmiupInfo : IAmiupInfo
    {

        private XmlElement amiupInfo;

        private String componentid;

        private String mismsiinstall;

        private String misprerequisites;

        private XmlElement nestedMsiPackage;

        /// <summary>
        /// A missing MISPREREQUESITES or MISMSIINSTALL text leaves its property null. A missing
        /// componentId gives an empty string, because GetAttribute returns "" for absent
        /// attributes.
        /// </summary>
        public AmiupInfo(XmlElement aInfo)
        {

            this.amiupInfo = aInfo;
            XmlNode msiprernode = aInfo.SelectSingleNode("MISPREREQUESITES/text()");

            if (msiprernode != null) { this.misprerequisites = msiprernode.Value; }
            XmlNode msiInstallNode = aInfo.SelectSingleNode("MISMSIINSTALL/text()");

            if (msiInstallNode != null) { this.mismsiinstall = msiInstallNode.Value; }
            // Only the first direct amiupInfo child is kept, so at most one nested package is
            // exposed.
            this.nestedMsiPackage = (XmlElement)amiupInfo.SelectSingleNode("amiupInfo");
            this.componentid = aInfo.GetAttribute("componentId");
        }

        public string ComponentId { get { return this.componentid; } }

        public string MisMsiInstall { get { return this.mismsiinstall; } }

        public string MisPrerequeusites { get { return this.misprerequisites; } }

        /// <summary>
        /// Returns null, not an empty list, when there is no nested element; otherwise it returns a
        /// one-item list. A new wrapper is built on every get, so callers receive separate
        /// instances each time.
        /// </summary>
        public IEnumerable<valvivex.update.IAmiupInfo> NestedMsiPackage
        {
            get
            {

                List<IAmiupInfo> aInfo = null;

                if (this.nestedMsiPackage != null)
                {
                    AmiupInfo info = new AmiupInfo(this.nestedMsiPackage);
                    aInfo = new List<IAmiupInfo>();
                    aInfo.Add((IAmiupInfo)info);
                }

                return aInfo;


            }
        }
    }
}
