using System;
using System.Windows.Forms;
using System.ServiceProcess;

namespace Quaretix.InShop.Modules.Scheduler.Service
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            // Exactly two arguments mean a command and a service name; any other count opens the
            // monitoring window.
            if (args.Length == 2)
            { // controled by restart plugin
                ServiceController sc = new ServiceController(args[1]);

                if (sc == null) 
                    Environment.Exit(-2); //couldn't find the service
                
                try
                {
                    // The check is case-insensitive and matches only the ending, so any command
                    // ending in "stop" stops the service, and "stop" is tested first.
                    if (args[0].ToLower().EndsWith("stop"))
                        sc.Stop();
                    else if (args[0].ToLower().EndsWith("start"))
                        sc.Start();
                    else
                        Environment.Exit(-3); // unsuported command
                }
                catch (Exception)
                {
                    // Any exception from Stop or Start ends the process with -4.
                    Environment.Exit(-4); // couldn't stop or start the service
                }
            }
            else
            { //normal run
                // Visual styles must be enabled before any form is created.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Form1 frm = new Form1();
                Application.Run(frm);
            }

            

        }
    }
}
