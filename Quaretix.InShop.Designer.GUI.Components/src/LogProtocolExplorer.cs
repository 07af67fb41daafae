/*
 * Builds a year, month, day and run tree of exchange log folders found under one or two root
 * folders, and shows the selected run in the embedded viewer. A full refresh clears the tree and
 * adds year, month and day nodes for each month folder. When ShowLast is set, it then reloads the
 * newest month with a node for each non-empty run that passes the data-store filter. A run's node
 * text comes from its LogProtocol.xml header, and its state icon comes from that header and, when
 * allowed, from the exchange protocol files in the run's backup folder. Expanding a month node
 * loads that month's runs, and expanding a day node starts a thread that recomputes the icons of
 * runs already in the tree, marshalling each change back to the UI thread. The label formats, the
 * filter mode and the expand lock are shared by all these paths, and the roots must be set before
 * the Load event triggers the first refresh.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

using Quaretix.InShop.Designer.GUI.ExchangeProtocol;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// LogProtocolExplorer component
    /// </summary>
    public partial class LogProtocolExplorer : UserControl
    {
        /// <summary>
        /// Primary root, scanned first by both the refresh and the background scan; it holds
        /// MM-yyyy month folders with run folders inside, and may also hold older run folders
        /// directly.
        /// </summary>
        private string logFolderRoot;
        /// <summary>
        /// Second root, scanned after the primary one with the same rules; null, empty or missing
        /// roots are skipped.
        /// </summary>
        private string altLogFolderRoot;
        private string _viewerTitle;
        private Quaretix.InShop.Designer.Languages.LanguageManager _LanguageManager;
        /// <summary>
        /// Counts nested refreshes; while it is non-zero BeforeExpand does nothing, so the Expand
        /// calls made during a refresh do not start another load.
        /// </summary>
        private int _lockEventExpand = 0;
        /// <summary>
        /// Composite format for year nodes, with the year as a string in {0}; an empty format gives
        /// empty year texts.
        /// </summary>
        private string _yearLabel = "Rok {0}";
        /// <summary>
        /// Format for month nodes, given the folder or run date; when empty, the month name from
        /// the current culture is used instead.
        /// </summary>
        private string _monthLabel = "{0:MMMM}";
        /// <summary>
        /// Format for day nodes, given a creation time; when empty, the plain day number is used.
        /// </summary>
        private string _dayLabel = "{0:d}";
        private bool _useMonthNames = true;
        private bool _isFiltered = false;
        /// <summary>
        /// Filter mode of the last refresh, reused by lazy month loads and by the background scan.
        /// </summary>
        private bool _onlyForCurrentDataStore = true;


        /// <summary>
        /// Konstruktor
        /// </summary>
        public LogProtocolExplorer()
        {
            // Only defaults are set here; no folders are read until the Load event.
            InitializeComponent();
            ShowLast = true;
            OpenCurrentDay = true;
        }

        #region Properties
        /// <summary>
        /// Get or set LogFolderRoot
        /// </summary>
        [EditorBrowsable]
        public string LogFolderRoot
        {
            // Storing a root does not rescan; the next DataRefresh or the Load event reads it.
            set { logFolderRoot = value; }
        }

        public string AlternativeLogFolderRoot
        { set { altLogFolderRoot = value; } }

        /// <summary>
        /// Title of viewer
        /// </summary>
        public string ViewerTitle
        {
            get { return _viewerTitle; }
            set
            {
                _viewerTitle = value;
                // Forwarded so the viewer's title follows this control.
                logProtocolViewer1.MainTitle = value;
            }
        }

        /// <summary>
        /// Format of Year title. Put empty string for hide titles. Default: "Rok {0}"
        /// </summary>
        public string YearLabel
        {
            set { _yearLabel = value; }
            get { return _yearLabel; }
        }

        /// <summary>
        /// Language manager
        /// </summary>
        public Quaretix.InShop.Designer.Languages.LanguageManager LanguageManager
        {
            get { return _LanguageManager; }
            set
            {
                // New label formats apply only to nodes created afterwards; existing node texts
                // change on the next full refresh, which clears the tree.
                _LanguageManager = value;
                UpdateTexts();
                logProtocolViewer1.LanguageManager = value;
            }
        }

        /// <summary>
        /// If true, will be last log folder open (and focused in time). Default: true
        /// </summary>
        public bool ShowLast
        {
            get;
            set;
        }


        /// <summary>
        /// If true, initialy will be opened folder with current day. Default: true.
        /// </summary>
        public bool OpenCurrentDay
        {
            get;
            set;
        }

        /// <summary>
        /// If not null, component will display only logs from this server. If null, will be displayed logs
        /// from any servers
        /// </summary>
        public string SqlServer
        {
            get;
            set;
        }

        /// <summary>
        /// If not null, component will display only logs of this database. If null, will be displayed logs
        /// from any databases (on this.SqlServer)
        /// </summary>
        public string DBName
        {
            get;
            set;
        }

        #endregion Properties


        /// <summary>
        /// Full rebuild in current-data-store mode, the same call the Refresh menu item and the
        /// Load event make.
        /// </summary>
        public void DataRefresh()
        {
            DataRefresh(true);
        }

        class ItemHelper
        {
            public string Display;
            public object Data;
            public ItemHelper(string display, object data)
            {
                Display = display;
                Data = data;
            }
        }

        /// <summary>
        /// Replaces all three label formats with strings from the language manager; without a
        /// manager the current formats stay.
        /// </summary>
        private void UpdateTexts()
        {
            if (_LanguageManager != null)
            {
                _yearLabel = getText("yearlabel");
                _monthLabel = getText("monthlabel");
                _dayLabel = getText("daylabel");
            }
        }

        private string getText(int stringID)
        {
            if (_LanguageManager != null)
                return _LanguageManager.GetString("Exchanges", stringID);
            else
                return null;
        }

        /// <summary>
        /// Looks keys up in the Exchanges section with a prefix, so "yearlabel" becomes
        /// LogProtocolExplorer.yearlabel.
        /// </summary>
        private string getText(string key)
        {
            if (_LanguageManager != null)
                return _LanguageManager.GetString("Exchanges", "LogProtocolExplorer." + key);
            else
                return null;
        }


        private void DataRefresh(bool onlyCurrentDataStore)
        {
            DataRefresh(onlyCurrentDataStore, 0, 0);
        }

        /// <summary>
        /// Year 0 means a full rebuild: the tree is cleared and today's month folder is the one
        /// whose runs are walked, while other month folders get only year, month and one day node.
        /// The year and month passed on to loadLogDirectory are the raw arguments, so on a full
        /// rebuild no run matches. Run nodes then appear only in the recursive call for the newest
        /// month. Example: year 0 finds a newest folder in month 3, recurses with that year and 3,
        /// and that pass adds the runs.
        /// </summary>
        private void DataRefresh(bool onlyCurrentDataStore, int year, int month)
        {
            _lockEventExpand++;
            try
            {
                int loadYear, loadMonth;
                if (year == 0)
                {
                    trvDateFolder.Nodes.Clear();
                    loadYear = DateTime.Today.Year;
                    loadMonth = DateTime.Today.Month;
                }
                else
                {
                    loadYear = year;
                    loadMonth = month;
                }
                bool monthLoaded = false;
                _onlyForCurrentDataStore = onlyCurrentDataStore;
                // The primary root is scanned before the alternative one, and values such as the
                // newest folder time carry over between them.
                string[] dirs = new string[] { logFolderRoot, altLogFolderRoot };
                DateTime lastFolderTime = DateTime.MinValue,
                        newestFolderTime = DateTime.MinValue;
                TreeNode lastFolderNode = null;
                DateTime startTime = DateTime.Now;
                TimeSpan protocolDuration = new TimeSpan(0);
                Quaretix.InShop.DataConnectors.Log.File.Header lastProtocolHeader = null;
                string lastFolderName = String.Empty;

                bool immediateState = false;

                int counter = 0;

                foreach (string dir in dirs)
                {
                    if (String.IsNullOrEmpty(dir) || !Directory.Exists(dir)) continue;
                    DirectoryInfo[] arr = new DirectoryInfo(dir).GetDirectories();
                    List<DirectoryInfo> lst = new List<DirectoryInfo>(arr);
                    // Folders are walked oldest first by creation time, so later folders overwrite
                    // the newest and last values.
                    lst.Sort(CompareDirectoriesByDate);

                    // Fewer than 100 entries in a root turns on immediate state computation, which
                    // reads exchange protocol files for every run. A month with more than 100 runs
                    // turns it off again, and the flag is not reset between roots. Example: a root
                    // with 40 folders whose loaded month holds 120 runs ends with the flag false.
                    if (lst.Count < 100) immediateState = true;
                    string currentMonthYearFolderName = getMonthYearDirName(loadYear, loadMonth);


                    foreach (DirectoryInfo di in lst)
                    {
                        // Names as long as the MM-yyyy month name, 7 characters, are handled as
                        // month folders; every other name is treated as a run folder of the older
                        // flat layout.
                        if (di.Name.Length == currentMonthYearFolderName.Length)
                        {
                            if (di.Name == currentMonthYearFolderName)
                            {
                                DirectoryInfo[] runDirs = di.GetDirectories();
                                List<DirectoryInfo> runDirList = new List<DirectoryInfo>(runDirs);
                                runDirList.Sort(CompareDirectoriesByDate);
                                if (runDirList.Count > 100) immediateState = false;
                                foreach (DirectoryInfo runDir in runDirList)
                                {
                                    // Runs of the month being loaded; with year 0 only their year,
                                    // month and day nodes are made.
                                    loadLogDirectory(onlyCurrentDataStore, year, month, ref monthLoaded, ref lastFolderTime, ref newestFolderTime,
                                        ref lastFolderNode, startTime, ref protocolDuration, ref lastProtocolHeader,
                                        ref lastFolderName, immediateState, runDir);
                                    counter++;
                                }
                            }
                            else
                            {
                                // Month folders other than the one being loaded; a name that does
                                // not parse gives DateTime.MinValue and the folder is skipped.
                                DateTime folderDate = splitMonthYearDirName(di.Name);
                                if (folderDate > DateTime.MinValue)
                                {
                                    //first year
                                    TreeNode node = trvDateFolder.Nodes[folderDate.Year.ToString()];
                                    if (node == null)
                                    {
                                        if (trvDateFolder.Nodes[folderDate.Year.ToString()] == null)
                                        {
                                            string text = String.Format(_yearLabel, folderDate.Year.ToString());
                                            // Year nodes go to index 0, so with folders walked
                                            // oldest first a later year ends up above earlier
                                            // ones.
                                            node = trvDateFolder.Nodes.Insert(0, folderDate.Year.ToString(), text);
                                        }
                                    }
                                    // Expanding here raises BeforeExpand, which the lock counter
                                    // turns into a no-op.
                                    if (OpenCurrentDay && folderDate.Year == DateTime.Today.Year)
                                        node.Expand();

                                    //then month
                                    if (node.Nodes[folderDate.Month.ToString()] == null)
                                    {
                                        string monthText = folderDate.Month.ToString();
                                        if (_useMonthNames)
                                        {
                                            monthText = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(folderDate.Month);
                                        }
                                        string monthLabel;
                                        if (!String.IsNullOrEmpty(_monthLabel))
                                            monthLabel = String.Format(_monthLabel, folderDate);
                                        else monthLabel = monthText;

                                        // Keeps months in descending order; the month node's key
                                        // is the unpadded month number, e.g. "3".
                                        int pos = findNodeIndex(node.Nodes, folderDate.Month);
                                        TreeNode monthNode = node.Nodes.Insert(pos, folderDate.Month.ToString(), monthLabel);
                                        if (OpenCurrentDay && folderDate.Month == DateTime.Today.Month)
                                            monthNode.Expand();

                                        //then day
                                        DirectoryInfo[] dayDirs = di.GetDirectories();
                                        // The single day node, named after the day the first
                                        // subfolder was created, gives the month node a child so
                                        // it can be expanded. Expanding it raises BeforeExpand,
                                        // which loads the month's runs.
                                        if (dayDirs.Length > 0)
                                        {
                                            DirectoryInfo dayDate = dayDirs[0];
                                            string nodeName = dayDate.CreationTime.Day.ToString();
                                            string nodeText;
                                            if (String.IsNullOrEmpty(_dayLabel))
                                                nodeText = di.CreationTime.Day.ToString();
                                            else nodeText = String.Format(_dayLabel, dayDate.CreationTime);

                                            pos = findNodeIndex(monthNode.Nodes, dayDate.CreationTime.Day);
                                            monthNode.Nodes.Insert(pos, nodeName.ToString(), nodeText);
                                        }
                                        // The parsed folder date is the first day of its month,
                                        // and it competes with run times when the month to reload
                                        // is chosen after the loop.
                                        if (folderDate > newestFolderTime) newestFolderTime = folderDate;
                                        if (folderDate > lastFolderTime) lastFolderTime = folderDate;
                                    }
                                }
                            }
                            // Month-length names never reach the conversion below, even when they
                            // do not parse.
                            continue;
                        }
                        // convert very old directories to new model
                        string logDirName = di.Name;
                        // Older run folders lying directly under a root are moved into their month
                        // folder and loaded from there. Example: a folder named
                        // 05-03-YYYY-10-20-30 parses to day 5 of month 3 and moves into 03-YYYY. A
                        // name that does not parse is loaded in place, placed in the tree by its
                        // creation time, not by its name.
                        DateTime logDirDateTime = splitLogDirName(logDirName);
                        if (logDirDateTime > DateTime.MinValue)
                        {
                            string yearDir = Path.Combine(dir, getMonthYearDirName(logDirDateTime.Year, logDirDateTime.Month));
                            if (!Directory.Exists(yearDir)) Directory.CreateDirectory(yearDir);
                            string moveToPath = Path.Combine(yearDir, logDirName);
                            try
                            {
                                // If the move throws, the exception is swallowed and that run is
                                // not shown in this refresh; the next refresh tries the move
                                // again.
                                Directory.Move(di.FullName, moveToPath);
                                DirectoryInfo moved = new DirectoryInfo(moveToPath);
                                loadLogDirectory(onlyCurrentDataStore, year, month, ref monthLoaded, ref lastFolderTime,
                                    ref newestFolderTime, ref lastFolderNode, startTime, ref protocolDuration,
                                    ref lastProtocolHeader, ref lastFolderName, immediateState, moved);
                                counter++;
                            }
                            catch
                            {
                            }
                        }
                        else
                            loadLogDirectory(onlyCurrentDataStore, year, month, ref monthLoaded, ref lastFolderTime, ref newestFolderTime,
                                ref lastFolderNode, startTime, ref protocolDuration, ref lastProtocolHeader,
                                ref lastFolderName, immediateState, di);
                    }
                }
                //nezobrazeny zadny zaznam, nacti ten, ktery je nesoucasnejsi
                if (ShowLast && !monthLoaded && newestFolderTime > DateTime.MinValue)
                {
                    // No run was shown for the requested month, so the month of the newest folder
                    // seen is reloaded without clearing the tree. This call ends here because the
                    // nested call does the selection and the background scan.
                    DataRefresh(_onlyForCurrentDataStore, newestFolderTime.Year, newestFolderTime.Month);
                    return;
                }
                // Setting SelectedNode also raises AfterSelect, which shows the same folder in the
                // viewer.
                if (ShowLast && lastFolderNode != null)
                {
                    trvDateFolder.SelectedNode = lastFolderNode;
                    // When states were not read immediately, the selected run's icon is recomputed
                    // with its exchange protocol files, so that node shows its full state.
                    if (lastProtocolHeader != null && !immediateState)
                        lastFolderNode.StateImageIndex = getProtocolStateIndex(lastProtocolHeader, lastFolderName, true);
                    logProtocolViewer1.ShowSelectedLogFolder((string)lastFolderNode.Tag);

                    TreeNode node = lastFolderNode.Parent;
                    if (node != null) node.Expand();
                }

                // With deferred states and a newest folder not from today, a thread recomputes
                // icons for the month of lastFolderTime; runs from today already had their files
                // read in loadLogDirectory.
                if (!immediateState)
                {
                    if (lastFolderTime.Date != DateTime.Today)
                        invokeScanStatesInBackground(lastFolderTime);
                }
            }
            finally
            {
                // Keeps the counter balanced even when a scan throws, so BeforeExpand is not left
                // disabled.
                _lockEventExpand--;
            }
        }

        /// <summary>
        /// Parses a month folder name such as 07-YYYY with the current culture; a failed parse
        /// leaves DateTime.MinValue, which callers treat as not a month folder.
        /// </summary>
        private DateTime splitMonthYearDirName(string dirName)
        {
            DateTime dateTime = DateTime.MinValue;
            DateTime.TryParseExact(dirName, "MM-yyyy", null, DateTimeStyles.AssumeLocal, out dateTime);
            return dateTime;
        }

        /// <summary>
        /// Creates a standard name of month-year folder
        /// </summary>
        /// <param name="loadYear">Year of current load</param>
        /// <param name="loadMonth">Month of current load</param>
        /// <returns>04-2015</returns>
        private static string getMonthYearDirName(int loadYear, int loadMonth)
        {
            // Month 7 gives "07", so names always carry two month digits and match the MM-yyyy
            // parse; the year is written as is.
            String month = loadMonth.ToString();
            if (month.Length == 1) month = "0" + month;
            return month + "-" + loadYear.ToString();
        }

        /// <summary>
        /// Parses the older run folder format day-month-year-hour-minute-second and returns
        /// DateTime.MinValue when the name does not fit.
        /// </summary>
        private static DateTime splitLogDirName(string logDirName)
        {
            DateTime dateTime = DateTime.MinValue;
            DateTime.TryParseExact(logDirName, "dd-MM-yyyy-HH-mm-ss", null, DateTimeStyles.AssumeLocal, out dateTime);
            return dateTime;
        }

        /// <summary>
        /// Adds year, month and day nodes for a run folder, keyed by the parts of its creation
        /// time. Only when that time falls in the requested year and month does it add or refresh
        /// the run node itself. Running values are passed by ref so DataRefresh can pick the month
        /// to reload and the node to select. Returns true only when a run node was added or
        /// refreshed.
        /// </summary>
        private bool loadLogDirectory(bool onlyCurrentDataStore, int year, int month, ref bool monthLoaded,
            ref DateTime lastFolderTime, ref DateTime newestFolderTime,
            ref TreeNode lastFolderNode, DateTime startTime, ref TimeSpan protocolDuration,
            ref Quaretix.InShop.DataConnectors.Log.File.Header lastProtocolHeader,
            ref string lastFolderName, bool immediateState, DirectoryInfo di)
        {
            bool dirProcessed = false;
            // Empty runs leave no trace in the tree and do not count toward the newest folder
            // time.
            bool emptyDir = getIsLogDirEmpty(di);
            if (!emptyDir)
            {
                // Node keys are the numbers as unpadded strings, which BeforeExpand and
                // checkStatesForDayNode parse back with int.Parse.
                if (trvDateFolder.Nodes[di.CreationTime.Year.ToString()] == null)
                {
                    String text = String.Format(_yearLabel, di.CreationTime.Year.ToString());
                    trvDateFolder.Nodes.Insert(0, di.CreationTime.Year.ToString(),
                        text);
                }
                TreeNode parentNode = trvDateFolder.Nodes[di.CreationTime.Year.ToString()];
                TreeNode yearNodeOpen = parentNode;
                if (OpenCurrentDay && di.CreationTime.Year == DateTime.Today.Year) yearNodeOpen.Expand();
                if (parentNode.Nodes[di.CreationTime.Month.ToString()] == null)
                {
                    string monthText = di.CreationTime.Month.ToString();
                    if (_useMonthNames)
                    {
                        monthText = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(di.CreationTime.Month);
                    }
                    string monthLabel;
                    if (!String.IsNullOrEmpty(_monthLabel))
                        monthLabel = String.Format(_monthLabel, di.CreationTime);
                    else monthLabel = monthText;


                    int pos;
                    pos = findNodeIndex(parentNode.Nodes, di.CreationTime.Month);

                    parentNode.Nodes.Insert(pos, di.CreationTime.Month.ToString(),
                        monthLabel);
                    if (OpenCurrentDay && di.CreationTime.Year == DateTime.Today.Year) yearNodeOpen.Expand();
                }
                parentNode = parentNode.Nodes[di.CreationTime.Month.ToString()];
                TreeNode monthNodeOpen = parentNode;
                if (parentNode.Nodes[di.CreationTime.Day.ToString()] == null)
                {
                    string dayText;
                    if (String.IsNullOrEmpty(_dayLabel))
                        dayText = di.CreationTime.Day.ToString();
                    else dayText = String.Format(_dayLabel, di.CreationTime);


                    int pos;
                    pos = findNodeIndex(parentNode.Nodes, di.CreationTime.Day);

                    parentNode.Nodes.Insert(pos, di.CreationTime.Day.ToString(),
                        dayText);
                    if (OpenCurrentDay && di.CreationTime.Year == DateTime.Today.Year &&
                        di.CreationTime.Month == DateTime.Today.Month)
                        monthNodeOpen.Expand();
                }
                parentNode = parentNode.Nodes[di.CreationTime.Day.ToString()];

                // Every non-empty run updates the newest time even when its month is not being
                // loaded.
                if (DateTime.Compare(di.CreationTime, newestFolderTime) > 0)
                {
                    newestFolderTime = di.CreationTime;
                }

                // Example: a refresh for year 0 never matches here; a refresh for month 3 matches
                // only runs created in month 3 of that year.
                bool monthVerified = (year == di.CreationTime.Year && month == di.CreationTime.Month);
                if (monthVerified)
                {
                    monthLoaded = true;
                    TreeNode content = parentNode;

                    Quaretix.InShop.DataConnectors.Log.File.Header protocolHdr = null;
                    protocolHdr = getProtocolHeader(di.FullName);

                    protocolDuration += (DateTime.Now - startTime);

                    bool isMatch = true;

                    bool matchFail = false;
                    // Filtering happens only in current-data-store mode with both SqlServer and
                    // DBName set. It drops a run only when its header names a server and database
                    // that differ; headers without that information are kept. Database names
                    // compare case-insensitively and servers through CompareComputers.
                    if (onlyCurrentDataStore && !String.IsNullOrEmpty(SqlServer) && !String.IsNullOrEmpty(DBName))
                    {
                        if (protocolHdr != null && protocolHdr.DataStore != null
                            && !String.IsNullOrEmpty(protocolHdr.DataStore.DBServerName) && !String.IsNullOrEmpty(protocolHdr.DataStore.DBName))
                        {
                            isMatch = CompareComputers(SqlServer, protocolHdr.DataStore.DBServerName) && protocolHdr.DataStore.DBName.ToLower() == DBName.ToLower();
                        }
                    }
                    else
                    {
                        // Without filtering, matchFail marks runs of another data store so their
                        // node text gets the shop name. Example: SqlServer null against a header
                        // server "srv1" compares empty with "srv1", so matchFail is true.
                        matchFail = protocolHdr != null && protocolHdr.DataStore != null
                            && !String.IsNullOrEmpty(protocolHdr.DataStore.DBServerName) && !String.IsNullOrEmpty(protocolHdr.DataStore.DBName)
                            && (!CompareComputers(SqlServer, protocolHdr.DataStore.DBServerName) || (!String.IsNullOrEmpty(DBName) && protocolHdr.DataStore.DBName.ToLower() != DBName.ToLower()));
                    }

                    if (isMatch)
                    {
                        // A run node already in the tree is reused, so its text stays as first
                        // built, but its state icon below is recomputed on every refresh.
                        TreeNode newNode = content.Nodes[di.Name];
                        if (newNode == null)
                        {
                            newNode = new TreeNode(di.Name);
                            // Tag holds the full run path, read by selection, double-click and
                            // delete; Name holds the folder name, used for lookup and ordering.
                            newNode.Tag = di.FullName;
                            newNode.Text = di.CreationTime.ToString("HH:mm:ss");

                            newNode.Name = di.Name;
                            // Run nodes are kept newest first; sibling names not in the
                            // dd-MM-yyyy-HH-mm-ss form are skipped when the position is chosen.
                            int pos = findNodeIndex(parentNode.Nodes, di.CreationTime);

                            parentNode.Nodes.Insert(pos, newNode);

                            if (protocolHdr != null)
                            {
                                if (matchFail && protocolHdr.DataStore != null)
                                {
                                    newNode.Text = newNode.Text + " " + protocolHdr.DataStore.ShopName;
                                }
                                String entityDesc;
                                if (_LanguageManager != null)
                                    entityDesc = protocolHdr.getEntityDescription(_LanguageManager.GetString, false);
                                else entityDesc = protocolHdr.getEntityDescription(null, false);
                                // Example text: "10:20:30  - OUT: entity", with the shop name
                                // after the time only for another data store and the entity part
                                // only when non-empty.
                                newNode.Text = newNode.Text + "  - " + getActionShortcut(protocolHdr.Action);
                                if (!String.IsNullOrEmpty(entityDesc)) newNode.Text = newNode.Text + ": " + entityDesc;
                            }

                        }
                        // Exchange protocol files are read only in immediate mode or for runs
                        // created today; other runs get a header-only state that the background
                        // scan may refine.
                        bool includeDir = immediateState || (di.CreationTime.Date == DateTime.Today);
                        newNode.StateImageIndex =
                            getProtocolStateIndex(protocolHdr, di.FullName, includeDir);
                        if (OpenCurrentDay && DateTime.Compare(di.CreationTime.Date, DateTime.Today) == 0)
                        {
                            parentNode.Expand();
                        }
                        // The newest matching run becomes the selection candidate, and its header
                        // and path are kept for the icon recompute in DataRefresh.
                        if (DateTime.Compare(di.CreationTime, lastFolderTime) > 0)
                        {
                            lastFolderTime = di.CreationTime;
                            lastFolderNode = newNode;
                            lastProtocolHeader = protocolHdr;
                            lastFolderName = di.FullName;
                        }
                        dirProcessed = true;
                    }
                }
            }

            return dirProcessed;
        }

        /// <summary>
        /// Starts a new thread, foreground by default, with the date boxed as its argument; callers
        /// do not wait for it.
        /// </summary>
        private void invokeScanStatesInBackground(object data)
        {
            // z adresare aktualniho mesice iteruj vsechny a pokud je vrchni
            // adresar datem novejsi nez dnesni den, najdi odpovidajici uzel
            // pokud ma uzel jiny stav, nahradi ho novym
            // POZOR, zavisi to na (ne)shode serveru/db den.
            Thread thr = new System.Threading.Thread(new ParameterizedThreadStart(doScanDeepStates));
            thr.Start(data);

        }

        /// <summary>
        /// Walks only the month folder matching fromDate's year and month under each root,
        /// recomputing the state of every non-empty run that passes the data-store filter, always
        /// with exchange protocol files. Example: a date of day 14 in month 6 rescans all runs of
        /// month 6, not just day 14.
        /// </summary>
        private void doScanDeepStates(object data)
        {
            DateTime fromDate = DateTime.MinValue;

            // Anything other than a DateTime leaves fromDate at MinValue, which gives the month
            // folder name 01-1 and matches no folder.
            if (data is DateTime) fromDate = (DateTime)data;
            string[] dirs = new string[] { logFolderRoot, altLogFolderRoot };
            DateTime lastFolderTime = DateTime.MinValue;
            TreeNode lastFolderNode = null;
            DateTime startTime = DateTime.Now;
            TimeSpan protocolDuration = new TimeSpan(0);
            Quaretix.InShop.DataConnectors.Log.File.Header lastProtocolHeader = null;
            string lastFolderName = String.Empty;

            bool immediateState = true;

            foreach (string dir in dirs)
            {
                if (String.IsNullOrEmpty(dir) || !Directory.Exists(dir)) continue;
                DirectoryInfo[] arr = new DirectoryInfo(dir).GetDirectories();
                List<DirectoryInfo> lst = new List<DirectoryInfo>(arr.Length);
                lst.AddRange(arr);
                lst.Sort(CompareDirectoriesByDate);

                foreach (DirectoryInfo di in lst)
                {
                    string currentMonthYearFolderName = getMonthYearDirName(fromDate.Year, fromDate.Month);
                    if (di.Name == currentMonthYearFolderName)
                    {
                        DirectoryInfo[] runDirs = di.GetDirectories();
                        List<DirectoryInfo> runDirList = new List<DirectoryInfo>(runDirs);
                        runDirList.Sort(CompareDirectoriesByDate);
                        foreach (DirectoryInfo runDir in runDirList)
                        {
                            bool emptyDir = getIsLogDirEmpty(runDir);
                            if (emptyDir) continue;

                            Quaretix.InShop.DataConnectors.Log.File.Header protocolHdr =
                                getProtocolHeader(runDir.FullName);
                            protocolDuration += (DateTime.Now - startTime);

                            bool isMatch = true;
                            bool matchFail = false;
                            // Same filter rule as loadLogDirectory, using the mode saved by the
                            // last refresh.
                            if (_onlyForCurrentDataStore && !String.IsNullOrEmpty(SqlServer) && !String.IsNullOrEmpty(DBName))
                            {
                                if (protocolHdr != null && protocolHdr.DataStore != null
                                    && !String.IsNullOrEmpty(protocolHdr.DataStore.DBServerName) && !String.IsNullOrEmpty(protocolHdr.DataStore.DBName))
                                {
                                    isMatch = CompareComputers(SqlServer, protocolHdr.DataStore.DBServerName) && protocolHdr.DataStore.DBName.ToLower() == DBName.ToLower();
                                }
                            }
                            else
                            {
                                matchFail = protocolHdr != null && protocolHdr.DataStore != null
                                    && !String.IsNullOrEmpty(protocolHdr.DataStore.DBServerName) && !String.IsNullOrEmpty(protocolHdr.DataStore.DBName)
                                    && (!CompareComputers(SqlServer, protocolHdr.DataStore.DBServerName) || (!String.IsNullOrEmpty(DBName) && protocolHdr.DataStore.DBName.ToLower() != DBName.ToLower()));
                            }
                            if (!isMatch) continue;


                            if (trvDateFolder.Nodes[runDir.CreationTime.Year.ToString()] == null)
                            {
                                String text = String.Format(_yearLabel, runDir.CreationTime.Year.ToString());
                                trvDateFolder.Nodes.Insert(0, runDir.CreationTime.Year.ToString(),
                                    text);
                            }
                            TreeNode parentNode = trvDateFolder.Nodes[runDir.CreationTime.Year.ToString()];
                            TreeNode yearNodeOpen = parentNode;
                            // Only runs already in the tree are updated: when the month, day or
                            // run node is missing, the run is skipped instead of added.
                            if (parentNode.Nodes[runDir.CreationTime.Month.ToString()] == null) continue;

                            parentNode = parentNode.Nodes[runDir.CreationTime.Month.ToString()];
                            TreeNode monthNodeOpen = parentNode;
                            if (parentNode.Nodes[runDir.CreationTime.Day.ToString()] == null) continue;

                            parentNode = parentNode.Nodes[runDir.CreationTime.Day.ToString()];

                            TreeNode content = parentNode;
                            TreeNode newNode = content.Nodes[runDir.Name];
                            if (newNode == null) continue;


                            bool includeDir = immediateState || (runDir.CreationTime.Date == DateTime.Today);
                            int newState = getProtocolStateIndex(protocolHdr, runDir.FullName, includeDir);
                            // updateStateIndex makes the assignment on the UI thread through
                            // Invoke.
                            updateStateIndex(newNode, newState);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A run counts as empty when it has no LogProtocol.xml and either has no backup folder
        /// named after BackupFolder.Miscellaneously or has no Protocol-*.xml file in it.
        /// </summary>
        private static bool getIsLogDirEmpty(DirectoryInfo di)
        {
            bool emptyDir = false;
            string backupFolder = Path.Combine(di.FullName, BackupFolder.Miscellaneously.ToString());
            if (di.GetFiles("LogProtocol.xml").Length == 0 &&
                (!Directory.Exists(backupFolder) ||
                    di.GetFiles(Path.Combine(BackupFolder.Miscellaneously.ToString(), "Protocol-*.xml")).Length == 0
                    ))
                emptyDir = true;
            return emptyDir;
        }

        private delegate void UpdateNodeIndexDelegate(TreeNode node, int index);

        /// <summary>
        /// Compares on the calling thread and sets the index only when it differs, re-entering
        /// itself through Invoke when called off the UI thread; Invoke blocks until the UI thread
        /// has run it.
        /// </summary>
        public void updateStateIndex(TreeNode node, int stateImageIndex)
        {
            if (node.StateImageIndex != stateImageIndex)
            {
                if (this.InvokeRequired)
                    this.Invoke(new UpdateNodeIndexDelegate(this.updateStateIndex), node, stateImageIndex);
                else
                    node.StateImageIndex = stateImageIndex;
            }
        }

        private delegate void UpdateNodeTextDelegate(TreeNode node, String value);

        /// <summary>
        /// Same pattern as updateStateIndex, applied to the node text.
        /// </summary>
        public void updateNodeText(TreeNode node, String value)
        {
            if (node.Text != value)
            {
                if (this.InvokeRequired)
                    this.Invoke(new UpdateNodeTextDelegate(this.updateNodeText), node, value);
                else
                    node.Text = value;
            }
        }

        /// <summary>
        /// Compares server addresses after dropping one trailing slash or backslash from each,
        /// ignoring case; two nulls match and a single null counts as empty. Example: "Srv\" and
        /// "srv" match, while "srv" and "srv\inst" do not.
        /// </summary>
        bool CompareComputers(String address1, String address2)
        {
            if (address1 != null && (address1.EndsWith("/") || address1.EndsWith("\\"))) address1 = address1.Substring(0, address1.Length - 1);
            if (address2 != null && (address2.EndsWith("/") || address2.EndsWith("\\"))) address2 = address2.Substring(0, address2.Length - 1);
            if (address1 == null && address2 == null) return true;
            if (address1 == null) address1 = String.Empty;
            if (address2 == null) address2 = String.Empty;

            if (address1.ToLower() == address2.ToLower()) return true;
            // The localhost alias is checked on the strings as given, so only lowercase
            // "localhost" matches 127.0.0.1.
            if (address1 == "localhost" && address2 == "127.0.0.1") return true;
            if (address2 == "localhost" && address1 == "127.0.0.1") return true;
            return false;
        }


        /// <summary>
        /// Find index where node for new date has to be inserted
        /// </summary>
        /// <param name="nodes">Nodes</param>
        /// <param name="Day">Day</param>
        /// <returns></returns>
        private int findNodeIndex(TreeNodeCollection nodes, int Day)
        {
            // Returns the index of the first sibling whose numeric name is smaller than the new
            // value, which keeps siblings in descending order; non-numeric names are skipped.
            // Example: names "12", "9", "3" with Day 5 give index 2, before "3"; Day 15 gives 0.
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeNode node = nodes[i];
                String name = node.Name;
                int fDay;
                if (int.TryParse(name, out fDay))
                {
                    if (fDay < Day) return i;
                }
            }
            return nodes.Count;
        }

        /// <summary>
        /// Find index where node for new date has to be inserted
        /// </summary>
        /// <param name="nodes">Nodes</param>
        /// <param name="folderTime">New date</param>
        /// <returns></returns>
        private int findNodeIndex(TreeNodeCollection nodes, DateTime folderTime)
        {
            // Same descending rule for run nodes, comparing the time parsed from each sibling's
            // name; a run at 10:00 goes before a sibling from 09:00 of the same day.
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeNode node = nodes[i];
                String name = node.Name;
                DateTime fTime;
                System.Globalization.CultureInfo provider = System.Globalization.CultureInfo.CurrentCulture;
                if (DateTime.TryParseExact(name, "dd-MM-yyyy-HH-mm-ss", provider, DateTimeStyles.AssumeLocal, out fTime))
                {
                    if (fTime < folderTime) return i;
                }
            }
            return nodes.Count;
        }

        /// <summary>
        /// Orders folders oldest first by creation time; names play no part.
        /// </summary>
        private static int CompareDirectoriesByDate(DirectoryInfo dir1, DirectoryInfo dir2)
        {
            return DateTime.Compare(dir1.CreationTime, dir2.CreationTime);
        }

        /// <summary>
        /// Returns null when the run has no LogProtocol.xml; otherwise only the header is loaded
        /// from it.
        /// </summary>
        private Quaretix.InShop.DataConnectors.Log.File.Header getProtocolHeader(string dir)
        {
            String path = Path.Combine(dir, "LogProtocol.xml");
            if (File.Exists(path))
            {
                Quaretix.InShop.DataConnectors.Log.File.Header hdr =
                    Quaretix.InShop.DataConnectors.Log.File.LogProtocol.LoadHeader(path);
                return hdr;
            }
            else return null;
        }

        /// <summary>
        /// Any action other than Export is shown as IN.
        /// </summary>
        private String getActionShortcut(Quaretix.InShop.DataConnectors.Log.Action action)
        {
            if (action == Quaretix.InShop.DataConnectors.Log.Action.Export)
                return "OUT";
            else return "IN";
        }

        /// <summary>
        /// Starts from the header's result, or Success when there is no header. When allowed and
        /// that result is Success, SuccessWithWarnings or Uknow, the run's exchange protocol files
        /// can lower it. A file with WasError sets Failed and ends the loop; WithErrorItems sets
        /// WithErrors, but a later file may still set Failed. Example: SuccessWithWarnings with one
        /// file having error items gives WithErrors, index 3.
        /// </summary>
        private int getProtocolStateIndex(Quaretix.InShop.DataConnectors.Log.File.Header header, String dir, bool includeExchangeProtocols)
        {
            States stt = States.Success;
            if (header != null)
            {
                stt = header.ResultState;
            }
            bool loadExchangeProtocolFiles;
            if (includeExchangeProtocols)
            {
                loadExchangeProtocolFiles =
                    (stt == States.Success || stt == States.SuccessWithWarnings || stt == States.Uknow);
            }
            else loadExchangeProtocolFiles = false;
            if (loadExchangeProtocolFiles)
            {
                List<ExchangeProtocol.ExchangeProtocol> exchangeProtocols = loadExchangeProtocols(dir);
                foreach (ExchangeProtocol.ExchangeProtocol ex in exchangeProtocols)
                {
                    if (ex.WasError)
                    {
                        stt = States.Failed;
                        break;
                    }
                    if (ex.WithErrorItems)
                    {
                        stt = States.WithErrors;
                    }
                }
            }
            return getResultStateIndex(stt);
        }

        /// <summary>
        /// Maps a state to its position in imageList1, the tree's StateImageList; Success and any
        /// unlisted state use index 0.
        /// </summary>
        private static int getResultStateIndex(States state)
        {
            switch (state)
            {
                case States.SuccessWithWarnings:
                    return 1;
                case States.Failed:
                    return 2;
                case States.WithErrors:
                    return 3;
                case States.Uknow:
                    return 4;
                default: return 0;
            }
        }

        /// <summary>
        /// Builds one ExchangeProtocol per matching file, passing the language manager on; file
        /// order is whatever Directory.GetFiles returns.
        /// </summary>
        List<ExchangeProtocol.ExchangeProtocol> loadExchangeProtocols(String dir)
        {
            List<ExchangeProtocol.ExchangeProtocol> exchangeProtocols = new List<ExchangeProtocol.ExchangeProtocol>();
            String backupDir = Path.Combine(dir, BackupFolder.Miscellaneously.ToString());
            // A run logged with the backup switched off has no backup folders.
            String[] files = Directory.Exists(backupDir) ? Directory.GetFiles(backupDir, "Protocol*.xml") : new String[0];
            foreach (String fileName in files)
            {
                ExchangeProtocol.ExchangeProtocol exchange = new ExchangeProtocol.ExchangeProtocol(fileName, _LanguageManager);

                exchangeProtocols.Add(exchange);
            }
            return exchangeProtocols;
        }

        /// <summary>
        /// Deletes from disk the run folder in the Tag of every leaf under the node, recursively;
        /// nodes with children and leaves without a path delete nothing themselves, so month
        /// folders stay on disk.
        /// </summary>
        private void DeleteFolderInTree(TreeNode rootNode)
        {
            if (rootNode.Nodes.Count == 0)
            {
                string folder = rootNode.Tag as String;
                if (!String.IsNullOrEmpty(folder) && Directory.Exists(folder)) Directory.Delete(folder, true);
            }
            else
            {
                foreach (TreeNode node in rootNode.Nodes)
                {
                    DeleteFolderInTree(node);
                }
            }
        }

        /// <summary>
        /// Deletes the selected node's run folders, then removes the node; a year node has no
        /// parent, so the whole tree is cleared instead.
        /// </summary>
        private void DeleteFolderInTree()
        {
            try
            {
                DeleteFolderInTree(trvDateFolder.SelectedNode);
                if (trvDateFolder.SelectedNode.Parent != null)
                    trvDateFolder.SelectedNode.Parent.Nodes.Remove(trvDateFolder.SelectedNode);
                else
                    trvDateFolder.Nodes.Clear();

            }
            catch (Exception ex)
            {
                // Any exception, such as one from having no selection or from a locked file, ends
                // up here; folders deleted before it stay deleted while the tree keeps the node.
                MessageBox.Show(ex.Message);
            }

        }

        #region events
        /// <summary>
        /// The first scan happens here in current-data-store mode, so roots and filters must be set
        /// before the control loads.
        /// </summary>
        private void LogProtocolExplorer_Load(object sender, EventArgs e)
        {
            DataRefresh(true);
        }

        /// <summary>
        /// Only run nodes carry a string Tag, so double-clicking a year, month or day node does
        /// nothing.
        /// </summary>
        private void trvDateFolder_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (trvDateFolder.SelectedNode != null && trvDateFolder.SelectedNode.Tag is string)
                logProtocolViewer1.ShowSelectedLogFolder(trvDateFolder.SelectedNode.Tag as string);
        }

        private void aktualizovatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataRefresh(true);
        }

        /// <summary>
        /// Delete is enabled only when a node is selected; Refresh stays available.
        /// </summary>
        private void cmsFolder_Opening(object sender, CancelEventArgs e)
        {
            tmiDelete.Enabled = (trvDateFolder.SelectedNode != null);
        }

        #endregion

        private void trvDateFolder_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    DeleteFolderInTree();
                    break;
                // F5 rebuilds with the data-store filter; Ctrl+F5 rebuilds showing runs of every
                // data store, and that mode is kept for later month loads and background scans.
                case Keys.F5:
                    bool refreshAll = false;
                    if (e.Control) refreshAll = true;
                    DataRefresh(!refreshAll);
                    break;
            }
        }

        private void tmiDelete_Click(object sender, EventArgs e)
        {
            DeleteFolderInTree();
        }

        private void trvDateFolder_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void trvDateFolder_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Selecting a run shows it in the viewer; this also runs when DataRefresh sets
        /// SelectedNode.
        /// </summary>
        private void trvDateFolder_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (trvDateFolder.SelectedNode != null && trvDateFolder.SelectedNode.Tag is string)
                logProtocolViewer1.ShowSelectedLogFolder(trvDateFolder.SelectedNode.Tag as string);
        }

        /// <summary>
        /// Ignored while a refresh runs, because DataRefresh calls Expand itself. A year node does
        /// nothing, a month node loads its runs and a day node rescans its month's states in the
        /// background.
        /// </summary>
        private void trvDateFolder_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (_lockEventExpand != 0) return;
            if (e.Node.Parent == null) return;
            if (e.Node.Parent.Parent == null)
            {
                // Node names are the plain numbers set when the nodes were created, so int.Parse
                // gets digits only.
                int year = int.Parse(e.Node.Parent.Name);
                int month = int.Parse(e.Node.Name);
                loadMonthIfMissing(year, month);
            }
            else
            {
                checkStatesForDayNode(e.Node);
            }
        }

        /// <summary>
        /// Reloads the month without clearing the tree; nodes are found by name and reused, and
        /// with ShowLast the newest run of that month becomes selected.
        /// </summary>
        private void loadMonthIfMissing(int year, int month)
        {
            this.DataRefresh(_onlyForCurrentDataStore, year, month);
        }

        /// <summary>
        /// Builds the day's date from the node and its two ancestors; the scan it starts uses only
        /// the year and month, so the whole month is rechecked.
        /// </summary>
        private void checkStatesForDayNode(TreeNode node)
        {
            int year = int.Parse(node.Parent.Parent.Name);
            int month = int.Parse(node.Parent.Name);
            int day = int.Parse(node.Name);
            DateTime date = new DateTime(year, month, day);
            invokeScanStatesInBackground(date);
        }

    }
}

#pragma warning restore 1591
