/*
 * Wraps the Windows BITS service in two helpers. BitsJobHelper finds jobs of the current user by
 * display name through a SharpBits BitsManager. BitsService checks whether the service exists and
 * is running, and starts it, through ServiceController. DiskSpaceChecker calls ExistJob to skip
 * files whose download job is already queued.
 */
using System;
using System.ServiceProcess;
using SharpBits.Base;
using System.Diagnostics;
using System.ComponentModel;
using ICSharpCode.SharpZipLib.BZip2;


namespace valvivex.serverupdatelib
{
    /// <summary>
    /// Static helpers over a BitsManager the caller creates and owns.
    /// </summary>
    public class BitsJobHelper
    {
        /// zda existuje job s danym jmenem
        public static bool ExistJob(string name,BitsManager bmanager)
        {
            bool result = false;           
            try
            {               
                Trace.WriteLineIf(ssIntfData.Enabled, string.Format("{0}|{1}+ResumeJobs", ssIntfData.DisplayName, DateTime.Now.ToString("s")));
                // EnumJobs refreshes bmanager.Jobs with the current user's jobs before the scan.
                // The first job whose display name equals the name exactly, including case, ends
                // it.
                bmanager.EnumJobs(JobOwner.CurrentUser);
                foreach (BitsJob job in bmanager.Jobs.Values)
                {
                    if (job.DisplayName == name)
                    {
                        result = true;
                        break;
                    }
                }                
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                // The exception is traced and rethrown, so the caller decides how a failing BITS
                // query is handled.
                throw;
            }


            return result;
        }

        /// <summary>
        /// The switch name is "bitsjobhelperdata", enabled by default; DiskSpaceChecker builds a
        /// switch with the same name, so one setting controls both.
        /// </summary>
        private static readonly BooleanSwitch ssIntfData = new BooleanSwitch(typeof(BitsJobHelper).Name.ToLowerInvariant() + "Data", "Protokoluje data " + typeof(BitsJobHelper).ToString(), "1");

    }


    /// <summary>
    /// Helper class for BITS service
    /// </summary>
    class BitsService
    {
        /// <summary>
        /// A trace switch enabled by default, gating the status lines of each method below.
        /// </summary>
        private static readonly BooleanSwitch ssIntf = new BooleanSwitch(typeof(BitsService).Name.ToLowerInvariant(), "Protokoluje sluzbu bits " + typeof(BitsService).ToString(), "1");

        /// <summary>
        /// Is trere BITS service installed
        /// </summary>
        public bool IsExists()
        {
            bool result = false;


            try
            {
                // Reading Status queries the service, so a missing service throws here and the
                // result is then false.
                using (ServiceController sc = new ServiceController("BITS"))
                {
                    ServiceControllerStatus status = sc.Status;
                    result = true;
                }
            }
            catch (Exception ex)
            {
                result = false;
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }

            // The outcome is traced with a round-trip timestamp whether or not the service was
            // found.
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|Bits exist|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result.ToString()));

            return result;
        }

        /// <summary>
        /// Is BITS service running?
        /// </summary>
        public bool IsRunning()
        {
            bool result = false;
            // Unlike IsExists this has no try, so a missing service throws; StartPending also
            // counts as not running.
            using (ServiceController sc = new ServiceController("BITS"))
            {
                if (sc.Status == ServiceControllerStatus.Running)
                    result = true;               
            }

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|Bits isRunning|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result.ToString()));
            return result;
        }

        /// <summary>
        /// Try to start BITS service
        /// </summary>
        public void StartBits()
        {
            try
            {
                using (ServiceController sc = new ServiceController("BITS"))
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}][{1}]|Bits service status|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), sc.Status.ToString()));
                    // Refresh makes the check below use the live status rather than the one read
                    // for the trace line above.
                    sc.Refresh();
                    // Start is skipped while the service is starting or running, because starting
                    // a running service would throw.
                    if ((sc.Status != ServiceControllerStatus.StartPending) &&
                        (sc.Status != ServiceControllerStatus.Running))
                    {
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|Bits starting|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                        sc.Start();
                    }

                    // The wait ends after 30 s (the time Windows gives a service to start), so a
                    // service that fails to start and stays stopped or paused throws a timeout. Any
                    // failure is only traced.
                    sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    // The status after waiting is traced, showing Running unless the wait threw.
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|Bits service status po startu|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), sc.Status.ToString()));
                    
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            
        }


    }


}
