/*
 * Hosts one MainExchanger at a time and turns its events into rows in a progress grid and a
 * position on a progress bar. A caller first creates the exchanger with one of the InitCore
 * overloads, either directly or through InitImportFromES or InitImportFrom3. It then sets the
 * properties that pass through to the exchanger's UserData, picks ExchangeMethod and calls
 * RunActionAsync. While the exchange runs, the exchanger calls back in a fixed pattern:
 * OnBeforeAction creates the action rows and sizes the bar, OnInitAction and OnNextAction add
 * subaction rows, the progress events update them, and the finish events set images and move the
 * bar. Completion, or a licence refusal for upload and synchronisation, reaches callers as a
 * ResultData through OnCompletedAction. The instances share one static language manager, and the
 * _ActionRunning and _CancelPanding flags coordinate cancelling with the run state.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Warehouses;
using Quaretix.InShop.Global;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.DataTransfer;

#endregion

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Some settings live on the control itself: UserName, Password, StoreRoom, InputDir,
    /// ConfigPath, ConfigManager, ExchangeMethod and the cancel flags. Almost every other property
    /// reads or writes the current exchanger's UserData, so those values belong to whichever
    /// exchanger the last InitCore call created.
    /// </summary>
    public class ExchangeClientControl : System.Windows.Forms.Control
    {
        #region PrivateDatas

        /// <summary>
        /// Backing delegate for OnProgressChanged. _Exchanger_ProgressChanged invokes it with this
        /// control as the sender in place of the exchanger.
        /// </summary>
        private System.EventHandler<System.ComponentModel.ProgressChangedEventArgs> _OnProgressChanged;

        /// <summary>
        /// Holds the answer from ConfirmCancelOperation the last time the cancel button path asked
        /// for one.
        /// </summary>
        private bool _Cancel;
        /// <summary>
        /// Read by ConfirmCancelOperation. When it equals BROKEN_LICENCE, cancelling goes ahead
        /// without the confirmation dialog.
        /// </summary>
        public EnumFinishState finishState;

        #region CompleteAction

        /// <summary>
        /// Each result carries a LocalizableDescription that points at a resource key in
        /// ProgressGridStrings. The numeric values follow the declaration order, from ERROR as 0 to
        /// COMPLETED as 3.
        /// </summary>
        [Serializable]
        public enum EnumExchangeResult
        {
            [LocalizableDescription("IDS_LABELRESULT_ERROR", typeof (ProgressGridStrings))] ERROR,
            [LocalizableDescription("IDS_LABELRESULT_COMPLETEDWITHERRORS", typeof (ProgressGridStrings))] COMPLETEDWITHERRORS,

            [LocalizableDescription("IDS_LABELRESULT_CANCELED", typeof (ProgressGridStrings))] CANCELED,

            [LocalizableDescription("IDS_LABELRESULT_COMPLETED", typeof (ProgressGridStrings))] COMPLETED
        };

        /// <summary>
        /// The handler receives the same ResultData object the sender built. It comes either from
        /// the exchanger's completion or from a BROKEN_LICENCE result made by
        /// LicenceRestrictionsBroken.
        /// </summary>
        public delegate void CompletedAction(ResultData Args);

        /// <summary>
        /// Backing delegate for OnCompletedAction. _Exchanger_onExchangeCompleted invokes it
        /// without a try block, so a handler's exception goes back to the exchanger.
        /// LicenceRestrictionsBroken catches and logs such exceptions.
        /// </summary>
        private CompletedAction _OnCompletedAction;

        public event CompletedAction OnCompletedAction
        {
            add { _OnCompletedAction = (CompletedAction) Delegate.Combine(_OnCompletedAction, value); }
            remove { _OnCompletedAction = (CompletedAction) Delegate.Remove(_OnCompletedAction, value); }
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private ImageList progressImages;
        private Panel panel;
        private ProgressBar progressBar;
        private Button btnCancel;
        /// <summary>
        /// InitializeComponent does not create this grid. The constructor builds it after the
        /// language manager is ready, so it stays null only while InitializeComponent is running.
        /// </summary>
        private Quaretix.InShop.ProgressGrid progressGrid;
        private Designer.Languages.LanguageManager langManager;
        private bool _ImportFromInshop3 = false;
        private XmlDocument _ImportCSVSchema = null;
        private DataGrid errorGrid;
        private string _UserName = null;
        private string _Password = null;
        private string _TxtTransformType = null;
        private EnumExchangeFile _ExportTypeFile;
        private bool _SuppressErrorMessage = false;
        private string _DestDir;
        private string _InputDir;
        private string _StoreRoom;
        /// <summary>
        /// With no explicit setting, RunActionAsync runs a synchronisation, which goes through the
        /// licence check first.
        /// </summary>
        private EnumExchangeMethod _ExchangeMethod = EnumExchangeMethod.SYNCHRONISATION;
        /// <summary>
        /// Stays null until an InitCore overload runs. Each later InitCore replaces it with a new
        /// exchanger.
        /// </summary>
        private MainExchanger _Exchanger = null;
        /// <summary>
        /// Counts the top-level actions finished in the current run. OnBeforeAction resets it to 0
        /// and OnFinishAction increments it and turns it into the bar position.
        /// </summary>
        private int ActionCursor = 0;
        private string _ConfigPath;
        private ConfigManager _ConfigManager;

        //--------------------
        //Callbacks to gui
        public delegate void SyncImportError(System.Data.DataTable ErrorTable);
        /// <summary>
        /// Raised by CallSyncImportError. It receives the error table exactly as the exchanger
        /// passed it.
        /// </summary>
        public event SyncImportError OnSyncImportError;

        //--------------------
        private ResultData _ResultData = null;
        /// <summary>
        /// When true, ConfirmCancelOperation answers Yes without showing any dialog.
        /// </summary>
        private bool _DisabledConfirmCancel = false;

        /// <summary>
        /// Built as part of the class's static initialisation, before the first control exists. If
        /// its constructor throws, the error surfaces as a TypeInitializationException on first use
        /// of the class.
        /// </summary>
        internal static InstanceInfoClass InstanceInfo = new InstanceInfoClass();

        /// <summary>
        /// Wraps the single LanguageManager shared by all controls. The grid, the action labels,
        /// getText and the licence messages all read from it.
        /// </summary>
        internal class InstanceInfoClass
        {
            private LanguageManager _LangManager = new LanguageManager();
            public InstanceInfoClass()
            {
                _LangManager.LanguageDirectory = Path.Combine(InshopInstaller.GetRoot(), "languages");
                LangManager.LoadLanguages();

                // Building the static InstanceInfo needs the languages directory under the
                // installer root and a working cs-CZ language. Otherwise it throws.
                if (!LangManager.SelectLanguage("cs-CZ"))
                    throw new Exception("Invalid lang");
            }
            /// <summary>
            /// Returns the same manager for the whole lifetime of the process. The constructor of
            /// ExchangeClientControl reloads and reselects its language on every new control.
            /// </summary>
            public Designer.Languages.LanguageManager LangManager
            {
                get { return _LangManager; }
            }
        }

        /// <summary>
        /// Starts as true, so ActionRunning reads true on a new control until a run completes or
        /// RunActionAsync refuses to start. StopExchange and the cancel button therefore act even
        /// before the first run.
        /// </summary>
        private bool _ActionRunning = true;

        #endregion

        public ExchangeClientControl()
            : base()
        {
            // Must run first because the grid created below is added into panel and takes
            // progressImages, and both are built here.
            InitializeComponent();

            // The shared static language manager is set up a second time here. An unavailable
            // cs-CZ language aborts construction.
            InstanceInfo.LangManager.LanguageDirectory = Path.Combine(InshopInstaller.GetRoot(), "languages");
            InstanceInfo.LangManager.LoadLanguages();

            if (!InstanceInfo.LangManager.SelectLanguage("cs-CZ"))
                throw new Exception("Invalid lang");


            // The grid is created after InitializeComponent because it needs the language manager.
            // It fills the panel and uses the shared image list.
            this.progressGrid = new Quaretix.InShop.ProgressGrid(InstanceInfo.LangManager);
            this.panel.Controls.Add(this.progressGrid);
            this.progressGrid.Dock = System.Windows.Forms.DockStyle.Fill;

            this.progressGrid.ImageList = this.progressImages;
        }

        /// <summary>
        /// Used only by CheckRestrictions, which may rewrite it to end in config.xml. The InitCore
        /// parameter of the same name does not set this property.
        /// </summary>
        public string ConfigPath
        {
            get { return _ConfigPath; }
            set { _ConfigPath = value; }
        }

        /// <summary>
        /// When set, CheckRestrictions uses this manager directly and never loads a config file
        /// from ConfigPath.
        /// </summary>
        public ConfigManager ConfigManager
        {
            get { return _ConfigManager; }
            set { _ConfigManager = value; }
        }

        public DataTransfer.SpecialImportProduct SpecialImportData
        {
            get { return _Exchanger.UserData.SpecialImportData; }
            set { _Exchanger.UserData.SpecialImportData = value; }
        }

        /// <summary>
        /// Empties the grid only. The bar keeps its Value and Maximum until the next OnBeforeAction
        /// sets them again.
        /// </summary>
        public void ClearProgress()
        {
            if (this.progressGrid != null)
            {
                this.progressGrid.Rows.Clear();
                this.progressGrid.Refresh();

            }
            
        }


        public bool ImportFromInshop3
        {
            get { return _Exchanger.UserData.ImportFromInshop3; }
            set { _Exchanger.UserData.ImportFromInshop3 = value; }
        }

        public string CSVImportPictureFile
        {
            get { return _Exchanger.UserData.CSVImportPictureFile; }
            set { _Exchanger.UserData.CSVImportPictureFile = value; }
        }

        public Designer.Filter Filter
        {
            get { return _Exchanger.UserData.Filter; }
            set { _Exchanger.UserData.Filter = value; }
        }

        public bool InsertImportDisabled
        {
            get { return _Exchanger.UserData.InsertDisabled; }
            set { _Exchanger.UserData.InsertDisabled = value; }
        }

        public TxtExportAttrs TxtExportAttrs
        {
            get { return _Exchanger.UserData.TxtExportAttribs; }
        }

        public XmlDocument ImportCSVSchema
        {
            get { return _Exchanger.UserData.ImportCSVSchema; }
            set { _Exchanger.UserData.ImportCSVSchema = value; }
        }

        /// <summary>
        /// The overload of InitCore that takes a user and password overwrites this value. The
        /// session-ID overload leaves it unchanged.
        /// </summary>
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        /// <summary>
        /// Read-only. Only InitCore with user and password sets it, and that call also copies it
        /// into MSRestrictions.
        /// </summary>
        public string Password
        {
            get { return _Password; }
        }


        public bool SendNewsLetter
        {
            get { return _Exchanger.UserData.SendNewsLetter; }
            set { _Exchanger.UserData.SendNewsLetter = value; }
        }

        public string ImportFileInfoPath
        {
            get { return _Exchanger.UserData.ImportFileInfoPath; }
            set { _Exchanger.UserData.ImportFileInfoPath = value; }
        }


        public string ImportFileRootDir
        {
            get { return _Exchanger.UserData.ImportFileRootDir; }
            set { _Exchanger.UserData.ImportFileRootDir = value; }
        }


        /// <summary>
        /// UserData stores the mode as an int and the property casts it both ways. An int that
        /// matches no named EnumImportMode member passes through unchanged.
        /// </summary>
        public EnumImportMode ForcedImportType
        {
            get { return (EnumImportMode) _Exchanger.UserData.ForcedImportType; }
            set { _Exchanger.UserData.ForcedImportType = (int) value; }
        }

        public bool CreateImportFileList
        {
            get { return _Exchanger.UserData.CreateImportFileList; }
            set { _Exchanger.UserData.CreateImportFileList = value; }
        }

        public bool ShowMailingPreview
        {
            get { return _Exchanger.UserData.WithPreview; }
            set { _Exchanger.UserData.WithPreview = value; }
        }

        public int IDSelectedlanguage
        {
            get { return _Exchanger.UserData.IDSelectedLanguage; }
            set { _Exchanger.UserData.IDSelectedLanguage = value; }
        }

        public string LanguageCode
        {
            get { return _Exchanger.UserData.LanguageCode; }
            set { _Exchanger.UserData.LanguageCode = value; }
        }


        public string TxtTransformAssembly
        {
            get { return _Exchanger.UserData.TxtTransformAssembly; }
            set { _Exchanger.UserData.TxtTransformAssembly = value; }
        }

        public string TxtTransformType
        {
            get { return _Exchanger.UserData.TxtTransformType; }
            set { _Exchanger.UserData.TxtTransformType = value; }
        }

        /// <summary>
        /// Hides or shows only the button. StopExchange and the public btnCancel_Click still cancel
        /// a run while the button is hidden.
        /// </summary>
        public bool VisibleCancelButton
        {
            get { return this.btnCancel.Visible; }
            set { this.btnCancel.Visible = value; }
        }

        public EnumExchangeFile ExportTypeFile
        {
            get { return (EnumExchangeFile) _Exchanger.UserData.ExportFileType; }
            set
            {
                // For example, TXT sets FilePathWithObjectDef to false, and every other value sets
                // it to true.
                _Exchanger.UserData.ExportFileType = (int) value;
                // Every export type except WithoutObjectDefinition writes file paths together with
                // the object definition.
                _Exchanger.UserData.FilePathWithObjectDef =
                    (value == EnumExchangeFile.TXT) ? false : true;
            }
        }

        /// <summary>
        /// When true, the licence dialogs are skipped and the BROKEN_LICENCE results carry the
        /// fixed Czech texts in place of the localized ones.
        /// </summary>
        public bool SuppressErrorMessage
        {
            get { return _SuppressErrorMessage; }
            set { _SuppressErrorMessage = value; }
        }

        public string ProtocolPath
        {
            get { return _Exchanger.UserData.ProtocolPath; }
            set { _Exchanger.UserData.ProtocolPath = value; }
        }

        public string DestDir
        {
            get { return _Exchanger.UserData.DestDir; }
            set { _Exchanger.UserData.DestDir = value; }
        }

        /// <summary>
        /// Kept on the control and read only when RunActionAsync starts ONLYIMPORT or
        /// IMPORTFROMESTOINSHOP. It can therefore be set at any time before the run, even before
        /// InitCore.
        /// </summary>
        public string InputDir
        {
            get { return _InputDir; }
            set { _InputDir = value; }
        }

        /// <summary>
        /// Public entry into the same confirm-and-cancel path as a click on the button, with this
        /// control passed as the sender.
        /// </summary>
        public void btnCancel_Click(EventArgs e)
        {
            this.btnCancel_Click(this, e);
        }

        /// <summary>
        /// Set by the overload of InitCore that takes a user and password, and copied from there
        /// into MSRestrictions. The session-ID overload does not touch it.
        /// </summary>
        public string StoreRoom
        {
            get { return _StoreRoom; }
            set { _StoreRoom = value; }
        }

        /// <summary>
        /// Write-only. The value goes straight into UserData and cannot be read back through this
        /// control.
        /// </summary>
        public string ServerPassword
        {
            set { _Exchanger.UserData.ServerPassword = value; }
        }

        public string ServerUser
        {
            get { return _Exchanger.UserData.ServerUser; }
            set { _Exchanger.UserData.ServerUser = value; }
        }

        public bool InShop3Emulation
        {
            get { return _Exchanger.UserData.InShop3Emulation; }
            set { _Exchanger.UserData.InShop3Emulation = value; }
        }

        /// <summary>
        /// UserData keeps an EnumExchangeMode, and the property exposes it as an int, casting in
        /// both directions.
        /// </summary>
        public int ExchangeMode
        {
            get { return (int) _Exchanger.UserData.ExchangeMode; }
            set { _Exchanger.UserData.ExchangeMode = (EnumExchangeMode) value; }
        }

        public DateTime DateFrom
        {
            get { return _Exchanger.UserData.From; }
            set { _Exchanger.UserData.From = value; }
        }

        public String ExchangeType
        {
            get { return _Exchanger.UserData.ExportType; }
            set { _Exchanger.UserData.ExportType = value; }
        }

        public int ExchangeTypeNum
        {
            get { return _Exchanger.UserData.ExportTypeNum; }
            set { _Exchanger.UserData.ExportTypeNum = value; }
        }

        public String ImportXmlSchema
        {
            get { return _Exchanger.UserData.ImportXmlDocument; }
            set { _Exchanger.UserData.ImportXmlDocument = value; }
        }

        public String XslInputDir
        {
            get { return this._Exchanger.UserData.XslInputDir; }
            set { this._Exchanger.UserData.XslInputDir = value; }
        }

        public String XslOutputDir
        {
            get { return this._Exchanger.UserData.XslOutputDir; }
            set { this._Exchanger.UserData.XslOutputDir = value; }
        }

        public String XslTransformationTemplateDir
        {
            get { return this._Exchanger.UserData.XslTransformationTemplatesDir; }
            set { this._Exchanger.UserData.XslTransformationTemplatesDir = value; }
        }

        public XslTransformationList XslTransformations
        {
            get
            {
                // The list is created on first read, so callers can add items without a null
                // check.
                if (_Exchanger.UserData.XslTransformations == null)
                    _Exchanger.UserData.XslTransformations = new XslTransformationList();
                return _Exchanger.UserData.XslTransformations;
            }
            set { _Exchanger.UserData.XslTransformations = value; }
        }

        public String ExportXmlSchema
        {
            get { return _Exchanger.UserData.ExportXmlDocument; }
            set { _Exchanger.UserData.ExportXmlDocument = value; }
        }

        public bool WithFiles
        {
            get { return _Exchanger.UserData.WithPictures; }
            set { _Exchanger.UserData.WithPictures = value; }
        }

        public bool CopyDownloadedXMLs
        {
            get { return _Exchanger.UserData.CopyDownloadedXMLs; }
            set { _Exchanger.UserData.CopyDownloadedXMLs = value; }
        }

        public string CopyDownloadedXMLsDestDir
        {
            get { return _Exchanger.UserData.CopyDownloadedXMLsDestDir; }
            set { _Exchanger.UserData.CopyDownloadedXMLsDestDir = value; }
        }


        #region MyRegion

        /// <summary>
        /// The IDSelectedlanguage value of 1 stays on UserData after the call. A caller that needs
        /// another language must set it again afterwards, because this check also needs an
        /// initialised exchanger.
        /// </summary>
        public bool SettingAlreadyExists()
        {
            // The language ID is forced to 1 before checking whether the accounting-system setting
            // exists.
            IDSelectedlanguage = 1;
            return _Exchanger.IsESEnabled();
        }

        /// <summary>
        /// Returns true when no dialog was needed or when the user closed the shown dialog with OK.
        /// Any other dialog result gives false.
        /// </summary>
        public bool InitImportFromES(string configPath)
        {
            ESSettings form = new ESSettings();

            form.ExControl = this;
            System.Windows.Forms.DialogResult dialogResult = DialogResult.OK;

            // The dialog is shown when RunForm requests it, when the data store test fails, or
            // when no accounting-system setting exists. Otherwise OK is assumed.
            if (form.RunForm(configPath))
            {
                dialogResult = form.ShowDialog(this);
            }
            else
            {
                if (!form.TestDataStore())
                {
                    dialogResult = form.ShowDialog(this);
                }
                else
                {
                    if (!SettingAlreadyExists())
                    {
                        dialogResult = form.ShowDialog(this);
                    }
                }
            }
            return dialogResult == DialogResult.OK;
        }

        /// <summary>
        /// Variant that does not interact with the user. It resolves the store room, optionally
        /// fetches credentials, initialises the core and checks the setting, and it reports every
        /// problem as a UserMessageException in place of a dialog.
        /// </summary>
        public void InitImportFromES(string ConfigPath, string UserName, string Password, string StoreRoom,
                                    string StoreName, bool UseAutoCredentials)
        {
            ESSettings form = new ESSettings();
            form.ExControl = this;

            if (!string.IsNullOrEmpty(StoreName))
            {
                string storeRoomOfName = form.FindStoreRoomByName(ConfigPath, StoreName);
                if (!string.IsNullOrEmpty(StoreRoom))
                {
                    // StoreRoom and StoreName must point to the same data store. If only the name
                    // is given, the room is looked up from it.
                    if (StoreRoom.Trim() != storeRoomOfName.Trim())
                    {
                        throw new UserMessageException("Parametry StoreRoom (" + StoreRoom + ") a StoreName (" + StoreName +
                                                       ") nepatří stejnému datovému skladu!");
                    }
                }
                else
                    StoreRoom = storeRoomOfName;
            }

            // Automatic credentials replace any user name and password that were passed in.
            if (UseAutoCredentials)
            {
                // The out arguments overwrite only this method's parameter copies, which are then
                // passed on to InitCore.
                form.GetAutoCredentials(ConfigPath, StoreRoom, out UserName, out Password);
            }

            // Both credential errors map to the same localized message. Any other exception from
            // InitCore passes through unchanged.
            try
            {
                InitCore(ConfigPath, UserName, Password, StoreRoom);
            }
            catch(EInvalidPassword)
            {
                throw new UserMessageException(InstanceInfo.LangManager.GetString(2183)); 
            }
            catch (EAccountNotFound)
            {
                throw new UserMessageException(InstanceInfo.LangManager.GetString(2183));
            }

            // The exchanger created by InitCore stays in place with its events hooked even when
            // this throws.
            if (!SettingAlreadyExists())
                throw new UserMessageException(InstanceInfo.LangManager.GetString(2181));
        }

        /// <summary>
        /// Creates the exchanger from a session ID. When no setting exists it shows a warning box
        /// and returns false rather than throwing.
        /// </summary>
        public bool InitImportFrom3(string configPath, int SessionID, string StoreRoom)
        {
            InitCore(configPath, SessionID, StoreRoom);

            if (!SettingAlreadyExists())
            {
                MessageBox.Show(@"Ekonomický systém není nastaven. Nastavíte jej v agendě Nastavení/nastavení pro ekonomické systémy.", @"Import dat ze Quaretix inShop 3", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        #endregion


        #region Exchanger

        /// <summary>
        /// Chooses which exchanger method RunActionAsync calls. A value with no case in its switch
        /// starts nothing.
        /// </summary>
        public EnumExchangeMethod ExchangeMethod
        {
            get { return _ExchangeMethod; }
            set { _ExchangeMethod = value; }
        }

        public MainExchanger Exchanger
        {
            get { return _Exchanger; }
        }

        ///<summary>
        /// Metoda vrátí textový popis jména provedené akce. Pokud je v globálním enumu pod daný výraz napsán popis, metoda
        /// ho navrátí, pokud popis nasazen není, je navráceno jméno servisní akce.
        ///</summary>
        ///<param name="ActionName">Jméno servisní akce</param>
        ///<returns>Textový popis provedené akce</returns>
        private string GetActionDescription(string ActionName)
        {
            try
            {
                // Parsing ignores case. An unknown name, or an enum value beyond the label table,
                // falls back to the raw action name.
                Texts.EnumMainActions action = (Texts.EnumMainActions)Enum.Parse(typeof(Texts.EnumMainActions), ActionName, true);

                // A negative value passes this test, and indexing then throws
                // IndexOutOfRangeException, which the catch turns into the raw name. For example,
                // "-1" parses through Enum.Parse's numeric form and comes back as "-1".
                if ((int)action < Texts.MainActionLabels.Length)
                {
                    return Texts.MainActionLabels[(int)action];

                }
                else
                {
                    return ActionName;
                }
            }
            catch (Exception)
            {
                return ActionName;
            }
        }

        ///<summary>
        /// Metoda vrátí textový popis jména provedené podakce. Pokud je v globálním enumu pod daný výraz napsán popis, metoda
        /// ho navrátí, pokud popis nasazen není, je navráceno jméno servisní podakce.
        ///</summary>
        ///<param name="ActionName">Jméno servisní podakce</param>
        ///<returns>textový popis provedené podakce</returns>
        private string GetSubActionDescription(string ActionName)
        {
            // Follows the same scheme as GetActionDescription but uses EnumAction and
            // SubActionLabels. OnNextAction uses it for new subaction rows and fillActionLabels
            // for subaction labels.
            try
            {
                EnumAction action = (EnumAction)Enum.Parse(typeof(EnumAction), ActionName, true);
                if ((int)action < Texts.SubActionLabels.Length)
                {
                    return Texts.SubActionLabels[(int)action];
                }
                else
                {
                    return ActionName;
                }
            }
            catch (Exception)
            {
                return ActionName;
            }
        }

        public void _Exchanger_OnInitAction(MainExchanger.InitActionArgs args)
        {

            // The parent's MaximumProgress set here is what OnFinishSubAction later divides 100 by
            // to size each subaction's step on the bar.
            Quaretix.InShop.ProgressAction action = progressGrid.GetAction(args.GuidAction);
            action.MaximumProgress = args.MaxValue;

            // data exchange
            if (args.UserData is System.Collections.Generic.List<MainExchanger.ObjectTable>)
            {
                System.Collections.Generic.List<MainExchanger.ObjectTable> inNames = args.UserData as System.Collections.Generic.List<MainExchanger.ObjectTable>;

                for (int i = 0; i < inNames.Count; i++)
                {
                    // An empty Guid means the row is new and the grid assigns a Guid. Otherwise
                    // the caller's Guid is kept so later events can find the row. The Guid is
                    // written back into the list the exchanger passed in.
                    if (inNames[i].guid == Guid.Empty)
                        inNames[i].guid = progressGrid.AddSubAction(args.GuidAction, inNames[i].Description,
                                                        string.Empty, 0, 0, -1);
                    else
                        inNames[i].guid = progressGrid.AddSubAction(inNames[i].guid, args.GuidAction, inNames[i].Description,
                                        string.Empty, 0, 0, -1);
                }
            }
            else
            {
                // data importing
                if (args.UserData is System.Collections.Generic.List<MainExchanger.ImportObjectTable>)
                {
                    System.Collections.Generic.List<MainExchanger.ImportObjectTable> inNames = args.UserData as System.Collections.Generic.List<MainExchanger.ImportObjectTable>;

                    for (int i = 0; i < inNames.Count; i++)
                    {
                        if (inNames[i].Guid == Guid.Empty)
                            inNames[i].Guid = progressGrid.AddSubAction(args.GuidAction, inNames[i].Description, string.Empty, 0, 0, -1);
                        else
                            inNames[i].Guid = progressGrid.AddSubAction(inNames[i].Guid, args.GuidAction, inNames[i].Description, string.Empty, 0, 0, -1);
                    }
                }
            }

            // Image 1 is the "_actual" entry in progressImages, which marks this action as the
            // current one in the grid.
            progressGrid.SetActionImage(args.GuidAction, 1);
            progressGrid.FocusAction(args.GuidAction);
            progressGrid.UpdateGridLayout();

            // The signal must be set on every path, even when UserData matches neither list type.
            // The exchanger side waits on it before going on.
            args.InitFinishedSignal.Set();
        }

        public void _Exchanger_OnFinishSubAction(MainExchanger.FinishSubActionArgs args)
        {

            Quaretix.InShop.ProgressAction action = this.progressGrid.GetAction(args.ParentGuid);

            double indivAct = action.Progress;
            // The step is one subaction's share of 100 points. For example, MaximumProgress 8
            // gives 12.5, rounded to 12 (banker's rounding). The value read from action.Progress
            // on the line above is overwritten here.
            indivAct = 1.0 / action.MaximumProgress * 100.0;
            int divide = Convert.ToInt32(Math.Round(indivAct));

            // The bar is only advanced while it stays strictly below Maximum, so subaction steps
            // can never fill an action's band. The bar moves to the band boundary only when
            // OnFinishAction sets it.
            if (this.progressBar.Value + divide < this.progressBar.Maximum)
                this.progressBar.Value = this.progressBar.Value + divide;

            // When no subaction row matches the Guid, only the bar moves and the grid stays as it
            // is.
            action = progressGrid.GetSubAction(args.Guid);
            if (action != null)
            {

                action = this.progressGrid.GetSubAction(args.Guid);
                // Fills the subaction's own progress to its maximum so the row shows as complete
                // whatever its last reported position was.
                action.Progress = action.MaximumProgress;


                // First marks the row as current with image 1. SetSubActionImage then replaces
                // that image for SUCCESS, WITHERRORS, SKIPPED and ABORT, and any other state
                // leaves image 1 in place.
                progressGrid.SetSubActionImage(args.Guid, 1);

                SetSubActionImage(args.Guid, args.State);
                progressGrid.FocusAction(args.Guid);
                progressGrid.UpdateGridLayout();
            }
        }

        internal void _Exchanger_OnNextAction(MainExchanger.NextActionArgs args)
        {

            Quaretix.InShop.ProgressAction action = progressGrid.GetAction(args.ParentGuid);

            // The parent's progress counts started subactions. Each call moves it one step, for
            // example from 2 to 3 on the third subaction.
            progressGrid.ProgressAction(args.ParentGuid, action.Progress + 1, string.Empty);
            action = progressGrid.GetSubAction(args.Guid);

            if (action == null)
            {
                string actionDesc = GetSubActionDescription(args.Action);
                // A missing subaction row is created with the caller's Guid. The Guid returned by
                // the grid is written back into args.
                args.Guid = progressGrid.AddSubAction(args.Guid, args.ParentGuid, actionDesc, string.Empty, 1, 0, args.MaxActionValue);
                this.progressGrid.UpdateGridLayout();
            }
            else
            {
                action = progressGrid.GetSubAction(args.Guid);
                // An existing row keeps its label and only takes the new maximum and the
                // current-item image.
                action.MaximumProgress = args.MaxActionValue;
                this.progressGrid.SetSubActionImage(args.Guid, 1);
            }

            // Subscribers to OnMaxActionValueSet get the subaction Guid, which is the one
            // AddSubAction returned when the row was just created. A maximum of 0 or less raises
            // nothing.
            if (args.MaxActionValue > 0)
            {
                if (this._OnMaxActionValueSet != null)
                {
                    MainExchanger.MaxActionValueSetEventArgs e = new MainExchanger.MaxActionValueSetEventArgs();
                    e.GuidAction = args.Guid;
                    e.MaxValue = args.MaxActionValue;
                    this._OnMaxActionValueSet(this, e);
                }
            }

            progressGrid.FocusAction(args.Guid);
            progressGrid.UpdateGridLayout();
        }

        internal void _Exchanger_OnProgressAction(MainExchanger.ProgressActionArgs args)
        {
            // The position is also written as the row's text. For example, position 42 shows "42".
            progressGrid.ProgressSubAction(args.Guid, args.Position, args.Position.ToString());
            progressGrid.UpdateGridLayout();
        }

        /// <summary>
        /// Looks the key up as "DataExchange." plus the key in the "Exchanges" section. For
        /// example, key "Load" is searched as "DataExchange.Load". The default comes back when
        /// there is no manager or the lookup gives null or an empty string.
        /// </summary>
        private string getText(string key, string def)
        {
            if (InstanceInfo.LangManager != null)
            {
                string str = InstanceInfo.LangManager.GetString("Exchanges", "DataExchange." + key);
                if (string.IsNullOrEmpty(str))
                    return def;
                return str;
            }
            return def;
        }

        internal void _Exchanger_OnProgressPreloadAction(MainExchanger.ProgressPreloadingActionArgs args)
        {
            string label;
            if (!string.IsNullOrEmpty(args.Description))
            {
                // The description is both the lookup key and the fallback text, so an untranslated
                // description is shown as it stands.
                label = args.Description;
                label = getText(label, label);
                // With MaxCount 0 or a negative position, the label is shown without formatting.
                if (args.MaxCount > 0 && args.Position >= 0)
                {
                    if (label.Contains("%"))
                    {
                        // Placeholder "{0}" takes a percentage when the label contains '%',
                        // otherwise the raw position. For example, position 30 of 120 gives 25.
                        label = String.Format(label, (int) Math.Round(100.0*args.Position/args.MaxCount));
                    }
                    else
                    {
                        label = String.Format(label, args.Position);
                    }
                }
            }
            else
                label = args.Position.ToString();

            progressGrid.ProgressPreloadSubAction(args.Guid, args.Position, args.MaxCount, label);
            progressGrid.UpdateGridLayout();
        }

        internal void _Exchanger_OnFinishAction(MainExchanger.FinishActionArgs args)
        {
            SetActionImage(args.Guid, args.FinishState);
            ActionCursor++;
            // Each finished action snaps the bar to ActionCursor * 100. This matches Maximum = 100
            // * action count set in OnBeforeAction. It also discards any rounding drift left by
            // the subaction steps.
            progressBar.Value = ActionCursor * 100;
        }

        /// <summary>
        /// The image indexes follow the list order: 2 for error, skipped or no data, 3 for OK, and
        /// 4 for warning. Other states leave the image as it is.
        /// </summary>
        private Guid SetSubActionImage(Guid dummy, EnumFinishState state)
        {
            switch (state)
            {
                case EnumFinishState.SKIPPED:
                    progressGrid.SetSubActionImage(dummy, 2);
                    break;
                case EnumFinishState.ABORT:
                    progressGrid.SetSubActionImage(dummy, 2);
                    break;
                case EnumFinishState.WITHERRORS:
                    progressGrid.SetSubActionImage(dummy, 4);
                    break;
                case EnumFinishState.SUCCESS:
                    progressGrid.SetSubActionImage(dummy, 3);
                    break;
            }
            return dummy;
        }

        /// <summary>
        /// Uses the same index mapping as SetSubActionImage but on the top-level action row. It
        /// returns the Guid it was given unchanged.
        /// </summary>
        private Guid SetActionImage(Guid dummy, EnumFinishState state)
        {
            switch (state)
            {
                case EnumFinishState.SKIPPED:
                    progressGrid.SetActionImage(dummy, 2);
                    break;
                case EnumFinishState.ABORT:
                    progressGrid.SetActionImage(dummy, 2);
                    break;
                case EnumFinishState.WITHERRORS:
                    progressGrid.SetActionImage(dummy, 4);
                    break;
                case EnumFinishState.SUCCESS:
                    progressGrid.SetActionImage(dummy, 3);
                    break;
            }
            return dummy;
        }

        internal void _Exchanger_onExchangeCompleted(ResultData resultData)
        {
            // Kept for the ResultData property until the next completion. BROKEN_LICENCE results
            // from LicenceRestrictionsBroken are not stored here, so ResultData keeps the previous
            // run's value after a licence refusal.
            _ResultData = resultData;
            // Completion clears the pending-cancel and running flags before handlers run, so a
            // handler may start a new run.
            _CancelPanding = false;
            _ActionRunning = false;

            if (_OnCompletedAction != null)
            {
                _OnCompletedAction(resultData);
            }
        }

        /// <summary>
        /// Re-raises the exchanger's progress with this control as the sender. Without subscribers
        /// it does nothing.
        /// </summary>
        internal void _Exchanger_ProgressChanged(Object sender, System.ComponentModel.ProgressChangedEventArgs args)
        {

            if (_OnProgressChanged != null)
                this._OnProgressChanged(this, args);
        }

        #endregion

        /// <summary>
        /// Null until the first exchange completes through _Exchanger_onExchangeCompleted.
        /// </summary>
        public ResultData ResultData
        {
            get { return _ResultData; }
        }

        /// <summary>
        /// Returns null when the exchanger has no UserData.
        /// </summary>
        public RecordCountsByObjectType RecordCounts
        {
            get { if (_Exchanger.UserData != null) return _Exchanger.UserData.RecordCounts; else return null; }
        }

        internal void _Exchanger_OnBeforeAction(String[] Actions, out Guid[] GuidActions)
        {
            // The Guid array matches Actions index by index, so the exchanger can address each row
            // by position. For example, three names give three rows and a Maximum of 300, and each
            // finished action then snaps the bar to 100, 200 and 300. An empty array gives Maximum
            // 0, and ProgressState then reports 0.
            GuidActions = new Guid[Actions.Length];

            for (int i = 0; i < Actions.Length; i++)
            {
                Guid ua = progressGrid.AddAction(
                    GetActionDescription(Actions[i]),
                    string.Empty, 0, 0, -1);
                GuidActions[i] = ua;
            }

            progressGrid.UpdateGridLayout();
            // The bar gets 100 points per action, and the cursor is reset so the next run starts
            // from zero. A Value above this Maximum would make ProgressBar throw, so the two must
            // stay in step.
            progressBar.Maximum = 100 * Actions.Length;
            ActionCursor = 0;
        }

        /// <summary>
        /// Backing delegate for OnActionsCreated. _Exchanger_OnActionsCreated invokes it with this
        /// control as the sender and the exchanger's own argument object.
        /// </summary>
        private System.EventHandler<MainExchanger.ActionsCreatedEventArgs> _OnActionsCreated;
        public event System.EventHandler<MainExchanger.ActionsCreatedEventArgs> OnActionsCreated
        {
            add { _OnActionsCreated = (EventHandler<MainExchanger.ActionsCreatedEventArgs>) Delegate.Combine(_OnActionsCreated, value); }
            remove { _OnActionsCreated = (EventHandler<MainExchanger.ActionsCreatedEventArgs>) Delegate.Remove(_OnActionsCreated, value); }
        }

        void _Exchanger_OnActionsCreated(object sender, MainExchanger.ActionsCreatedEventArgs e)
        {
            // Labels are filled in only when someone subscribes. Actions with an existing label
            // keep it.
            if(_OnActionsCreated != null)
            {
                fillActionLabels(e.Actions);
                _OnActionsCreated(this, e);
            }
        }

        /// <summary>
        /// Changes the ActionInfo objects in place. The labels are therefore visible both to the
        /// subscribers and to the exchanger that owns the list. Top-level actions use
        /// GetActionDescription, and subactions use GetSubActionDescription.
        /// </summary>
        private void fillActionLabels(MainExchanger.ActionInfoList actions )
        {
            foreach (MainExchanger.ActionInfo ai in actions)
            {
                if(string.IsNullOrEmpty(ai.Label))
                {
                    ai.Label = GetActionDescription(ai.Name);
                }

                if(ai.Subactions != null)
                {
                    foreach (MainExchanger.ActionInfo si in ai.Subactions)
                    {
                        if(string.IsNullOrEmpty(si.Label))
                            si.Label = GetSubActionDescription(si.Name);
                    }
                }
            }
        }

        public void StopExchange()
        {
            // Cancel is requested once per run. _CancelPanding blocks repeat calls until the next
            // RunActionAsync or completion resets it.
            if (ActionRunning && !_CancelPanding)
            {
                // Without an exchanger, only the flag is set, which still blocks further cancel
                // requests until the next run or completion.
                if (_Exchanger != null)
                    _Exchanger.CancelAsyncOperation();

                _CancelPanding = true;
            }
        }
        
        /// <summary>
        /// Unlike StopExchange, this asks the user to confirm first. The flag is set only if the
        /// user confirms.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (ActionRunning && !_CancelPanding)
            {

                _Cancel = ConfirmCancelOperation();

                if (_Cancel)
                {
                    if (_Exchanger != null)
                        _Exchanger.CancelAsyncOperation();


                    _CancelPanding = true;

                }


            }
        }

        /// <summary>
        /// Disabled potvrzení stornu uživatelem
        /// </summary>
        public bool DisabledConfirmCancel
        {
            get { return _DisabledConfirmCancel; }
            set { _DisabledConfirmCancel = value; }
        }

        /// <summary>
        /// The dialog's default button is the second one, No, so pressing Enter keeps the exchange
        /// running.
        /// </summary>
        private bool ConfirmCancelOperation()
        {
            DialogResult confirmResult = DialogResult.Yes;

            // No confirmation is asked when it is disabled or the licence is already broken. In
            // those cases cancelling goes ahead at once.
            if (!DisabledConfirmCancel && this.finishState != EnumFinishState.BROKEN_LICENCE)
                confirmResult = MessageBox.Show("Opravdu chcete ukončit výměnu dat?", Application.ProductName,
                                                               MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            return confirmResult == DialogResult.Yes;
        }



        protected override void OnPaint(PaintEventArgs pe)
        {

            base.OnPaint(pe);
        }

        public void InitCore(string ConfigPath, string User, string Password, string StoreRoom)
        {
            // The credentials and store room are stored on the control before the exchanger is
            // built from the same values.
            _UserName = User;
            _Password = Password;
            this.StoreRoom = StoreRoom;

            // Each call creates a new exchanger. Every property that forwards to
            // _Exchanger.UserData throws until InitCore has run, and values set on an earlier
            // exchanger are not carried over.
            _Exchanger = new MainExchanger(ConfigPath, StoreRoom, User, Password);

            // Each handler added here has a matching removal in DeInitCore. Calling InitCore again
            // without DeInitCore leaves the previous exchanger still subscribed to this control.
            _Exchanger.OnInitAction += new MainExchanger.InitAction(_Exchanger_OnInitAction);
            _Exchanger.OnNextAction += new MainExchanger.NextAction(_Exchanger_OnNextAction);
            _Exchanger.OnFinishAction += new MainExchanger.FinishAction(_Exchanger_OnFinishAction);
            _Exchanger.OnProgressAction += new MainExchanger.ProgressAction(_Exchanger_OnProgressAction);
            _Exchanger.OnProgressPreloadAction += new MainExchanger.ProgressPreloadingAction(_Exchanger_OnProgressPreloadAction);
            _Exchanger.OnBeforeAction += new MainExchanger.BeforeAction(_Exchanger_OnBeforeAction);
            _Exchanger.OnFinishSubAction += new MainExchanger.FinishSubAction(_Exchanger_OnFinishSubAction);
            _Exchanger.onExchangeCompleted += new MainExchanger.ExchangeCompleted(_Exchanger_onExchangeCompleted);
            _Exchanger.OnSyncImportError += new MainExchanger.SyncImportError(CallSyncImportError);
            _Exchanger.OnProgressChanged += _Exchanger_ProgressChanged;
            _Exchanger.OnActionsCreated += new System.EventHandler<MainExchanger.ActionsCreatedEventArgs>(_Exchanger_OnActionsCreated);
  
            // Licence checks read the server credentials from this shared singleton. It is updated
            // only in this overload, not in the session-ID one.
            MSRestrictions.Instance.ServerPassword = _Password;
            MSRestrictions.Instance.ServerUser = _UserName;
            MSRestrictions.Instance.ConfigPath = ConfigPath;
            MSRestrictions.Instance.StoreRoom = _StoreRoom;
        }

        /// <summary>
        /// Unhooks every handler InitCore added and releases the SQL connection. _Exchanger itself
        /// is kept, so the properties that forward to UserData still reach the old exchanger.
        /// </summary>
        public void DeInitCore()
        {
            if (_Exchanger != null)
            {
                // Removal with a new delegate instance works because delegates compare equal when
                // their target and method match.
                _Exchanger.OnInitAction -= new MainExchanger.InitAction(_Exchanger_OnInitAction);
                _Exchanger.OnNextAction -= new MainExchanger.NextAction(_Exchanger_OnNextAction);
                _Exchanger.OnFinishAction -= new MainExchanger.FinishAction(_Exchanger_OnFinishAction);
                _Exchanger.OnProgressAction -= new MainExchanger.ProgressAction(_Exchanger_OnProgressAction);
                _Exchanger.OnProgressPreloadAction -= new MainExchanger.ProgressPreloadingAction(_Exchanger_OnProgressPreloadAction);
                _Exchanger.OnBeforeAction -= new MainExchanger.BeforeAction(_Exchanger_OnBeforeAction);
                _Exchanger.OnFinishSubAction -= new MainExchanger.FinishSubAction(_Exchanger_OnFinishSubAction);
                _Exchanger.onExchangeCompleted -= new MainExchanger.ExchangeCompleted(_Exchanger_onExchangeCompleted);
                _Exchanger.OnSyncImportError -= new MainExchanger.SyncImportError(CallSyncImportError);
                _Exchanger.OnProgressChanged -= _Exchanger_ProgressChanged;
                _Exchanger.OnActionsCreated -= new System.EventHandler<MainExchanger.ActionsCreatedEventArgs>(_Exchanger_OnActionsCreated);

                // Closes the exchanger's connection and clears its pool, so no pooled connection
                // stays open after deinit.
                if (_Exchanger.BusinessCore != null && _Exchanger.BusinessCore.DBEngineMod.SqlConnection != null)
                {
                    _Exchanger.BusinessCore.DBEngineMod.SqlConnection.Close();
                    System.Data.SqlClient.SqlConnection.ClearPool(_Exchanger.BusinessCore.DBEngineMod.SqlConnection);
                }
            }
        }

        public void InitCore(string ConfigPath, int IDSession, string StoreRoom)
        {
            // This overload stores no user name, password or store room on the control, and it
            // leaves MSRestrictions unchanged.
            _Exchanger = new MainExchanger(ConfigPath, StoreRoom, IDSession);

            // The debug hook is attached only in this overload. The overload that takes a user
            // name and password has no OnDebug forwarding.
            _Exchanger.OnDebug += ((object sender, DebugEventArgs e)=>{ if(_OnDebug!= null)_OnDebug(this, e);});

            _Exchanger.OnInitAction += new MainExchanger.InitAction(_Exchanger_OnInitAction);
            _Exchanger.OnNextAction += new MainExchanger.NextAction(_Exchanger_OnNextAction);
            _Exchanger.OnFinishAction += new MainExchanger.FinishAction(_Exchanger_OnFinishAction);
            _Exchanger.OnProgressAction += new MainExchanger.ProgressAction(_Exchanger_OnProgressAction);
            _Exchanger.OnProgressPreloadAction += new MainExchanger.ProgressPreloadingAction(_Exchanger_OnProgressPreloadAction);
            _Exchanger.OnBeforeAction += new MainExchanger.BeforeAction(_Exchanger_OnBeforeAction);
            _Exchanger.onExchangeCompleted += new MainExchanger.ExchangeCompleted(_Exchanger_onExchangeCompleted);
            _Exchanger.OnFinishSubAction += new MainExchanger.FinishSubAction(_Exchanger_OnFinishSubAction);
            _Exchanger.OnSyncImportError += new MainExchanger.SyncImportError(CallSyncImportError);
            _Exchanger.OnProgressChanged += _Exchanger_ProgressChanged;
            _Exchanger.OnActionsCreated += new System.EventHandler<MainExchanger.ActionsCreatedEventArgs>(_Exchanger_OnActionsCreated);

        }

        public void RunActionAsync()
        {
            // Both flags are reset before the running-exchange check, so a cancel from the
            // previous run does not carry over.
            bool customerInShop = false;
            _CancelPanding = false;
            _ActionRunning = true;

            List<string> users;
            // Refuses to start while another exchange on the same data is running. Before throwing
            // it clears the running flag and calls DeInitCore, which unhooks the events and closes
            // the SQL connection. The control must therefore be re-initialised with InitCore
            // before it can be used again.
            if (_Exchanger.ExchangeAlreadyRuning(out customerInShop, out users))
            {
                if (_OnDebug != null) _OnDebug(this, new DebugEventArgs() { Message = "exchange already running" });
                _ActionRunning = false;
                DeInitCore();
                if (customerInShop)
                {
                    // The list of other users is shown only when more than one name is returned.
                    // With a single name or none, the generic message is used.
                    if (users != null && users.Count > 1)
                    {
                        // Each non-empty name is trimmed before joining. For example, "a " and "
                        // b" give "a, b".
                        for (int i = 0; i < users.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(users[i]))
                                users[i] = users[i].Trim();
                        }
                        throw new ERemoteExchangeRunning(string.Format(Texts.OtherStrings[2],
                                                                       string.Join(", ", users.ToArray())));
                    }
                    else
                    {
                        throw new ERemoteExchangeRunning(Texts.OtherStrings[0]);
                    }

                }
                else
                {
                    throw new ERemoteExchangeRunning(Texts.OtherStrings[1]);
                }

            }

            // Each run makes exactly one exchanger call, chosen by ExchangeMethod. Only
            // UPLOADTOSERVERFROMDB and SYNCHRONISATION pass through CheckRestrictions first.
            switch (this.ExchangeMethod)
            {
                case EnumExchangeMethod.DOWNLOADFROMSERVERTODB:
                    _Exchanger.DownloadFromServer();
                    break;
                case EnumExchangeMethod.UPLOADTOSERVERFROMDB:
                    // Upload and synchronisation go ahead only when the licence check passes. If
                    // it fails, the method returns without starting an exchange. The completion
                    // handlers have already received a LicenceBroken result from
                    // LicenceRestrictionsBroken, provided a handler was attached.
                    if (!CheckRestrictions())
                        return;
                    _Exchanger.UploadToServer();
                    break;
                case EnumExchangeMethod.ONLYEXPORT:
                    _Exchanger.OnlyExportFromDB();
                    break;
                case EnumExchangeMethod.ONLYIMPORT:
                    // InputDir is read at this moment, so its value at call time is the one the
                    // import uses.
                    _Exchanger.OnlyImportToDB(_InputDir);
                    break;
                case EnumExchangeMethod.TESTCONNECTION:
                    _Exchanger.TestConnection();
                    break;
                case EnumExchangeMethod.SYNCHRONISATION:
                    if (!CheckRestrictions())
                        return;
                    _Exchanger.SynchronisationData();
                    break;
                case EnumExchangeMethod.COMPLETEMAILING:
                    _Exchanger.CompleteMailing();
                    break;
                case EnumExchangeMethod.SENDNEWMAILING:
                    _Exchanger.SendNewMailing();
                    break;
                case EnumExchangeMethod.MAILINGCONFIG:
                    _Exchanger.SendMailingConfig();
                    break;
                case EnumExchangeMethod.DATATRANSFORMATION:
                    _Exchanger.DataTransformation();
                    break;
                case EnumExchangeMethod.IMPORTFROMESTOINSHOP:
                    _Exchanger.ImportFromESToInShop(_InputDir);
                    break;
                case EnumExchangeMethod.EXPORTFROMINSHOPTOES:
                    _Exchanger.ExportFromInShopToES();
                    break;
                case EnumExchangeMethod.DATACHECK:
                    _Exchanger.DataConsistencyCheck(false);
                    break;
                case EnumExchangeMethod.UPLOAD_STORE:
                    _Exchanger.UploadStoreToServer();
                    break;
                case EnumExchangeMethod.UPLOADAUCTIONS:
                    _Exchanger.UploadAuctions();
                    break;
                case EnumExchangeMethod.FILLDEMODATA:
                    _Exchanger.FillDemoData();
                    break;
            }
        }

        /// <summary>
        /// Returns false if the licence cannot be confirmed: no config is found, the check throws,
        /// or limits are broken. Exceptions are logged and not rethrown, so any failure counts as
        /// an invalid licence.
        /// </summary>
        private bool CheckRestrictions()
        {
            bool isValidLicence = false;

            try
            {
                // The order of preference is the ConfigManager property first, then a config.xml
                // found through ConfigPath. When neither is available, the licence stays invalid
                // and AbordActionCorectly reports it.
                if (ConfigManager != null)
                {
                    isValidLicence = CheckRestrictions(ConfigManager);
                }
                else
                {
                    ConfigManager config = null;

                    if (!string.IsNullOrEmpty(ConfigPath))
                    {
                        // ConfigPath may be given as a directory. It is normalised to the
                        // config.xml file inside it, and the property itself is overwritten with
                        // the result.
                        if (!ConfigPath.EndsWith("config.xml"))
                            ConfigPath = Path.Combine(ConfigPath, "config.xml");

                        if (File.Exists(ConfigPath))
                        {
                            config = new ConfigManager();
                            config.LoadConfig(ConfigPath);
                            isValidLicence = CheckRestrictions(config);
                        }
                    }

                }

                // Any invalid result, including one already reported as broken limits, also
                // triggers AbordActionCorectly. In that case the completion handlers may get two
                // LicenceBroken results.
                if (!isValidLicence)
                    AbordActionCorectly();

            }
            catch (Exception e)
            {
                // An exception from loading the config skips AbordActionCorectly, so in that case
                // no BROKEN_LICENCE result is sent and the method just returns false.
                ProtocolSender.Instance.LogException(e);
            }

            return isValidLicence;
        }

        private bool CheckRestrictions(ConfigManager cfgMan)
        {
            bool isValidLicence = false;

            try
            {
                // Loads the restriction data through the exchanger's database engine, so an
                // exchanger must exist before this check runs.
                MSRestrictions.Instance.TryLoadData(_Exchanger.BusinessCore.DBEngineMod, cfgMan);

                if (MSRestrictions.Instance.Loaded)
                {
                    // A demo licence skips the limit checks entirely. If the restriction data did
                    // not load, the licence stays invalid.
                    if (MSRestrictions.Instance.IsDemo)
                        isValidLicence = true;
                    else
                    {
                        RestrictionsInfo info = RestrictionChecker.CheckRestrictions(this._Exchanger.BusinessCore.DBEngineMod);

                        // A null or empty list of invalid restrictions counts as a valid licence.
                        if (info.InvalidRestrictions != null && info.InvalidRestrictions.Count > 0)
                        {
                            string brokenRestrictions = GetBrokenRestrictionsText(info.InvalidRestrictions);

                            //zobrazíme dialog pro grid
                            if (!SuppressErrorMessage && InstanceInfo != null && InstanceInfo.LangManager != null)
                            {
                                // The dialog separates its parts with <BR> tags. The message
                                // passed to LicenceRestrictionsBroken joins the same language
                                // string directly to the list of broken restrictions.
                                StandardHTMLDialog.Show(InstanceInfo.LangManager.GetString(0), InstanceInfo.LangManager.GetString(3842) + "<BR><BR>" + InstanceInfo.LangManager.GetString(3845) + "<BR>" + brokenRestrictions, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                LicenceRestrictionsBroken(InstanceInfo.LangManager.GetString(3845) + brokenRestrictions);
                            }
                            else
                                LicenceRestrictionsBroken("Byla porušena tato licenční omezení: " + brokenRestrictions);
                        }
                        else
                            isValidLicence = true;
                    }

                }


            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e);
            }

            return isValidLicence;
        }


        /// <summary>
        /// Shows the refusal dialog unless messages are suppressed, then sends a BROKEN_LICENCE
        /// result through LicenceRestrictionsBroken. Any exception on the way is logged and not
        /// rethrown.
        /// </summary>
        private void AbordActionCorectly()
        {
            try
            {
                if (!SuppressErrorMessage && InstanceInfo != null && InstanceInfo.LangManager != null)
                {
                    StandardHTMLDialog.Show(InstanceInfo.LangManager.GetString(0), InstanceInfo.LangManager.GetString(3847),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    LicenceRestrictionsBroken(InstanceInfo.LangManager.GetString(3846));
                }
                else
                    LicenceRestrictionsBroken("Nebylo možné stáhnout aktuální informace ze serveru, proto musí být pokus o odeslání dat na server zamítnut.");
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e);
            }
        }

        private string GetBrokenRestrictionsText(List<RestrictionChecker.RestrictionValidityInfo> brokenRestrictionsList)
        {
            string text = string.Empty;

            try
            {
                foreach (var rvi in brokenRestrictionsList)
                {
                    // Without a language manager, the raw keys are joined. For example,
                    // "product_count" and "rss_enabled" give "product_count, rss_enabled" after
                    // the trim.
                    if (InstanceInfo != null && InstanceInfo.LangManager != null)
                    {
                        switch (rvi.Key)
                        {
                            case "accountgroup_count":
                                text += InstanceInfo.LangManager.GetString(3801);
                                break;
                            case "currentmanager_count":
                                text += InstanceInfo.LangManager.GetString(3833);
                                break;
                            case "googleanalytics_enabled":
                                text += InstanceInfo.LangManager.GetString(3120);
                                break;
                            case "heureka_enabled":
                                text += InstanceInfo.LangManager.GetString(3805);
                                break;
                            case "inputcondition_count":
                                text += InstanceInfo.LangManager.GetString(3806);
                                break;
                            case "language_count":
                                text += InstanceInfo.LangManager.GetString(3807);
                                break;
                            case "pricelist_count":
                                text += InstanceInfo.LangManager.GetString(3809);
                                break;
                            case "product_count":
                                text += InstanceInfo.LangManager.GetString(3810);
                                break;
                            case "rss_enabled":
                                text += InstanceInfo.LangManager.GetString(3811);
                                break;
                            case "skinconditions_count":
                                text += InstanceInfo.LangManager.GetString(3803);
                                break;
                            case "smssender_enabled":
                                text += InstanceInfo.LangManager.GetString(3549);
                                break;
                            case "visualsearch_enabled":
                                text += InstanceInfo.LangManager.GetString(2971);
                                break;
                            case "volumediscount_count":
                                text += InstanceInfo.LangManager.GetString(3804);
                                break;
                            case "paymentmethod_select":
                                text += InstanceInfo.LangManager.GetString(950);
                                break;
                            case "webadminorders_enabled":
                                text += InstanceInfo.LangManager.GetString(3580);
                                break;
                            // Unknown keys are logged and shown by their raw key, so new
                            // restriction types still appear in the message.
                            default:
                                ProtocolSender.Instance.LogEvent("Neznámá restrikce v GetBrokenRestrictionsText v ExchangeClientControl: " + rvi.Key);
                                text += rvi.Key;
                                break;
                        }

                        text += ", ";
                    }
                    else
                    {
                        text = text + rvi.Key + ", ";
                    }


                }

                // Removes the trailing ", " separator. An empty list gives an empty string.
                text = text.TrimEnd(new char[] { ' ', ',' });
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e);
            }

            return text;
        }

        private void LicenceRestrictionsBroken(string message)
        {
            try
            {
                // LicenceRestrictionsBroken reports the result only through OnCompletedAction.
                // With no subscriber, the caller learns of the failure only from the return value.
                if (_OnCompletedAction != null)
                {
                    ResultData result = new ResultData();
                    result.Result = EnumFinishState.BROKEN_LICENCE;
                    result.Error = new LicenceBrokenException(message);
                    _OnCompletedAction(result);
                }
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e);
            }
        }


        #region Designer Component Code

        /// <summary>
        /// Builds the image list, panel, progress bar and cancel button. The grid inside the panel
        /// is added afterwards by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExchangeClientControl));
            this.progressImages = new System.Windows.Forms.ImageList(this.components);
            this.panel = new System.Windows.Forms.Panel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // progressImages
            // 
            this.progressImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("progressImages.ImageStream")));
            this.progressImages.TransparentColor = System.Drawing.Color.Transparent;
            this.progressImages.Images.SetKeyName(0, "_pending_without_frame.png");
            this.progressImages.Images.SetKeyName(1, "_actual_without_frame.png");
            this.progressImages.Images.SetKeyName(2, "_error_without_frame.png");
            this.progressImages.Images.SetKeyName(3, "_ok_without_frame.png");
            this.progressImages.Images.SetKeyName(4, "_warning_without_frame.png");
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.Location = new System.Drawing.Point(12, 12);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(380, 303);
            this.panel.TabIndex = 0;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(13, 321);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(379, 23);
            this.progressBar.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(317, 350);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ExchangeClientControl
            // 
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.panel);
            this.Name = "ExchangeForm";
            this.Size = new System.Drawing.Size(404, 385);
            this.Text = "ExchangeForm";
            this.ResumeLayout(false);

        }
        #endregion Designer Component Code

        ///<summary>
        /// Metoda vrátí adresář, ve kterém by mělo být uložení protokolu. Při prvním spuštění by se měl vytvořit podadresář Logs. Toto je potřeba hlavně pro účely 
        /// práce s protokoly (zobrazení - ExchangeClientLogViewer).
        /// </summary>
        /// <returns>Adresář, ve kterém by měl být uložen protokol</returns>
        public static string GetProtocolDir()
        {
            // Creates the Logs directory if it is missing. It is safe to call again when the
            // directory already exists.
            Directory.CreateDirectory(Path.Combine(Application.LocalUserAppDataPath, "Logs"));
            // Returns the same path that was just created, under the per-user local application
            // data folder.
            return Path.Combine(Application.LocalUserAppDataPath, "Logs");
        }


        /// <summary>
        /// Read-only: callers change entries in the returned table rather than replacing the table.
        /// </summary>
        public System.Collections.Hashtable ActionParams
        {
            get { return _Exchanger.UserData.ActionParams; }
        }

        public Quaretix.InShop.DataConnectors.DataConnector ESConnector
        {
            get { return _Exchanger.UserData.DataConnector; }
            set { _Exchanger.UserData.DataConnector = value; }
        }

        /// <summary>
        /// Read from and stored on the exchanger itself, not on its UserData.
        /// </summary>
        public Quaretix.InShop.DataConnectors.ExchangeInvokeInfo InvokeInfo
        {
            get
            {
                return _Exchanger.InvokeInfo;
            }
            set
            {
                _Exchanger.InvokeInfo = value;
            }
        }

        /// <summary>
        /// With no exchanger, this reports true, as if a cancel were pending.
        /// </summary>
        public bool CancelPending
        {
            get {

                if (_Exchanger == null)
                    return true;

                return _Exchanger.CancelAction;
            }
        }

        /// <summary>
        /// Set by StopExchange and the confirmed cancel button, and cleared by RunActionAsync and
        /// by completion. While it is set, further cancel requests are ignored.
        /// </summary>
        private bool _CancelPanding = false;

        public bool ActionRunning
        {
            get { return _ActionRunning; }
        }


        public int ProgressState
        {
            get
            {
                // Gives the overall percent from 0 to 100 using integer division. For example,
                // Value 250 of Maximum 400 gives 62. A zero Maximum, before any run has started,
                // returns 0 instead of dividing by zero.
                return progressBar.Maximum == 0 ? 0 : progressBar.Value * 100 / progressBar.Maximum;
            }
        }

        /// <summary>
        /// Subscribed to the exchanger by both InitCore overloads and also public. It passes the
        /// table on unchanged and does nothing without subscribers.
        /// </summary>
        public void CallSyncImportError(System.Data.DataTable ErrorTable)
        {
            if (OnSyncImportError != null)
                OnSyncImportError(ErrorTable);
        }

        public event System.EventHandler<System.ComponentModel.ProgressChangedEventArgs> OnProgressChanged
        {
            add
            {
                _OnProgressChanged = (EventHandler<System.ComponentModel.ProgressChangedEventArgs>)Delegate.Combine(_OnProgressChanged, value);
            }
            remove
            {
                _OnProgressChanged = (EventHandler<System.ComponentModel.ProgressChangedEventArgs>)Delegate.Remove(_OnProgressChanged, value);
            }
        }

        /// <summary>
        /// Raised by the session-ID InitCore lambda and by RunActionAsync when it refuses to start
        /// because an exchange is already running.
        /// </summary>
        private EventHandler<DebugEventArgs> _OnDebug;

        public event EventHandler<DebugEventArgs> OnDebug
        {
            add { _OnDebug = (EventHandler<DebugEventArgs>)Delegate.Combine(_OnDebug, value); }
            remove { _OnDebug = (EventHandler<DebugEventArgs>)Delegate.Remove(_OnDebug, value); }
        }
        
        /// <summary>
        /// Raised only from _Exchanger_OnNextAction, and only for a positive maximum.
        /// </summary>
        private EventHandler<MainExchanger.MaxActionValueSetEventArgs> _OnMaxActionValueSet;

        public event EventHandler<MainExchanger.MaxActionValueSetEventArgs> OnMaxActionValueSet
        {
            add { _OnMaxActionValueSet = (EventHandler<MainExchanger.MaxActionValueSetEventArgs>) Delegate.Combine(_OnMaxActionValueSet, value); }
            remove { _OnMaxActionValueSet = (EventHandler<MainExchanger.MaxActionValueSetEventArgs>) Delegate.Remove(_OnMaxActionValueSet, value); }
        }
    }
}
