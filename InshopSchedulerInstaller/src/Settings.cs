/*
 * Holds the installer options and the probed service state shared by Program, the wizard and the
 * silent action. Arguments turns the raw command line into a dictionary; InitFromCommandLine maps
 * accepted switch names onto fields, validating start type and action through their property
 * setters; InitActualServiceState then reads privilege, installed and running flags, and must come
 * after the command line because it uses ServiceName. Properties marked with MyArgsAtribute are
 * written back out as /Name="value" strings, which is how an elevated relaunch receives the same
 * options.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

using System.Windows.Forms;

using Quaretix.InShop.Modules.Scheduler.Installer.Properties;

namespace Quaretix.InShop.Modules.Scheduler.Installer {
    #region MyArgsAtribute

    /// <summary>
    /// Names the command-line switch a property is written out as; getListCmdAtributtes reads it
    /// through reflection.
    /// </summary>
    public class MyArgsAtribute : System.Attribute {

        string _name;

        public MyArgsAtribute(string name) {
            _name = name;
        }

        public string Name {
            get {
                return _name;
            }
        }
    }

    #endregion

    public class Settings {

        #region member value defaults

        #region private
        private bool _help = false;
        private bool _silentMode = false; //bud, se zobrazí wisard anebo služba proběhně v nastaveném režimu
        private bool _serviceStateRequired = false;

        private string _serviceName = "InShopScheduler";
        private string _accountName = string.Empty;
        private string _accountPassword = string.Empty;
        /// <summary>
        /// Only the four listed values are kept; the setter turns anything else into
        /// AutomaticDelayed.
        /// </summary>
        private string _serviceStartType = "AutomaticDelayed"; // "Manual","Automatic","AutomaticDelayed","Disabled"
        private string _servicePath = string.Empty;
        /// <summary>
        /// Default kept unless a ServiceTimeout or Timeout switch holds a value that parses as an
        /// integer.
        /// </summary>
        private int _serviceTimeout = 120000;

        /// <summary>
        /// These three flags are set only by InitActualServiceState and stay false until it runs.
        /// </summary>
        private bool _administratorPrivilege = false;
        private bool _serviceInstalled = false;
        private bool _serviceRunning = false;
        #endregion

        #endregion

        #region constructor

        public Settings() {
        }

        #endregion

        #region member atributes

        /// <summary>
        /// Help carries no MyArgsAtribute, so it is not forwarded when arguments are rebuilt.
        /// </summary>
        public bool Help {
            get {
                return _help;
            }
        }

        [MyArgsAtribute("Silent")]
        public bool SilentMode {
            get {
                return _silentMode;
            }
            set {
                _silentMode = value;
            }
        }

        [MyArgsAtribute("ServiceStateRequired")]
        public bool ServiceStateRequired {
            get {
                return _serviceStateRequired;
            }
        }

        [MyArgsAtribute("ServiceName")]
        public string ServiceName {
            get {
                return _serviceName;
            }
        }

        /// <summary>
        /// Returns a constant, yet because of its attribute it is still emitted as /Account="user"
        /// when arguments are rebuilt.
        /// </summary>
        [MyArgsAtribute("Account")]
        public string ServiceAcount {
            get {
                return "user";
            }
        }

        [MyArgsAtribute("AccountName")]
        public string AccountName {
            get {
                return _accountName;
            }
            set {
                _accountName = value;
            }
        }

        [MyArgsAtribute("AccountPassword")]
        public string AccountPassword {
            get {
                return _accountPassword;
            }
            set {
                _accountPassword = value;
            }
        }
        [MyArgsAtribute("ServiceStartType")]
        public string ServiceStartType {
            get {
                return _serviceStartType;
            }
            //Manual, Automatic, AutomaticDelayed,Disabled
            set {
                // Matching is case-sensitive: "automatic" is not listed, so it becomes
                // AutomaticDelayed.
                switch (value) {
                    case "Manual":
                    case "Automatic":
                    case "AutomaticDelayed":
                    case "Disabled":
                        _serviceStartType = value;
                        break;
                    default:
                        _serviceStartType = "AutomaticDelayed";
                        break;
                }
            }
        }

        [MyArgsAtribute("ServicePath")]
        public string ServicePath {
            get {
                return _servicePath;
            }
            set {
                _servicePath = value;
            }
        }

        [MyArgsAtribute("ServiceTimeout")]
        public int ServiceTimeout {
            get {
                return _serviceTimeout;
            }
            set {
                _serviceTimeout = value;
            }
        }

        [MyArgsAtribute("DoAction")]
        public string DoAction {
            get {
                return _doAction;
            }
            //None, Install, UnInstall, Start, Stop, Restart
            set {
                // Case-sensitive like ServiceStartType; any unlisted value, for example "install",
                // becomes "None".
                switch (value) {
                    case "Install":
                    case "UnInstall":
                    case "Start":
                    case "Stop":
                    case "Restart":
                        _doAction = value;
                        break;
                    default:
                        _doAction = "None";
                        break;
                }
            }
        }

        /// <summary>
        /// Backing field of DoAction, starting as "None".
        /// </summary>
        private string _doAction = "None";
        /// <summary>
        /// Setting one of these flags to true selects that action; setting it to false does
        /// nothing, so the flags cannot clear an action already chosen.
        /// </summary>
        public bool ActionInstall {
            get {
                return _doAction == "Install";
            }
            set {
                if (value) this.DoAction = "Install";
            }
        }
        public bool ActionUnInstall {
            get {
                return _doAction == "UnInstall";
            }
            set {
                if (value) this.DoAction = "UnInstall";
            }
        }
        public bool ActionStart {
            get {
                return _doAction == "Start";
            }
            set {
                if (value) this.DoAction = "Start";
            }
        }
        public bool ActionStop {
            get {
                return _doAction == "Stop";
            }
            set {
                if (value) this.DoAction = "Stop";
            }
        }
        public bool ActionRestart {
            get {
                return _doAction == "Restart";
            }
            set {
                if (value) this.DoAction = "Restart";
            }
        }

        public bool AdministratorPrivilege {
            get {
                return _administratorPrivilege;
            }
        }
        public bool ServiceInstalled {
            get {
                return _serviceInstalled;
            }
        }
        public bool ServiceRunning {
            get {
                return _serviceRunning;
            }
        }

        #endregion

        #region member functions

        /// <summary>
        /// Nastaví členská data podle pevně daného seznamu argumentů příkazové řádky, které reflektují názvy příslušných členských dat této třídy. 
        /// </summary>
        /// <returns></returns>
        public void InitFromCommandLine() {
            // Passes null, so the overload below parses Environment.GetCommandLineArgs.
            InitFromCommandLine(null);
        }
        public void InitFromCommandLine(Arguments arg) {
            if (arg == null) arg = new Arguments(Environment.GetCommandLineArgs());

            // Any of these aliases, present with or without a value, turns help on.
            if (arg.Exist(new string[] { "help", "Help", "H", "h", "?" })) _help = true;

            // A bare /silent means true. A value that is not a bool leaves it true.
            if (arg.Exist(new string[] { "silent", "Silent" })) {
                _silentMode = true;
                try {
                    _silentMode = System.Convert.ToBoolean(arg[new string[] { "silent", "Silent" }]);
                } catch { }
            }

            string[] argNames;
            argNames = new string[] { "servicestaterequired", "ServiceStateRequired" };
            if (arg.Exist(argNames)) {
                // Same rule as silent: a bare switch means true and a non-bool value leaves it
                // true, while /ServiceStateRequired=false gives false.
                _serviceStateRequired = true;
                try {
                    string argValue = arg[argNames];
                    _serviceStateRequired = System.Convert.ToBoolean(argValue);
                } catch { }
            }


            // StringDictionary compares keys without regard to case, so any casing of these names
            // matches, and the first present alias in array order supplies the value.
            argNames = new string[] { "servicename", "serviceName", "Servicename", "ServiceName" };
            if (arg.Exist(argNames)) _serviceName = arg[argNames];
            argNames = new string[] { "accountname", "accountName", "Accountname", "AccountName" };
            if (arg.Exist(argNames)) _accountName = arg[argNames];
            argNames = new string[] { "accountpassword", "accountPassword", "Accountpassword", "AccountPassword" };
            if (arg.Exist(argNames)) _accountPassword = arg[argNames];
            argNames = new string[] { "doaction", "doAction", "Doaction", "DoAction" };
            // DoAction and ServiceStartType go through their setters so invalid values fall back
            // to defaults; the other strings are stored unchecked.
            if (arg.Exist(argNames)) DoAction = arg[argNames];

            argNames = new string[] { "servicestarttype", "servicestartType", "Servicestarttype", "ServicestartType", "serviceStarttype", "serviceStartType", "ServiceStarttype", "ServiceStartType" };
            if (arg.Exist(argNames)) ServiceStartType = arg[argNames];

            argNames = new string[] { "servicepath", "servicePath", "Servicepath", "ServicePath" };
            if (arg.Exist(argNames)) _servicePath = arg[argNames];

            argNames = new string[] { "servicetimeout", "serviceTimeout", "Servicetimeout", "ServiceTimeout", "timeout", "Timeout" };
            if (arg.Exist(argNames)) {
                string argValue = arg[argNames];
                try {
                    // A value that is not an integer, such as "2m", keeps the previous timeout.
                    _serviceTimeout = System.Convert.ToInt32(argValue);
                } catch { }
            }
        }

        /// <summary>
        /// Aktuální stav služby a práva pro práci s ní
        /// </summary>
        public void InitActualServiceState() {
            // Administrator privileges
            _administratorPrivilege = SystemManipulate.AdministratorPrivilege();
            // Without administrator rights the service is not queried and both flags stay false;
            // running is asked only once the service exists.
            if (_administratorPrivilege) {
                //ServiceInstalled
                _serviceInstalled = ServiceManipulate.Exist(ServiceName);
                //ServiceRunning
                if (_serviceInstalled) {
                    _serviceRunning = ServiceManipulate.Running(ServiceName);
                }
            }
        }

        /// <summary>
        /// For each public property carrying MyArgsAtribute, adds /Name="value" using the value's
        /// ToString, so a true SilentMode gives /Silent="True", which Convert.ToBoolean reads back
        /// on relaunch.
        /// </summary>
        public List<string> getListCmdAtributtes() {
            List<string> ret = new List<string>();
            //Set.Members ... member property
            PropertyInfo[] info = this.GetType().GetProperties();
            for (int i = 0; i < info.Length; i++) {
                Object[] attributes = info[i].GetCustomAttributes(true);
                for (int j = 0; j < attributes.Length; j++) {
                    if (attributes[j] is MyArgsAtribute) {
                        ret.Add(string.Format("/{0}=\"{1}\"", (attributes[j] as MyArgsAtribute).Name, info[i].GetValue(this, null).ToString()));
                    }
                }
            }
            return ret;
        }

        public string[] getCmdAtributtes() {
            return getListCmdAtributtes().ToArray();
        }

        /// <summary>
        /// Joins the items with a leading space each, ready to append as a process argument string;
        /// order follows GetProperties.
        /// </summary>
        public string getStringCmdAtributtes() {
            string ret = string.Empty;
            foreach (string str in getListCmdAtributtes()) {
                ret += " " + str;
            }
            return ret;
        }

        #endregion
    }

    /// <summary>
    /// Parses switches of the forms shown below into a StringDictionary of name to value, with the
    /// first occurrence of a name winning.
    /// </summary>
    public class Arguments {
        StringDictionary Parameters;

        /// <summary>
        /// With reinit the dictionary is turned back into /key=value strings and parsed again,
        /// re-splitting and unquoting values; without it the given dictionary is used as is.
        /// </summary>
        public Arguments(StringDictionary parameters, bool reinit) {
            if (reinit) {
                this.Parameters = new Arguments(ParamsToStrings(parameters)).Params;
            }else this.Parameters = parameters;
        }

        public Arguments(string[] Args) {
            Parameters = new StringDictionary();
            // Splits on a leading -, -- or / and on any = or :, into at most three parts.
            Regex Spliter = new Regex(@"^-{1,2}|^/|=|:",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

            // Strips one optional quote, single or double, from each end of a value.
            Regex Remover = new Regex(@"^['""]?(.*?)['""]?$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

            string Parameter = null;
            string[] Parts;

            // Valid parameters forms:
            // {-,/,--}param{ ,=,:}((",')value(",'))
            // Examples: 
            // -param1 value1 --param2 /param3:"Test-:-work" 
            //   /param4=happy -param5 '--=nice=--'
            foreach (string Txt in Args) {
                // Look for new parameters (-,/ or --) and a
                // possible enclosed value (=,:)
                Parts = Spliter.Split(Txt, 3);

                // For example, "/timeout=5000" splits into "", "timeout", "5000" (three parts),
                // "--silent" into "", "silent" (two), and "value" stays whole (one).
                switch (Parts.Length) {
                    // Found a value (for the last parameter 
                    // found (space separator))
                    case 1:
                        if (Parameter != null) {
                            // A name already stored keeps its first value; a later value for it is
                            // dropped.
                            if (!Parameters.ContainsKey(Parameter)) {
                                Parts[0] =
                                    Remover.Replace(Parts[0], "$1");

                                Parameters.Add(Parameter, Parts[0]);
                            }
                            // The pending name is consumed by this value; a bare word with no
                            // pending name is ignored.
                            Parameter = null;
                        }
                        // else Error: no parameter awaiting for a value
                        break;

                    // Found just a parameter
                    case 2:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (Parameter != null) {
                            // The previous switch got no value, so it is stored as "true".
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }
                        Parameter = Parts[1];
                        break;

                    // Parameter with enclosed value
                    case 3:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (Parameter != null) {
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }

                        Parameter = Parts[1];

                        // Remove possible enclosing characters (",')
                        if (!Parameters.ContainsKey(Parameter)) {
                            Parts[2] = Remover.Replace(Parts[2], "$1");
                            Parameters.Add(Parameter, Parts[2]);
                        }

                        // The value came in the same token, so nothing is left pending.
                        Parameter = null;
                        break;
                }
            }
            // In case a parameter is still waiting
            if (Parameter != null) {
                // A trailing switch with no value, such as a final "/silent", is stored as "true".
                if (!Parameters.ContainsKey(Parameter))
                    Parameters.Add(Parameter, "true");
            }
        }

        // Retrieve a parameter value if it exists 
        // (overriding C# indexer property)
        public StringDictionary Params {
            get {
                return Parameters;
            }
        }
        public string this[string Param] {
            get {
                return (Parameters[Param]);
            }
        }

        /// <summary>
        /// Returns the value of the first name in array order that is present, or null when none
        /// is.
        /// </summary>
        public string this[string[] Params] {
            get {
                for (int i = 0; i < Params.Length; i++) {
                    if (Parameters[Params[i]] != null) {
                        return Parameters[Params[i]];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Keys already starting with - or / keep their prefix and others get /, while empty keys
        /// are skipped; values are not quoted, so "servicename" with "My Svc" gives
        /// "/servicename=My Svc".
        /// </summary>
        public static string[] ParamsToStrings(StringDictionary Params) {
            // Valid parameters forms:
            // {-,/,--}param{ ,=,:}((",')value(",'))
            // Examples: 
            // -param1 value1 --param2 /param3:"Test-:-work" 
            //   /param4=happy -param5 '--=nice=--'
            List<string> ret = new List<string>();
            foreach (string key in Params.Keys) {
                if (key.Length > 0) {
                    if ((key[0] == '-') || (key[0] == '/')) ret.Add(string.Format("{0}={1}", key, Params[key]));
                    else ret.Add(string.Format("/{0}={1}", key, Params[key]));
                }
            }
            return ret.ToArray();
        }
        // Retrieve a parameter value if it exists 
        public bool Exist(string Param) {
            // The StringDictionary indexer returns null for a missing key, which is the test used
            // here.
            if (Parameters[Param] != null) return true;
            else return false;
        }

        public bool Exist(string[] Params) {
            for (int i = 0; i < Params.Length; i++) {
                if (Parameters[Params[i]] != null) return true;
            }
            return false;
        }
    }
}
