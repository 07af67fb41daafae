/*
 * Entry point that fills Settings from the command line and the current service state, then
 * returns one ReturnNumber value as the process exit code. Checks run in a fixed order: help,
 * service-state query, relaunch with elevation when not an administrator, silent action, and only
 * otherwise the interactive wizard.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using Quaretix.InShop.Modules.Scheduler.Installer.Designer;
using Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages;
using System.IO;

namespace Quaretix.InShop.Modules.Scheduler.Installer {
    /// <summary>
    /// These values are process exit codes; RestartWithAdmin casts the elevated child's exit code
    /// back to this enum, so both processes must share the same numbers.
    /// </summary>
    public enum ReturnNumber {
        ServiceNotInstalled = 0,
        ServiceInstalledAndStopes = 10,
        ServiceInstalledAndStarted = 11,
        Ok = 100,
        Canceled = 101,
        Exception = 102,
        Unknown = 103,
        Skipped_AllDone = 200,
        Skipped_ServiceNotInstalled = 201
    }
    public static class Program {
        /// <summary>
        /// Hlavní vstupní metoda aplikace
        /// </summary>
        /// <returns></returns>
        [STAThread]
        static int Main() {

            Settings installerSettings = new Settings();
            installerSettings.InitFromCommandLine();
            installerSettings.InitActualServiceState();

            string path;
            string errText;

            if (installerSettings.Help) {
                path = "HelpSchedulerInstaller.txt";
                // The help text is written from resources only when the file is missing from the
                // current directory, then opened in Notepad.
                if (!File.Exists(path)) File.WriteAllText(path, InShop.Modules.Scheduler.Installer.Properties.Resources.help);
                System.Diagnostics.Process.Start("notepad.exe", path);
                return (int)ReturnNumber.Ok;
            } else {
                if (installerSettings.ServiceStateRequired) {
                    // ServiceInstalled is filled in only with administrator rights, so without
                    // them this branch returns ServiceNotInstalled.
                    if (installerSettings.ServiceInstalled) {
                        if (installerSettings.ServiceRunning) return (int)ReturnNumber.ServiceInstalledAndStarted;
                        else return (int)ReturnNumber.ServiceInstalledAndStopes;
                    } else return (int)ReturnNumber.ServiceNotInstalled;
                } else {
                    if (!installerSettings.AdministratorPrivilege) {
                        // Relaunches this executable elevated, forwarding every attributed setting
                        // as arguments, and returns the child's exit code.
                        return (int)SystemManipulate.RestartWithAdmin(installerSettings.getStringCmdAtributtes());
                    } else {
                        if (installerSettings.SilentMode) {
                            return (int)DoAction.Action(installerSettings, out errText);
                        } else {
                            Application.EnableVisualStyles();
                            Application.SetCompatibleTextRenderingDefault(false);
                            Designer.Wizard wizard = new Designer.Wizard(installerSettings, new PageType[] { PageType.All });
                            Application.Run(wizard);
                            // Closing the wizard with any result other than OK is reported as
                            // Canceled.
                            if (wizard.DialogResult == DialogResult.OK) return (int)wizard.ReturnNumber;
                            else return (int)ReturnNumber.Canceled;
                        }
                    }
                }
            }
        }
    }
}
