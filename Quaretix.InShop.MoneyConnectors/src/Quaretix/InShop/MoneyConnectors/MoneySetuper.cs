/*
 * Edits the settings for a connector to an external accounting application, and reads that
 * application's data folders. The constructor copies the timeout, application path and the "/a",
 * "/r" and "/p" parameters from the export binding into properties. Valid and IsConnected check
 * those properties and report problems without throwing. PrepareToSave writes the properties back
 * to both the export and import bindings and updates the agenda INI file through
 * MoneyDatIniFileHelper. Static helpers build agenda and year file paths under the DataRoot of
 * MoneyIniFileHelper, and GetAgends lists agendas and their years.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using System.IO;
using Quaretix.InShop.MoneyConnectors.Utils;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.MoneyConnectors
{
    public class MoneySetuper : BaseSetuper
    {
        /// <summary>
        /// Set only in the constructor and exposed read-only; Valid reads the home currency from
        /// Configuration.PreferenceWraper instead of this field.
        /// </summary>
        private MoneyPreferenceWraper _preferenceWraper;

        private string _appPath;
        private string _agenda;
        private string _year;
        private string _password;
        private int _timeout;

        #region Construct

        public MoneySetuper(string configurationPath)
            : base(configurationPath)
        {
            // Values are read only from the export binding; whatever the import binding holds is
            // overwritten by PrepareToSave.
            Timeout = Configuration.Channels.Export.Binding.Timeout;

            AppPath = Configuration.Channels.Export.Binding.Address;
            Agenda = Configuration.Channels.Export.Binding.GetParameterByName("/a").Value;

            Year = Configuration.Channels.Export.Binding.GetParameterByName("/r").Value;
            Password = Configuration.Channels.Export.Binding.GetParameterByName("/p").Value;

            _preferenceWraper = Configuration.GetPreferenceWraper<MoneyPreferenceWraper>();
        }

        #endregion

        #region Properties

        public string AppPath
        {
            get { return _appPath; }
            set { _appPath = value; }
        }

        public string Agenda
        {
            get { return _agenda; }
            set { _agenda = value; }
        }

        public string Year
        {
            get { return _year; }
            set { _year = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public MoneyPreferenceWraper PreferenceWraper
        {
            get { return _preferenceWraper; }
        }

        /// <summary>
        /// Unlike the cached properties above, this reads and writes the export binding's log-file
        /// metadata directly, so changes take effect without PrepareToSave.
        /// </summary>
        public string MoneyLogFile
        {
            get { return Configuration.Channels.Export.Binding.GetMetadata(MetadataTypes.LogFile).Value; }
            set { Configuration.Channels.Export.Binding.GetMetadata(MetadataTypes.LogFile).Value = value; }
        }


        #endregion

        public override ValidResult Valid()
        {
            // Starts from the base checks and appends one message per failed rule, so the caller
            // sees every problem at once rather than only the first.
            ValidResult ret = base.Valid();

            bool valid = !string.IsNullOrEmpty(AppPath);
            if (!valid)
                ret.Add("Není nastavena cesta k aplikaci Money S3.");

            valid = !string.IsNullOrEmpty(Agenda);
            if (!valid)
                ret.Add("Není nastavena agenda.");

            valid = !string.IsNullOrEmpty(Year);
            if (!valid)
                ret.Add("Není nastaven rok.");

            valid = !string.IsNullOrEmpty(Configuration.PreferenceWraper.ExternalHomeCurrency);
            if (!valid)
                ret.Add("Není nastavena základní měna Money.");

            valid = !string.IsNullOrEmpty(MoneyLogFile);
            if(!valid)
                ret.Add("Vlastnost MoneyLogFile musí být nastavena.");

            // GetAgendaIniFile throws FileNotFoundException when neither AGENDA.INI nor AGENDA.DAT
            // exists; that call sits inside the try, so its message is added to the result.
            try
            {
                // The returned path always names AGENDA.INI, even when only AGENDA.DAT exists, and
                // the helper gets that path.
                string agendIni = GetAgendaIniFile(AppPath, Agenda);
                MoneyDatIniFileHelper mdih = new MoneyDatIniFileHelper(agendIni);
                // The agenda counts as set up only when ShopType in the [iMoney] section, trimmed,
                // is exactly "6"; " 6 " passes, "06" fails.
                valid = mdih["[iMoney]"]["ShopType"].Trim() == "6";
                if (!valid)
                    ret.Add("V Money S3 není jako typ obchodního domu nastaven E-shop konektor.");
            }
            catch (FileNotFoundException ex)
            {
                ret.Add(ex.Message);
            }
            catch
            {
                // Any other failure while reading the file or key lands here and adds a softer
                // message instead of propagating.
                ret.Add("V Money S3 není pravděpodobně jako typ obchodního domu nastaven E-shop konektor.");
            }

            return ret;
        }

        public override bool IsConnected()
        {
            // Base messages also count, so this returns false whenever base.Valid reports
            // anything, even with all three values set. Unlike Valid, it checks no files, currency
            // or log file.
            ValidResult ret = base.Valid();

            bool valid = !string.IsNullOrEmpty(AppPath);
            if (!valid)
                ret.Add("Není nastavena cesta k aplikaci Money S3.");

            valid = !string.IsNullOrEmpty(Agenda);
            if (!valid)
                ret.Add("Není nastavena agenda.");

            valid = !string.IsNullOrEmpty(Year);
            if (!valid)
                ret.Add("Není nastaven rok.");

            return (ret.Count == 0);
        }


        protected override void PrepareToSave()
        {
            // A timeout of 0 or a negative one becomes 10 before saving, while 5 stays 5.
            if (Timeout < 1)
                Timeout = 10;

            Configuration.Channels.Export.Binding.Timeout = Timeout;
            Configuration.Channels.Import.Binding.Timeout = Timeout;

            Configuration.Channels.Export.Binding.Address = AppPath;
            Configuration.Channels.Import.Binding.Address = AppPath;

            Configuration.Channels.Export.Binding.GetParameterByName("/a").Value = Agenda;
            Configuration.Channels.Import.Binding.GetParameterByName("/a").Value = Agenda;

            Configuration.Channels.Export.Binding.GetParameterByName("/r").Value = Year;
            Configuration.Channels.Import.Binding.GetParameterByName("/r").Value = Year;

            Configuration.Channels.Export.Binding.GetParameterByName("/p").Value = Password;
            Configuration.Channels.Import.Binding.GetParameterByName("/p").Value = Password;

            // Throws FileNotFoundException when the agenda has neither INI nor DAT file; by then
            // the binding values above are already assigned, but the INI file is not touched.
            var fileIni = GetAgendaIniFile(AppPath, Agenda);

            Configuration.Channels.Export.Binding.GetMetadata(MetadataTypes.IniFile).Value = fileIni;

            Configuration.Channels.Import.Binding.GetMetadata(MetadataTypes.IniFile).Value = fileIni;

            var logFile = MoneyLogFile;
            // A folder path, not a file, built from the agenda code and stored as the export
            // binding's LogFolder metadata.
            var priceFile = string.Format("{0}\\eShops\\Agenda.{1}\\Documents\\Report\\", new MoneyIniFileHelper(AppPath).DataRoot, Agenda);


            Configuration.Channels.Export.Binding.GetMetadata(MetadataTypes.LogFile).Value = logFile;
            Configuration.Channels.Export.Binding.GetMetadata(MetadataTypes.LogFolder).Value = priceFile;

            // The file is read and later saved as windows-1250, so non-ASCII characters in keys
            // and values keep the encoding the other readers in this class use.
            MoneyDatIniFileHelper mdih = new MoneyDatIniFileHelper(fileIni, Encoding.GetEncoding("windows-1250"));
            mdih.TrySetValue("[iMoney]", "LogFileEnabled", "1");
            mdih.TrySetValue("[iMoney]", "LogFile", logFile);

            mdih.TrySetValue("[iMoney]", "Zip", "0");

            // Paths cross over: the export channel's target folder becomes the application's
            // import folder, and the import channel's source data and file folders become its
            // export folders.
            mdih.TrySetValue("[iMoney]", "UNCImpDir", Configuration.Channels.Export.Locations.TargetDataLocation);
            mdih.TrySetValue("[iMoney]", "UNCExpDataDir", Configuration.Channels.Import.Locations.SourceDataLocation);
            mdih.TrySetValue("[iMoney]", "UNCExpPicDir", Configuration.Channels.Import.Locations.SourceFileLocation);


            // A backup copy is made only for non-DAT files and replaces any earlier .bak. A failed
            // copy is ignored, so the save still goes ahead.
            try
            {
                if (!mdih.IsDatFile)
                    File.Copy(fileIni, fileIni + ".bak", true);
            }
            catch
            {

            }
            mdih.Save(Encoding.GetEncoding("windows-1250"));
        }

        /// <summary>
        /// Validates the three inputs with ArgumentException before any file access, then reads the
        /// accounting-year range from the year INI file.
        /// </summary>
        public static void SetupAccountingYearFromIniFile(string appPath, string agenda, string year, out DateTime? accountingYearFrom, out DateTime? accountingYearTo)
        {
            accountingYearFrom = null;
            accountingYearTo = null;

            bool valid = !string.IsNullOrEmpty(appPath);
            if (!valid)
                throw new ArgumentException("Není nastavena cesta k aplikaci Money S3.");

            valid = !string.IsNullOrEmpty(agenda);
            if (!valid)
                throw new ArgumentException("Není nastavena agenda.");

            valid = !string.IsNullOrEmpty(year);
            if (!valid)
                throw new ArgumentException("Není nastaven rok.");

            
            string yearIni = GetYearIniFile(appPath, agenda, year);

            MoneyDatIniFileHelper mdih = new MoneyDatIniFileHelper(yearIni, Encoding.GetEncoding("windows-1250"));

            // The stored value is a day serial where 1 means 1900-01-01; for example 3 gives
            // 1900-01-03. A non-numeric value makes int.Parse throw, and the out values stay null.
            accountingYearFrom = (DateTime?)(new DateTime(1900, 1, 1).AddDays(int.Parse(mdih["[Global]"]["Hospodářský rok od"]) - 1));
            accountingYearTo = (DateTime?)(new DateTime(1900, 1, 1).AddDays(int.Parse(mdih["[Global]"]["Hospodářský rok do"]) - 1));
        }

        public override ExternalDataSourceAccess GetDirectAccess()
        {
            // Built from the in-memory properties, so values changed but not yet saved are used.
            return new MoneyAccess(AppPath, Agenda, Year);
        }

        /// <summary>
        /// Either AGENDA.INI or AGENDA.DAT is enough, but the INI path is always returned. With
        /// DataRoot "C:\Data\" and agenda "ABC" the result is "C:\Data\Agenda.ABC\AGENDA.INI", so
        /// DataRoot has to end with a separator.
        /// </summary>
        public static string GetAgendaIniFile(string appPath, string agenda)
        {
            MoneyIniFileHelper mfh = new MoneyIniFileHelper(appPath);

            string fileIniAgendy = string.Format("{0}Agenda.{1}\\AGENDA.INI", mfh.DataRoot, agenda);
            string fileDataAgendy = string.Format("{0}Agenda.{1}\\AGENDA.DAT", mfh.DataRoot, agenda);

            if(!(File.Exists(fileIniAgendy)|| File.Exists(fileDataAgendy)))
                throw new FileNotFoundException(string.Format("Ini soubor agendy nebyl na cestě {0} nalezen.", fileIniAgendy));

            return fileIniAgendy;
        }

        /// <summary>
        /// Same ShopType rule as Valid, but a missing file or key throws to the caller instead of
        /// becoming a message.
        /// </summary>
        public static bool IsAgendaUseEshopConnector(string appPath, string agenda)
        {
            var fileIni = GetAgendaIniFile(appPath, agenda);
            MoneyDatIniFileHelper mdih = new MoneyDatIniFileHelper(fileIni, Encoding.GetEncoding("windows-1250"));

            return mdih["[iMoney]"]["ShopType"].Trim() == "6";
        }


        /// <summary>
        /// Same lookup as GetAgendaIniFile one level deeper, in the ROK.{year} folder; it returns
        /// the INI path even when only ROK.DAT exists.
        /// </summary>
        public static string GetYearIniFile(string appPath, string agenda, string year)
        {
            MoneyIniFileHelper mfh = new MoneyIniFileHelper(appPath);

            string fileIni = string.Format("{0}Agenda.{1}\\ROK.{2}\\ROK.INI", mfh.DataRoot, agenda, year);
            string fileDat = string.Format("{0}Agenda.{1}\\ROK.{2}\\ROK.DAT", mfh.DataRoot, agenda, year);
            if (!(File.Exists(fileIni)|| File.Exists(fileDat)))
                throw new FileNotFoundException(string.Format("Ini soubor roku nebyl na cestě {0} nalezen.", fileIni));

            return fileIni;
        }

        /// <summary>
        /// Unlike the agenda and year lookups, only the DAT file counts here; an INI alternative is
        /// not checked.
        /// </summary>
        public static string GetDatPriceFile(string appPath, string agenda)
        {
            MoneyIniFileHelper mfh = new MoneyIniFileHelper(appPath);

            string datFile = string.Format("{0}Agenda.{1}\\SkSezCen.DAT", mfh.DataRoot, agenda);

            if (!File.Exists(datFile))
                throw new FileNotFoundException(string.Format("DAT soubor k ceníkům nebyl na cestě {0} nalezen.", datFile));

            return datFile;
        }

        

        /// <summary>
        /// A missing DataRoot gives an empty list, not an exception.
        /// </summary>
        public static List<MoneyAgenda> GetAgends(string appPath)
        {
            var ret = new List<MoneyAgenda>();
            MoneyIniFileHelper mih = new MoneyIniFileHelper(appPath);
            MoneyDatIniFileHelper ih;

            if (!Directory.Exists(mih.DataRoot))
                return ret;

            foreach (var dir in new DirectoryInfo(mih.DataRoot).GetDirectories("Agenda.*", SearchOption.TopDirectoryOnly))
            {
                var ma = new MoneyAgenda();
                
                string fileIni = Path.Combine(dir.FullName, "AGENDA.INI");
                string fileDat = Path.Combine(dir.FullName, "AGENDA.DAT");
                // Agenda folders without an INI or DAT file are skipped and do not appear in the
                // result.
                if (!(File.Exists(fileIni) || File.Exists(fileDat)))
                    continue;

                ih = new MoneyDatIniFileHelper(fileIni, Encoding.GetEncoding("windows-1250"));
                // The code is the text between the first and second dot of the folder name:
                // "Agenda.ABC" gives "ABC", and "Agenda.ABC.old" also gives "ABC".
                ma.Code = dir.Name.Split('.')[1];
                ma.Name = ih["[Údaje o firmě]"]["Název"];

                foreach (var rokDir in dir.GetDirectories("ROK.*", SearchOption.TopDirectoryOnly))
                {
                    MoneyYear my = new MoneyYear();
                    fileIni = Path.Combine(rokDir.FullName, "ROK.INI");
                    fileDat = Path.Combine(rokDir.FullName, "ROK.DAT");
                    if (!(File.Exists(fileIni) || File.Exists(fileDat)))
                        continue;
                    ih = new MoneyDatIniFileHelper(fileIni, Encoding.GetEncoding("windows-1250"));
                    // Year folders follow the same skip rule as agenda folders. Name is read
                    // straight from the section, while currency is optional and is set only when
                    // its key exists.
                    var s = ih.TryGetSection("[Global]");
                    my.Code = rokDir.Name.Split('.')[1];
                    my.Name = s["Účetní rok"];
                    const string CURRENCY = "Kód měny";
                    if (s.ExistKey(CURRENCY))
                        my.Currency = s[CURRENCY];
                    // The list is typed as NameAndCode but holds MoneyYear objects, so callers
                    // need a cast to read Currency.
                    ma.Years.Add(my);
                }

                ret.Add(ma);
            }
            return ret;
        }

        public class NameAndCode
        {
            private string _name;
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }
            private string _code;
            public string Code
            {
                get { return _code; }
                set { _code = value; }
            }
        }

        public class MoneyAgenda : NameAndCode
        {
            private List<NameAndCode> _years;
            /// <summary>
            /// Years starts as an empty list so GetAgends can add to it without a null check; an
            /// agenda whose year folders are all skipped keeps that empty list.
            /// </summary>
            public MoneyAgenda()
            {
                Years = new List<NameAndCode>();
            }

            public List<NameAndCode> Years
            {
                get { return _years; }
                set { _years = value; }
            }
        }

        public class MoneyYear : NameAndCode
        {
            /// <summary>
            /// Stays null when the year file has no currency key.
            /// </summary>
            private string _currency;

            public string Currency
            {
                get { return _currency; }
                set { _currency = value; }
            }
        }
    }
}
