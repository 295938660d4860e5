/*
 * Exposes advert.db3 downloads and version queries to COM callers, each in an XML-stream and a
 * string variant, delegating to DistributorServices and reporting through the given
 * AdelComStarter. A download starts asynchronously under a returned Guid. The blocking Win
 * variants then show a modal wait form from a UI assembly loaded by name, and read the result from
 * the starter by that Guid once the finished event closes the form. GetEnabled downloads a
 * configuration, decides online mode from it and pushes server settings into ConfigContract. The
 * downloadingFile flag allows one download at a time per instance.
 */
#define TRACE

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Xml;

using VALVIVEX.Tools.Converters;
using VALVIVEX.Tools.Helpers;

using valvivex.lib;
using valvivex.lib.Adel;
using valvivex.lib.Distributor;

namespace VALVIVEX.Tools.ADEL.Distributor
{
    [Description("Třída pro stažení souboru advert.db3 v rámci ADEL")]
    [ComVisible(true)]
    public class DistributorFaktory : IDisposable
    {
        /// <summary>
        /// The switch takes its name and description from AdelComStarter, not from this class.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(AdelComStarter).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(AdelComStarter).ToString()), "1");

        /// <summary>
        /// Handed to each DistributorServices created in GetEnabled, so the last-download cache
        /// lives as long as this factory.
        /// </summary>
        internal CachedLastDownload LastDownloadTime { get; set; } = new CachedLastDownload();

        /// <summary>
        /// Set when an async download starts. It is cleared by the finished or exception event, or
        /// by a failed start; while it is set, further starts are refused.
        /// </summary>
        private bool downloadingFile = false;
        /// <summary>
        /// Created on the first download and reused afterwards, so its config comes from the first
        /// request only; later requests change only the data part.
        /// </summary>
        private DistributorServices downloadServices;
        private AdelComStarter starter;

        private Assembly valvivexToolsUiAssembly;
        private IWaitFormFactory faktory;

        public DistributorFaktory(AdelComStarter starter)
        {
            this.starter = starter;
            // The assembly is loaded by full strong name, so a missing assembly throws from the
            // constructor. The wait form factory is null if the created type does not implement
            // IWaitFormFactory.
            this.valvivexToolsUiAssembly = Assembly.Load("VALVIVEX.Tools.UI, Version=1.0.0.0, Culture=neutral, PublicKeyToken=78e00a37dbb6a03f");
            this.faktory = this.valvivexToolsUiAssembly.CreateInstance("VALVIVEX.Tools.UI.Forms.WaitFormFactory") as IWaitFormFactory;
        }

        /// <summary>
        /// Only clears references; later calls that use starter fail with a null reference.
        /// </summary>
        public void Dispose()
        {
            this.valvivexToolsUiAssembly = null;
            this.downloadServices = null;
            this.starter = null;
        }

        #region public methods

        [ComVisible(true)]
        public string AdvertVersionXml(IStream inputStream)
        {
            starter.WriteLog("+AdelComStarter.AdvertVersionXml", "");
            // Returned when the query fails and the starter absorbs the exception:
            // "0001-01-01T00:00:00".
            string result = DateTime.MinValue.ToString("yyyy-MM-ddTHH:mm:ss");
            try
            {
                using (var adelDistributor = new DistributorServices(starter, inputStream))
                {
                    // Errors raised through this event are stored as the starter's LastException.
                    adelDistributor.OnException += OnExceptionEvent;
                    result = adelDistributor.GetVersion();
                }
            }
            catch (Exception exc)
            {
                // When ProcessException returns false, the original exception is rethrown with its
                // stack intact.
                if (!starter.ProcessException("*AdelComStarter.VersionXml", exc))
                    throw;
            }
            starter.WriteLog("-AdelComStarter.AdvertVersionXml", "");
            return result;
        }
        [ComVisible(true)]
        public string AdvertVersionStr(string inputStream)
        {
            starter.WriteLog("+AdelComStarter.AdvertVersionStr", "");
            string result = DateTime.MinValue.ToString("yyyy-MM-ddTHH:mm:ss");
            try
            {
                using (var adelDistributor = new DistributorServices(starter, inputStream))
                {
                    adelDistributor.OnException += OnExceptionEvent;
                    result = adelDistributor.GetVersion();
                }

            }
            catch (Exception exc) when (starter.AutoShowException)
            {
                if (!starter.ProcessException("*AdelComStarter.VersionStr", exc))
                    throw;
            }
            catch (Exception) when (!starter.AutoShowException)
            {
                throw;
            }
            starter.WriteLog("-AdelComStarter.AdvertVersionStr", "");
            return result;
        }

        [ComVisible(true)]
        public Guid DownloadAdvertAsyncXml(IStream inputStream)
        {
            try
            {
                return DownloadAdvertAsync(inputStream.ToXmlDocument());
            }
            catch (Exception exc)
            {
                // A handled failure returns Guid.Empty, the same value a refused concurrent start
                // returns.
                if (!starter.ProcessException("*DownloadAdvertDbAsyncStr", exc, true))
                    throw;
                return Guid.Empty;
            }
        }
        [ComVisible(true)]
        public string DownloadAdvertAsyncStr(string inputStream)
        {
            Guid result;
            try
            {
                result = DownloadAdvertAsync(inputStream.ToXmlDocument());
                // The Guid is written in the default format, e.g.
                // 00000000-0000-0000-0000-000000000000 after a failure.
                return result.ToString();
            }
            catch (Exception exc)
            {
                if (!starter.ProcessException("*DownloadAdvertDbAsyncStr", exc, true))
                    throw;
                result = Guid.Empty;
                return result.ToString();
            }
        }
        [ComVisible(false)]
        internal Guid DownloadAdvertAsync(XmlDocument inputStream)
        {
            starter.WriteLog("+AdelComStarter.DownloadAdvertDbStr", "");
            Guid result = Guid.Empty;
            try
            {
                // A start while another is running is refused. Pickup receives the empty Guid's
                // text and a rejection message, and Guid.Empty is returned, so the Guid alone does
                // not tell a refusal from a failed start.
                if (downloadingFile)
                {
                    downloadServices.Pickup(result.ToString(), "Nelze spustit více stažení souběžně.", true);
                    return result;
                }
                downloadingFile = true;
                // Clearing the previous result keeps the Win variants from returning a document
                // from an earlier download.
                DownloadAdvertWinResult = null;
                if (downloadServices == null)
                {
                    // The input root must have config and data children. If either is missing,
                    // SelectSingleNode returns null and the OuterXml access throws into the catch
                    // below.
                    downloadServices = new DistributorServices(starter, inputStream.DocumentElement.SelectSingleNode("config").OuterXml.ToXmlDocument());
                    downloadServices.OnException += DownloadServices_OnException;
                    downloadServices.OnDownloadFinished += DownloadServices_OnDownloadFinished;
                }
                result = downloadServices.DownloadAdvertDbAsync(inputStream.DocumentElement.SelectSingleNode("data").OuterXml.ToXmlDocument());
            }
            catch (Exception exc)
            {
                // Resetting the flag lets a later call start again after a failed start.
                downloadingFile = false;
                result = Guid.Empty;
                if (downloadServices != null)
                    downloadServices.Pickup(result.ToString(), exc.Message, true, exc);
                if (!starter.ProcessException("AdelComStarter.DownloadAdverDbStr", exc))
                    throw;
            }
            starter.WriteLog("-AdelComStarter.DownloadAdvertDbStr", "");
            return result;
        }

        [ComVisible(true)]
        public bool DownloadAdvertWinXml(IStream inputStream, IStream outputData)
        {
            starter.WriteLog("+AdelComStarter.DistributorFaktory.DownloadAdvertWinXml", "");
            bool success = false;
            try
            {
                // An empty stream is rejected before parsing; the ArgumentNullException goes
                // through the same catch as other errors.
                if (inputStream.Size() <= 0)
                    throw new ArgumentNullException("Vstupní data nejsou naplněná.", new Exception(string.Format("Parametr 'inputStream' má NULL hodnotu, nebo je prázdný (Size={0}).", inputStream.Size())));
                XmlDocument result;
                success = DownloadAdvertW(inputStream.ToXmlDocument(), out result);
                // The document delivered by the finished event replaces the one picked up by Guid,
                // but only when it has a version element nested under some element.
                if (DownloadAdvertWinResult != null && DownloadAdvertWinResult.SelectSingleNode(".//*/version") != null)
                    result = DownloadAdvertWinResult;

                // Status is read first, and success only when no status element exists; with
                // neither element, or with no result, the text is "false". For example,
                // <status>True</status> gives "true", so success stays true only if
                // DownloadAdvertW also returned true.
                string successResult = result?.SelectSingleNode(".//*/status")?.InnerText.ToLower() ?? result?.SelectSingleNode(".//*/success")?.InnerText.ToLower() ?? "false";
                starter.WriteLog("+AdelComStarter.DistributorFaktory.DownloadAdvertWinXml.Success|" + successResult, "");
                success = success && successResult == "true";
                if (result != null)
                    outputData.ToIStream(result.OuterXml);
            }
            catch (Exception exc)
            {
                if (!starter.ProcessException("*AdelComStarter.DistributorFaktory.DownloadAdvertDbWin", exc))
                    throw;
                // When the starter absorbs the error, the caller still receives the exception
                // serialized into outputData, and false is returned.
                using (var wrtr = new ExceptionWriter(exc))
                {
                    wrtr.ToIStream(outputData);
                }
                success = false;
            }
            starter.WriteLog("-AdelComStarter.DistributorFaktory.DownloadAdvertWinXml", "");
            return success;
        }
        [ComVisible(true)]
        public bool DownloadAdvertWinStr(string inputStream, out string outputData)
        {
            starter.WriteLog("+AdelComStarter.DistributorFaktory.DownloadAdvertWinStr", "");
            bool success;
            try
            {
                XmlDocument result;
                success = DownloadAdvertW(inputStream.ToXmlDocument(), out result);
                if (DownloadAdvertWinResult != null && DownloadAdvertWinResult.SelectSingleNode(".//*/version") != null)
                    result = DownloadAdvertWinResult;
                string successResult = result?.SelectSingleNode(".//*/status")?.InnerText.ToLower() ?? result?.SelectSingleNode(".//*/success")?.InnerText.ToLower() ?? "false";
                success = success && successResult == "true";
                // Null when neither DownloadAdvertW nor the finished event supplied a document.
                outputData = result?.OuterXml;
            }
            catch (Exception exc)
            {
                if (!starter.ProcessException("*AdelComStarter.DistributorFaktory.DownloadAdvertDbWin", exc, true))
                    throw;
                using (var wrtr = new ExceptionWriter(exc))
                {
                    outputData = wrtr.ToString();
                }
                success = false;
            }
            starter.WriteLog("-AdelComStarter.DistributorFaktory.DownloadAdvertWinStr", "");
            return success;
        }

        /// <summary>
        /// Set by DownloadServices_OnDownloadFinished and cleared whenever a download starts.
        /// </summary>
        [ComVisible(false)]
        public XmlDocument DownloadAdvertWinResult;
        #endregion

        #region internal methods
        /// <summary>
        /// The input root must have config and data children. When the AIS type is neither PCDOKTOR
        /// nor PCDENT, this returns true without downloading. For those two types, the mode element
        /// of the downloaded configuration decides, and defaultValue is used when no mode is found
        /// or a handled error occurs.
        /// </summary>
        [ComVisible(false)]
        public bool GetEnabled(XmlDocument inputStream, bool defaultValue)
        {
            starter.WriteLog("+DistributorFaktory.GetEnabled", string.Format("inputStream({0}): ", defaultValue) + inputStream.OuterXml);
            try
            {
                var inputConfig = new XmlDocument();
                inputConfig.LoadXml(inputStream.DocumentElement.SelectSingleNode("config").OuterXml);
                // A missing aisType element gives null, which also takes the early return.
                var aisType = inputConfig.SelectSingleNode(".//*/aisType")?.InnerText;
                if (aisType != "PCDOKTOR" && aisType != "PCDENT")
                {
                    starter.WriteLog("-DistributorFaktory.GetEnabled is skipped " + aisType, "");
                    return true;
                }
            }
            catch (Exception exc1)
            {
                // Errors while reading the AIS type are logged, and the ProcessException result is
                // not checked, so processing continues to the download.
                starter.ProcessException("*.DistributorFaktory.GetEnabled", exc1);
            }

            string xmlResult = null;
            try
            {
                var inputData = new XmlDocument();
                inputData.LoadXml(inputStream.DocumentElement.SelectSingleNode("data").OuterXml);
                // This removes the XML declaration from the caller's document in place before the
                // document is passed on.
                inputStream.ChildNodes.OfType<XmlNode>().Where(x => x.NodeType == XmlNodeType.XmlDeclaration).ToList().ForEach(x => inputStream.RemoveChild(x));

                using (var adelDistributor = new DistributorServices(starter, inputStream, inputData))
                {
                    adelDistributor.LastDownloads = LastDownloadTime;
                    // GetConfig returns a file path; the file's whole directory is deleted after
                    // it has been read below.
                    string config = adelDistributor.GetConfig();
                    starter.WriteLog("DistributorFaktory.downloadServices.GetConfig", string.Format("File.Exists = {0}", File.Exists(config)));
                    if (File.Exists(config))
                    {
                        var configXml = new XmlDocument();
                        configXml.Load(config);
                        // The queries below use lower-case names such as appsettings and sapid,
                        // and they run on the documents TagNameToLower returns.
                        configXml = configXml.TagNameToLower();
                        inputStream = inputStream.TagNameToLower();
                        // Without a sapid element, the customer id is "0".
                        var sapid = inputStream.SelectSingleNode(".//*/sapid")?.InnerText ?? "0";

                        XmlNode node = null;
                        var nodes = configXml.SelectNodes(string.Format(".//*/appsettings[customers=\"{0}\"]", sapid));
                        // Customer-specific settings win over the wildcard. With sapid 123, the
                        // first appsettings whose customers is "123" is used, otherwise the one
                        // whose customers is "*".
                        node = nodes.Count > 0 ? nodes.Item(0) : configXml.SelectSingleNode(".//*/appsettings[customers=\"*\"]");
                        // xmlResult stays null when no settings block or mode element exists,
                        // which leads to defaultValue.
                        xmlResult = node?.SelectSingleNode(".//*/mode")?.InnerText;
                        // Server id 1 settings use the same customer-then-wildcard rule,
                        // independently of which block supplied the mode.
                        nodes = configXml.SelectNodes(string.Format(".//*/appsettings[customers=\"{0}\"]/general/server[@id=\"1\"]", sapid));
                        node = nodes.Count > 0 ? nodes.Item(0) : configXml.SelectSingleNode(".//*/appsettings[customers=\"*\"]/general/server[@id=\"1\"]");
                        if (node != null)
                        {
                            // Writes to the static ConfigContract, so every ProductionContract in
                            // the process is affected. A uri with a scheme also resets protocol
                            // and port, but a non-empty port element written next overrides that
                            // port.
                            Core.Servers.ConfigContract.ServerName = node.SelectSingleNode("uri")?.InnerText.Trim();
                            Core.Servers.ConfigContract.ServerPort = node.SelectSingleNode("port")?.InnerText.Trim();
                            // A missing or non-numeric timeout element falls back to 5000.
                            Core.Servers.ConfigContract.Timeout = (node.SelectSingleNode("timeout")?.InnerText).ToInt(5000);
                            // A server node without a token element throws here into the catch
                            // below; the settings written above stay in place.
                            Core.Servers.ConfigContract.AutentificationViaToken = node.SelectSingleNode("token").InnerText.ToBool(true);
                        }
                        configXml = null;

                        using (var helper = new DistributorServiceHelper())
                        {
                            // Removes the directory of the downloaded configuration once it has
                            // been read.
                            helper.SafeDeleteFile(Path.GetDirectoryName(config));
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                if (!starter.ProcessException("*.DistributorFaktory.GetEnabled", exc))
                    throw;
                // A handled failure returns defaultValue, even if a mode was already read.
                return defaultValue;
            }
            starter.WriteLog("-DistributorFaktory.GetEnabled", "");
            // Only the exact value "online" enables; any other non-empty mode, such as "offline",
            // disables.
            if (!xmlResult.IsNullOrEmpty())
                return xmlResult == "online";
            return defaultValue;
        }
        /// <summary>
        /// Applies the same AIS type shortcut, then serializes the object with XmlSerializer and
        /// delegates to the XML overload. The serialized root must therefore contain config and
        /// data elements.
        /// </summary>
        [ComVisible(false)]
        internal bool GetEnabled(IAdelGetEnabled inputData, bool defaultValue)
        {
            if (inputData.config.AisType != "PCDOKTOR" && inputData.config.AisType != "PCDENT")
            {
                starter.WriteLog("!DistributorFaktory.GetEnabled(IAdelGetEnabled) is skipped " + inputData.config.AisType, "");
                return true;
            }

            starter.WriteLog("+DistributorFaktory.GetEnabled(IAdelGetEnabled)", "");
            var xmlIn = new XmlDocument();
            // The navigator's AppendChild writer builds the document in memory, and disposing it
            // completes the document before it is read.
            using (var wrtr = xmlIn.CreateNavigator().AppendChild())
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(inputData.GetType());
                serializer.Serialize(wrtr, inputData);
            }
            var result = GetEnabled(xmlIn, defaultValue);
            starter.WriteLog("-DistributorFaktory.GetEnabled(IAdelGetEnabled", "");
            return result;
        }

        /// <summary>
        /// Starts the download, then either returns a result that is already available or blocks on
        /// the modal wait form until an event closes it. Returns true only when the form ends with
        /// OK. outputData is the response element of the picked-up message if it has one, otherwise
        /// its whole root.
        /// </summary>
        [ComVisible(false)]
        internal bool DownloadAdvertW(XmlDocument inputStream, out XmlDocument outputData)
        {
            var guid = DownloadAdvertAsync(inputStream);
            XmlDocument result;
            Exception exc;
            // If downloadingFile is already false here, because the start failed or an event has
            // already run, and a message exists for the Guid, that message is returned at once.
            // The method then returns false even though a result is supplied.
            if (!downloadingFile && starter.PickupMessageDoc(guid.ToString(), out result, out exc))
            {
                outputData = new XmlDocument();
                if (result.DocumentElement.SelectSingleNode("response") != null)
                    outputData.LoadXml(result.DocumentElement.SelectSingleNode("response").OuterXml);
                else
                    outputData.LoadXml(result.DocumentElement.OuterXml);
                return false;
            }
            outputData = null;
            try
            {
                faktory.ShowWaitForm = true;
                faktory.Caption("Důležité aktualizace");
                faktory.InfoCaption("Stahování důležité aktualizace.");
                faktory.InfoDetail("Probíhá stahování nezbytné aktualizace programu.\nVyčkejte prosím na stažení.");
                // najdu a odchytím handle
                var handleNode = inputStream.DocumentElement.SelectSingleNode("handle");
                // The handle element carries the owner window handle as an integer. A value of 0,
                // a missing element, or a handle with no managed control shows the form without an
                // owner.
                int handle = handleNode?.InnerText.ToInt(0) ?? 0;
                IWin32Window wnd = null;
                if (handle != 0)
                {
                    wnd = Control.FromHandle(new IntPtr(handle));
                }
                // The finished event closes the form with OK and the exception event with None;
                // only OK leads to reading the result.
                if ((wnd == null ? faktory.ShowDialog() : faktory.ShowDialog(wnd)) == DialogResult.OK)
                {
                    starter.PickupMessageDoc(guid.ToString(), out result, out exc);
                    outputData = new XmlDocument();
                    if (result.DocumentElement.SelectSingleNode("response") != null)
                        outputData.LoadXml(result.DocumentElement.SelectSingleNode("response").OuterXml);
                    else
                        outputData.LoadXml(result.DocumentElement.OuterXml);
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException(ex))
                    throw;
                // A handled error is returned as serialized exception XML in outputData, and the
                // wait form is closed with Abort.
                using (var wrtr = new ExceptionWriter(ex))
                {
                    outputData = wrtr.ToXml();
                }
                faktory?.Close(DialogResult.Abort);
            }
            return false;
        }
        #endregion

        private void OnExceptionEvent(object sender, ExceptionArgs e)
        {
            // Used by the version queries, so event errors reach the starter even though
            // GetVersion may not throw.
            starter.LastException = e.Exception;
        }
        private void DownloadServices_OnDownloadFinished(object sender, DownloadSuccess e)
        {
            // Cleared first, so a new download can start even if closing the form fails.
            downloadingFile = false;
            try
            {
                // The result is stored before the form closes, so the Win methods see it once
                // ShowDialog returns.
                DownloadAdvertWinResult = e?.Result ?? null;
                if (!faktory.Disposing)
                {
                    if (faktory?.ShowWaitForm ?? false)
                    {
                        // Closing with OK is what makes DownloadAdvertW pick up the result and
                        // return true.
                        faktory?.Close(DialogResult.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("WaitForm.Close(OnDownloadFinished)", ex, true))
                    throw;
            }

        }
        private void DownloadServices_OnException(object sender, ExceptionArgs e)
        {
            // Clears the flag and closes a shown form with None, so DownloadAdvertW returns false
            // without reading a result.
            downloadingFile = false;
            try
            {
                if (faktory.ShowWaitForm)
                {
                    faktory.Close(DialogResult.None);
                }
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("\"WaitForm.Close(OnException)", ex, true))
                    throw;
            }
        }

    }
} // namespace VALVIVEX.Tools.ADEL.Distributor
