/*
 * Static helpers that control Windows services by name and install or uninstall a service
 * assembly. Each service call builds its own ServiceController and catches exceptions, so callers
 * get a Boolean instead of an exception. Start, Stop, Restart, Install and UnInstall also return
 * the error text through err. Install and UnInstall both go through the private Installer method
 * and differ only in its undo flag.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Quaretix.InShop.Modules.Scheduler.Installer
{
    public class ServiceManipulate
    {
        public static Boolean Exist(String serviceName)
        {
            ServiceController sc = new ServiceController(serviceName);

            try
            {
                // Reading DisplayName makes the controller query the service; any exception, such
                // as for a name with no service, counts as not existing.
                string serviceDisplayName = sc.DisplayName;
            }
            catch
            {
                return false;
            }

            return true;
        }

        public static Boolean Running(String serviceName)
        {
            ServiceController sc = new ServiceController(serviceName);

            try
            {
                // StartPending counts as running, so a service that is still starting returns
                // true. Any query error returns false.
                if (sc.Status == ServiceControllerStatus.Running || sc.Status == ServiceControllerStatus.StartPending)
                    return true;
            }
            catch
            {
                return false;
            }

            return false;
        }

        public static Boolean Start(String serviceName, int timeoutMilliseconds, out String err)
        {
            err = String.Empty;

            ServiceController sc = new ServiceController(serviceName);

            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                sc.Start();
                // WaitForStatus throws a timeout exception if Running is not reached in time. The
                // catch turns that into false, with the full exception text from ToString in err.
                sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                return true;
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                return false;
            }
        }

        public static Boolean Stop(String serviceName, int timeoutMilliseconds, out String err)
        {
            err = String.Empty;

            ServiceController sc = new ServiceController(serviceName);

            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                sc.Stop();
                // Same pattern as Start, but waiting for Stopped. A Stop call that throws also
                // ends as false.
                sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                return true;
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Stop and start share one timeout budget, measured with TickCount. With 30000 ms and a
        /// stop that takes 12000 ms, start gets 18000 ms. A service that is already stopped is only
        /// started. Same contract as Start: any failure returns false with the exception text in err.
        /// </summary>
        public static Boolean Restart(String serviceName, int timeoutMilliseconds, out String err)
        {
            err = String.Empty;

            ServiceController sc = new ServiceController(serviceName);

            try
            {
                int ticksBeforeStop = Environment.TickCount;
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                // Reading Status throws if the service is missing, which the catch below turns
                // into false.
                if (sc.Status != ServiceControllerStatus.Stopped)
                {
                    sc.Stop();
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }

                // count the rest of the timeout
                int ticksAfterStop = Environment.TickCount;
                timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds - (ticksAfterStop - ticksBeforeStop));

                sc.Start();
                sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                return true;
            }
            catch (Exception ex)
            {
                err = ex.ToString();
                return false;
            }
        }

        public static Boolean Install(String serviceFileName, String[] arguments, out String err)
        {
            return Installer(false, serviceFileName, arguments, out err);
        }

        public static Boolean UnInstall(String serviceFileName, String[] arguments, out String err)
        {
            return Installer(true, serviceFileName, arguments, out err);
        }

        /// <summary>
        /// Runs the installer classes of the assembly at serviceFileName with the given arguments.
        /// savedState is a fresh Hashtable passed to Install, Commit and Rollback, so Rollback sees
        /// what Install recorded.
        /// </summary>
        private static Boolean Installer(Boolean undo, String serviceFileName, String[] arguments, out String err)
        {
            err = String.Empty;

            try
            {
                using (AssemblyInstaller AssemblyInstall = new AssemblyInstaller(serviceFileName, arguments ))
                {
                    // Per AssemblyInstaller, true makes it create a new InstallContext for this
                    // run.
                    AssemblyInstall.UseNewContext = true;
                    IDictionary savedState = new Hashtable();

                    try
                    {
                        if (undo)
                        {
                            AssemblyInstall.Uninstall(savedState);
                        }
                        else
                        {
                            AssemblyInstall.Install(savedState);
                            AssemblyInstall.Commit(savedState);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rollback is tried only after a failed install, and its own failure
                        // message goes into err. The original exception is then rethrown to the
                        // outer catch.
                        if (!undo)
                        {
                            try
                            {
                                AssemblyInstall.Rollback(savedState);
                            }
                            catch (Exception ex2)
                            {
                                err += ex2.Message;
                            }
                        }

                        throw ex;
                    }

                    return true;
                }
            }
            catch(Exception ex)
            {
                // Appends rather than assigns, so err may hold the rollback message followed by
                // the install message, with no separator.
                err += ex.Message;
                return false;
            }
        }
    }
}
