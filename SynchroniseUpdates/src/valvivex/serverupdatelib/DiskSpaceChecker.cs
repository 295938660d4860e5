/*
 * Decides whether enough disk space will remain after queuing new BITS downloads. It sums the
 * sizes, read from update-list XML files, of every file that has no BITS job yet. It then requires
 * the free space minus that sum to exceed 5,242,880,000 bytes (5000 MiB) on the drive of the first
 * list path. Any failure yields false.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using valvivex.lib;
using SharpBits.Base;
using System.Diagnostics;
using System.IO;


namespace valvivex.serverupdatelib
{
    public class DiskSpaceChecker
    {
        // 5000*1024*1024=5242880000L
        private static readonly long NECESSARYFREESPACE = 5242880000L;
        /// <summary>
        /// This switch is built from BitsJobHelper's name, so it shares the "bitsjobhelperdata"
        /// setting with that class.
        /// </summary>
        private static readonly BooleanSwitch ssIntfData = new BooleanSwitch(typeof(BitsJobHelper).Name.ToLowerInvariant() + "Data", "Protokoluje data " + typeof(BitsJobHelper).ToString(), "1");

        /// <summary>
        /// secte velikosti souboru, ktere jeste nemaji bits job, a overi, zda po jejich stazeni zustane na disku dost volneho mista.
        /// </summary>
        /// <param name="fileurls"></param>
        /// <param name="cgmuppaths"></param>
        /// <returns></returns>

        public static bool IsEnoughtSpaceForBitsjobs(BitsManager manager, Dictionary<string, string> fileurls, List<string> cgmuppaths)
        // vraci true pokud je volne misto 
        {
            // Stays false unless the space test passes; any exception also returns false.
            bool result = false;            
            try
            {
                long filessum = 0;
                Trace.WriteLineIf(ssIntfData.Enabled, string.Format("{0}|{1}+IsEnoughtSpaceForBitsjobs", ssIntfData.DisplayName, DateTime.Now.ToString("s")));
                //** vypocet filessum                
                foreach (KeyValuePair<string, string> fileurlsEntry in fileurls)
                {
                    // Keys are job names and values are download URLs; files with an existing job
                    // are already counted by BITS and are skipped. ExistJob re-enumerates jobs for
                    // every entry.
                    if (!BitsJobHelper.ExistJob(fileurlsEntry.Key, manager))
                        filessum += getFileSize(cgmuppaths, fileurlsEntry.Value);// zdrojovy mxx xml
                }

                // Free space is measured for cgmuppaths[0]; an empty list throws here and the
                // method returns false.
                DriveInfo systemdriveInfo = new DriveInfo(cgmuppaths[0]);
                Trace.WriteLineIf(ssIntfData.Enabled, string.Format("{0}|{1}+IsEnoughtSpaceForBitsjobs free space {2}", ssIntfData.DisplayName, DateTime.Now.ToString("s"), (systemdriveInfo.TotalFreeSpace - filessum).ToString()));
                // The test is strict. For example 8,589,934,592 free minus 2,147,483,648 needed
                // leaves 6,442,450,944, above 5,242,880,000, so the result is true.
                if ((systemdriveInfo.TotalFreeSpace - filessum) > NECESSARYFREESPACE)
                {
                    result = true;
                }
                Trace.WriteLineIf(ssIntfData.Enabled, string.Format("{0}|{1}+IsEnoughtSpaceForBitsjobs result {2}", ssIntfData.DisplayName, DateTime.Now.ToString("s"), result.ToString()));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return result;
            }




            return result;
        }
        /// <summary>
        /// Loads each list in order, and the first hotfixInfo with this location gives the size. No
        /// match or an unparsable size attribute gives 0, since TryParse sets 0 on failure. A load
        /// failure is rethrown, and the caller turns it into false.
        /// </summary>
        private static long getFileSize(List<string> cgmuppaths, string url)
        {

            XmlDocument doc = new XmlDocument();
            long size = 0;
            try
            {
                foreach (string path in cgmuppaths)
                {
                    doc.Load(path);

                    string xpath = string.Format("updateInfos/updateInfo/hotfixInfo[@location=\"{0}\"]", url);
                    XmlElement element = (XmlElement)doc.SelectSingleNode(xpath);
                    if (element != null)
                    {
                        long.TryParse(element.GetAttribute("size"), out size);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                throw;
            }

            return size;
        }

    }



}
