/*
 * Registers the scheduler as a Windows service through the installer framework. The constructor
 * adds a service installer and a process installer. OnBeforeInstall fills them from a Settings
 * object read from the install context or the process command line, and Install then creates a
 * Parameters key under the service's registry entry. Uninstall rebuilds the same Settings to learn
 * the service name, deletes that Parameters key, and only then lets the base class remove the
 * service. Each run reads /ServiceName afresh and otherwise falls back to the Settings default, so
 * install and uninstall must be given the same name.
 */
using System.Collections;
using System.Configuration.Install;
using System.ComponentModel;
using System.ServiceProcess;

namespace Quaretix.InShop.Modules.Scheduler.Installer
{
    /// <summary>
    /// Installer class for install / run as service
    /// </summary>
    /// 
    [RunInstaller(true)]
    public class MyServiceInstaller : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Gets its name, start type, delayed-start flag, display name and description in
        /// OnBeforeInstall. Uninstall also sets its name so the base class removes the matching
        /// service.
        /// </summary>
        private System.ServiceProcess.ServiceInstaller _serviceInstaller;
        /// <summary>
        /// Holds the account the service process runs under; it is configured only in
        /// OnBeforeInstall.
        /// </summary>
        private System.ServiceProcess.ServiceProcessInstaller _processInstaller;

        /// <summary>
        /// Create instance of <see cref="MyServiceInstaller"/>
        /// </summary>
        public MyServiceInstaller()
        {
            _processInstaller = new ServiceProcessInstaller();
            _serviceInstaller = new ServiceInstaller();

            // Adding both to Installers lets the base Install and Uninstall calls drive them;
            // without this the service would not be registered.
            Installers.Add(_serviceInstaller);
            Installers.Add(_processInstaller);
        }

        /// <summary>
        /// Set name of service from command line parameters
        /// </summary>
        /// <param name="savedState"></param>
        /// <remarks>Overrides the values that the user has specified 
        /// for the Process account type.</remarks>
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);

            //Get Parameters for installation
            Settings settings = new Settings();
            
            // Context.Parameters is turned into "/key=value" strings and parsed again, so it is
            // read the same way as a real command line. With no context, the process's own
            // arguments are parsed instead.
            if(Context != null && Context.Parameters != null)
                settings.InitFromCommandLine(new Arguments(this.Context.Parameters, true));
            else
                settings.InitFromCommandLine();

            //set name of service
            this._serviceInstaller.ServiceName = settings.ServiceName;

            //set service account
            bool isUserAccount = false;
            // Both "user" and any unrecognised value choose the User account and flag that a name
            // and password must be supplied.
            switch (settings.ServiceAcount)
            {
                case "user":
                    this._processInstaller.Account = ServiceAccount.User;
                    isUserAccount = true;
                    break;
                case "localservice":
                    this._processInstaller.Account = ServiceAccount.LocalService;
                    break;
                case "localsystem":
                    this._processInstaller.Account = ServiceAccount.LocalSystem;
                    break;
                case "networkservice":
                    this._processInstaller.Account = ServiceAccount.NetworkService;
                    break;
                default:
                    this._processInstaller.Account = ServiceAccount.User;
                    isUserAccount = true;
                    break;
            }

            // Username and Password are set only for a User account; the other account types leave
            // them untouched.
            if (isUserAccount)
            {
                this._processInstaller.Username = settings.AccountName;
                this._processInstaller.Password = settings.AccountPassword;
            }

            //set startup type
            switch (settings.ServiceStartType)
            {
                case "Manual":
                    this._serviceInstaller.StartType = ServiceStartMode.Manual;
                    break;
                case "Automatic":
                    this._serviceInstaller.StartType = ServiceStartMode.Automatic;
                    break;
                // AutomaticDelayed is Automatic plus the DelayedAutoStart flag. The default branch
                // does the same, so an unknown start type string also gives a delayed automatic
                // start.
                case "AutomaticDelayed":
                    this._serviceInstaller.StartType = ServiceStartMode.Automatic;
                    this._serviceInstaller.DelayedAutoStart = true;
                    break;
                case "Disabled":
                    this._serviceInstaller.StartType = ServiceStartMode.Disabled;
                    break;
                default:
                    this._serviceInstaller.StartType = ServiceStartMode.Automatic;
                    this._serviceInstaller.DelayedAutoStart = true;
                    break;
            }

            this._serviceInstaller.DisplayName = "Služba plánovače Quaretix InShopu";
            this._serviceInstaller.Description = "Zajišťuje spouštění naplánovaných úloh v Quaretix InShop Manageru.";
        }
        #region install methods
        /// <summary>
        /// Install service
        /// </summary>
        /// <param name="stateServer"></param>
        public override void Install(IDictionary stateServer)
        {
            // The base install runs first so that the service's key under Services exists before
            // it is opened below.
            base.Install(stateServer);

            //get key of service
            Microsoft.Win32.RegistryKey system = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("System");
            Microsoft.Win32.RegistryKey currentControlSet = system.OpenSubKey("CurrentControlSet");
            Microsoft.Win32.RegistryKey services = currentControlSet.OpenSubKey("Services");
            // Opened writable because a subkey is created in it next.
            Microsoft.Win32.RegistryKey serviceKey = services.OpenSubKey(this._serviceInstaller.ServiceName, true);
            // CreateSubKey opens the key if it already exists, so a repeated install does not stop
            // here.
            Microsoft.Win32.RegistryKey parameters = serviceKey.CreateSubKey("Parameters");


            // Keys are closed innermost first, the reverse of the order they were opened.
            parameters.Close();
            serviceKey.Close();
            services.Close();
            currentControlSet.Close();
            system.Close(); 
        }
        #endregion install methods

        #region uninstall methods

        /// <summary>
        /// Runs before the service is uninstalled
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);
        }

        /// <summary>
        /// uninstall service
        /// </summary>
        /// <param name="stateServer"></param>
        public override void Uninstall(IDictionary stateServer)
        {
            
            //Get Parameters for installation
            Settings settings = new Settings();
            // OnBeforeInstall does not run on uninstall, so the settings are parsed again here to
            // get the service name.
            if (Context != null && Context.Parameters != null)
                settings.InitFromCommandLine(new Arguments(this.Context.Parameters, true));
            else
                settings.InitFromCommandLine();

            //set name of service
            this._serviceInstaller.ServiceName = settings.ServiceName;

            //get key of service
            Microsoft.Win32.RegistryKey system = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("System");
            Microsoft.Win32.RegistryKey currentControlSet = system.OpenSubKey("CurrentControlSet");
            Microsoft.Win32.RegistryKey services = currentControlSet.OpenSubKey("Services");
            Microsoft.Win32.RegistryKey serviceKey = services.OpenSubKey(this._serviceInstaller.ServiceName, true);
            // If the service key is missing, the registry cleanup is skipped and only the parent
            // keys are closed.
            if (serviceKey != null)
            {
                serviceKey.DeleteSubKeyTree("Parameters");
                serviceKey.Close();
            }

            services.Close();
            currentControlSet.Close();
            system.Close(); 

            // Called last, after the Parameters key is deleted, because the base uninstall removes
            // the service itself.
            base.Uninstall(stateServer);
        }

        #endregion uninstall methods
    }
}
