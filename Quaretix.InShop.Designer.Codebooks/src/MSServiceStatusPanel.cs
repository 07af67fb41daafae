/*
 * Shows, on one panel, whether a named module is enabled on a given shop domain, using the
 * background colour, a status label, a check button and an activation button. The last known state
 * is cached in the designer's SQL config, so the public constructor can paint it at once. When the
 * window handle is created, an unchecked cached state starts a worker thread that fills missing
 * credentials, logs in to the remote exchange web service and queries the module. That thread
 * sends every UI change back through Invoke. The check button runs the same query synchronously
 * behind a wait form, and every saved state also passes through the State setter, which raises
 * OnChangeState.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.GUI.Dialogs;
using DataTransfer.testinshop20;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Panel, který slouží pro informaci o stavu služby MS o jednu určitou službu daného specifického obchodu.   
    /// </summary>
    public class MSServiceStatusPanel : Panel
    {
        //==========
        private const string CONFIG_STATUS_SECTION_NAME = "Modules.GUI.Codebooks.{0}";
        /// <summary>
        /// The section format is filled with GetType().Name and the key format with domain and
        /// service, so for domain "shop.example" and service "Banner" the key is
        /// "shop.example.Banner" in section "Modules.GUI.Codebooks.MSServiceStatusPanel".
        /// </summary>
        private const string CONFIG_STATUS_DOMAIN_SERVICE_KEY = "{0}.{1}";

        /// <summary>
        /// Stavy služby
        /// </summary>
        public enum ServiceState
        {
            /// <summary>
            /// The numeric values are what SaveLastState writes and LoadLastState casts back, so
            /// changing them would reinterpret states already stored in the config.
            /// </summary>
            ENABLED = 0, DISABLED = 1, UNCHECKED = 2
        }

        /// <summary>
        /// Supplies the localized strings, the SQL config that caches the state and the config
        /// manager that CheckParameters reads credentials from; only the public constructor assigns
        /// it.
        /// </summary>
        private DesignerInfrastructure infrastructure;

        //-------

        private bool revers = true;
        private string domainName = string.Empty;
        private string serviceName = string.Empty;
        /// <summary>
        /// User and password may stay empty after construction; CheckParameters fills them from the
        /// connection config, and both check paths skip the remote call while either is empty.
        /// </summary>
        private string serverUser = string.Empty;
        private string serverPassword = string.Empty;
        /// <summary>
        /// Written only through the State property, so every change also raises OnChangeState.
        /// </summary>
        private ServiceState _State;

        /// <summary>
        /// Created in InitializeComponent, then captioned, added to the panel and placed by
        /// SetControls and the Resize handler.
        /// </summary>
        private Label lblServiceStatus;
        private Button btnServiceCheck;
        private Button btnActivateService;

        /// <summary>
        /// Při změně stavu služby
        /// </summary>
        public event System.EventHandler OnChangeState;

        /// <summary>
        /// Doména na kterou bude uživatel směrován
        /// </summary>
        public string DomainName
        {
            get { return this.domainName; }
            set
            {
                // Only stores the value; the cached state is not reloaded and the panel is not
                // repainted until the next check.
                this.domainName = value;
            }
        }

        /// <summary>
        /// Uživatel pro přihlášení k serveru
        /// </summary>
        public string ServerUser
        {
            get { return this.serverUser; }
            set
            {
                this.serverUser = value;
            }
        }
        /// <summary>
        /// Heslo pro přihlášení k serveru
        /// </summary>
        public string ServerPassword
        {
            get { return this.serverPassword; }
            set
            {
                this.serverPassword = value;
            }
        }


        /// <summary>
        /// Název služby, která se má zkontrolovat
        /// </summary>
        public string ServiceName
        {
            get { return this.serviceName; }
            set
            {
                // Like DomainName, this changes the config key used by later loads and saves but
                // does not trigger a check.
                this.serviceName = value;
            }
        }

        /// <summary>
        /// Stav služby
        /// </summary>
        public ServiceState State
        {
            get { return _State; }
            private set
            {
                // The event is raised on every assignment, even when the value is unchanged.
                _State = value;
                //Dojde k vyvolání události o změně stavu
                if (OnChangeState != null)
                {
                    // In the shown paths State is assigned on the UI thread (SaveLastState is
                    // marshalled there by UpdateLastState), so handlers run on that thread.
                    OnChangeState(this, EventArgs.Empty);
                }   
            }
        }
        //==========

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Leaves domain, service and infrastructure unset and does not hook HandleCreated, so no
        /// automatic check runs for a panel built this way.
        /// </summary>
        private MSServiceStatusPanel()
        {
            InitializeComponent();

            //--------
            this.SetControls();
            //--------
        }

        /// <summary>
        /// Adding the panel to the container lets the container dispose it together with its other
        /// components.
        /// </summary>
        private MSServiceStatusPanel(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();

            //--------
            this.SetControls();
            //--------
        }

        /// <summary>
        /// Konstruktor panelu.
        /// </summary>
        /// <param name="infrastructure">Infrastructura designeru</param>
        /// <param name="domainName">Specifická doména</param>
        /// <param name="serviceName">Název služby</param>
        public MSServiceStatusPanel(string domainName, string serviceName, DesignerInfrastructure Infrastructure)
        {
            // Order matters: the controls must exist before SetControls configures them, and
            // infrastructure must be assigned before SetControls reads localized captions and
            // before LoadLastState paints the cached state; the returned state is discarded here
            // and read again when the handle is created.
            InitializeComponent();

            //--------
            this.domainName = domainName;
            this.serviceName = serviceName;
            this.infrastructure = Infrastructure;

            SetControls();
            LoadLastState();

            // The automatic check waits for a handle because the worker thread marshals through
            // Invoke, which needs one; if the handle is ever recreated the check runs again.
            HandleCreated += MSServiceStatusPanel_HandleCreated;
        }

        /// <summary>
        /// Po vytvoření handle se zkontroluje stav služby
        /// </summary>
        private void MSServiceStatusPanel_HandleCreated(object sender, EventArgs e)
        {
            CheckStateAfterStart();
        }

        /// <summary>
        /// Kontrola stavu sužby pokud je to třeba
        /// </summary>
        private void CheckStateAfterStart()
        {
            // Guards direct calls made before a handle exists.
            if (!IsHandleCreated)
            {
                return;                
            }

            //Deaktivace kontroly
            this.btnServiceCheck.Enabled = false;

            try
            {
                // Reads the cache again and repaints it, so what is shown matches the state chosen
                // below.
                ServiceState serviceStatus = LoadLastState();
                switch (serviceStatus)
                {
                    case ServiceState.ENABLED:
                        this.btnActivateService.Visible = false;
                        break;

                    case ServiceState.DISABLED:
                        this.btnActivateService.Visible = true;
                        break;

                    case ServiceState.UNCHECKED:
                        // Credentials are filled on the UI thread before the thread starts, so the
                        // worker reads fields that are already complete.
                        this.CheckParameters();
                        // A plain Thread leaves IsBackground false, so a pending web call keeps
                        // the process alive until it returns.
                        Thread thread = new Thread(new ThreadStart(this.CheckServiceInThread));
                        thread.Start();
                        break;
                }
                // This runs before any UI work of the worker: the worker's first Invoke blocks
                // until this handler returns, so for UNCHECKED OnChangeState fires once here and
                // again later with the result.
                this.State = serviceStatus;
            }
            catch (Exception ex)
            {
                // A failure is only logged; the finally block still re-enables the check button.
                ProtocolSender.Instance.LogException(ex, this.infrastructure, this.serviceName);
            }
            finally
            {
                //Aktivace kontroly
                this.btnServiceCheck.Enabled = true;
            }
        }
        /// <summary>
        /// Worker-thread counterpart of CheckServiceStatus. It never touches controls directly,
        /// using the Update helpers or an Invoke of ResultMethod with a numeric result code, and
        /// each of those calls blocks until the UI thread has run it.
        /// </summary>
        private void CheckServiceInThread()
        {
            try
            {
                // This disable takes effect after CheckStateAfterStart's finally block has
                // re-enabled the button, so the button stays disabled while the check runs.
                this.UpdateControlEnabled(this.btnServiceCheck, false);
                this.UpdateControlText(this.lblServiceStatus, this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceCheckInProgress));
                // Any missing value ends the check without a network call; the state is saved as
                // UNCHECKED and the label shows the not-verified text.
                if (string.IsNullOrEmpty(this.serviceName) ||
                    string.IsNullOrEmpty(this.domainName) ||
                    string.IsNullOrEmpty(this.serverUser) ||
                    string.IsNullOrEmpty(this.serverPassword))
                {
                    this.UpdateControlBackColor(this, Color.FromKnownColor(KnownColor.ActiveBorder));
                    this.UpdateControlText(this.lblServiceStatus, this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotVerified));
                    this.UpdateLastState(ServiceState.UNCHECKED);
                    this.UpdateControlEnabled(this.btnServiceCheck, true);
                }
                else
                {
                    ExchangeLogin inshopService = new ExchangeLogin();
                    string serverAddress = this.domainName.TrimEnd('/');
                    serverAddress = serverAddress.StartsWith("http://") || serverAddress.StartsWith("https://") ? serverAddress : "http://" + serverAddress;
                    // With a CookieContainer set, cookies returned by the SimpleLogin response are
                    // sent with the following GetModuleStatus call on the same proxy.
                    inshopService.CookieContainer = new System.Net.CookieContainer();
                    serverAddress = serverAddress + "/inshop/webservices/exchange.asmx";
                    inshopService.Url = serverAddress;	
                    RequestResult result = inshopService.SimpleLogin(this.serverUser, this.serverPassword, "1");

                    // A false Result means the login was refused, which maps to result code 4
                    // below.
                    if (result.Result) //Testuje správnost přihlašovacích údajů
                    {
                        if (inshopService != null)
                        {
                            // The remote status decides both the persisted state and the result
                            // code passed to ResultMethod: ENABLED gives 1 and DISABLED gives 2.
                            ModuleStatus moduleStatus = inshopService.GetModuleStatus(this.serviceName);
                            switch (moduleStatus.Status)
                            {
                                case EnumModuleStatus.ENABLED:
                                    this.UpdateControlBackColor(this, Color.LightGreen);
                                    this.UpdateLastState(ServiceState.ENABLED);
                                    try
                                    {                                        
                                        // Invoke runs ResultMethod on the UI thread with a boxed
                                        // 1; if Invoke throws InvalidOperationException,
                                        // ResultMethod is called directly on this worker thread.
                                        this.Invoke(new resultDelegate(ResultMethod), new object[] { 1 });
                                    }
                                    catch (InvalidOperationException)
                                    {
                                        ResultMethod(1);
                                    }
                                    break;

                                case EnumModuleStatus.DISABLED:
                                    this.UpdateControlBackColor(this, Color.Salmon);
                                    this.UpdateLastState(ServiceState.DISABLED);
                                    try
                                    {                                        
                                        this.Invoke(new resultDelegate(ResultMethod), new object[] { 2 });
                                    }
                                    catch (InvalidOperationException)
                                    {
                                        ResultMethod(2);
                                    }
                                    break;

                                // Any other status is only logged: no state is saved, the label
                                // keeps the in-progress text and the check button stays disabled.
                                default:
                                    ProtocolSender.Instance.LogEvent("Byl zaznamenám jiný stav než EnumModuleStatus.ENABLED, DISABLED");
                                    break;
                            }
                        }
                        else
                        {
                            this.UpdateControlBackColor(this, Color.FromKnownColor(KnownColor.ActiveBorder));
                            this.UpdateLastState(ServiceState.UNCHECKED);
                            this.Invoke(new resultDelegate(ResultMethod), new object[] { 3 });
                        }
                    }
                    else
                    {
                        // Refused login: the neutral colour and UNCHECKED are saved, and code 4
                        // shows the not-activated text with the activation button; an
                        // InvalidOperationException from this Invoke goes to the general catch
                        // below.
                        this.UpdateControlBackColor(this, Color.FromKnownColor(KnownColor.ActiveBorder));
                        this.UpdateLastState(ServiceState.UNCHECKED);
                        this.Invoke(new resultDelegate(ResultMethod), new object[] { 4 });
                    }
                }
            }
            catch (SoapException exception)
            {
                // A SOAP fault means the server answered but the call failed; it is recorded as
                // UNCHECKED with code 5, and if Invoke fails the same display is attempted through
                // the helpers, whose own failures are swallowed.
                this.UpdateControlBackColor(this, Color.FromKnownColor(KnownColor.ActiveBorder));
                this.UpdateLastState(ServiceState.UNCHECKED);
                try
                {                   
                    this.Invoke(new resultDelegate(ResultMethod), new object[] { 5 });
                }
                catch (InvalidOperationException)
                {
                    try
                    {
                        this.UpdateControlText(this.lblServiceStatus, this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActivated));
                        this.UpdateControlVisible(this.btnActivateService, true);
                        this.UpdateControlEnabled(this.btnServiceCheck, true);
                    }
                    catch { }
                }
                ProtocolSender.Instance.LogException(exception, this.infrastructure, "Na '" + this.domainName + "' není aktivována webová služba pro '" + this.serviceName + "'");
            }
            catch (System.Net.WebException exception)
            {
                // Transport failures such as an unreachable or wrong address land here; besides
                // the code 5 display, a dialog is shown from this worker thread before the
                // exception is logged.
                this.UpdateControlBackColor(this, Color.FromKnownColor(KnownColor.ActiveBorder));
                this.UpdateLastState(ServiceState.UNCHECKED);
                try
                {
                    this.Invoke(new resultDelegate(ResultMethod), new object[] { 5 });
                }
                catch (InvalidOperationException)
                {
                    try
                    {
                        this.UpdateControlText(this.lblServiceStatus, this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActivated));
                        this.UpdateControlVisible(this.btnActivateService, true);
                        this.UpdateControlEnabled(this.btnServiceCheck, true);
                    }
                    catch { }
                }
                StandardHTMLDialog.Show(this.infrastructure.LanguageManager.GetString(GettextConstants.ApplicationTitle), this.infrastructure.LanguageManager.GetString(GettextConstants.ShopServerCannotBeChecked), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ProtocolSender.Instance.LogException(exception, this.infrastructure, "Na '" + this.domainName + "' nemají v manažeru správně zadanou adresu s www, protože používají přesměrování.'");
            }
            catch (Exception exception)
            {
                // Any other failure follows the code 5 path and is logged with only the service
                // name as context.
                this.UpdateControlBackColor(this, Color.FromKnownColor(KnownColor.ActiveBorder));
                this.UpdateLastState(ServiceState.UNCHECKED);
                try
                {
                    this.Invoke(new resultDelegate(ResultMethod), new object[] { 5 });
                }
                catch (InvalidOperationException)
                {
                    try
                    {
                        this.UpdateControlText(this.lblServiceStatus, this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActivated));
                        this.UpdateControlVisible(this.btnActivateService, true);
                        this.UpdateControlEnabled(this.btnServiceCheck, true);
                    }
                    catch { }
                }
                ProtocolSender.Instance.LogException(exception, this.infrastructure, this.serviceName);
            }
        }

        #region Asynchronní ovládání vlastnosti komponent

        /// <summary>
        /// UpdateControlVisible reuses UpdateEnabledDelegate because it has the same (Control,
        /// bool) signature.
        /// </summary>
        private delegate void UpdateEnabledDelegate(Control control, bool value);
        private delegate void UpdateStateDelegate(ServiceState value);
        private delegate void UpdateTextDelegate(Control control, string value);
        private delegate void UpdateColorDelegate(Control control, Color value);
        private delegate void resultDelegate(object o);

        /// <summary>
        /// Off the UI thread the helper re-invokes itself on the control's thread, where
        /// InvokeRequired is false and the property is set; Invoke is synchronous, so the worker
        /// waits for the change.
        /// </summary>
        private void UpdateControlEnabled(Control control, bool value)
        {
            if (control.InvokeRequired)
                control.Invoke(new UpdateEnabledDelegate(this.UpdateControlEnabled), control, value);
            else
                control.Enabled = value;
        }
        /// <summary>
        /// Same self-reinvoking pattern as UpdateControlEnabled, applied to Visible.
        /// </summary>
        private void UpdateControlVisible(Control control, bool value)
        {
            if (control.InvokeRequired)
                control.Invoke(new UpdateEnabledDelegate(this.UpdateControlVisible), control, value);
            else
                control.Visible = value;
        }
        /// <summary>
        /// Same pattern for Text.
        /// </summary>
        private void UpdateControlText(Control control, string value)
        {
            if (control.InvokeRequired)
                control.Invoke(new UpdateTextDelegate(this.UpdateControlText), control, value);
            else
                control.Text = value;
        }
        /// <summary>
        /// Tests the panel rather than a control and routes to SaveLastState, so the config write
        /// and OnChangeState both happen on the UI thread.
        /// </summary>
        private void UpdateLastState(ServiceState value)
        {
            if (this.InvokeRequired)
                this.Invoke(new UpdateStateDelegate(this.SaveLastState), value);
            else
                this.SaveLastState(value);
        }
        /// <summary>
        /// Same pattern for BackColor; the worker passes the panel itself as the control.
        /// </summary>
        private void UpdateControlBackColor(Control control, Color value)
        {
            if (control.InvokeRequired)
                control.Invoke(new UpdateColorDelegate(this.UpdateControlBackColor), control, value);
            else
                control.BackColor = value;
        }

        #endregion Asynchronní ovládání vlastnosti komponent

        /// <summary>
        /// Nastavuje vlastnost btnServiceCheckEnabled v threadu
        /// <param name="value">Nová hodnota</param>
        /// </summary>
        private void setBtnServiceCheckEnabled(bool value)
        {
            // Goes through UpdateControlEnabled, so it can be called from either thread.
            UpdateControlEnabled(this.btnServiceCheck, value);
        }
        /// <summary>
        /// Aktualizuje zobrazení stavu, pokud byla služby volána.
        /// </summary>
        /// <param name="resultNumber">
        /// Označení stavu služby posílané delagátem.
        /// 1 - Služba je zapnnuta
        /// 2 - Služba je vypnuta
        /// 3 - Služba nevrátila naplánovaný systémem
        /// 4 - Nepovedlo se přihlášení
        /// 5 - Služba nemá spuštěnou webovu službu
        /// </param>
        private void ResultMethod(object resultNumber)
        {
            // Callers pass a boxed int through object[], so for Invoke(..., new object[] { 1 })
            // the test succeeds and case 1 runs; any non-int argument gets the failure display.
            if (resultNumber is int)
            {
                // Integers outside 1 to 5 match no case and leave the controls unchanged.
                switch ((int)resultNumber)
                {
                    case 1:
                        // Only the enabled case hides the activation button; every other case
                        // shows it.
                        this.lblServiceStatus.Text = this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceActive);
                        this.btnActivateService.Visible = false;
                        this.btnServiceCheck.Enabled = true;
                        break;

                    case 2:
                        this.lblServiceStatus.Text = this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActive);
                        this.btnActivateService.Visible = true;
                        this.btnServiceCheck.Enabled = true;
                        break;

                    // Codes 3, 4 and 5 produce the same display; the caller has already set the
                    // neutral colour and saved UNCHECKED for each.
                    case 3:
                        this.lblServiceStatus.Text = this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActivated);
                        this.btnActivateService.Visible = true;
                        this.btnServiceCheck.Enabled = true;
                        break;

                    case 4:
                        this.lblServiceStatus.Text = this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActivated);
                        this.btnActivateService.Visible = true;
                        this.btnServiceCheck.Enabled = true;
                        break;

                    case 5:
                        this.lblServiceStatus.Text = this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActivated);
                        this.btnActivateService.Visible = true;
                        this.btnServiceCheck.Enabled = true;
                        break;
                }
            }
            else
            {
                // A non-int argument is treated like codes 3 to 5.
                this.lblServiceStatus.Text = this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActivated);
                this.btnActivateService.Visible = true;
                this.btnServiceCheck.Enabled = true;
            }
        }
        /// <summary>
        /// Načte z konfigu poslední stav pro danou službu a doménu.
        /// </summary>			
        private ServiceState LoadLastState()
        {
            try
            {
                // Without both names no config key can be built, so the panel is painted neutral
                // and reported as UNCHECKED without reading the config; the label is left
                // unchanged.
                if (string.IsNullOrEmpty(serviceName) || string.IsNullOrEmpty(domainName))
                {
                    this.BackColor = Color.FromKnownColor(KnownColor.ActiveBorder);
                    return ServiceState.UNCHECKED;
                }


                // Reads the value stored by SaveLastState under the class-named section and the
                // "domain.service" key.
                object serviceStatus = this.infrastructure.SQLConfig.ReadValue(string.Format(CONFIG_STATUS_SECTION_NAME, GetType().Name), string.Format(CONFIG_STATUS_DOMAIN_SERVICE_KEY, domainName, serviceName));
                // A missing value means no state was ever saved; the neutral colour is set and the
                // method falls through to return UNCHECKED.
                if (serviceStatus == null)
                {
                    this.BackColor = Color.FromKnownColor(KnownColor.ActiveBorder);
                }
                else if (serviceStatus is int)
                {
                    // Only a boxed int is accepted, and it unboxes directly to the int-based enum.
                    // A stored 7 is cast without error, matches no case, is returned as it is and
                    // matches no case in CheckStateAfterStart either, so no check starts.
                    ServiceState status = (ServiceState)serviceStatus;
                    switch (status)
                    {
                        case ServiceState.ENABLED://Služuba je zapnuta
                            this.BackColor = Color.LightGreen;
                            // The label is set only for ENABLED and DISABLED; for UNCHECKED it
                            // keeps its current text.
                            this.lblServiceStatus.Text = this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceActive);
                            break;

                        case ServiceState.DISABLED://Služba je vypnuta
                            this.BackColor = Color.Salmon;
                            this.lblServiceStatus.Text = this.infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActive);
                            break;

                        case ServiceState.UNCHECKED://Služba nebyla zkontrolována
                            this.BackColor = Color.FromKnownColor(KnownColor.ActiveBorder);
                            break;
                    }
                    return (ServiceState)serviceStatus;
                }
                return ServiceState.UNCHECKED;
            }
            catch (Exception ex)
            {

                // A read failure is logged and reported as UNCHECKED, which makes
                // CheckStateAfterStart run the remote check.
                ProtocolSender.Instance.LogException(ex, this.infrastructure, this.serviceName);
                return ServiceState.UNCHECKED;
            }
        }

        /// <summary>
        /// Zapíše do infrastruktury poslední stav pro získanou službu a doménu.
        /// </summary>
        private void SaveLastState(ServiceState serviceState)
        {
            try
            {
                // The write is skipped without both names, but State is still assigned and
                // OnChangeState still raised.
                if (!string.IsNullOrEmpty(serviceName) && !string.IsNullOrEmpty(domainName))
                {
                    // Stored as an int, the form LoadLastState expects when it reads the value
                    // back.
                    this.infrastructure.SQLConfig.WriteValue(string.Format(CONFIG_STATUS_SECTION_NAME, GetType().Name), string.Format(CONFIG_STATUS_DOMAIN_SERVICE_KEY, domainName, serviceName), (int)serviceState);
                }

                //Nastavení aktuálního stavu
                State = serviceState;

            }
            catch (Exception ex)
            {
                // If WriteValue throws, the State assignment after it is skipped, so no change
                // event is raised.
                ProtocolSender.Instance.LogException(ex, this.infrastructure, this.serviceName);
            }
        }

        /// <summary>
        /// Nastaví ovládací prvky na Panelu
        /// </summary>
        private void SetControls()
        {
            //Nastavení Panelu
            this.Height = 30;
            // The neutral colour stands for the unchecked state everywhere in this panel.
            this.BackColor = Color.FromKnownColor(KnownColor.ActiveBorder);
            // The Resize handler keeps both buttons right-aligned; the anchor below stretches the
            // panel horizontally with its parent, which raises Resize.
            this.Resize += MSServiceStatusPanel_Resize;
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));

            //Nastavení label
            this.lblServiceStatus.Left = 7;
            // The label sits at a fixed offset at the left, with the buttons placed to its right
            // by the Resize handler.
            this.lblServiceStatus.Top = 7;
            this.lblServiceStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);

            this.Controls.Add(this.lblServiceStatus);

            //Nastavení Button
            this.btnServiceCheck.Width = this.btnServiceCheck.PreferredSize.Width;
            this.btnServiceCheck.Height = this.btnServiceCheck.PreferredSize.Height;
            this.btnServiceCheck.Top = 3;
            this.btnServiceCheck.Click += new System.EventHandler(this.btnServiceCheck_Click);
            this.btnServiceCheck.Text  = infrastructure.LanguageManager.GetString(3531);


            this.Controls.Add(this.btnServiceCheck);


            //Nastavení Button
            btnActivateService.Text = infrastructure.LanguageManager.GetString(3542);
            // The caption is assigned before sizing, so PreferredSize reflects the localized text.
            this.btnActivateService.Width = btnActivateService.PreferredSize.Width;
            this.btnActivateService.Height = btnActivateService.PreferredSize.Height;
            this.btnActivateService.Top = 3;
            this.btnActivateService.Click += new System.EventHandler(this.btnActivateService_Click);
            // Initially visible; CheckStateAfterStart and ResultMethod hide it once the module is
            // known to be enabled.
            this.btnActivateService.Visible = true;


            this.Controls.Add(this.btnActivateService);


            //Nastavení pozic tlačítek
            this.btnServiceCheck.BringToFront();
            // Called last, so the activation button ends up above the check button in the z-order.
            this.btnActivateService.BringToFront();

        }

        /// <summary>
        /// Kontroluje stav dané služby na zadané doméně
        /// </summary>
        private void CheckServiceStatus()
        {
            // Synchronous UI-thread counterpart of CheckServiceInThread. It builds the same
            // service URL and sets controls and state directly, and the window stays blocked until
            // the web calls return.
            try
            {
                if (string.IsNullOrEmpty(this.serviceName) ||
                    string.IsNullOrEmpty(this.serverPassword) ||
                    string.IsNullOrEmpty(this.serverUser) ||
                    string.IsNullOrEmpty(this.domainName))
                {
                    this.BackColor = Color.FromKnownColor(KnownColor.ActiveBorder);
                    this.lblServiceStatus.Text = infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotVerified);
                    // Called on the UI thread, so SaveLastState is used directly instead of
                    // UpdateLastState.
                    this.SaveLastState(ServiceState.UNCHECKED);
                    this.btnServiceCheck.Enabled = true;
                }
                else
                {
                    ExchangeLogin inshopService = new ExchangeLogin();
                    string serverAddress = this.domainName.TrimEnd('/');
                    serverAddress = serverAddress.StartsWith("http://") || serverAddress.StartsWith("https://") ? serverAddress : "http://" + serverAddress;
                    inshopService.CookieContainer = new System.Net.CookieContainer();				
                    serverAddress = serverAddress + "/inshop/webservices/exchange.asmx";
                    inshopService.Url = serverAddress;										
                    // Blocks the UI thread until the server answers or the call fails.
                    RequestResult result = inshopService.SimpleLogin(this.serverUser, this.serverPassword, "1");

                    if (result.Result) //Testuje správnost přihlašovacích údajů
                    {
                        ModuleStatus moduleStatus = inshopService.GetModuleStatus(this.serviceName);

                        // Statuses other than ENABLED and DISABLED change nothing here: the label
                        // keeps the in-progress text and no state is saved.
                        switch (moduleStatus.Status)
                        {
                            case EnumModuleStatus.ENABLED:
                                this.BackColor = Color.LightGreen;
                                this.lblServiceStatus.Text = infrastructure.LanguageManager.GetString(GettextConstants.ServiceActive);
                                this.SaveLastState(ServiceState.ENABLED);
                                this.btnActivateService.Visible = false;
                                break;

                            case EnumModuleStatus.DISABLED:
                                this.BackColor = Color.Salmon;
                                this.lblServiceStatus.Text = infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActive);
                                this.SaveLastState(ServiceState.DISABLED);
                                this.btnActivateService.Visible = true;
                                break;
                        }
                    }
                    else
                    {
                        // Refused login: the state is saved as UNCHECKED, and here the activation
                        // button is hidden.
                        this.lblServiceStatus.Text = infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActivated);
                        this.BackColor = Color.FromKnownColor(KnownColor.ActiveBorder);
                        this.SaveLastState(ServiceState.UNCHECKED);
                        this.btnActivateService.Visible = false;
                    }
                }
            }
            catch (SoapException exception)
            {
                // SOAP fault: shown as not activated, saved as UNCHECKED and logged with the
                // domain and service names.
                this.lblServiceStatus.Text = infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActivated);
                this.BackColor = Color.FromKnownColor(KnownColor.ActiveBorder);
                this.SaveLastState(ServiceState.UNCHECKED);
                this.btnActivateService.Visible = true;
                ProtocolSender.Instance.LogException(exception, this.infrastructure, "Na '" + this.domainName + "' není aktivována webová služba pro '" + this.serviceName + "'");
            }
            catch (System.Net.WebException exception)
            {
                // Transport failure: besides the not-activated display, an informational dialog is
                // shown before logging.
                this.lblServiceStatus.Text = infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActivated);
                this.BackColor = Color.FromKnownColor(KnownColor.ActiveBorder);
                this.SaveLastState(ServiceState.UNCHECKED);
                this.btnActivateService.Visible = true;
                StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(GettextConstants.ApplicationTitle), infrastructure.LanguageManager.GetString(GettextConstants.ShopServerCannotBeChecked), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ProtocolSender.Instance.LogException(exception, this.infrastructure, "Na '" + this.domainName + "' nemají v manažeru správně zadanou adresu s www, protože používají přesměrování.'");
            }
            catch (Exception exception)
            {
                // Unexpected failure: a message box reports an unknown status, then the panel
                // falls back to the not-activated display.
                MessageBox.Show(infrastructure.LanguageManager.GetString(GettextConstants.ServiceStatusUnknown), infrastructure.LanguageManager.GetString(GettextConstants.ApplicationTitle));
                this.lblServiceStatus.Text = infrastructure.LanguageManager.GetString(GettextConstants.ServiceNotActivated);
                this.BackColor = Color.FromKnownColor(KnownColor.ActiveBorder);
                this.SaveLastState(ServiceState.UNCHECKED);
                this.btnActivateService.Visible = true;                
                ProtocolSender.Instance.LogException(exception, this.infrastructure, this.serviceName);
            }
        }

        /// <summary>
        /// Zkontroluje aně zda jsou zadány parametry panelu, služby, uživatel a heslo.
        /// </summary>
        private void CheckParameters()
        {
            try
            {
                // Without infrastructure nothing is filled, and the checks report the not-verified
                // state.
                if (this.infrastructure != null)
                {
                    // The section name depends on the warehouse index: index 2 gives
                    // "Shop.Connection.2".
                    String configSection = "Shop.Connection." + this.infrastructure.WarehouseIndex.ToString();
                    if (this.infrastructure.ConfigManager.SectionExists(configSection))
                    {
                        // Only empty fields are filled, so values set through the properties or
                        // the constructor take precedence over the config; a missing value leaves
                        // the field empty.
                        if (string.IsNullOrEmpty(this.domainName))
                        {
                            if (this.infrastructure.ConfigManager.ValueExists(configSection, "WWWAddress"))
                            {
                                this.domainName = this.infrastructure.ConfigManager.ReadValue(configSection, "WWWAddress");
                            }
                        }

                        if (string.IsNullOrEmpty(this.serverUser))
                        {
                            if (this.infrastructure.ConfigManager.ValueExists(configSection, "ServerUser"))
                            {
                                this.serverUser = this.infrastructure.ConfigManager.ReadValue(configSection, "ServerUser");
                            }
                        }

                        if (string.IsNullOrEmpty(this.serverPassword))
                        {
                            if (this.infrastructure.ConfigManager.ValueExists(configSection, "ServerPassword"))
                            {
                                this.serverPassword = this.infrastructure.ConfigManager.ReadValue(configSection, "ServerPassword");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, this.infrastructure, this.serviceName);
            }
        }

        /// <summary>
        /// Načte parametry a zkontroluje stav služby.
        /// </summary>
        private void CheckService()
        {
            try
            {
                // Disabled before the blocking check; the finally block re-enables it even if
                // CheckServiceStatus throws.
                btnServiceCheck.Enabled = false;
                this.CheckParameters();
                this.CheckServiceStatus();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, this.infrastructure, this.serviceName);
            }
            finally
            {
                this.btnServiceCheck.Enabled = true;
            }
        }

        /// <summary>
        /// Po změně velikosti panelu (při použití AutoSize)
        /// Změní se poloha tlačítek.
        /// </summary>
        private void MSServiceStatusPanel_Resize(object sender, EventArgs e)
        {
            // Right-aligns both buttons with 4-pixel gaps: with a panel width of 400, a check
            // button 90 wide and an activation button 100 wide, the lefts are 400 - 94 = 306 and
            // 306 - 104 = 202. The activation button keeps its slot even while hidden.
            this.btnServiceCheck.Left = this.Width - (this.btnServiceCheck.Width + 4);
            this.btnActivateService.Left = this.btnServiceCheck.Left - (this.btnActivateService.Width + 4);
        }

        /// <summary>
        /// Po stisknutí tlačítka pro spuštění se zkontroluje služba na aktuální doméně.
        /// </summary>
        private void btnServiceCheck_Click(object sender, EventArgs e)
        {
            // The in-progress text and the disabled button are set before the blocking check
            // starts.
            this.lblServiceStatus.Text = infrastructure.LanguageManager.GetString(GettextConstants.ServiceCheckInProgress);
            this.btnServiceCheck.Enabled = false;

            WaitFormHelper waitForm = null;

            try
            {
                waitForm = new WaitFormHelper(this.infrastructure, false);
                waitForm.SetInfoLabel(infrastructure.LanguageManager.GetString(GettextConstants.VerifyingService));
                waitForm.SetProgressBarMaxValue(100);
                waitForm.Show();

                // The progress bar is set to a fixed halfway value and is not updated during the
                // check.
                waitForm.SetProgressBarValue(50);

                this.CheckService();

                waitForm.Hide();
                waitForm.Dispose();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, this.infrastructure, this.serviceName);

                if (waitForm != null)
                    waitForm.Dispose();
            }
            finally
            {
                // The button is re-enabled whether the check succeeded, failed or was logged.
                this.btnServiceCheck.Enabled = true;
                if (waitForm != null)
                    waitForm.Dispose();
            }
        }

        /// <summary>
        /// Otevře formulář pro zažádání o aktivaci služby
        /// </summary>
        private void btnActivateService_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            try
            {
                // Picks one of four request addresses: the query carries ModuleName and/or
                // ShopDomain only for the names that are set, so a panel with both names sends
                // both parameters.
                if (string.IsNullOrEmpty(this.serviceName) && string.IsNullOrEmpty(this.domainName))
                    process.StartInfo.FileName = "http://www.modulestore.example/Specialni-moduly/Zadost-o-aktivaci-modulu/";

                else if (string.IsNullOrEmpty(this.serviceName) && !string.IsNullOrEmpty(this.domainName))
                    process.StartInfo.FileName = "http://www.modulestore.example/Specialni-moduly/Zadost-o-aktivaci-modulu/?ShopDomain=" + domainName;

                else if (!string.IsNullOrEmpty(this.serviceName) && string.IsNullOrEmpty(this.domainName))
                    process.StartInfo.FileName = "http://www.modulestore.example/Specialni-moduly/Zadost-o-aktivaci-modulu/?ModuleName=" + serviceName;

                else
                    process.StartInfo.FileName = "http://www.modulestore.example/Specialni-moduly/Zadost-o-aktivaci-modulu/?ModuleName=" + serviceName + "&ShopDomain=" + domainName;

                // Starting a Process with an address as FileName relies on the shell opening it
                // with the associated handler, such as the default browser.
                process.Start();
            }
            catch (Win32Exception)
            {
                // A Win32Exception typically means nothing could open the address; the dialog
                // shows the attempted address and the base form address so the user can open it by
                // hand.
                StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(GettextConstants.ApplicationTitle), 
                    string.Format(infrastructure.LanguageManager.GetString(GettextConstants.CannotOpenFile), process.StartInfo.FileName) + "<br>" +
                    "Požadovaný formulář je na adrese <a>http://www.modulestore.example/Specialni-moduly/Zadost-o-aktivaci-modulu/</a>", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            catch (Exception ex)
            {
                StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(GettextConstants.ApplicationTitle),
                    string.Format(infrastructure.LanguageManager.GetString(GettextConstants.CannotOpenFile), process.StartInfo.FileName) + "<br>" +
                    "Požadovaný formulář je na adrese <a>http://www.modulestore.example/Specialni-moduly/Zadost-o-aktivaci-modulu/</a>", MessageBoxButtons.OK, MessageBoxIcon.Stop);
               ProtocolSender.Instance.LogException(ex, this.infrastructure, this.serviceName + "\npr.StartInfo.FileName: " + process.StartInfo.FileName);
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; the child controls are disposed by
            // the base Control.Dispose through the Controls collection.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the three controls with placeholder captions; they are not added to the panel
        /// here, because SetControls adds, captions and positions them.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblServiceStatus = new System.Windows.Forms.Label();
            this.btnServiceCheck = new System.Windows.Forms.Button();
            this.btnActivateService = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblServiceStatus
            // 
            this.lblServiceStatus.AutoSize = true;
            this.lblServiceStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblServiceStatus.Location = new System.Drawing.Point(0, 0);
            this.lblServiceStatus.Name = "lblServiceStatus";
            this.lblServiceStatus.Size = new System.Drawing.Size(100, 23);
            this.lblServiceStatus.TabIndex = 0;
            this.lblServiceStatus.Text = "Stav služby";
            // 
            // btnServiceCheck
            // 
            this.btnServiceCheck.Location = new System.Drawing.Point(0, 0);
            this.btnServiceCheck.Name = "btnServiceCheck";
            this.btnServiceCheck.Size = new System.Drawing.Size(75, 23);
            this.btnServiceCheck.TabIndex = 0;
            this.btnServiceCheck.Text = "Service Check";
            this.btnServiceCheck.UseVisualStyleBackColor = true;
            // 
            // btnActivateService
            // 
            this.btnActivateService.Location = new System.Drawing.Point(0, 0);
            this.btnActivateService.Name = "btnActivateService";
            this.btnActivateService.Size = new System.Drawing.Size(75, 23);
            this.btnActivateService.TabIndex = 0;
            this.btnActivateService.Text = "Activate Service";
            this.btnActivateService.UseVisualStyleBackColor = true;
            this.ResumeLayout(false);

        }
        #endregion

    }
}
