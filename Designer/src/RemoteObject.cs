using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// The running Designer's object for a second start of the program (one instance per user): the second
    /// instance asks the first to bring its main window to front and ends.
    /// </summary>
    public class RemoteObject : MarshalByRefObject
    {
        private const string PORT_NAME = "QuaretixInShopDesigner.{0}";
        private const string OBJECT_URI = "RemoteObject.rem";

        /// <summary>
        /// How long a restarted instance (ModuleManager.RestartApplication, OSSecurity.Restart) waits for the
        /// old one to exit
        /// </summary>
        private const int RESTART_WAIT_SECONDS = 30;

        /// <summary>
        /// A second start waits this long for the port before it asks the running instance to come to front
        /// </summary>
        private const int HANDOVER_AFTER_SECONDS = 3;

        private static IpcServerChannel serverChannel;

        public override object InitializeLifetimeService()
        {
            // lives as long as the program
            return null;
        }

        /// <summary>
        /// Brings the main window to front; false when this instance is exiting.
        /// </summary>
        public bool ActivateMainForm()
        {
            frmMain main = Designer.frmMain;

            // still starting (login, wizard)
            if (main == null)
                return true;

            if (main.IsDisposed || main.Disposing)
                return false;

            main.BeginInvoke((MethodInvoker)delegate
            {
                if (main.WindowState == FormWindowState.Minimized)
                    main.WindowState = FormWindowState.Normal;

                main.Activate();
            });

            return true;
        }

        /// <summary>
        /// Offers this instance's RemoteObject to later starts; when another instance already offers it, hands
        /// over to it. False: this instance must end.
        /// </summary>
        public static bool RegisterInstance()
        {
            string portName = string.Format(PORT_NAME, Environment.UserName);
            DateTime started = DateTime.Now;
            bool handedOver = false;

            while (true)
            {
                try
                {
                    IpcServerChannel channel = new IpcServerChannel(portName);
                    ChannelServices.RegisterChannel(channel, false);
                    serverChannel = channel;

                    Designer.Remoteobject = new RemoteObject();
                    RemotingServices.Marshal(Designer.Remoteobject, OBJECT_URI);

                    return true;
                }
                catch (Exception)
                {
                    // the port is taken: another instance runs, or the one this start restarts is still exiting
                }

                // a restarted instance's predecessor is gone within a few seconds; a running one is asked once
                if (!handedOver && DateTime.Now > started.AddSeconds(HANDOVER_AFTER_SECONDS))
                {
                    handedOver = true;

                    IpcClientChannel client = new IpcClientChannel();
                    ChannelServices.RegisterChannel(client, false);
                    try
                    {
                        RemoteObject running = (RemoteObject)Activator.GetObject(typeof(RemoteObject),
                            string.Format("ipc://{0}/{1}", portName, OBJECT_URI));

                        if (running.ActivateMainForm())
                            return false;
                    }
                    catch (Exception)
                    {
                        // the other instance is exiting
                    }
                    finally
                    {
                        // the connection must not keep the exiting instance, and the client channel would
                        // take this instance's channel name
                        ChannelServices.UnregisterChannel(client);
                    }
                }

                if (DateTime.Now > started.AddSeconds(RESTART_WAIT_SECONDS))
                    return false;

                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// This instance ends: a start from now on (a restart) is the only instance
        /// </summary>
        public static void UnregisterInstance()
        {
            if (serverChannel != null)
                ChannelServices.UnregisterChannel(serverChannel);

            serverChannel = null;
        }
    }
}
