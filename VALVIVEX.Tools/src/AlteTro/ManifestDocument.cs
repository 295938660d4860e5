namespace altetro
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    public class DatabaseAisInfoHelper
    {
        public const string PREFIX = "ais";

        public static Guid DbName2DbId(string dbName)
        {
            string s = dbName.Remove(0, PREFIX.Length);
            return new Guid(s);
        }

        public static string GenerateDbName(Guid dbid)
        {
            return PREFIX + dbid.ToString("N").ToLowerInvariant();
        }

        public static string GetAisType(System.Xml.XmlDocument doc)
        {
            string result = null;
            System.Xml.XmlNode nut = doc.SelectSingleNode("/aisDb/aisType/text()");
            if (nut != null && !string.IsNullOrEmpty(nut.Value))
            {
                result = nut.Value;
            }
            return result;
        }

        public static Uri GetAisUrl(XmlDocument doc)
        {
            Uri result = null;
            XmlNode nut = doc.SelectSingleNode("/aisDb/aisUrl/text()");
            if (nut != null && !string.IsNullOrEmpty(nut.Value))
            {
                if (!Uri.TryCreate(nut.Value, UriKind.RelativeOrAbsolute, out result))
                    throw new UriFormatException(" Neplatný identifikátor URI. Schéma URI není platné ('" + nut.Value + "').");
            }
            return result;
        }

        public static string GetAisUrlAsString(System.Xml.XmlDocument doc)
        {
            string result = null;
            System.Xml.XmlNode nut = doc.SelectSingleNode("/aisDb/aisUrl/text()");
            if (nut != null && !string.IsNullOrEmpty(nut.Value))
            {
                result = nut.Value.Trim();
            }
            return result;
        }
    }

    public class DatabaseAisInfoManifestHelper
    {
        static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(DatabaseAisInfoManifestHelper).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(DatabaseAisInfoManifestHelper).ToString(), "1");
        static System.Diagnostics.BooleanSwitch ssIntfVerbose = new System.Diagnostics.BooleanSwitch(typeof(DatabaseAisInfoManifestHelper).Name.ToLowerInvariant() + "Verbose", "Protokoluje PODROBNĚ rozhranni " + typeof(DatabaseAisInfoManifestHelper).ToString(), "0");

        public static System.Xml.XmlElement CreateManifest(valvivex.lib.IValvivexServerConfig serverConfig, IPostgresAisDbFactory aisConFa, XmlDocument doc, Guid? dbid, string dbName)
        {
            System.Xml.XmlElement result = (System.Xml.XmlElement)doc.DocumentElement.Clone();
            string cgmroot = serverConfig.ResolveValvivexServerRootDir();
            if (dbid != null)
            {
                injectModules(doc, result, cgmroot, dbid.Value);
            }

            injectDeployXml(doc, result, cgmroot);
            injectServerAppSettings(doc, result);

            if (aisConFa != null)
            {
                using(var aisCon = aisConFa.CreateAisPostgresDb(dbName))
                {
                    injectSchemas(doc, result, aisCon);
                }
            }

            return (System.Xml.XmlElement)result;
        }

        /// <summary>
        /// Extrahuje verzi modulu z rozhrani a z ceste.
        /// </summary>
        /// <param name="file">Cesta k souboru rozhrani</param>
        /// <returns>null pro nenalezeno</returns>
        public static string ExtractModulVersion(string file)
        {
            string result = null;
            var match = System.Text.RegularExpressions.Regex.Match(System.IO.File.ReadAllText(file), @"include ../bin/(?<MOD>[a-zA-Z]*)-(?<VER>[0-9]*).aisloc;", System.Text.RegularExpressions.RegexOptions.Singleline);
            if(match.Success)
            {
                string mod = match.Groups["MOD"].Value.ToLowerInvariant();
                string ver = match.Groups["VER"].Value.ToLowerInvariant();
                if(!string.IsNullOrWhiteSpace(ver))
                {
                    result = ver.Trim();
                }
            }

            return result;
        }

        private static void injectDeployXml(XmlDocument doc, XmlElement result, string cgmroot)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntfVerbose.Enabled, string.Format("[{0}]|+InjectDeployXml|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), cgmroot));
            try
            {
                string deployXmlFile = System.IO.Path.Combine(cgmroot, "deploy.xml");
                System.Xml.XmlDocument deploy = new System.Xml.XmlDocument();
                deploy.XmlResolver = null;
                deploy.Load(deployXmlFile);

                result.AppendChild(doc.ImportNode(deploy.DocumentElement, true));
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
            System.Diagnostics.Trace.WriteLineIf(ssIntfVerbose.Enabled, string.Format("[{0}]|-InjectDeployXml|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("s"), cgmroot, result == null?"<null>":result.OuterXml));
        }

        private static void injectModules(XmlDocument doc, XmlElement result, string cgmroot, Guid dbid)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntfVerbose.Enabled, string.Format("[{0}]|+InjectModules|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("s"), cgmroot, dbid));
            try
            {
                System.Xml.XmlElement modules = doc.CreateElement("modules");

                var locFiles = System.IO.Directory.GetFiles(System.IO.Path.Combine(cgmroot, @"data\core"), string.Format("{0}.*.location", dbid.ToString("N").ToUpperInvariant()));
                foreach(var locFile in locFiles)
                {
                    string modName = System.IO.Path.GetFileNameWithoutExtension(locFile).Split('.')[1].ToLowerInvariant();

                    System.Xml.XmlElement module = doc.CreateElement("module");
                    module.SetAttribute("name", modName);

                    string modVer = ExtractModulVersion(locFile);
                    if (!string.IsNullOrWhiteSpace(modVer))
                    {
                        module.SetAttribute("version", modVer);
                    }

                    modules.AppendChild(module);
                }

                result.AppendChild(modules);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
            System.Diagnostics.Trace.WriteLineIf(ssIntfVerbose.Enabled, string.Format("[{0}]|-InjectModules|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("s"), cgmroot, dbid, result == null? "<null>":result.OuterXml));
        }

        private static void injectSchemas(XmlDocument doc, XmlElement result, IPostgresAisDb aisCon)
        {
            System.Xml.XmlElement schemas = doc.CreateElement("schemas");

            foreach(var schemaName in aisCon.GetAllSchemas().ToArray())
            {
                try
                {
                    System.Xml.XmlElement schema = doc.CreateElement("schema");
                    schema.SetAttribute("name", schemaName);

                    foreach (var man in aisCon.ReadSchemaManifestEntries(schemaName).ToArray())
                    {
                        System.Xml.XmlElement manifestEntry = doc.CreateElement("manifestEntry");
                        manifestEntry.SetAttribute("property", man.Property);
                        manifestEntry.SetAttribute("value", man.Value);
                        schema.AppendChild(manifestEntry);
                    }

                    schemas.AppendChild(schema);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.ToString());
                }
            }

            result.AppendChild(schemas);
        }

        private static void injectServerAppSettings(XmlDocument doc, XmlElement result)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntfVerbose.Enabled, string.Format("[{0}]|+InjectServerAppSettings|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            try
            {
                XmlElement server = doc.CreateElement("server");
                XmlElement serverAppSettings = doc.CreateElement("serverAppSettings");
                server.AppendChild(serverAppSettings);

                var appSettings = System.Configuration.ConfigurationManager.AppSettings;
                foreach (string key in appSettings.Keys) {
                    string val = appSettings.Get(key);
                    System.Xml.XmlElement serverAppSetting = doc.CreateElement(key);
                    System.Xml.XmlAttribute value = doc.CreateAttribute("value");
                    value.Value = val;
                    serverAppSetting.Attributes.Append(value);
                    serverAppSettings.AppendChild(serverAppSetting);
                }

                result.AppendChild(server);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
            System.Diagnostics.Trace.WriteLineIf(ssIntfVerbose.Enabled, string.Format("[{0}]|-InjectServerAppSettings|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), result==null?"<null>":result.OuterXml));
        }
    }

    public class SchemaManifestEntry
    {
        public readonly string Property;
        public readonly string Value;
        
        public SchemaManifestEntry(string property, string value)
        {
            Property = property;
            Value = value;
        }
    }

    public class ManifestDocument : IManifestDocument, IDatabaseCollection
    {
        public const string PREFIX = "ais";
        public readonly BackupType? ManifestBackupTypeParsed;
        static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(ManifestDocument).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(ManifestDocument).ToString(), "1");

        public ManifestDocument(string archivePath)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+ManifestDocument|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), archivePath));
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("codebase|curDir|{0}|{1}", System.Reflection.Assembly.GetExecutingAssembly().CodeBase, Environment.CurrentDirectory));

            var sevenZipSharpAssembly = System.Reflection.Assembly.LoadWithPartialName("SevenZipSharp, Version=0.64.3890.29348, PublicKeyToken=20de82c62b055c88");
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("sevenZipSharpAssembly|{0}", sevenZipSharpAssembly));

            // Reflection
            var sevenZipExtractorType = sevenZipSharpAssembly.GetType("SevenZip.SevenZipExtractor");
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("sevenZipExtractorType|{0}", sevenZipExtractorType));
            var constructor = sevenZipExtractorType.GetConstructor(new Type[] { typeof(string) });
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("constructor|{0}", constructor));
            using (System.IDisposable sevenZipExtractor = constructor.Invoke(new object[] { archivePath }) as System.IDisposable)
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("constructor invoked"));
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("calling ExtractFile"));
                    sevenZipExtractorType.InvokeMember("ExtractFile", System.Reflection.BindingFlags.InvokeMethod, null, sevenZipExtractor, new object[] { 0, ms });
                    System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("done"));
                    ms.Flush();
                    ms.Seek(0, System.IO.SeekOrigin.Begin);
                    doc.XmlResolver = null;
                    doc.Load(ms);
                }
            }

            ManifestBackupTypeParsed = null;
            string backupType = ManifestBackupType;
            BackupType parsed;
            if (backupType != null && Enum.TryParse<BackupType>(backupType, out parsed))
            {
                ManifestBackupTypeParsed = parsed;
            }
        }

        private XmlDocument doc = new System.Xml.XmlDocument();

        public System.Collections.Generic.IEnumerable<string> DbNames
        {
            get
            {
                switch (this.ManifestBackupTypeParsed ?? BackupType.FullBackup)
                {
                    case BackupType.InitialFullBackup:
                        return new string[]{ }; // Nemelo ani existovat

                    case BackupType.IncrementalBackup:
                    case BackupType.DifferenceBackup:
                        if (!this.ManifestBackupTypeParsed.HasValue) { throw new ArgumentException("Archiv nemá správně vyplněnu hodnotu ManifestBackupType"); }
                        return listDatabases(string.Format(@"/manifest/aisDbs/aisDb[@dbid=""{0}""]/@dbid", ManifestDbId.Value.ToString("N")));
                    
                    case BackupType.FullBackup:
                    default:
                        return listDatabases(@"/manifest/aisDbs/aisDb/@dbid");
                }
            }
        }

        public System.Xml.XmlDocument Doc
        {
            get { return doc; }
        }

        public string ManifestBackupType
        {
            get
            {
                string result = null;
                XmlAttribute att = doc.SelectSingleNode("/manifest/@backupType") as XmlAttribute;
                if (att != null)
                {
                    result = att.Value.Trim();
                }
                return result;
            }
        }

        public Guid? ManifestDbId
        {
            get
            {
                Guid? dbid = null;

                XmlAttribute att = doc.SelectSingleNode("/manifest/@dbId") as XmlAttribute;
                if (att == null) att = doc.SelectSingleNode("/manifest/@dbid") as XmlAttribute;
                Guid guid;
                if (att != null && Guid.TryParse(att.Value, out guid)) dbid = guid;

                return dbid;
            }
        }

        public string ManifestServerUrl
        {
            get
            {
                string result = null;
                Guid? dbid = ManifestDbId;
                if (dbid != null) // Nove bude v manifestu dbid, kdezto backup aplikace 10.x zase dbguid
                {
                    string xpath = string.Format(@"/manifest/aisDbs/aisDb[@dbid='{0}']/aisUrl", dbid.Value.ToString("N"));
                    XmlElement el = doc.SelectSingleNode(xpath) as XmlElement;
                    if (el != null)
                    {
                        result = el.InnerXml.Trim();
                    }
                }
                return result;
            }
        }
        
        public valvivex.lib.IDatabaseAisInfo GetManifestForDbName(string dbName)
        {
            return DatabaseAisInfo.CreateFromManifest(doc, dbName);
        }

        public override string ToString()
        {
            string[] arr = this.DbNames.Select(dbName => GetManifestForDbName(dbName)).Select(w => (w==null)?"<null>":string.Format("{0}|{1}|{2}", w.DbName, w.AisType, w.AisUrl)).ToArray();
            return string.Join("^", arr);
        }
        
        private IEnumerable<string> listDatabases(string xpath)
        {
            XmlNodeList atts = doc.SelectNodes(xpath);
            foreach (XmlAttribute att in atts)
            {
                yield return string.Format("{0}{1}", PREFIX, att.Value).ToLowerInvariant();
            }
        }
    }
}
