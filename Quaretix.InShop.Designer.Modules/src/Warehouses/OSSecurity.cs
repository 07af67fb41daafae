using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Warehouses
{
    /// <summary>
    /// Práva uživatele v systému a restart aplikace (i s oprávněním správce).
    /// Po úspěšném restartu musí volající ukončit běžící instanci sám.
    /// </summary>
    public static class OSSecurity
    {
        /// <summary>
        /// Běží aplikace s právy správce?
        /// </summary>
        public static bool IsAdmin()
        {
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Spustí novou instanci aplikace se stejnými parametry
        /// </summary>
        public static bool Restart()
        {
            return Start(currentArguments(), false);
        }

        /// <summary>
        /// Spustí novou instanci aplikace se stejnými parametry s právy správce
        /// </summary>
        public static bool RestartElevated()
        {
            return Start(currentArguments(), true);
        }

        /// <summary>
        /// Spustí novou instanci aplikace se zadanými parametry s právy správce
        /// </summary>
        public static bool RestartElevated(string arguments)
        {
            return Start(arguments, true);
        }

        /// <summary>
        /// Spustí aplikaci; false, pokud se nespustila (např. uživatel odmítl zvýšení oprávnění)
        /// </summary>
        internal static bool Start(string arguments, bool elevated)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(Application.ExecutablePath, arguments);
            startInfo.WorkingDirectory = Environment.CurrentDirectory;
            if (elevated)
            {
                startInfo.UseShellExecute = true;
                startInfo.Verb = "runas";
            }
            try
            {
                return Process.Start(startInfo) != null;
            }
            catch (Win32Exception)
            {
                return false;
            }
        }

        private static string currentArguments()
        {
            string[] args = Environment.GetCommandLineArgs();
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i < args.Length; i++)
            {
                if (sb.Length > 0)
                    sb.Append(' ');
                sb.Append('"').Append(args[i]).Append('"');
            }
            return sb.ToString();
        }
    }
}
