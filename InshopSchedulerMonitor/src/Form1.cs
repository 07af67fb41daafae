/*
 * A tray monitor polls the Windows service manager on a timer and, while the scheduler service
 * runs, connects to the service's remoting object to show one tab per warehouse. checkService
 * works out the state, connect and disconnect keep _server and the tab set in step with it, and
 * showState turns the state into icons, texts and enabled buttons. The service's events arrive on
 * remoting threads through EventWrapper relays and are passed to the UI thread with BeginInvoke
 * before they touch _pages. Remoting is configured in the constructor, before the first check in
 * Form1_Load, because serverUrl reads the client types that configuration registers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting;
using System.ServiceProcess;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler.Service.Properties;

namespace Quaretix.InShop.Modules.Scheduler.Service
{
    /// <summary>
    /// The scheduler's monitor: a tray icon and a window with the state of the service "InShopScheduler", its
    /// start and stop, and a tab per warehouse with that warehouse's tasks. The data come from the service's
    /// remoting object (ISchedulerServiceServer at the url of SchedulerClient.config beside the program).
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Every ServiceController in the form, for status, start and stop, is made with this name.
        /// </summary>
        private const string InShopServiceName = "InShopScheduler";

        /// <summary>
        /// Null when the language files cannot be loaded or the culture cannot be selected; getText
        /// then returns its defaults.
        /// </summary>
        private LanguageManager _languageManager;
        /// <summary>
        /// Null means not connected; connect makes a new proxy and new subscriptions only in that
        /// case.
        /// </summary>
        private ISchedulerServiceServer _server;
        /// <summary>
        /// The relays are kept as fields so disconnect can remove the RaiseEvent handlers connect
        /// added, because a new delegate over the same target and method compares equal on removal.
        /// </summary>
        private EventWrapper _formUpdateWrapper;
        private EventWrapper _tabsResetWrapper;
        private ServiceStates _state = ServiceStates.NotSet;
        /// <summary>
        /// Only the tray menu's close command sets this, so FormClosing lets the window really
        /// close instead of hiding it.
        /// </summary>
        private bool _exiting = false;
        /// <summary>
        /// Pages are keyed by WarehouseIndex, and showPages compares this key set to decide whether
        /// to rebuild the tabs.
        /// </summary>
        private Dictionary<int, ThreadControl> _pages = new Dictionary<int, ThreadControl>();

        public Form1()
        {
            InitializeComponent();

            // The texts are the Designer's (..\Languages); without them the Czech defaults stay.
            string exeDir = Path.GetDirectoryName(Application.ExecutablePath);
            try
            {
                LanguageManager languageManager = new LanguageManager();
                languageManager.LanguageDirectory = Path.Combine(exeDir, @"..\Languages");
                languageManager.LoadLanguages();
                // The manager is kept only when the culture can be selected, so a failed selection
                // or any exception leaves every getText call on its default.
                if (languageManager.SelectLanguage("cs-CZ"))
                    _languageManager = languageManager;
            }
            catch (Exception)
            {
            }
            try
            {
                // A missing or invalid config file is ignored here; serverUrl then finds no
                // registered client type and connect returns false.
                RemotingConfiguration.Configure(Path.Combine(exeDir, "SchedulerClient.config"), false);
            }
            catch (Exception)
            {
            }

            // The texts are set after InitializeComponent, so translations replace the designer's
            // texts.
            Text = getText("Form1Text", "InShop plánovač úloh");
            btnStartService.Text = getText("btnStartService", "Spustit");
            btnStopService.Text = getText("btnStopService", "Zastavit službu");
            startToolStripMenuItem.Text = getText("startToolStripMenuItem", "Spustit službu");
            stopToolStripMenuItem.Text = getText("stopToolStripMenuItem", "Zastavit službu...");
            closeToolStripMenuItem.Text = getText("closeToolStripMenuItem", "Ukončit monitor");
            linkStartService.Text = getText("linkStartService", "zde");
            toolTip.SetToolTip(picServiceStatus, getText("picServiceStatus", "Aktuální stav služby"));
        }

        /// <summary>
        /// Text "SchedulerMonitor.key" of the ScheduledTasks table, or the default when there is none.
        /// </summary>
        internal string getText(string key, string def)
        {
            if (_languageManager == null)
                return def;
            string text = _languageManager.GetString("ScheduledTasks", "SchedulerMonitor." + key);
            // An empty translation counts as missing, so the default is shown instead of a blank
            // label.
            return String.IsNullOrEmpty(text) ? def : text;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // One check runs before the timer starts, so the window opens with a real state and
            // does not wait for the first tick.
            checkService();
            statusTimer.Start();
        }

        private void statusTimer_Tick(object sender, EventArgs e)
        {
            // Each tick reads the service status again and, when connected, downloads all pages
            // again, so polling also refreshes the tabs.
            checkService();
        }

        /// <summary>
        /// The state the service manager reports; where it cannot tell (no service manager), the service counts as
        /// running when its remoting object answers.
        /// </summary>
        private void checkService()
        {
            ServiceStates state;
            try
            {
                // The status is read fresh on each check; when the service is not installed or
                // there is no service manager, reading Status throws and the catch decides the
                // state.
                ServiceController sc = new ServiceController(InShopServiceName);
                switch (sc.Status)
                {
                    case ServiceControllerStatus.Running:
                    // StartPending also tries to connect; when the remoting object does not answer
                    // yet, connect clears the tabs, and runningState gives Waiting with no pages,
                    // which showState shows as initialisation.
                    case ServiceControllerStatus.StartPending:
                        connect();
                        state = runningState();
                        break;
                    // While the service is stopping, the connection and tabs are kept; they are
                    // dropped only once the status leaves StopPending.
                    case ServiceControllerStatus.StopPending:
                        state = ServiceStates.Stopping;
                        break;
                    default:
                        // Stopped, paused and any other status drop the proxy and tabs, so stale
                        // pages are not shown.
                        disconnect();
                        state = ServiceStates.NotRun;
                        break;
                }
            }
            catch (Exception)
            {
                // Without a status, a remoting object that answers counts as running; otherwise
                // the service is reported as not installed.
                state = connect() ? runningState() : ServiceStates.NotInstalled;
            }
            showState(state);
        }

        private ServiceStates runningState()
        {
            // The state is Executing when any page's latest data has a task in progress, and
            // Waiting otherwise, including when there are no pages.
            foreach (ThreadControl page in _pages.Values)
                if (page.Data != null && page.Data.pRunProgress)
                    return ServiceStates.Executing;
            return ServiceStates.Waiting;
        }

        /// <summary>
        /// The url of ISchedulerServiceServer as SchedulerClient.config registers it.
        /// </summary>
        private static string serverUrl()
        {
            // The first registered client type whose type is exactly ISchedulerServiceServer gives
            // the url; the result is null when the config registered none.
            foreach (WellKnownClientTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownClientTypes())
                if (entry.ObjectType == typeof(ISchedulerServiceServer))
                    return entry.ObjectUrl;
            return null;
        }

        /// <summary>
        /// Connects to the service (its events through relays that stay alive as long as the monitor) and reads the
        /// pages of all warehouses; false when the service does not answer.
        /// </summary>
        private bool connect()
        {
            try
            {
                // The proxy and subscriptions are made once per connection; later calls only
                // download the pages again.
                if (_server == null)
                {
                    string url = serverUrl();
                    if (url == null)
                        return false;
                    ISchedulerServiceServer server = (ISchedulerServiceServer)Activator.GetObject(typeof(ISchedulerServiceServer), url);
                    // The pages are downloaded before anything is subscribed, so a service that
                    // does not answer throws here and nothing is stored.
                    List<FormDataEventArgs> pages = server.DownloadAllPages();
                    _formUpdateWrapper = new EventWrapper();
                    _formUpdateWrapper.OnEvent += new EventHandler(wrapper_FormUpdate);
                    _tabsResetWrapper = new EventWrapper();
                    _tabsResetWrapper.OnEvent += new EventHandler(wrapper_TabsReset);
                    // The server's events are subscribed through the relays' RaiseEvent methods,
                    // whose OnEvent handlers are attached just above.
                    server.FormUpdateGUI += new EventHandler<FormDataEventArgs>(_formUpdateWrapper.RaiseEvent);
                    server.FormTabsReset += new EventHandler(_tabsResetWrapper.RaiseEvent);
                    // _server is set only after both subscriptions succeed, so a failure part way
                    // leaves the form disconnected.
                    _server = server;
                    showPages(pages);
                }
                else
                    showPages(_server.DownloadAllPages());
                return true;
            }
            catch (Exception)
            {
                // Any remoting failure drops the proxy and shows no pages, so the next check
                // starts a fresh connection.
                _server = null;
                showPages(new List<FormDataEventArgs>());
                return false;
            }
        }

        private void disconnect()
        {
            // When not connected this returns at once, so a second disconnect, as from FormClosing
            // after a stop, does nothing.
            if (_server == null)
                return;
            // Unsubscribing is best effort: a service that has stopped makes these calls throw,
            // and the proxy is dropped anyway.
            try
            {
                _server.FormUpdateGUI -= new EventHandler<FormDataEventArgs>(_formUpdateWrapper.RaiseEvent);
                _server.FormTabsReset -= new EventHandler(_tabsResetWrapper.RaiseEvent);
            }
            catch (Exception)
            {
            }
            _server = null;
            showPages(new List<FormDataEventArgs>());
        }

        /// <summary>
        /// A tab per warehouse; the tabs are made again when the warehouses differ from those shown.
        /// </summary>
        private void showPages(List<FormDataEventArgs> pages)
        {
            // The tabs are kept when the count matches and every incoming WarehouseIndex already
            // has a page; for example, shown {1,2} with incoming {2,1} keeps them, and incoming
            // {1,3} rebuilds them.
            bool same = pages.Count == _pages.Count;
            foreach (FormDataEventArgs data in pages)
                same = same && _pages.ContainsKey(data.Warehouse.WarehouseIndex);
            if (!same)
            {
                // Rebuilding disposes the old pages and adds one tab per incoming warehouse,
                // titled with its ShopName, in the order the service sent them.
                tabWarehouses.TabPages.Clear();
                foreach (ThreadControl page in _pages.Values)
                    page.Dispose();
                _pages.Clear();
                foreach (FormDataEventArgs data in pages)
                {
                    TabPage tab = new TabPage(data.Warehouse.ShopName);
                    ThreadControl page = new ThreadControl(this);
                    page.Dock = DockStyle.Fill;
                    tab.Controls.Add(page);
                    tabWarehouses.TabPages.Add(tab);
                    _pages[data.Warehouse.WarehouseIndex] = page;
                }
            }
            // Every page gets its new data, whether or not the tabs were rebuilt.
            foreach (FormDataEventArgs data in pages)
                _pages[data.Warehouse.WarehouseIndex].UpdateData(data);
        }

        /// <summary>
        /// A worker's change (on a remoting thread): its page is updated, a message is shown at the tray icon.
        /// </summary>
        private void wrapper_FormUpdate(object sender, EventArgs e)
        {
            FormDataEventArgs data = e as FormDataEventArgs;
            // Other event args are ignored, and so are events that arrive before the window has a
            // handle, because BeginInvoke needs one.
            if (data == null || !IsHandleCreated)
                return;
            // BeginInvoke queues the update on the UI thread without blocking the service's call.
            BeginInvoke(new MethodInvoker(delegate ()
            {
                ThreadControl page;
                // Data for a warehouse without a tab updates no page until a later check rebuilds
                // the tabs, but its balloon message still shows.
                if (_pages.TryGetValue(data.Warehouse.WarehouseIndex, out page))
                    page.UpdateData(data);
                if (!String.IsNullOrEmpty(data.message))
                    notifyIcon.ShowBalloonTip(3000, data.Warehouse.ShopName, data.message, data.ttIcon);
                // The state is refreshed only while connected, so a late event after disconnect
                // does not make a stopped display look running.
                if (_server != null)
                    showState(runningState());
            }));
        }

        /// <summary>
        /// The service made its workers again: the pages are read again.
        /// </summary>
        private void wrapper_TabsReset(object sender, EventArgs e)
        {
            // The reset runs a full check on the UI thread, which downloads the pages again and
            // rebuilds the tabs when the warehouse set changed.
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(checkService));
        }

        private void showState(ServiceStates state)
        {
            _state = state;
            string key, status;
            Icon icon;
            Image image;
            // Each state picks a text key, a default status, a tray icon and a picture; any other
            // state, NotInstalled and NotSet included, takes the not-installed branch.
            switch (state)
            {
                case ServiceStates.NotRun:
                    key = "IsNotRunning"; status = "Služba není spuštěna"; icon = Resources.Service_stopped; image = Resources.Stop_30x30;
                    break;
                case ServiceStates.Waiting:
                    key = "IsRunning"; status = "Služba je spuštěna"; icon = Resources.Service_started; image = Resources.success_36x36;
                    break;
                case ServiceStates.Executing:
                    key = "IsExecuting"; status = "Služba provádí úkol"; icon = Resources.Service_executing; image = Resources.execute;
                    break;
                case ServiceStates.Stopping:
                    key = "Stopping"; status = "Služba se zastavuje"; icon = Resources.Service_stopping; image = Resources.stop_2;
                    break;
                default:
                    key = "IsNotInstaled"; status = "Služba není nainstalovaná!"; icon = Resources.Service_notFound; image = Resources.criticalError_36x36;
                    break;
            }
            lbMainStatus.Text = getText("MainStatus." + key, status);
            // The tray tooltip has its own translation key, separate from the main status label.
            notifyIcon.Text = getText("TrayIconText." + key, "Plánovač InShop - " + status);
            notifyIcon.Icon = icon;
            picServiceStatus.Image = image;

            // Waiting and Executing both count as running for the buttons, the tabs and the
            // running time.
            bool running = state == ServiceStates.Waiting || state == ServiceStates.Executing;
            // Start is offered only when the service is stopped, so Stopping and not installed
            // disable both buttons.
            btnStartService.Enabled = startToolStripMenuItem.Enabled = state == ServiceStates.NotRun;
            btnStopService.Enabled = stopToolStripMenuItem.Enabled = running;
            btnStartService.Image = btnStartService.Enabled ? Resources.btn_play_32x32_greenDark : Resources.btn_play_gray_32x32;
            btnStopService.Image = btnStopService.Enabled ? Resources.btn_stop_32x32_redDark : Resources.btn_stop_gray_32x32;

            // The tabs show only when the service runs and at least one page exists; otherwise the
            // info panel takes their place.
            tabWarehouses.Visible = running && _pages.Count > 0;
            pnlInfo.Visible = !tabWarehouses.Visible;
            linkStartService.Visible = state == ServiceStates.NotRun;
            txInfo2.Text = String.Empty;
            // Running without pages means the service is up but has not yet returned warehouse
            // data.
            if (running && _pages.Count == 0)
            {
                txInfo.Text = getText("txServiceIsStarting", "Vyčkejte dokončení inicializace služby plánovače...");
                txInfo2.Text = getText("txServiceIsStarting2", "Služba načítá údaje o datových skladech a jejich plánovaných úlohách. ");
            }
            else if (state == ServiceStates.NotRun)
            {
                txInfo.Text = getText("txServiceStopped", "Momentálně služba neběží nad žádným datovým skladem!");
                txInfo2.Text = getText("txServiceStopped2", "Služba plánovače je zastavena, můžete ji spustit kliknutím ");
            }
            else
                txInfo.Text = lbMainStatus.Text;

            if (running && _pages.Count > 0)
            {
                // The running time comes from serviceRun on the first page the dictionary
                // enumerates; a span of 26 h 5 min 9 s shows as 26h:05m:09s, because TotalHours
                // does not wrap at 24.
                TimeSpan span = DateTime.Now - _pages[firstPage()].Data.serviceRun;
                lbRunningTime.Text = String.Format(getText("RunningTimeFormat", "Služba běží {0}h:{1:00}m:{2:00}s"), (int)span.TotalHours, span.Minutes, span.Seconds);
            }
            else if (running)
                lbRunningTime.Text = getText("RunningTimeLoading", "Probíhá inicializace...");
            else if (state == ServiceStates.Stopping)
                lbRunningTime.Text = getText("RunningTimeServiceStopping", "Služba se zastavuje...");
            else
                lbRunningTime.Text = getText("RunningTimeNotRun", "Služba neběží");
        }

        private int firstPage()
        {
            // The first key the dictionary enumerates is returned, or -1 when it is empty;
            // showState calls this only when pages exist.
            foreach (int index in _pages.Keys)
                return index;
            return -1;
        }

        private void btnStartService_Click(object sender, EventArgs e)
        {
            try
            {
                // Start only asks the service manager to start the service, so the check just
                // after may see StartPending, and later ticks follow it up.
                new ServiceController(InShopServiceName).Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, String.Format(getText("Form.ErrMsgServiceStartException", "Start služby se nezdařil:\n{0}"), ex.Message),
                    getText("Form.ErrMsgServiceStartExceptionCaption", "Nastala chyba při spouštění služby"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The state is refreshed after success or failure, so the buttons match the service.
            checkService();
        }

        private void linkStartService_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            btnStartService_Click(sender, e);
        }

        private void btnStopService_Click(object sender, EventArgs e)
        {
            // Only a Yes answer goes on to stop the service; any other answer leaves it running.
            if (MessageBox.Show(this, getText("Form.ReallyMsgStopService", "Opravdu si přejete zastavit službu inShop plánovače úloh? (V takovém případě se přestanou vykonávat naplánované úlohy)"),
                getText("Form.ReallyCpnStopService", "Zastavit službu?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            try
            {
                // Disconnecting first removes the event subscriptions while the service can still
                // take the calls.
                disconnect();
                new ServiceController(InShopServiceName).Stop();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            checkService();
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            // Shows the hidden window and restores it when it was minimised.
            Show();
            WindowState = FormWindowState.Normal;
            Activate();
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Setting _exiting before Close makes FormClosing let this close through.
            _exiting = true;
            Close();
        }

        /// <summary>
        /// Closing the window leaves the monitor in the tray; it ends from the tray menu.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user without the tray command is turned into hiding; closes such
            // as a Windows shutdown run the cleanup below.
            if (!_exiting && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                return;
            }
            // The cleanup stops polling, unsubscribes from the service and hides the tray icon, so
            // the icon does not stay after the program ends.
            statusTimer.Stop();
            disconnect();
            notifyIcon.Visible = false;
        }
    }
}
