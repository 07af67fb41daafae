using System;

using System.IO;
using System.Reflection;

using System.ComponentModel;

using System.Configuration.Install;
using System.ServiceProcess;

using Microsoft.Win32;

namespace Quaretix.InShop.Modules.Scheduler.Installer
{
    /// <summary>
    /// moznosti prirazovane artibutu <see cref="MyArgsAtribute">MyArgsAttribute
    /// </summary>
    /// 
    public class MyArgsAtribute : System.Attribute
    {
        /// <summary>
        /// Marks a Settings property that getListCmdAtributtes writes back out as /Name="value".
        /// The parser in Arguments does not read this attribute.
        /// </summary>
        private string _name;

        /// <summary>
        /// Create new Instance of
        /// </summary>
        /// <param name="name">name used in command line args like '/name'</param>
        public MyArgsAtribute(string name)
        {
            _name = name;
        }

        /// <summary>
        /// name of argument used in command line like /name
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }
    }

    /// <summary>
    /// class for Installer settings
    /// </summary>
    public class Settings
    {

        #region private attributes

        private bool _help = false;

        private bool _silentMode = false;

        private string _serviceName = "InShopScheduler";

        private string _accountName = string.Empty;
        private string _accountPassword = string.Empty;

        private string _serviceStartType = "AutomaticDelayed";

        private string _servicePath = string.Empty;
        /// <summary>
        /// In milliseconds: 120000 is 2 minutes.
        /// </summary>
        private int _serviceTimeout = 120000;

        private string _doAction = "None"; //"None; Install; UnInstall; Start; Stop";

        #endregion private attributes

        #region constructor
        /// <summary>
        /// new instance of settings
        /// </summary>
        public Settings()
        {

        }
        #endregion constructor

        #region public attributes

        /// <summary>
        /// if true show help for usage
        /// </summary>
        /// 
        public bool Help
        {
            get
            {
                return _help;
            }
        }

        /// <summary>
        /// if true allow no user input
        /// </summary>
        /// 
        [MyArgsAtribute("Silent")]
        public bool SilentMode
        {
            get
            {
                return _silentMode;
            }
            set
            {
                _silentMode = value;
            }
        }

        #endregion public attributes

        #region service attributes

        /// <summary>
        /// name of the service
        /// </summary>
        /// 
        [MyArgsAtribute("ServiceName")]
        public string ServiceName
        {
            get
            {
                return _serviceName;
            }
        }

        /// <summary>
        /// Type of service account
        /// </summary>
        /// 
        [MyArgsAtribute("Account")]
        public string ServiceAcount
        {
            get
            {
                // Always "user", whatever is passed as /Account. The installer maps this to
                // ServiceAccount.User.
                return "user";
            }
        }

        /// <summary>
        /// Name of user account for service if not exist
        /// </summary>
        /// 
        [MyArgsAtribute("AccountName")]
        public string AccountName
        {
            get
            {
                return _accountName;
            }
            set
            {
                _accountName = value;
            }
        }

        /// <summary>
        /// Password of user account for service if not exist
        /// </summary>
        /// 
        [MyArgsAtribute("AccountPassword")]
        public string AccountPassword
        {
            get
            {
                return _accountPassword;
            }
            set
            {
                _accountPassword = value;
            }
        }

        /// <summary>
        /// Start type of the service
        /// </summary>
        /// 
        [MyArgsAtribute("ServiceStartType")]
        public string ServiceStartType
        {
            get
            {
                return _serviceStartType;
            }
            set
            {
                // The match is case-sensitive. "manual" or an empty string falls back to
                // "AutomaticDelayed" instead of failing.
                switch (value)
                {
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

        /// <summary>
        /// Path to service exe file
        /// </summary>
        [MyArgsAtribute("ServicePath")]
        public string ServicePath
        {
            get
            {
                return _servicePath;
            }
            set
            {
                _servicePath = value;
            }
        }

        /// <summary>
        /// Startup and shutdown timeout in milliseconds
        /// </summary>
        [MyArgsAtribute("ServiceTimeout")]
        public int ServiceTimeout
        {
            get
            {
                return _serviceTimeout;
            }
            set
            {
                _serviceTimeout = value;
            }
        }

        #endregion service attributes

        #region do attributes as methods

        /// <summary>
        /// do action for Installer - None => do nothing
        /// </summary>
        [MyArgsAtribute("DoAction")]
        public string DoAction
        {
            get
            {
                return _doAction;
            }
            set
            {
                // The match is case-sensitive. "install" becomes "None", and the installer then
                // does nothing.
                switch (value)
                {
                    case "Install":
                    case "UnInstall":
                    case "Start":
                    case "Stop":
                        _doAction = value;
                        break;
                    default:
                        _doAction = "None";
                        break;
                }
            }
        }

        /// <summary>
        /// action for Installer - Install
        /// </summary>
        /// 
        public bool ActionInstall
        {
            get
            {
                return _doAction == "Install";
            }
            set
            {
                // Assigning false leaves the current action unchanged. Only another setter call
                // replaces it.
                if (value) DoAction = "Install";
            }
        }

        /// <summary>
        /// action for Installer - UnInstall
        /// </summary>
        /// 
        public bool ActionUnInstall
        {
            get
            {
                return _doAction == "UnInstall";
            }
            set
            {
                if (value) DoAction = "UnInstall";
            }
        }

        /// <summary>
        /// action for Installer - Start
        /// </summary>
        /// 
        public bool ActionStart
        {
            get
            {
                return _doAction == "Start";
            }
            set
            {
                if (value) DoAction = "Start";
            }
        }

        /// <summary>
        /// action for Installer - Stop
        /// </summary>
        /// 
        public bool ActionStop
        {
            get
            {
                return _doAction == "Stop";
            }
            set
            {
                if (value) DoAction = "Stop";
            }
        }


        #endregion do attributes as methods

        #region init methods

        /// <summary>
        /// Init settings from command line
        /// </summary>
        public void InitFromCommandLine()
        {
            InitFromCommandLine(null);
        }

        /// <summary>
        /// Init settings fom parameters
        /// </summary>
        /// <param name="arg">Paraeters to init settings</param>
        public void InitFromCommandLine(Arguments arg)
        {
            string[] stringAttributes;
            string value;

            if (arg == null) {
                // This array starts with the program path, which the parser treats like any other
                // token.
                arg = new Arguments(System.Environment.GetCommandLineArgs());
            }

            //bool attributes            
            if (arg.Exist(new string[] { "help", "Help" })) _help = true;
            if (arg.Exist(new string[] { "silent", "Silent" })) _silentMode = true;

            //string attributes

            stringAttributes = new string[] { "servicename", "serviceName", "Servicename", "ServiceName" };
            // StringDictionary compares keys without regard to case, so every spelling in the list
            // reaches the same entry.
            if (arg.Exist(stringAttributes))
            {
                _serviceName = arg[stringAttributes];
            }

            stringAttributes = new string[] { "accountname", "accountName", "Accountname", "AccountName" };
            if (arg.Exist(stringAttributes))
            {
                _accountName = arg[stringAttributes];
            }

            stringAttributes = new string[] { "accountpassword", "accountPassword", "Accountpassword", "AccountPassword" };
            if (arg.Exist(stringAttributes))
            {
                _accountPassword = arg[stringAttributes];
            }

            stringAttributes = new string[] { "doaction", "doAction", "Doaction", "DoAction" };
            if (arg.Exist(stringAttributes))
            {
                // Goes through the setter, so unknown text becomes "None".
                DoAction = arg[stringAttributes];
            }

            stringAttributes = new string[] { "servicestarttype", "servicestartType", "Servicestarttype", "ServicestartType", "serviceStarttype", "serviceStartType", "ServiceStarttype", "ServiceStartType" };
            if (arg.Exist(stringAttributes))
            {
                // Goes through the setter, so unknown text becomes "AutomaticDelayed".
                ServiceStartType = arg[stringAttributes];
            }

            stringAttributes = new string[] { "servicepath", "servicePath", "Servicepath", "ServicePath" };
            if (arg.Exist(stringAttributes))
            {
                _servicePath = arg[stringAttributes];
            }

            stringAttributes = new string[] { "servicetimeout", "serviceTimeout", "Servicetimeout", "ServiceTimeout", "timeout", "Timeout" };
            if (arg.Exist(stringAttributes))
            {
                value = arg[stringAttributes];
                // Convert.ToInt32 throws on text that is not a number or exceeds int range. In
                // that case the previous value stays, by default 120000 ms, which is 2 minutes.
                try
                {
                    _serviceTimeout = Convert.ToInt32(value);
                }
                catch
                { }
            }
        }
        #endregion init methods

        #region return command line parameters
        /// <summary>
        /// get list<string>list of startup parameter
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<string> getListCmdAtributtes()
        {
            System.Collections.Generic.List<string> retVal = new System.Collections.Generic.List<string>();
            string value;

            // Only properties marked with MyArgsAtribute are listed, so Help and the Action
            // properties are left out. GetProperties returns them in no fixed order.
            foreach (System.Reflection.PropertyInfo pi in this.GetType().GetProperties())
            {
                foreach (object obj in pi.GetCustomAttributes(true))
                {
                    if (obj is MyArgsAtribute)
                    {
                        // Produces entries such as /ServiceTimeout="120000". AccountPassword is
                        // listed like every other marked property.
                        value = string.Format("/{0}=\"{1}\"", (obj as MyArgsAtribute).Name, pi.GetValue(this, null).ToString());
                        retVal.Add(value);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Get all attributes in array
        /// </summary>
        /// <returns></returns>
        public string[] getCmdAtributtes()
        {
            return this.getListCmdAtributtes().ToArray();
        }

        /// <summary>
        /// Get list of all attributes in one string
        /// </summary>
        /// <returns></returns>
        public string getStringCmdAtributtes()
        {
            string retVal = string.Empty;

            foreach (string value in this.getListCmdAtributtes())
            {
                // Each entry gets a leading space. With no entries the result is an empty string.
                retVal = retVal + " " + value;
            }

            return retVal;
        }
        #endregion return command line parameters
    }

    /// <summary>
    /// class for handle command lines parameters from <see cref="System.Environment.GetCommandLineArgs"/> (stolen from internet)
    /// </summary>
    public class Arguments
    {
        // Variables
        private System.Collections.Specialized.StringDictionary Parameters;

        /// <summary>
        /// fancy constructor
        /// </summary>
        /// <param name="parameters">collection of parameter</param>
        /// <param name="reinit">true => add quater for values for spaces</param>
        public Arguments(System.Collections.Specialized.StringDictionary parameters, bool reinit)
        {
            if (reinit)
            {
                // Flattens the dictionary to "/key=value" strings and parses them again. Values
                // then lose enclosing quotes the same way real command line values do.
                this.Parameters = new Arguments(ParamsToStrings(parameters)).Params;
            }
            else
                this.Parameters = parameters;


        }

        /// <summary>
        /// parameters constructor
        /// </summary>
        /// <param name="Args">string parameters</param>
        public Arguments(string[] Args)
        {
            this.Parameters = new System.Collections.Specialized.StringDictionary();
            // A leading -, -- or / and any = or : are split points. The leading match leaves an
            // empty first part, which is never read.
            System.Text.RegularExpressions.Regex splitter = new System.Text.RegularExpressions.Regex(@"^-{1,2}|^/|=|:", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
            // Drops at most one quote of either kind from each end, and the two need not match:
            // 'x" becomes x.
            System.Text.RegularExpressions.Regex remover = new System.Text.RegularExpressions.Regex(@"^['""]?(.*?)['""]?$", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            string Parameter = null;
            string[] Parts;


            // Valid parameters forms: 
            // {-,/,--}param{ ,=,:}((",')value(",'))
            // Examples: 
            // -param1 value1 --param2 /param3:"Test-:-work" 
            //   /param4=happy -param5 '--=nice=--'
            foreach (string Txt in Args)
            {
                // Look for new parameters (-,/ or --) and a
                // possible enclosed value (=,:)
                Parts = splitter.Split(Txt, 3);

                // Split with a limit of 3 stops after the prefix and the first separator.
                // "/ServicePath=C:\x" yields "", "ServicePath" and "C:\x", so the colon stays in
                // the value. A bare token gives one part, "-name" gives two and "-name=value"
                // gives three.
                switch (Parts.Length)
                {
                    // Found a value (for the last parameter 
                    // found (space separator))
                    case 1:
                        if (Parameter != null)
                        {
                            // The first occurrence wins. A name given twice keeps its first value,
                            // and the later value is dropped.
                            if (!Parameters.ContainsKey(Parameter))
                            {
                                Parts[0] =
                                    remover.Replace(Parts[0], "$1");

                                Parameters.Add(Parameter, Parts[0]);
                            }
                            // Cleared so that a second bare token is not bound to the same name.
                            Parameter = null;
                        }
                        // else Error: no parameter waiting for a value (skipped)
                        break;

                    // Found just a parameter
                    case 2:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (Parameter != null)
                        {
                            // The previous name had no value, so it is recorded as "true".
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }
                        Parameter = Parts[1];
                        break;

                    // Parameter with enclosed value
                    case 3:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (Parameter != null)
                        {
                            // The pending name is settled before the new name replaces it,
                            // otherwise it would be lost.
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }

                        Parameter = Parts[1];

                        // Remove possible enclosing characters (",')
                        if (!Parameters.ContainsKey(Parameter))
                        {
                            Parts[2] = remover.Replace(Parts[2], "$1");
                            Parameters.Add(Parameter, Parts[2]);
                        }

                        // The value came inline, so no name is left waiting for the next token.
                        Parameter = null;
                        break;
                }
            }
            // In case a parameter is still waiting
            if (Parameter != null)
            {
                // A flag given as the last token has no following token to supply a value.
                if (!Parameters.ContainsKey(Parameter))
                    Parameters.Add(Parameter, "true");
            }
        }

        /// <summary>
        /// collection of parameters
        /// </summary>
        /// 
        public System.Collections.Specialized.StringDictionary Params
        {
            get
            {
                return this.Parameters;
            }
        }

        // Retrieve a parameter value if it exists 
        // (overriding C# indexer property)
        /// <summary>
        /// return value of named parameter or null
        /// </summary>
        /// <param name="Param">name of parameter</param>
        /// <returns>value of parameter</returns>
        public string this[string Param]
        {
            get
            {
                return (this.Parameters[Param]);
            }
        }

        /// <summary>
        /// Return value of named parameter or null for all names
        ///  if exists any of  parameter in parameters for return it
        /// </summary>
        /// <param name="Params">name of parameter</param>
        /// <returns>value of parameter</returns>
        public string this[string[] Params]
        {
            get
            {
                // Names are tried in array order, and the first one holding a value is returned.
                for (int i = 0; i < Params.Length; i++)
                {
                    if (Parameters[Params[i]] != null) {
                        return (this.Parameters[Params[i]]);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// string structure from collection for using
        /// </summary>
        /// <param name="Params"></param>
        /// <returns></returns>
        public static string[] ParamsToStrings(System.Collections.Specialized.StringDictionary Params)
        {
            System.Collections.Generic.List<string> strings = new System.Collections.Generic.List<string>();

            foreach (string key in Params.Keys)
            {
                // Empty keys are skipped because key[0] would throw on them.
                if (key.Length > 0)
                {
                    // Keys that already start with - or / are not given a second prefix.
                    if ((key[0] == '-') || (key[0] == '/'))
                        strings.Add(string.Format("{0}={1}", key, Params[key]));
                    else
                        strings.Add(string.Format("/{0}={1}", key, Params[key]));
                }
            }

            return strings.ToArray();

        }


        /// <summary>
        /// Retrieve a parameter if it exists
        /// </summary>
        /// <param name="Param">name of parameter</param>
        /// <returns>true if parameter exists</returns>
        public bool Exist(string Param)
        {
            // StringDictionary returns null for a missing key. A key stored with a null value
            // therefore also counts as absent.
            if (Parameters[Param] != null)
                return true;

            return false;
        }
        
        /// <summary>
        /// Retrieve a parameter if it exists for all  array
        /// </summary>
        /// <param name="Params">names of parameters one of these</param>
        /// <returns>true if any parameter exists</returns>
        public bool Exist(string[] Params)
        {
            for (int i = 0; i < Params.Length; i++)
            { 
                if (Parameters[Params[i]] != null)
                    return true;
            }
            
            return false;
        }
    } // End of Class Arguments
}

namespace Quaretix.InShop.Modules.Scheduler.Service.Properties
{
    /// <summary>
    ///   Třída zdroje pro vyhledávání místních prostředků na základě konstrukce silného typu.
    /// </summary>
    // Tato třída byla automaticky generována balíkem StronglyTypedResourceBuilder
    // pomocí nástroje jako ResGen nebo Visual Studio.
    // Pro přidání nebo odebrání člena upravte soubor .ResX a znovu spusťte nástroj ResGen
    // s možností /str nebo znovu sestavte projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Vrací ukládanou instanci ResourceManager, kterou tato třída používá.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created on first access and reused after that.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quaretix.InShop.Modules.Scheduler.Service.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Přepíše CurrentUICulture aktuálního vlákna pro všechny
        ///   vyhledávání prostředků pomocí této třídy silného typu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný &lt;h2&gt;Scheduler Error synchronizace scheduleru selhala&lt;/h2&gt;&lt;br /&gt;&lt;b&gt;Zpráva&lt;/b&gt;: &lt;u&gt;{0}&lt;/u&gt;&lt;br /&gt;&lt;b&gt;Podrobnosti&lt;/b&gt;: &lt;u&gt;{1}&lt;/u&gt;&lt;br /&gt;&lt;b&gt;Datum a čas&lt;/b&gt;: &lt;u&gt;{2}&lt;/u&gt;&lt;br /&gt;&lt;b&gt;Stroj&lt;/b&gt;: &lt;u&gt;{3}&lt;/u&gt;.
        /// </summary>
        internal static string errorMailTemplate
        {
            get
            {
                // When resourceCulture is null, the lookup uses the current UI culture.
                return ResourceManager.GetString("errorMailTemplate", resourceCulture);
            }
        }

    }
}
