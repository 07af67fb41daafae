using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Start of the Designer: single instance, splash, infrastructure, language, first-run wizard, login,
    /// modules and the main window, in the order frmMain's methods need them.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // another instance runs: it was brought to front, this one ends
            if (!RemoteObject.RegisterInstance())
                return;

            frmMain main = Start(args);

            if (main != null)
                Application.Run(main);

            RemoteObject.UnregisterInstance();
        }

        /// <summary>
        /// Builds the main window up to the logged-in user interface; null when the start ends (wizard or
        /// login cancelled, error).
        /// </summary>
        /// <param name="args">/warehouse:N (restart into warehouse N), /debug, /forceupdate, /specialupgradedata, /skipexisting</param>
        public static frmMain Start(string[] args)
        {
            Designer.Splash = new frmSplash();
            Designer.Splash.Show();

            frmMain main = new frmMain();
            int warehouseIndex = -1;

            try
            {
                foreach (string arg in args)
                {
                    string name = arg.TrimStart('/', '-').ToLower();

                    if (name.StartsWith("warehouse:"))
                        int.TryParse(name.Substring("warehouse:".Length), out warehouseIndex);
                    else if (name == "debug")
                        main.DebugMode = true;
                    else if (name == "forceupdate")
                        main.ForceUpdate = true;
                    else if (name == "specialupgradedata")
                        main.SpecialUpgradeData = true;
                    else if (name == "skipexisting")
                        main.CanSkipExistingObject = true;
                }

                main.CreateInfrastructure();

                main.LoadLanguages();
                main.LoadLanguage();

                if (new SQLInstaller(Designer.Infrastructure).CheckConfig() == SQLInstaller.EnumInstallerResult.OK &&
                    main.DoLogin(string.Empty, string.Empty, warehouseIndex))
                {
                    main.LoadConfigFromDatabaseForAccount(Designer.Infrastructure.BusinessCore.UserSession.IDAccount);

                    main.SetActiveLanguage();
                    main.SetDefaultCurrency();

                    main.LoadModules();
                    main.CreateUI();

                    return main;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Quaretix InShop Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Designer.Splash.Close();
            main.Dispose();

            return null;
        }
    }
}
