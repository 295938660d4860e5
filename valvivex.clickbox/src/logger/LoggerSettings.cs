using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.clickbox.logger
{
    [ComVisible(false)]
    public sealed class LoggerSettings
    {
        [ComVisible(false)]
        public static BooleanSwitch ssIntfExtended = new BooleanSwitch("clickbox_logger".ToLower(), "Protokoluje rozhraní clickbox.loggersettings", "0");

        public static bool Disposed = false;

        private static LoggerSettings settings = null;

        private static object padlock = new object();

        /// <summary>
        /// Singleton
        /// </summary>
        public static LoggerSettings Settings
        {
            get
            {
                if (Disposed) return null;

                if (padlock == null)
                {
                    padlock = new object();
                }

                lock (padlock)
                {
                    if (settings == null)
                    {
                        settings = new LoggerSettings();
                    }

                    return settings;
                }
            }
        }

        /// <summary>
        /// Adresář se všemi logy
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "DirectoryLogs")]
        public string PathLog
        {
            get
            {
                if (!Directory.Exists(_pathLog))
                {
                    try
                    {
                        Directory.CreateDirectory(_pathLog);
                    }
                    catch
                    {
                        return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\";
                    }
                }

                return _pathLog;
            }
            private set
            {
                _pathLog = Environment.ExpandEnvironmentVariables(value);
                if (!Directory.Exists(_pathLog))
                {
                    try
                    {
                        Directory.CreateDirectory(_pathLog);
                    }
                    catch (Exception ex)
                    {
                        _pathLog = string.Empty;
                    }
                }
            }
        } 
        private string _pathLog = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "VALVIVEX", "Logs") + @"\";

        /// <summary>
        /// Max velikost na jeden soubor v MB
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "SizeOneLog")]
        public int SizeMbOneLog { get; private set; } = 64;

        /// <summary>
        /// Max velikost složky s logy za den v MB
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "MaxSizeLogsPerDay")]
        public int SizeMbLogsPerDay { get; private set; } = 128;

        /// <summary>
        /// Maximální velikost logů v MB 
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "SizeAllLogs")]
        public int SizeMbAllLogs { get; private set; } = 256;

        /// <summary>
        /// Počet souborů na den
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "DayConfigFiles")]
        public int CountConfigPerDay { get; private set; } = 10;

        /// <summary>
        /// Počet dnů pro soft Delete 
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "DeletesConfigAfterDay")]
        public int LogDeleteAfterDay { get; private set; } = 14;

        /// <summary>
        /// Počet dnů pro Hard Delete
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "HardDeleteAfterDay")]
        public int HardDeleteAfterDay { get; private set; } = 30;

        /// <summary>
        /// Komprimovat normální log
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "CompressUnusedLogs")]
        public bool CompressLog { get; private set; } = true;

        /// <summary>
        /// Protokolování InputParams
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "LoggedInputMethod")]
        public bool LoggedInputMethod { get; set; } = new BooleanSwitch("LoggedInputMethod", "Protokoluje se logování InputMethod", "1").Enabled;

        /// <summary>
        /// Protokolování ResultParams
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "LoggedResultMethod")]
        public bool LoggedResultMethod { get; set; } = new BooleanSwitch("LoggedResultMethod", "Protokoluje se logování ResultMethod", "1").Enabled;


        /// <summary>
        /// Protokolování LoggedParams ... logování přes interface a logování parametrů z InputParams.Params
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "LoggedParams")]
        public bool LoggedParams
        {
            get { return loggedParams; }
            set
            {
                loggedParams = value;

                if (value && !LoggedInputMethod)
                {
                    LoggedInputMethod = value;
                }
            }
        }
        private bool loggedParams { get; set; } = new BooleanSwitch("loggedparams", "Protokoluje se logování InputParams", "1").Enabled;

        /// <summary>
        /// Protokolování výjimky
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "LoggedException")]
        public bool LoggedException { get; set; } = true;

        /// <summary>
        /// Protokolování Hint
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "LoggedHint")]
        public bool LoggedHint { get; set; } = ssIntfExtended.Enabled;

        /// <summary>
        /// Protokolování Info
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "LoggedInfo")]
        public bool LoggedInfo { get; set; } = ssIntfExtended.Enabled;

        /// <summary>
        /// Protokolování Warning
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "LoggedWarning")]
        public bool LoggedWarning { get; set; } = ssIntfExtended.Enabled;

        /// <summary>
        /// http request
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "LoggedHttpRequest")]
        public bool LoggedHttpRequest { get; set; } = true;

        /// <summary>
        /// http response
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "LoggedHttpResponse")]
        public bool LoggedHttpResponse { get; set; } = true;


        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "LoggedSeparator")]
        public bool LoggedSeparator { get; set; } = false;

        public string Modulename { get; } = $"{Assembly.GetExecutingAssembly().GetName().Name}_logger";


        /// <summary>
        /// Maksimální velikost HttpResponse (body)
        /// </summary>
        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "LoggerResponseContentSize")]
        public int LoggerResponseContentSize { get; set; } = 262114; 

        public LoggerSettings()
        {
            this.Load();
            this.FullLog(LoggerConfigHelper.ReadString("LoggerFull", "0") == "1");
        }


        public static void Release()
        {
            if (Disposed) return;

            Disposed = true;
            settings = null;
        }

        [XmlElement(ElementName = "add")]
        [XmlAttribute(AttributeName = "key", DataType = "LoggedMemory")]
        public bool LoggedMemory { get; set; } = true;

        /// <summary>
        /// Load config
        /// </summary>
        public void Load()
        {
            string module = Modulename.Replace(".","_");
            try
            {
                Configuration configurationElement = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var config = configurationElement.GetSection(module);

                //obnovení cache
                ConfigurationManager.RefreshSection(config?.SectionInformation.Name);

                SectionInformation sectionInfo = configurationElement.GetSection(module)?.SectionInformation;

                NameValueCollection nameValue = null;
                try
                {
                    if (sectionInfo != null && sectionInfo.IsDeclared)
                    {
                        nameValue = ConfigurationManager.GetSection(module) as NameValueCollection;
                        if(nameValue != null)
                        {
                            //Settings nalezeny a načtené
                            bool bValue = false;
                            int nValue = 0;
                            string sValue = string.Empty;

                            if(LoggerEx.TryParseInt(nameValue["SizeOneLog"], out nValue))
                            {
                                SizeMbOneLog = nValue;
                            }

                            if(LoggerEx.TryParseInt(nameValue["SizeLogsPerDay"], out nValue))
                            {
                                SizeMbLogsPerDay = nValue;
                            }

                            if(LoggerEx.TryParseInt(nameValue["SizeAllLogs"], out nValue))
                            {
                                SizeMbAllLogs = nValue;
                            }
                            
                            if(LoggerEx.TryParseInt(nameValue["DayConfigFiles"], out nValue))
                            {
                                CountConfigPerDay = nValue;
                            }

                            if(LoggerEx.TryParseInt(nameValue["DeletesConfigAfterDay"], out nValue))
                            {
                                LogDeleteAfterDay = nValue;
                            }

                            if(LoggerEx.TryParseInt(nameValue["HardDeleteAfterDay"], out nValue))
                            {
                                HardDeleteAfterDay = nValue;
                            }

                            if (LoggerEx.TryParseInt(nameValue["CompressUnusedLogs"], out nValue))
                            {
                                CompressLog = nValue == 1;
                            }

                            if(LoggerEx.TryParseString(nameValue["DirectoryLogs"], out sValue))
                            {
                                PathLog = sValue;
                            }

                            if (LoggerEx.TryParseInt(nameValue["LoggerResponseContentSize"], out nValue))
                            {
                                LoggerResponseContentSize = nValue;
                            }

                            if(LoggerEx.TryParseBool(nameValue["LoggedHint"], out bValue))
                            {
                                LoggedHint = bValue;
                            }

                            if(LoggerEx.TryParseBool(nameValue["LoggedInfo"], out bValue))
                            {
                                LoggedInfo = bValue;
                            }

                            if(LoggerEx.TryParseBool(nameValue["LoggedException"], out bValue))
                            {
                                LoggedException = bValue;
                            }

                            if(LoggerEx.TryParseBool(nameValue["LoggedHttpRequest"], out bValue))
                            {
                                LoggedHttpRequest = bValue;
                            }

                            if(LoggerEx.TryParseBool(nameValue["LoggedHttpResponse"], out bValue))
                            {
                                LoggedHttpResponse = bValue; 
                            }

                            if(LoggerEx.TryParseBool(nameValue["LoggedInputMethod"], out bValue))
                            {
                                LoggedInputMethod = bValue;
                            }

                            if(LoggerEx.TryParseBool(nameValue["LoggedParams"], out bValue))
                            {
                                LoggedParams = bValue;
                            }

                            if(LoggerEx.TryParseBool(nameValue["LoggedResultMethod"], out bValue))
                            {
                                LoggedResultMethod = bValue;
                            }

                            if(LoggerEx.TryParseBool(nameValue["LoggedSeparator"], out bValue))
                            {
                                LoggedSeparator = bValue;
                            }

                            if(LoggerEx.TryParseBool(nameValue["LoggedMemory"], out bValue))
                            {
                                LoggedMemory = bValue;
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, true);
                }
                finally
                {
                    nameValue = null;
                    sectionInfo = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
            }
        }

        /// <summary>
        /// Vrací přiřazený index souboru
        /// </summary>
        public int CurrentFile(string filename, string fileMask, string extension)
        {
            int result = 0;
            var logFiles = new System.Collections.Generic.List<string>();

            DirectoryInfo currentFolder = new DirectoryInfo(Path.GetDirectoryName(filename));

            try
            {
                if (currentFolder.Exists)
                {
                    int val = 0;
                    FileInfo[] findFiles = currentFolder.GetFiles($"{fileMask}{extension}");

                    //Existují tady nějaké soubory s touto akcí?
                    if (findFiles.Length > 0)
                    {
                        foreach (FileInfo item in findFiles)
                        {
                            //Získání hodnoty posledního logu
                            if (int.TryParse(Path.GetFileNameWithoutExtension(item.FullName.Replace(currentFolder + $@"\{fileMask.Replace("*", "")}", "").Replace("_", "")), out val))
                            {
                                result = Math.Max(result, val);
                            }
                        }
                    }

                    //Index souboru se zvyšuje jen když je Log zkomprimován
                    if (Settings.CompressLog)
                    {
                        result += 1;
                    }
                }
            }
            finally
            {
                logFiles.Clear();
            }

            return result;
        }

        /// <summary>
        /// Zapnutí Full logu
        /// </summary>
        public void FullLog(bool status = true)
        {
            if(!status) return;

            this.LoggedException = true;
            this.LoggedHint = true;
            this.LoggedHttpRequest = true;
            this.LoggedHttpResponse = true;
            this.LoggedInfo = true;
            this.LoggedInputMethod = true;
            this.LoggedMemory = true;
            this.LoggedParams = true;
            this.LoggedResultMethod = true;
            this.LoggedSeparator = true;
            this.LoggedWarning = true;
            this.LoggerResponseContentSize = -1;
        }
    }
}
