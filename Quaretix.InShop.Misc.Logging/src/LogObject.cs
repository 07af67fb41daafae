/*
 * Routes message and action log requests by numeric priority, where a request is kept when its
 * priority is at or below a threshold. Passing requests go to WMI events, and either to SQL stored
 * procedures (service mode) or to an in-memory queue that is appended to daily text files
 * (designer mode). StartAction records each tracked action in a hashtable keyed by its GUID
 * string, and FinishAction looks it up, times it and removes it. Actions filtered out at start
 * receive a shared per-instance GUID, which FinishAction accepts and ignores. The public write
 * paths lock on the instance.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;

using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;


namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>
    /// Trida obsahujici metody pro logovani jak zprav, tak akci na ruznych urovnich
    /// (se spravou minimalni urovne logovani zprav a akci)
    /// </summary>
    public class LogObject
    {
        /// <summary>
        /// Prikaz pro ziskani stavu (ktory je pouzity v samotnej configuracnej knihovne)
        /// </summary>
        private const string COMMAND_GetServiceStatus = "$$GET_SERVICE_STATUS";

        /// <summary>
        /// Prikaz pro Flush ulozenej fronty (ktory je pouzity v samotnej configuracnej knihovne)
        /// </summary>
        private const string COMMAND_FlushQueue = "$$FLUSH_QUEUE";

        /// <summary>
        /// Max. pocet zaznamov vo fronte
        /// </summary>
        private const int MAX_ITEMS_IN_QUEUE = 100;

        /// <summary>
        /// Maximalna velkost logu v bajtoch
        /// </summary>
        private const int MAX_LOG_SIZE = 1048576;

        /// <summary>
        /// Pripona suboru aplikacnych logov
        /// </summary>
        private const string LOG_FILE_EXTENSION = @".logfile";

        /// <summary>
        /// Doba v dnoch, po ktoru sa ponecha log vo vnutrajsich logovacich suboroch
        /// </summary>
        private const int MAX_LOG_AGE = 10;

        /// <summary>
        /// Default connection for both SendMessageToService overloads; the ConnectionString
        /// property replaces it.
        /// </summary>
        private string connectionString = @"Data Source=logserver.example;Initial Catalog=iss_log;User ID=<user>;Password=<password>;Connection Timeout=3";

        /// <summary>
        /// Shop and user defaults are copied into any request whose own ShopID or UserID is 0.
        /// </summary>
        private int shopID = 0;
        private int userID = 0;

        /// <summary>
        /// Maps an action GUID's string form to its ActionIdentifier. StartAction adds the entry
        /// and FinishAction removes it, so an action that is never finished stays here.
        /// </summary>
        private Hashtable hashTable = null;

        /// <summary>
        /// Adresar logovacich suborov
        /// </summary>
        private string logFileName = null;

        /// <summary>
        /// Fronta pre ukecavanie log zaznamov vo vyvojarskej verzii a a configuracnom ovladacku
        /// </summary>
        private Queue queue = null;

        /// <summary>
        /// Thresholds are clamped to 1..10 by their setters. A request passes when its priority is
        /// less than or equal to the threshold; with 5, priority 3 is kept and 7 is dropped.
        /// </summary>
        private int minimalMessagePriority = 5; //default = 5
        private int minimalSQLMessagePriority = 5; // default = 5
        private int minimalWMIMessagePriority = 5; // default = 5

        /// <summary>
        /// WMI events are off by default, and the WMIEventsEnabled setter keeps them off in
        /// designer mode.
        /// </summary>
        private bool wmiEventsEnabled = false;

        /// <summary>
        /// Returned by StartAction and StartCodeAction for actions that are not tracked;
        /// FinishAction returns true for it without doing anything.
        /// </summary>
        private Guid messageWithoutMinimalPriorityID = Guid.NewGuid();

        /// <summary>
        /// Selects the write path: false sends finished actions and messages to the database, true
        /// queues text lines for the daily files.
        /// </summary>
        private bool useInDesigner = false;

        /// <summary>
        /// Enabled loggin code
        /// </summary>
        private bool enableCodeLogging = false;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public LogObject()
        {
            // Service mode: queue and logFileName stay null, and the queue code paths are never
            // reached.
            this.hashTable = new Hashtable();
        }

        /// <summary>
        /// Konstruktor pre odladzovacie ucely
        /// </summary>
        public LogObject(bool useInDesigner, string logDirectoryName)
        {
            this.hashTable = new Hashtable();

            // With false, this constructor behaves like the parameterless one and logDirectoryName
            // is not used.
            if (useInDesigner == true)
            {
                this.queue = new Queue();

                this.logFileName = logDirectoryName;

                this.useInDesigner = true;

                this.wmiEventsEnabled = false;

                // Runs after logFileName is set because it lists that directory.
                // Directory.GetFiles is outside the per-file try, so a missing directory makes the
                // constructor throw.
                DeleteOldLogFiles();
            }
        }

        /// <summary>
        /// Gets or sets value indicating the log would deep code logging.
        /// </summary>
        public bool EnableCodeLogging
        {
            get
            {
                return this.enableCodeLogging;
            }
            set
            {
                this.enableCodeLogging = value;
            }
        }



        /// <summary>
        /// ConnectionString k prepojeniu do logovacej databazi
        /// </summary>
        public string ConnectionString
        {
            set
            {
                this.connectionString = value;
            }
            get
            {
                return this.connectionString;
            }
        }

        /// <summary>
        /// minimalna priorita log zpravy/akce, aby bola zachovana
        /// </summary>
        public int MinimalMessagePriority
        {
            set
            {
                // Out-of-range values are clamped rather than rejected; setting 0 stores 1 and
                // setting 15 stores 10.
                if (value < PriorityBoundariesChecker.minBoundaryValue) this.minimalMessagePriority = PriorityBoundariesChecker.minBoundaryValue;
                else
                {
                    if (value > PriorityBoundariesChecker.maxBoundaryValue) this.minimalMessagePriority = PriorityBoundariesChecker.maxBoundaryValue;
                    else this.minimalMessagePriority = value;
                }
            }
            get
            {
                return this.minimalMessagePriority;
            }
        }

        /// <summary>
        /// Id Obchodu z licencie
        /// </summary>
        public int ShopID
        {
            set
            {
                this.shopID = value;
            }
            get
            {
                return this.shopID;
            }
        }

        /// <summary>
        /// Id Uzivatela z licencie
        /// </summary>
        public int UserID
        {
            set
            {
                this.userID = value;
            }
            get
            {
                return this.userID;
            }
        }

        /// <summary>
        /// Threshold for SQLActionLogRequest actions and for CanLogActions when sql is true; it is
        /// clamped like MinimalMessagePriority.
        /// </summary>
        public int MinimalSQLMessagePriority
        {
            set
            {
                if (value < PriorityBoundariesChecker.minBoundaryValue) this.minimalSQLMessagePriority = PriorityBoundariesChecker.minBoundaryValue;
                else
                {
                    if (value > PriorityBoundariesChecker.maxBoundaryValue) this.minimalSQLMessagePriority = PriorityBoundariesChecker.maxBoundaryValue;
                    else this.minimalSQLMessagePriority = value;
                }
            }
            get
            {
                return this.minimalSQLMessagePriority;
            }
        }

        /// <summary>
        /// Threshold for raising WMI events. It applies only while WMIEventsEnabled is true and is
        /// independent of the file or database thresholds.
        /// </summary>
        public int MinimalWMIMessagePriority
        {
            set
            {
                if (value < PriorityBoundariesChecker.minBoundaryValue) this.minimalWMIMessagePriority = PriorityBoundariesChecker.minBoundaryValue;
                else
                {
                    if (value > PriorityBoundariesChecker.maxBoundaryValue) this.minimalWMIMessagePriority = PriorityBoundariesChecker.maxBoundaryValue;
                    else this.minimalWMIMessagePriority = value;
                }
            }
            get
            {
                return this.minimalWMIMessagePriority;
            }
        }


        /// <summary>
        /// nastavit WMI-udalosti....
        /// </summary>
        public bool WMIEventsEnabled
        {
            set
            {
                // In designer mode the assigned value is ignored and events stay disabled.
                if (this.useInDesigner == true) this.wmiEventsEnabled = false;
                else this.wmiEventsEnabled = value;
            }
            get
            {
                return this.wmiEventsEnabled;
            }
        }


        /// <summary>
        /// Fills in missing shop and user IDs, raises a WMI event if that threshold passes, then
        /// writes the message if the main threshold passes. The returned value reflects only the
        /// write; a failed WMI event does not change it.
        /// </summary>
        public bool WriteMessage(IMessageLogRequest messageLogRequest)
        {
            lock (this)
            {
                // The caller's request object is modified in place.
                if (messageLogRequest.ShopID == 0) messageLogRequest.ShopID = this.shopID;
                if (messageLogRequest.UserID == 0) messageLogRequest.UserID = this.userID;

                if (this.wmiEventsEnabled == true && messageLogRequest.Priority<=this.minimalWMIMessagePriority) 
                    FireWMIMessageLogRequest(messageLogRequest);

                // Messages filtered out by priority still count as success.
                if (messageLogRequest.Priority > this.minimalMessagePriority) return true;

                return PutMessageToLogFile(messageLogRequest);
            }
        }


        /// <summary>
        /// Metoda pre zistenie, ci uz uzivatel zobrazi/loguje danu akciu s danou prioritou
        /// </summary>
        public bool CanLogActions(int Priority, bool sql)
        {
            // Reads the thresholds without taking the lock and ignores the WMI threshold, so an
            // action that passes only for WMI still returns false here.
            bool bPriority;
            if (sql) bPriority = (Priority <= this.minimalSQLMessagePriority);
            else bPriority = (Priority <= this.minimalMessagePriority);
            return bPriority;
        }

        public Guid StartAction(IActionLogRequest actionLogRequest)
        {
            lock (this)
            {
                bool bPriority;
                if (actionLogRequest is SQLActionLogRequest) 
                    bPriority = actionLogRequest.Priority <= this.minimalSQLMessagePriority;
                else 
                    bPriority = actionLogRequest.Priority <= this.minimalMessagePriority;

                bool bPriorityWMI = this.wmiEventsEnabled == true && actionLogRequest.Priority <= this.minimalWMIMessagePriority;

                // Untracked actions get the shared sentinel GUID and create no table entry and no
                // timer.
                if (bPriority == false && bPriorityWMI==false)
                    return messageWithoutMinimalPriorityID;

                if (actionLogRequest.ShopID == 0)
                    actionLogRequest.ShopID = shopID;
                if (actionLogRequest.UserID == 0)
                    actionLogRequest.UserID = userID;

                ActionIdentifier actionIdentifier = new ActionIdentifier(System.Guid.NewGuid(), actionLogRequest);

                actionLogRequest.ActionID = actionIdentifier.ID;
                actionLogRequest.ActionType = ActionType.ActionStart;

                // Each call creates a fresh GUID, so Hashtable.Add does not meet an existing key.
                this.hashTable.Add(actionIdentifier.ID.ToString(), actionIdentifier);

                // In service mode a start record writes nothing; only designer mode queues it.
                if (bPriority == true)
                    PutActionToLogFile(actionLogRequest);

                if (bPriorityWMI == true)
                    FireWMIActionLogRequest(actionLogRequest);

                return actionIdentifier.ID;
            }
        }

        /// <summary>
        /// Ukoncenie akcie s moznostou definovania hodnoty zaverecnej logovacej polozky
        /// </summary>
        public bool FinishAction(Guid actionID, object res)
        {
            lock (this)
            {
                // Sentinel IDs from filtered-out actions finish trivially as success.
                if (actionID == messageWithoutMinimalPriorityID)
                    return true;

                ActionIdentifier actionIdentifier = (ActionIdentifier)this.hashTable[actionID.ToString()];
                // An unknown ID, or one already finished, returns false.
                if (actionIdentifier == null) return false;

                // Stop and read the timer before clearing it, because ResetStopWatch needs the
                // timer instance.
                actionIdentifier.LogRequest.Duration = actionIdentifier.ResetStopWatch();
                actionIdentifier.DisposeStopWatch();
                actionIdentifier.LogRequest.Result = res;
                // Removing the entry here makes a second FinishAction with the same ID return
                // false.
                this.hashTable.Remove(actionID.ToString());

                actionIdentifier.LogRequest.ActionType = ActionType.ActionFinish;
                bool bActionResult = false;
                bool bPriority = false;

                // The WMI result is kept only if the file or database write below is skipped;
                // otherwise that write's result replaces it.
                if (this.wmiEventsEnabled == true && actionIdentifier.LogRequest.Priority <= this.minimalWMIMessagePriority) 
                    bActionResult = FireWMIActionLogRequest(actionIdentifier.LogRequest);

                if (actionIdentifier.LogRequest is SQLActionLogRequest)
                    bPriority = actionIdentifier.LogRequest.Priority <= this.minimalSQLMessagePriority;
                else
                    bPriority = actionIdentifier.LogRequest.Priority <= this.minimalMessagePriority;

                // Actions longer than 100 seconds are written even below the threshold. For
                // example, priority 8 with threshold 5 and WMI threshold 9 is tracked for WMI; if
                // it runs 150 seconds, it is also written here.
                if (bPriority || actionIdentifier.LogRequest.Duration>100)
                      bActionResult = PutActionToLogFile(actionIdentifier.LogRequest);

                // False when neither WMI nor the write ran.
                return bActionResult;
            }
        }

        /// <summary>
        /// Finishes the action with a null result.
        /// </summary>
        public bool FinishAction(Guid actionID)
        {
            return FinishAction(actionID, null);
        }


        /// <summary>
        /// Metoda, ktora vo vsetkych konfiguracnych ovladackoch zabezpeci vyslanie ulozenej fornty
        /// na vystupny kanal
        /// </summary>
        public bool FlushQueue()
        {
            // Service mode has no queue, so flushing reports success immediately.
            if (useInDesigner == false)
            {
                return true;
            }

            lock (this)
            {
                if (this.queue != null)
                {
                    if (queue.Count > 0)
                    {
                        StreamWriter streamWriter = null;
                        try
                        {
                            try
                            {
                                // One file per day, named with four-digit year, month and day plus
                                // the log extension, inside the designer log directory. The
                                // StreamWriter appends to it.
                                String fileName = Path.Combine(this.logFileName, DateTime.Now.ToString("yyyyMMdd")+LOG_FILE_EXTENSION);
                                streamWriter = new StreamWriter(fileName,true);

                                while (queue.Count > 0)
                                {
                                    // Entries leave the queue one at a time, each followed by
                                    // CRLF. If a write fails partway, the entries already dequeued
                                    // are gone from the queue.
                                    streamWriter.Write((string)queue.Dequeue() + "\r\n");
                                }

                                streamWriter.Flush();
                            }
                            catch (System.UnauthorizedAccessException)
                            {
                                // If the designer directory cannot be opened, the queued entries
                                // are appended instead to the per-user fallback file written by
                                // SaveQueue.
                                SaveQueue(queue);
                            }
                            catch (Exception caughtException)
                            {
                                // Other errors are printed to the console, and any entries still
                                // queued wait for the next flush.
                                Console.WriteLine(caughtException.Message);
                            }
                        }
                        finally
                        {
                            if (streamWriter != null) streamWriter.Close();
                        }

                    }
                }
            }

            // Always reports success, including when writing failed.
            return true;
        }

        /// <summary>
        /// Appends every queued entry to a daily file in a Logs folder under the per-user local
        /// application data path, creating the folder if needed. All exceptions are swallowed.
        /// </summary>
        private void SaveQueue(Queue queue)
        {
            StreamWriter streamWriter = null;
            try
            {
                try
                {
                    string logFileName = Path.Combine(Application.LocalUserAppDataPath, "Logs");
                    if (!Directory.Exists(logFileName))
                    {
                        Directory.CreateDirectory(logFileName);
                    }
                    logFileName = Path.Combine(logFileName, DateTime.Now.ToString("yyyyMMdd") + LOG_FILE_EXTENSION);
                    streamWriter = new StreamWriter(logFileName, true);

                    while (queue.Count > 0)
                    {
                        streamWriter.Write((string)queue.Dequeue() + "\r\n");
                    }

                    streamWriter.Flush();
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                if (streamWriter != null) streamWriter.Close();
            }
        }

        /// <summary>
        /// Start custom code action
        /// </summary>
        public string StartCodeAction(int accountID, params object[] parameters)
        {
            // With code logging off, the caller still receives a GUID string that FinishCodeAction
            // accepts.
            if (!this.enableCodeLogging)
                return messageWithoutMinimalPriorityID.ToString();
            
            StringBuilder sb = new StringBuilder();

            // Read name of caller 
            StackTrace stack = new StackTrace();
            // Frame 1 is the method that called StartCodeAction.
            StackFrame frame = stack.GetFrame(1);

            MethodBase m = frame.GetMethod();
            // The line number is 0 when no source information is available, and the format below
            // then prints only the type and method name.
            int nLineNumber = frame.GetFileLineNumber();
            string sFileName = frame.GetFileName();

            ParameterInfo[] arrInfo = m.GetParameters();

            // Produces text such as Ns.Cart.Add((System.Int32)count="3") followed by a newline,
            // for a caller Cart.Add(int count) passed {3} with no source information.
            sb.AppendFormat(nLineNumber == 0 ? "{2}" : "{0} - line {1}, {2}",
                sFileName, nLineNumber,
                m.DeclaringType.FullName + "." + m.Name);

            if (arrInfo.Length == 0)
            {
                sb.Append("()\n");
            }
            else
            {
                sb.Append("(");

                int nParams = arrInfo.Length;

                for (int i = 0; i < nParams; i++)
                {
                    Type t = arrInfo[i].ParameterType;

                    // Arguments are matched to the caller's declared parameters by position. A
                    // missing or null argument prints "?", and extra arguments are ignored.
                    sb.AppendFormat(
                        "({0}){1}=\"{2}\"",
                        t.ToString(),
                        arrInfo[i].Name,
                        i > parameters.Length - 1 ? "?" :
                            parameters[i] == null ? "?" :
                            parameters[i].ToString()
                        );

                    if (i < nParams - 1)
                        sb.Append(", ");
                }

                sb.Append(")\n");
            }


            // Goes through StartAction, so priority filtering, tracking and the sentinel rules all
            // apply; the GUID is returned in string form.
            return StartAction(new ActionLogRequest(LogFileIdentifier.DeepCodeScan,0,accountID ,sb.ToString(),string.Empty, LogRequestType.Information)).ToString();
        }


        /// <summary>
        /// Finish code action
        /// </summary>
        public void FinishCodeAction(string actionID, object result)
        {
            if (!this.enableCodeLogging)
                return;

            // new Guid throws FormatException if actionID is not a GUID string. The sentinel
            // string parses back to the sentinel, so FinishAction treats it as success.
            FinishAction(new Guid(actionID), result);
        }



        /// <summary>
        /// metoda na zmazanie log suborov starsich ako MAX_LOG_AGE
        /// </summary>
        private void DeleteOldLogFiles()
        {
            // Deletes files with the log extension whose creation time is more than MAX_LOG_AGE
            // days ago; a file created 11 days ago is removed. Failures on single files are
            // ignored.
            string[] logFileNames = Directory.GetFiles(logFileName, "*" + LOG_FILE_EXTENSION);

            foreach (string sFileName in logFileNames)
            {
                try
                {

                    DateTime dtCreationTime = new FileInfo(sFileName).CreationTime;

                    if (dtCreationTime.AddDays(MAX_LOG_AGE) < DateTime.Now)
                        File.Delete(sFileName);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Copies the message into a WMIMessageLogRequest and fires it. Any exception, including an
        /// invalid cast below, is printed and yields false.
        /// </summary>
        private bool FireWMIMessageLogRequest(IMessageLogRequest messageLogRequest)
        {
            try
            {

                if (wmiEventsEnabled == true)
                {
                    WMIMessageLogRequest wmiMessageLogRequest = new WMIMessageLogRequest();


                    wmiMessageLogRequest.Description = messageLogRequest.Description;
                    wmiMessageLogRequest.LogFileID = (int)messageLogRequest.LogFileID;
                    wmiMessageLogRequest.Message = messageLogRequest.Message;
                    // The cast throws InvalidCastException for implementations other than
                    // MessageLogRequest, and the catch turns that into false.
                    wmiMessageLogRequest.MessageID = ((MessageLogRequest)messageLogRequest).MessageID.ToString();
                    wmiMessageLogRequest.Priority = messageLogRequest.Priority;
                    wmiMessageLogRequest.RequestType = (int)messageLogRequest.RequestType;
                    wmiMessageLogRequest.ShopID = messageLogRequest.ShopID;
                    // Timestamps cross into the WMI event as ticks.
                    wmiMessageLogRequest.TimeStamp = messageLogRequest.TimeStamp.Ticks;
                    wmiMessageLogRequest.UserID = messageLogRequest.UserID;

                    wmiMessageLogRequest.Fire();
                }


                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Builds the SQL or the plain WMI event class, depending on the request's runtime type,
        /// and fires it. Exceptions are printed and yield false.
        /// </summary>
        private bool FireWMIActionLogRequest(IActionLogRequest actionLogRequest)
        {
            try
            {

                if (wmiEventsEnabled == true)
                {
                    if (actionLogRequest is SQLActionLogRequest)
                    {
                        WMISQLActionLogRequest wmiSQLActionLogRequest = new WMISQLActionLogRequest();

                        // The event flag is true for a finish record and false for a start record.
                        wmiSQLActionLogRequest.ActionType = (actionLogRequest.ActionType == ActionType.ActionFinish);
                        wmiSQLActionLogRequest.Duration = actionLogRequest.Duration;
                        wmiSQLActionLogRequest.LogFileID = (int)actionLogRequest.LogFileID;
                        wmiSQLActionLogRequest.Message = actionLogRequest.Message;
                        wmiSQLActionLogRequest.ActionID = actionLogRequest.ActionID.ToString();
                        wmiSQLActionLogRequest.Priority = actionLogRequest.Priority;
                        wmiSQLActionLogRequest.RequestType = (int)actionLogRequest.RequestType;
                        wmiSQLActionLogRequest.ShopID = actionLogRequest.ShopID;
                        wmiSQLActionLogRequest.SqlDatabaseName = ((SQLActionLogRequest)actionLogRequest).SqlDatabaseName;
                        // The SQL event carries the request's Description as its parameter text.
                        wmiSQLActionLogRequest.SqlParameters = ((SQLActionLogRequest)actionLogRequest).Description;
                        wmiSQLActionLogRequest.SqlQuery = ((SQLActionLogRequest)actionLogRequest).SQLQuery;
                        wmiSQLActionLogRequest.SqlServerName = ((SQLActionLogRequest)actionLogRequest).SqlServerName;
                        wmiSQLActionLogRequest.TimeStamp = actionLogRequest.TimeStamp.Ticks;
                        wmiSQLActionLogRequest.UserID = actionLogRequest.UserID;

                        wmiSQLActionLogRequest.Fire();
                    }
                    else
                    {
                        WMIActionLogRequest wmiActionLogRequest = new WMIActionLogRequest();

                        wmiActionLogRequest.ActionID = actionLogRequest.ActionID.ToString();
                        wmiActionLogRequest.ActionType = (actionLogRequest.ActionType == ActionType.ActionFinish);
                        wmiActionLogRequest.Description = actionLogRequest.Description;
                        wmiActionLogRequest.Duration = actionLogRequest.Duration;
                        wmiActionLogRequest.LogFileID = (int)actionLogRequest.LogFileID;
                        wmiActionLogRequest.Message = actionLogRequest.Message;
                        wmiActionLogRequest.Priority = actionLogRequest.Priority;
                        wmiActionLogRequest.RequestType = (int)actionLogRequest.RequestType;
                        wmiActionLogRequest.ShopID = actionLogRequest.ShopID;
                        wmiActionLogRequest.TimeStamp = actionLogRequest.TimeStamp.Ticks;
                        wmiActionLogRequest.UserID = actionLogRequest.UserID;

                        wmiActionLogRequest.Fire();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return false;
            }
        }



        /// <summary>
        /// metoda na zapis dat do logovacieho suboru
        /// </summary>
        private bool PutActionToLogFile(IActionLogRequest actionLogRequest)
        {
            // In service mode only finish records are sent to the database. In designer mode both
            // start and finish records are queued as log file ID, tab, priority, tab, request
            // text.
            if (useInDesigner == false)
            {
                if (actionLogRequest.ActionType == ActionType.ActionFinish)
                    return SendMessageToService(actionLogRequest);               

                return true;
            }
            else
            {
                this.queue.Enqueue(((int)actionLogRequest.LogFileID)+ "\t"+actionLogRequest.Priority+"\t" +actionLogRequest.ToString());

                // Reaching 100 entries flushes immediately. FlushQueue's lock on the same object
                // succeeds because the calling thread already holds it.
                if (this.queue.Count >= MAX_ITEMS_IN_QUEUE) this.FlushQueue();

                return true;
            }
        }

        /// <summary>
        /// metoda na zapis dat do logovacieho suboru
        /// </summary>
        private bool PutMessageToLogFile(IMessageLogRequest messageLogRequest)
        {
            if (useInDesigner == false)
            {
                // Messages go to the database immediately, without queuing.
                return SendMessageToService(messageLogRequest);
            }
            else
            {
                this.queue.Enqueue(((int)messageLogRequest.LogFileID) + "\t" + messageLogRequest.Priority + "\t" + messageLogRequest.ToString());

                if (this.queue.Count >= MAX_ITEMS_IN_QUEUE) this.FlushQueue();

                return true;
            }
        }

        /// <summary>
        /// metoda na poslanie spravy do logovacej sluzby
        /// </summary>
        private bool SendMessageToService(IMessageLogRequest message)
        {
            try
            {
                // A null message writes nothing and still reports success.
                if (message != null)
                {
                    // SqlHelper passes the values to the stored procedure by position, so their
                    // order must match the procedure's parameters. Each message gets a new GUID.
                    SqlHelper.ExecuteNonQuery(this.connectionString, "LOG_InsertMessage",
                     Guid.NewGuid(), (int)message.LogFileID, message.ShopID, message.UserID, message.Priority,
                     message.TimeStamp, (int)message.RequestType, message.Message, message.Description);
                }
                return true;
            }
            catch (Exception e)
            {
                // Database failures are traced and reported as false, not thrown.
                System.Diagnostics.Trace.WriteLine("id: ERROR : " + e.ToString());
                return false;
            }
        }


        /// <summary>
        /// metoda na poslanie spravy do logovacej sluzby
        /// </summary>
        private bool SendMessageToService(IActionLogRequest action)
        {
            try
            {
                // Start records are skipped, so only completed actions reach the database with
                // their duration.
                if (action.ActionType == ActionType.ActionFinish)
                {
                    string description = action.Description;
                    // For SQL actions, the query text is appended to the description after a
                    // newline.
                    if (action is SQLActionLogRequest)
                        description = description + "\n" + ((SQLActionLogRequest)action).SQLQuery;

                    SqlHelper.ExecuteNonQuery(this.connectionString, "LOG_InsertAction",
                        action.ActionID, (int)action.LogFileID, action.ShopID, action.UserID, action.Priority,
                        action.TimeStamp, action.Duration, (int)action.RequestType, action.Message, description);
                }
                return true;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("id: ERROR : " + e.ToString());
                return false;
            }
        }



    }
}
