/*
 * Static helpers for privilege checks, elevation and account validation. AdministratorPrivilege
 * reports whether the current Windows identity is in the Administrators role; RestartWithAdmin
 * relaunches this executable with the runas verb, waits for it and passes its exit code back as a
 * ReturnNumber; TestAccount splits a DOMAIN\login name, rejects missing or local domains and empty
 * logins, then tries a logon with LogonUser.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using System.Diagnostics;

using Quaretix.InShop.Modules.Scheduler.Installer.Properties;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Modules.Scheduler.Installer {
    #region good links

    //http://msdn.microsoft.com/en-us/library/system.runtime.interopservices.dllimportattribute.aspx
    //http://www.pinvoke.net/default.aspx/Structures.SystemTime

    #endregion

    public class SystemManipulate {

        #region DLLImport methods

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool LogonUser(string lpszUsername, string lpszDomain, string
lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        #region Const

        /// <summary>
        /// Logon type and provider passed to LogonUser: interactive logon with the default
        /// provider.
        /// </summary>
        const int LOGON32_LOGON_INTERACTIVE = 2;
        const int LOGON32_PROVIDER_DEFAULT = 0;

        #endregion

        #endregion

        #region function

        public static bool AdministratorPrivilege() {
            try {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                return principal.IsInRole(WindowsBuiltInRole.Administrator); //throw ArgumentOutOfRangeException
            } catch {
                // Any failure while checking the role counts as no administrator rights.
                return false;
            }
        }

        public static ReturnNumber RestartWithAdmin(string arguments) {
            ProcessStartInfo info = new ProcessStartInfo();
            info.UseShellExecute = true;
            info.WorkingDirectory = Environment.CurrentDirectory;
            info.FileName = Application.ExecutablePath;
            info.Verb = "runas";
            info.Arguments = arguments;
            try {
                Process proc = Process.Start(info); //Pokud je aktivován UAC a uživatel zvolí NE, dojde k vyvolání výjimky
                // Blocks until the elevated copy finishes, so its exit code can be returned.
                proc.WaitForExit();
                return (ReturnNumber)proc.ExitCode;
            } catch (Win32Exception) {
                // Reported as ReturnNumber.Exception, code 102.
                return ReturnNumber.Exception;
            }
        }

        #endregion

        #region Test Account

        private static string GetDomain(string domainAndName) {
            int i = domainAndName.IndexOf(@"\");
            // "CORP\svc" gives "CORP"; a name without a backslash gives an empty domain, which
            // TestAccount rejects.
            return i > -1 ? domainAndName.Substring(0, i) : string.Empty;
        }
        private static string GetLogin(string domainAndName) {
            int i = domainAndName.IndexOf(@"\");
            // "CORP\svc" gives "svc"; "CORP\" or a name without a backslash gives an empty login.
            return i > -1 ? domainAndName.Substring(i + 1, domainAndName.Length - i - 1) : string.Empty;
        }

        public static bool TestAccount(string domainAndName, string password, LanguageManager lm, out string errText) {
            errText = string.Empty;

            string domain = GetDomain(domainAndName);
            // Local accounts are refused, with localhost and local compared in lower case; when lm
            // is null errText stays empty.
            if (string.IsNullOrEmpty(domain) || (domain.ToLower() == "local") || (domain.ToLower() == "localhost")) {
                if (lm != null) errText = lm.GetString(4609);
                return false;
            }

            string login = GetLogin(domainAndName);

            if (string.IsNullOrEmpty(login)) {
                if (lm != null) errText = lm.GetString(4610);
                return false;
            }

            IntPtr token = IntPtr.Zero;
            // Called only after both parts are known to be non-empty.
            bool return_value = LogonUser(login, domain, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out token);

            if (!return_value) {
                int ret = Marshal.GetLastWin32Error(); //http://www.pinvoke.net/default.aspx/advapi32.LogonUser

                //http://msdn.microsoft.com/en-us/library/system.componentmodel.win32exception.aspx
                errText = new Win32Exception(ret).Message;
            }

            return return_value;
        }

        #endregion
    }

}
