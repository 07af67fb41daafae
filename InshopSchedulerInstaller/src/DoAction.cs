/*
 * Performs one service action described by Settings, either synchronously through the static
 * Action method or on a BackgroundWorker that the constructor starts at once. The caller's
 * completion handler is attached before the run starts, and it can read ReturnNumber and ReturnErr
 * once the worker finishes. Action checks the action flags in a fixed order: install, start, stop,
 * restart, uninstall. It handles only the first flag that is set, compares it with the installed
 * and running state to skip work already done, and passes the real work to ServiceManipulate.
 */
using System;
using System.ComponentModel;
using Quaretix.InShop.Modules.Scheduler.Installer.Designer;
using Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages;
using System.Windows.Forms;
using System.Threading;

namespace Quaretix.InShop.Modules.Scheduler.Installer
{
    public class DoAction
    {
        private BackgroundWorker _worker;
        /// <summary>
        /// Starts as Canceled and keeps that value until DoWork has assigned the result of Action.
        /// </summary>
        private ReturnNumber _return = ReturnNumber.Canceled;
        private string _returnErr = string.Empty;

        public DoAction(Settings settings, RunWorkerCompletedEventHandler rwceh)
        {
            _worker = new BackgroundWorker();
            _worker.DoWork += DoWork;
            _worker.RunWorkerCompleted += rwceh;
            // Work starts inside the constructor, with the same Settings object passed as the
            // worker argument; Action may write ServicePath back into it on the worker thread.
            _worker.RunWorkerAsync(settings);
        }

        public ReturnNumber ReturnNumber
        {
            get { return _return; }
        }

        public string ReturnErr
        {
            get { return _returnErr; }
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // Both fields are written on the worker thread; RunWorkerCompleted is raised after
            // DoWork returns, so the handler from the constructor sees the final values.
            _return = Action((Settings) e.Argument, out _returnErr);
        }

        public static ReturnNumber Action(Settings settings, out string err)
        {
            err = string.Empty;
            // Only the first set flag is handled; e.g. with both ActionStart and ActionStop set,
            // only start runs and stop is never reached.
            if (settings.ActionInstall)
            {
                if (!settings.ServiceInstalled)
                {
                    // With no account name, a nested wizard that holds only the account page runs
                    // its own message loop on the calling thread; any DialogResult other than OK
                    // ends the action as Canceled.
                    if (string.IsNullOrEmpty(settings.AccountName))
                    {
                        Wizard wiz = new Wizard(settings, new[] {PageType.Account}) {CloseAtNonexistentPage = true};
                        Application.Run(wiz);
                        if (wiz.DialogResult != DialogResult.OK) return ReturnNumber.Canceled;
                    }
                    // With no service path, the path comes from WizardPageFileName.getServicePath
                    // and is stored back into settings, so later steps reuse it.
                    if (string.IsNullOrEmpty(settings.ServicePath))
                        settings.ServicePath = WizardPageFileName.getServicePath();
                    if (ServiceManipulate.Install(settings.ServicePath, settings.getCmdAtributtes(), out err))
                        return ReturnNumber.Ok;
                    return ReturnNumber.Exception;
                }
                else return ReturnNumber.Skipped_AllDone;
            }
            if (settings.ActionStart)
            {
                if (settings.ServiceInstalled)
                {
                    // A service that is already running is reported as Skipped_AllDone rather than
                    // as an error; stop mirrors this for a stopped service.
                    if (settings.ServiceRunning) return ReturnNumber.Skipped_AllDone;
                    if (ServiceManipulate.Start(settings.ServiceName, settings.ServiceTimeout, out err))
                        return ReturnNumber.Ok;
                    return ReturnNumber.Exception;
                }
                return ReturnNumber.Skipped_ServiceNotInstalled;
            }
            if (settings.ActionStop)
            {
                if (settings.ServiceInstalled)
                {
                    if (!settings.ServiceRunning) return ReturnNumber.Skipped_AllDone;
                    if (ServiceManipulate.Stop(settings.ServiceName, settings.ServiceTimeout, out err))
                        return ReturnNumber.Ok;
                    return ReturnNumber.Exception;
                }
                return ReturnNumber.Skipped_ServiceNotInstalled;
            }
            if (settings.ActionRestart)
            {
                if (settings.ServiceInstalled)
                {
                    // Restart stops a running service, waits 100 ms and then starts it; a stopped
                    // service is simply started. The returned value and err come from the start
                    // call.
                    ReturnNumber retNum = ReturnNumber.Unknown;
                    if (settings.ServiceRunning)
                    {
                        if (ServiceManipulate.Stop(settings.ServiceName, settings.ServiceTimeout, out err))
                            retNum = ReturnNumber.Ok;
                        else
                        {
                            retNum = ReturnNumber.Exception;
                        }
                    }
                    Thread.Sleep(100);
                    if (ServiceManipulate.Start(settings.ServiceName, settings.ServiceTimeout, out err))
                        retNum = ReturnNumber.Ok;
                    else
                    {
                        retNum = ReturnNumber.Exception;
                    }
                    return retNum;
                }
                return ReturnNumber.Skipped_ServiceNotInstalled;
            }
            if (settings.ActionUnInstall)
            {
                if (settings.ServiceInstalled)
                {
                    if (string.IsNullOrEmpty(settings.ServicePath))
                        settings.ServicePath = WizardPageFileName.getServicePath();
                    if (ServiceManipulate.UnInstall(settings.ServicePath, settings.getCmdAtributtes(), out err))
                        return ReturnNumber.Ok;
                    return ReturnNumber.Exception;
                }
                else return ReturnNumber.Skipped_AllDone;
            }
            // With no action flag set, the result is Skipped_AllDone.
            return ReturnNumber.Skipped_AllDone;
        }

    }
}
