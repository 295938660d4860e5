/*
 * Registers the service with Windows as "valvivex.servercore", run as LocalSystem and started
 * automatically at boot. The RunInstaller attribute lets the install tools find this class, and
 * the service name must match the one AuthService sets for itself.
 */
using System.Configuration.Install;
using System.ServiceProcess;
using System.ComponentModel;


namespace valvivex.servercore
{
    [RunInstaller(true)]
    public class AuthServiceInstaller : Installer
    {
        private ServiceProcessInstaller processInstaller;
        private ServiceInstaller serviceInstaller;
        private IContainer components;

        public AuthServiceInstaller()
        {
            InitializeComponent();

            processInstaller = new ServiceProcessInstaller();
            serviceInstaller = new ServiceInstaller();

            //set the privileges
            processInstaller.Account = ServiceAccount.LocalSystem;
            //set up the properties of the process
            serviceInstaller.StartType = ServiceStartMode.Automatic;
            // A mismatch with the ServiceName in AuthService.InitializeComponent would install a
            // service whose name differs from the one the process reports when it runs.
            serviceInstaller.ServiceName = "valvivex.servercore";

            //add the install specific information created above
            Installers.Add(serviceInstaller);
            
            //add the general information created above
            Installers.Add(processInstaller);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
