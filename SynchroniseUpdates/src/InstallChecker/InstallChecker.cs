/*
 * Decides whether a server patch install may start, judging only by files on disk. CanInstall runs
 * three checks in a fixed order. First, does the given install log exist (an install is running)?
 * Second, is there any other .log in the same folder (another installation is pending)? Third, is
 * the package already done, shown by an existing report file or a matching entry in deploy.xml?
 * The done check runs last and overrides the others, so a finished package reports
 * AlreadyInstalled even while logs remain.
 */
using System.IO;
using System.Xml;
using valvivex.lib;

namespace InstallChecker
{
    ///<summary>
    ///kontroluje zda jiz existuje a bezi instalace 
    /// </summary>
    public  class InstallChecker
    {

        ///<summary>
        /// pouzivaji se k urceni zda instalace patche muze probehnout 
        /// </summary>
        public enum InstallInfo
        {
            /// <summary>
            /// instalace jde provest 
            /// </summary>
            CanRun,
            /// <summary>
            /// v pozadi bezi instalace 
            /// </summary>
            Running,

            /// <summary>
            /// jiz byl balicek instalovan 
            /// </summary>
            AlreadyInstalled,

            OtherInstallationPending,
        }

              

        /// <summary>
        /// Later checks overwrite earlier ones. Example: the log and the report file both exist, so
        /// Running is set, the folder scan is skipped, and IsDone still turns the result into
        /// AlreadyInstalled.
        /// </summary>
        public  InstallInfo CanInstall(string logpath, string reportFile, string deploypath, string productCode)
        {
            InstallInfo result = InstallInfo.CanRun;
            if (isRunningPending(logpath))
                result = InstallInfo.Running;

            // The folder scan is skipped when Running is set, because the log at logpath is itself
            // a .log in that folder and would always match.
            if (result != InstallInfo.Running)
            {
                if (isRunningAnyServerInstallation(Path.GetDirectoryName(logpath)))
                    result = InstallInfo.OtherInstallationPending;
            }

           

            if (IsDone(reportFile, deploypath, productCode))
                result = InstallInfo.AlreadyInstalled;


            return result;
        }        

        // ze souboru 
        private bool IsDone(string reportFile, string deploypath, string productcode)
        {
            bool result = false;
            // An existing report file alone counts as done, and deploy.xml is not read in that
            // case.
            if (File.Exists(reportFile))
            {                
                result = true;
            }

            if(!result)
            {
                // zkontroluje zda je revize jiz zapsana v deploy.xml
                XmlDocument deploydoc = new XmlDocument();
                // Reached only when the report file is missing; Load throws if deploy.xml is
                // absent or malformed, and the exception leaves CanInstall.
                deploydoc.Load(deploypath);
              
                // The revision attribute rv is matched against the report file name without
                // extension, wrapped in braces; for example "...\X.txt" must appear as rv="{X}",
                // together with pc equal to the product code.
                if (deploydoc.SelectSingleNode(string.Format("deploy/product/s[@rv=\"{0}\" and @pc=\"{1}\"]", "{"+Path.GetFileNameWithoutExtension(reportFile)+"}", productcode)) != null)
                {
                    result = true;
                }            
            }

            return result;
        }

        private bool isRunningAnyServerInstallation(string logdir)
        {
            bool result = false;
            // Any .log file at all counts, with no check of its age or content.
            string[] files = Directory.GetFiles(logdir, "*.log");
            if(files.Length>0)
            result = true;

            return result;
        }

        private bool isRunningPending(string logpath)
        {
            bool result = false;
            if (File.Exists(logpath))
                result = true;

            return result;
        }

        
    }
}
