/*
 * Edits the SQL connection and e-shop settings of a connector configuration. The constructor
 * copies the server, instance, login, database and e-shop values out of the export channel binding
 * into properties, and PrepareToSave writes each one back into both the export and the import
 * bindings so the two stay identical. Valid and IsConnected check the properties, and Valid also
 * opens the database through MoneyS5Access.DBIsJetSoft. GetDirectAccess turns the same values into
 * a MoneyS5Access for querying, passing SQLAuthorization inverted as the Windows-authentication
 * flag.
 */
using System;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;

namespace Quaretix.InShop.MoneyS5Connectors
{
    public class MoneyS5Setuper : BaseSetuper
    {
        /// <summary>
        /// Typed view of the configuration's preferences, fetched once in the constructor and
        /// exposed read-only.
        /// </summary>
        private MoneyS5PreferenceWraper _preferenceWraper;

        /// <summary>
        /// Backing fields for the properties below; edits stay here until PrepareToSave copies them
        /// into the bindings.
        /// </summary>
        private string _SQLCompanyName;
        private string _serverName;
        private string _instanceName;
        private bool _isLocal;
        private bool _isSQLAuthorization;
        private string _SQLID;
        private string _SQLPassword;
        private string _SQLDB;
        private string _eShopGUID;
        private string _eShopName;


        public MoneyS5Setuper(string configurationPath)
            : base(configurationPath)
        {
            // Everything is loaded from the export binding alone; the import binding is only
            // written, in PrepareToSave. The company name is the binding Address, not a named
            // parameter.
            this.SQLCompanyName = Configuration.Channels.Export.Binding.Address;
            this.SQLServerName = Configuration.Channels.Export.Binding.GetParameterByName("SQLServerName").Value;
            this.SQLInstanceName = Configuration.Channels.Export.Binding.GetParameterByName("SQLInstanceName").Value;
            // Convert.ToBoolean accepts "True" or "False" in any letter case and returns false for
            // null; any other text throws FormatException. PrepareToSave stores bool.ToString(),
            // which reads back the same way.
            this.SQLLocalAtribute = System.Convert.ToBoolean(Configuration.Channels.Export.Binding.GetParameterByName("SQLLocalAtribute").Value);
            this.SQLAuthorization = System.Convert.ToBoolean(Configuration.Channels.Export.Binding.GetParameterByName("SQLAuthorization").Value);
            this.SQLID = Configuration.Channels.Export.Binding.GetParameterByName("SQLID").Value;
            this.SQLPassword = Configuration.Channels.Export.Binding.GetParameterByName("SQLPassword").Value;
            this.SQLDB = Configuration.Channels.Export.Binding.GetParameterByName("SQLDB").Value;
            this.eShopGUID = Configuration.Channels.Export.Binding.GetParameterByName("eShopGUID").Value;
            this.eShopName = Configuration.Channels.Export.Binding.GetParameterByName("eShopName").Value;
            this._preferenceWraper = Configuration.GetPreferenceWraper<MoneyS5PreferenceWraper>();
        }

        public string SQLCompanyName
        {
            get { return this._SQLCompanyName; }
            set { this._SQLCompanyName = value; }
        }
        public string SQLServerName
        {
            get { return this._serverName; }
            set { this._serverName = value; }
        }
        public string SQLInstanceName
        {
            get { return this._instanceName; }
            set { this._instanceName = value; }
        }
        /// <summary>
        /// Joins with a backslash; an empty instance name yields just the server name. Example:
        /// server "SRV" and instance "S5" give "SRV\S5".
        /// </summary>
        public string SQLFullName
        {
            get { return string.IsNullOrEmpty(this._instanceName) ? this._serverName : this._serverName + @"\" + this._instanceName; }
        }
        public bool SQLLocalAtribute
        {
            get { return this._isLocal; }
            set { this._isLocal = value; }
        }
        /// <summary>
        /// True selects SQL Server login with SQLID and SQLPassword; false means Windows
        /// authentication. MoneyS5Access receives the inverse as its WA flag.
        /// </summary>
        public bool SQLAuthorization
        {
            get { return this._isSQLAuthorization; }
            set { this._isSQLAuthorization = value; }
        }
        public string SQLID
        {
            get { return this._SQLID; }
            set { this._SQLID = value; }
        }
        public string SQLPassword
        {
            get { return this._SQLPassword; }
            set { this._SQLPassword = value; }
        }
        public string SQLDB
        {
            get { return this._SQLDB; }
            set { this._SQLDB = value; }
        }
        public string eShopGUID
        {
            get { return this._eShopGUID; }
            set { this._eShopGUID = value; }
        }
        public string eShopName
        {
            get { return this._eShopName; }
            set { this._eShopName = value; }
        }
        public MoneyS5PreferenceWraper PreferenceWraper
        {
            get { return _preferenceWraper; }
        }

        /// <summary>
        /// Reads and writes the export binding's LogFile metadata directly, so an assignment
        /// changes the configuration at once, PrepareToSave does not handle it, and the import
        /// binding is left unchanged.
        /// </summary>
        public string MoneyLogFile
        {
            get { return Configuration.Channels.Export.Binding.GetMetadata(DataConnectors.DataExchangeLayer.MetadataTypes.LogFile).Value; }
            set { Configuration.Channels.Export.Binding.GetMetadata(DataConnectors.DataExchangeLayer.MetadataTypes.LogFile).Value = value; }
        }

        /// <summary>
        /// Collects every problem instead of stopping at the first: the base checks, required
        /// fields, a live connection probe, the e-shop choice and the temporary import directory.
        /// </summary>
        public override ValidResult Valid()
        {
            ValidResult result = base.Valid();
            if (string.IsNullOrEmpty(SQLServerName)) result.Add("Není nastaven SQLServerName k DB Money S5.");
            // The login name and password are required only for SQL authentication; Windows
            // authentication needs neither.
            if (SQLAuthorization)
            {
                if (string.IsNullOrEmpty(SQLID)) result.Add("Není nastaveno přihlašovací jméno k DB Money S5.");
                if (string.IsNullOrEmpty(SQLPassword)) result.Add("Není nastaveno heslo k DB Money S5.");
            }
            if (string.IsNullOrEmpty(SQLDB)) result.Add("Není nastaveno jméno DB k Money S5.");

            string error = string.Empty;
            // The probe runs even when the checks above have already failed. For example, an empty
            // SQLDB makes DBIsJetSoft return false with an empty error, so the shorter message is
            // added after the missing-name one. Both messages show the password as ***.
            if (!Utils.MoneyS5Access.DBIsJetSoft(SQLDB, SQLFullName, !SQLAuthorization, SQLPassword, SQLID, out error))
            { 
                if(!string.IsNullOrEmpty(error))
                    result.Add(string.Format("Nelze se připojit k DB JetSoft MoneyS5(SQLDB:{0}, SQLFullName:{1}, SQLAuthorization:{2}, SQLPassword:{3}, SQLID:{4}). Nastala chyba: {5}", SQLDB, SQLFullName, SQLAuthorization, "***", SQLID, error));
                else
                    result.Add(string.Format("Nelze se připojit k DB JetSoft MoneyS5(SQLDB:{0}, SQLFullName:{1}, SQLAuthorization:{2}, SQLPassword:{3}, SQLID:{4}).", SQLDB, SQLFullName, SQLAuthorization, "***", SQLID));
            }

            if (string.IsNullOrEmpty(eShopGUID)) result.Add("Není nastaven eShop pro datovou výměnu v DB Money S5.");
            if (string.IsNullOrEmpty(ImportLocations.SourceFileLocationFromDB)) result.Add("Není nastaven dočasný adresář pro odkládání importovaných souborů z DB Money S5.");

            return result;
        }
        /// <summary>
        /// Repeats Valid's required-field checks without the base checks, the connection probe or
        /// the import directory check. It returns true only when none of them fails, discards the
        /// collected messages and opens no database connection.
        /// </summary>
        public override bool IsConnected()
        {
            ValidResult result = new ValidResult();
            if (string.IsNullOrEmpty(SQLServerName)) result.Add("Není nastaven SQLServerName k DB Money S5.");
            if (SQLAuthorization)
            {
                if (string.IsNullOrEmpty(SQLID)) result.Add("Není nastaveno přihlašovací jméno k DB Money S5.");
                if (string.IsNullOrEmpty(SQLPassword)) result.Add("Není nastaveno heslo k DB Money S5.");
            }
            if (string.IsNullOrEmpty(SQLDB)) result.Add("Není nastaveno jméno DB k Money S5.");

            if (string.IsNullOrEmpty(eShopGUID)) result.Add("Není nastave eShop pro datovou výměnu v DB Money S5.");

            return result.Count == 0;
        }

        /// <summary>
        /// Each value goes to the export and the import binding alike. Booleans are written with
        /// ToString as "True" or "False", which the constructor's Convert.ToBoolean reads back.
        /// </summary>
        protected override void PrepareToSave()
        {
            Configuration.Channels.Export.Binding.Address = SQLCompanyName;
            Configuration.Channels.Import.Binding.Address = SQLCompanyName;

            Configuration.Channels.Export.Binding.GetParameterByName("SQLServerName").Value = SQLServerName;
            Configuration.Channels.Import.Binding.GetParameterByName("SQLServerName").Value = SQLServerName;
            Configuration.Channels.Export.Binding.GetParameterByName("SQLInstanceName").Value = SQLInstanceName;
            Configuration.Channels.Import.Binding.GetParameterByName("SQLInstanceName").Value = SQLInstanceName;
            Configuration.Channels.Export.Binding.GetParameterByName("SQLLocalAtribute").Value = SQLLocalAtribute.ToString();
            Configuration.Channels.Import.Binding.GetParameterByName("SQLLocalAtribute").Value = SQLLocalAtribute.ToString();
            Configuration.Channels.Export.Binding.GetParameterByName("SQLAuthorization").Value = SQLAuthorization.ToString();
            Configuration.Channels.Import.Binding.GetParameterByName("SQLAuthorization").Value = SQLAuthorization.ToString();
            Configuration.Channels.Export.Binding.GetParameterByName("SQLID").Value = SQLID;
            Configuration.Channels.Import.Binding.GetParameterByName("SQLID").Value = SQLID;
            Configuration.Channels.Export.Binding.GetParameterByName("SQLPassword").Value = SQLPassword;
            Configuration.Channels.Import.Binding.GetParameterByName("SQLPassword").Value = SQLPassword;
            Configuration.Channels.Export.Binding.GetParameterByName("SQLDB").Value = SQLDB;
            Configuration.Channels.Import.Binding.GetParameterByName("SQLDB").Value = SQLDB;
            Configuration.Channels.Export.Binding.GetParameterByName("eShopGUID").Value = eShopGUID;
            Configuration.Channels.Import.Binding.GetParameterByName("eShopGUID").Value = eShopGUID;
            Configuration.Channels.Export.Binding.GetParameterByName("eShopName").Value = eShopName;
            Configuration.Channels.Import.Binding.GetParameterByName("eShopName").Value = eShopName;
        }

        /// <summary>
        /// Connects during construction: MoneyS5Access throws ArgumentNullException for an empty
        /// database or server, or for a missing login or password under SQL authentication. It
        /// throws InaccessibleAddressException when the view probe fails.
        /// </summary>
        public override ExternalDataSourceAccess GetDirectAccess()
        {
            return new Utils.MoneyS5Access(SQLDB, SQLFullName, !SQLAuthorization, SQLPassword, SQLID);
        }
    }
}
