using System;
using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
{
    static class Program
    {
        /// <summary>
        /// DataExchange.exe &lt;dávka&gt;.osf /klíč=hodnota ... : provede výměnu v hlavním okně a vrátí
        /// její výsledek (ExitCodeEnum); bez výsledku (výměna se nespustila) vrací ERROR.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            DataExchangeInfo.Runned = DateTime.Now;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain(args));
            return (int)(DataExchangeInfo.ExitCode ?? ExitCodeEnum.ERROR);
        }
    }
}
