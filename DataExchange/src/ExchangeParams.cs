/*
 * Parses the data-exchange command line into typed settings that are read-only from outside. Both
 * constructors pass tokens to the base list's AddParam. The ParamAdded override takes each key and
 * value, normalizes the key and stores the value in the matching field, so all parsing is done
 * during construction and the properties only read the results. Flags that are set by a bare key
 * stay set once seen, while a repeated keyed value overwrites the earlier one.
 * ProtocolFileNameByMode combines the protocol name, its mode and the run start time into a final
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
    public class ExchangeParams : Quaretix.InShop.DataExchange.ParamsList
    {
        /// <summary>
        /// Raw argument text returned by ToString: the untouched input string from the string
        /// constructor, or the array tokens joined with single spaces.
        /// </summary>
        private string _AllParams = null;
        /// <summary>
        /// Set to the key as written, with prefix and case kept, when a key ending in .osf arrives
        /// without a value; otherwise it stays empty.
        /// </summary>
        private string _OSFFile = "";
        /// <summary>
        /// These three flags only ever switch from false to true; nothing here resets them.
        /// </summary>
        private bool _Test = false;
        private bool _ImportFromInShop3 = false;
        private bool _ShowSettingsPath = false;

        private string _UserName = "";
        private string _Password = "";
        private string _StoreRoom = "";
        private string _StoreName = "";
        private string _SessionID = "";
        private Boolean _AutoCredentials = false;
        
        // Nastaveni importu ES_TO_LOCAL
        private string _ES_TO_LOCAL_CustomTransformationSchemaFile = null;
        private string _ES_TO_LOCAL_CustomTransformationSchemaType = null;
        /// <summary>
        /// Nullable fields such as this one stay null when the argument is absent, so consumers can
        /// tell an argument that was not given from an explicit value.
        /// </summary>
        private EnumImportMode? _ES_TO_LOCAL_ImportMode = null;
        private bool _ES_TO_LOCAL_InsertDisabled = false;

        // LOCAL_TO_SERVER - export
        private bool? _LOCAL_TO_SERVER_WithFiles = null;
        private bool _LOCAL_TO_SERVER_UploadStore = false;
        private EnumExchangeMode? _LOCAL_TO_SERVER_ExchangeMode = null;
        private string _LOCAL_TO_SERVER_ExchangeType = null;
        private bool _LOCAL_TO_SERVER_Disabled = false;
        
        /// <summary>
        /// Zero means not given; the import step treats any nonzero value as a request for special
        /// product import.
        /// </summary>
        private int _SpecialImportProduct_SpecialWay = 0;
        private int _SpecialImportProduct_Department = 0;
        private string _SpecialImportProduct_CategorizationTextID;
        private string _SpecialImportProduct_DepartmentTextID;
        private string _SpecialImportProduct_LevelTextID;
        private string _SpecialImportProduct_SupplierTextID;
        private bool _SpecialImportProduct_PreserveEndPrices = false;
        /// <summary>
        /// Null when the argument is absent or empty; otherwise holds the value split on
        /// semicolons.
        /// </summary>
        private string[] _SpecialImportProduct_PreserveLanguages = null;
        private string _SpecialImportProduct_PriceListTextID;
        private string _SpecialImportProduct_CurrencyCode;

        /// <summary>
        /// Parsed leniently; stays null if the text cannot be parsed.
        /// </summary>
        private DateTime? _DatumOd = null;
        /// <summary>
        /// Kept as raw text; no parsing is done here.
        /// </summary>
        private String _DatumDo = null;
        private bool _Vsechny = false;

        /// <summary>
        /// CSV export is on unless switched off, and XML export is off unless switched on.
        /// </summary>
        private bool _ExportCSV = true;
        private bool _ExportXML = false;
        private string _ExportDir = null;

        private string _ProtocolFileName = null;
        private ProtocolFileNameModeEnum _ProtocolFileNameMode = ProtocolFileNameModeEnum.None;

        private bool _SuppressErrorMessages = false;

        /// <summary>
        /// Filled only from the strict datefrom formats; unlike _DatumOd, a bad value throws.
        /// </summary>
        private DateTime? _DateFrom = null; // zohlednit datum zmen v DB
        private string _ExportXmlSchemaForOrders = null;

        public ExchangeParams(string ParamStr)
        {
            _AllParams = ParamStr;
            // doplnena metoda, ktera nalezne retezce mezi uvozovkami a nahradi mezery mezi nimi za specialni znacku

            string[] ParamArray = ParamStr.Split('\"');
            // Splitting on the quote character puts quoted text at the odd indexes, so stepping by
            // two from index 1 touches only the text inside quotes. Example: /a=1 /b="x y" splits
            // into [/a=1 /b=, x y, empty]; only x y gets its space masked, so the later split on
            // spaces keeps it as one token.
            for (int i = ParamArray.GetLowerBound(0) + 1; i <= ParamArray.GetUpperBound(0); i += 2)
            {
                ParamArray[i] = ParamArray[i].Replace(" ", "*#SPACE#*");
            }
            // Rejoining puts the quote characters back, so tokens still contain them when they
            // reach AddParam.
            ParamStr = string.Join("\"", ParamArray);
            // END

            string[] ParamArr;
            // Splits on single spaces; a run of several spaces yields empty tokens between them.
            ParamArr = ParamStr.Split(' ');


            // The marker is turned back into a space for each token only after the split, so a
            // quoted value keeps its inner spaces.
            foreach (var Param in ParamArr)
                AddParam(Param.Replace("*#SPACE#*", " ")); // zpetne nahrazeni vsech mezera

        }

        /// <summary>
        /// Tokens arrive already split, so no quote handling is done; _AllParams is rebuilt by
        /// joining them with spaces, which does not restore any original quoting.
        /// </summary>
        public ExchangeParams(string[] Params)
        {
            foreach (var Param in Params)
                AddParam(Param);

            _AllParams = string.Join(" ", Params);
        }

        /// <summary>
        /// Runs the base handling first, then maps the key onto this class's fields. Keys are
        /// matched after trimming, lowercasing and removing one leading /, \ or -, so /UserName,
        /// -username and USERNAME all reach the same case, while --x becomes -x and matches
        /// nothing.
        /// </summary>
        protected override void ParamAdded(string Key, string Value)
        {
            base.ParamAdded(Key, Value);

            string KeyLowerWithoutPrefix;

            KeyLowerWithoutPrefix = Key.Trim().ToLower();
            if (KeyLowerWithoutPrefix.StartsWith("/") || KeyLowerWithoutPrefix.StartsWith("\\") || KeyLowerWithoutPrefix.StartsWith("-"))
            {
                KeyLowerWithoutPrefix = KeyLowerWithoutPrefix.Remove(0, 1);
            }

            if (!_Test)
            {
                // The test key counts whether it arrives bare or with = still part of the key
                // text.
                if (KeyLowerWithoutPrefix.StartsWith("test=") || KeyLowerWithoutPrefix == "test")
                {
                    _Test = true;
                }
            }

            // The value must be empty, so a bare path ending in .osf is taken as the OSF file; the
            // stored name is the original Key, with its prefix and case.
            if ((KeyLowerWithoutPrefix.EndsWith(".osf")) && (string.IsNullOrEmpty(Value)))
            {
                _OSFFile = Key;
            }

            if (!_ImportFromInShop3)
            {
                if (KeyLowerWithoutPrefix == "importfrominshop3")
                {
                    _ImportFromInShop3 = true;
                }
            }

            if (!_ShowSettingsPath)
            {
                if (KeyLowerWithoutPrefix == "showsettingspath")
                {
                    _ShowSettingsPath = true;
                }
            }

            // Keys not listed here leave every field unchanged, and a repeated key overwrites the
            // earlier value unless its case skips empty input.
            switch (KeyLowerWithoutPrefix)
            {
                case "username":
                    _UserName = Value;
                    break;
                case "password":
                    _Password = Value;
                    break;
                case "storeroom":
                    _StoreRoom = Value;
                    break;
                case "storename":
                    _StoreName = Value;
                    break;
                case "sessionid":
                    _SessionID = Value;
                    break;
                case "autocredentials":
                    // The second argument of ParseBoolValue is the result for a key given with no
                    // value: autocredentials alone means true, while local_to_server_uploadstore
                    // alone means false.
                    _AutoCredentials = ParseBoolValue(Value, true);
                    break;
                case "es_to_local_customtransformationschemafile":
                    _ES_TO_LOCAL_CustomTransformationSchemaFile = Value;
                    break;
                case "es_to_local_customtransformationschematype":
                    _ES_TO_LOCAL_CustomTransformationSchemaType = Value;
                    break;
                case "es_to_local_importmode":
                    // Enum.Parse without ignoreCase is case-sensitive and throws ArgumentException
                    // for an unknown or empty name; the exception propagates out of the
                    // constructor. The exchange-mode case below behaves the same way.
                    _ES_TO_LOCAL_ImportMode = (EnumImportMode)Enum.Parse(typeof(EnumImportMode), Value);
                    break;
                case "es_to_local_insertdisabled":
                    _ES_TO_LOCAL_InsertDisabled = ParseBoolValue(Value, true);
                    break;
                case "local_to_server_withfiles":
                    _LOCAL_TO_SERVER_WithFiles = ParseBoolValue(Value, true);
                    break;
                case "local_to_server_uploadstore":
                    _LOCAL_TO_SERVER_UploadStore = ParseBoolValue(Value, false);
                    break;
                case "local_to_server_exchangemode":
                    _LOCAL_TO_SERVER_ExchangeMode = (EnumExchangeMode)Enum.Parse(typeof(EnumExchangeMode), Value);
                    break;
                case "local_to_server_exchangetype":
                    _LOCAL_TO_SERVER_ExchangeType = Value;
                    break;
                case "local_to_server_disabled":
                    _LOCAL_TO_SERVER_Disabled = ParseBoolValue(Value, true);
                    break;
                case "specialimportproduct_specialway":
                    // When parsing fails, TryParse has already set the field to 0 before the
                    // exception is thrown.
                    if (!Int32.TryParse(Value, out _SpecialImportProduct_SpecialWay))
                        throw new CommandlineArgumentValueException("specialimportproduct_specialway", Value);
                    break;
                case "specialimportproduct_department":
                    if (!Int32.TryParse(Value, out _SpecialImportProduct_Department))
                        throw new CommandlineArgumentValueException("specialimportproduct_department", Value);
                    break;
                case "specialimportproduct_categorizationtextid":
                    _SpecialImportProduct_CategorizationTextID = Value;
                    break;
                case "specialimportproduct_departmenttextid":
                    _SpecialImportProduct_DepartmentTextID = Value;
                    break;
                case "specialimportproduct_leveltextid":
                    _SpecialImportProduct_LevelTextID = Value;
                    break;
                case "specialimportproduct_suppliertextid":
                    _SpecialImportProduct_SupplierTextID = Value;
                    break;
                case "specialimportproduct_pricelisttextid":
                    _SpecialImportProduct_PriceListTextID = Value;
                    break;
                case "specialimportproduct_currencycode":
                    _SpecialImportProduct_CurrencyCode = Value;
                    break;
                case "exportxmlschemafororders":
                    _ExportXmlSchemaForOrders = Value;
                    break;
                case "specialimportproduct_preserveendprices":
                    _SpecialImportProduct_PreserveEndPrices = ParseBoolValue(Value, false);
                    break;
                case "specialimportproduct_preservelanguages":
                    // Example: cs;en;de gives three entries; an empty value leaves the previous
                    // array, which is null by default.
                    if (!String.IsNullOrEmpty(Value))
                        _SpecialImportProduct_PreserveLanguages = Value.Split(';');
                    break;
                case "datumod":
                    DateTime ParsedValue;

                    // The invariant culture is tried first and the current culture only if that
                    // fails. If both fail, the field keeps its earlier value and no error is
                    // raised.
                    bool parseResult = DateTime.TryParse(Value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out ParsedValue);
                    if (!parseResult)
                        parseResult = DateTime.TryParse(Value, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out ParsedValue);
                    if (parseResult)
                        _DatumOd = ParsedValue;
                    break;
                case "datumdo":
                    _DatumDo = Value;
                    break;
                case "vsechny":
                    _Vsechny = ParseBoolValue(Value, false);
                    break;
                
                case "exportcsv":
                    _ExportCSV = ParseBoolValue(Value, true);
                    break;
                case "exportxml":
                    _ExportXML = ParseBoolValue(Value, true);
                    break;
                case "exportdir":
                    _ExportDir = Value;
                    break;

                case "protocolfilename":
                    _ProtocolFileName = Value;
                    break;
                case "protocolfilenamemode":
                    // An empty value keeps the default None. Parsing ignores case, and an unknown
                    // name is rethrown as CommandlineArgumentValueException naming the argument.
                    if (!string.IsNullOrEmpty(Value))
                    try
                    {
                        _ProtocolFileNameMode = (ProtocolFileNameModeEnum)Enum.Parse(typeof(ProtocolFileNameModeEnum), Value, true);
                    }
                    catch (ArgumentException)
                    {
                        throw new CommandlineArgumentValueException("ProtocolFileNameMode", Value);
                    }
                    break;
                case "suppresserrormessages":
                    _SuppressErrorMessages = ParseBoolValue(Value, true);
                    break;

                case "datefrom":
                    DateTime df;

                    // Only these exact patterns are accepted: year-month-day, or day.month.year
                    // with or without a space after each dot, each optionally followed by
                    // hours:minutes or hours:minutes:seconds. Single-digit parts are allowed, a
                    // date without a time gets midnight, and anything else throws.
                    if (DateTime.TryParseExact(Value, 
                                               new string[] { "yyyy-M-d", "yyyy-M-d H:m", "yyyy-M-d H:m:s"
                                                              ,"d.M.yyyy", "d.M.yyyy H:m", "d.M.yyyy H:m:s"
                                                              ,"d. M. yyyy", "d. M. yyyy H:m", "d. M. yyyy H:m:s"
                                                            }, CultureInfo.CurrentCulture, 
                                               DateTimeStyles.AssumeLocal, out df))
                        _DateFrom = df;
                    else
                        throw new CommandlineArgumentValueException("datefrom", Value);

                    break;
            }

        }
        /// <summary>
        /// A null or empty value yields the caller's default. Otherwise only 1, true or ano,
        /// compared ignoring case, count as true; any other text, such as yes or 0, gives false.
        /// </summary>
        private bool ParseBoolValue(string ValueStr, bool DefaultForEmptyValue)
        {
            if (string.IsNullOrEmpty(ValueStr))
                return DefaultForEmptyValue;

            if ((string.IsNullOrEmpty(ValueStr)) || (string.Compare(ValueStr, "1", true) == 0) ||
                   (string.Compare(ValueStr, "true", true) == 0) || (string.Compare(ValueStr, "ano", true) == 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public string OSFFile
        {
            get { return _OSFFile; }
        }

        public bool ImportFromInShop3
        {
            get { return _ImportFromInShop3; }
        }

        public bool ShowSettingsPath
        {
            get { return _ShowSettingsPath; }
        }

        public string UserName
        {
            get { return _UserName; }
        }

        public string Password
        {
            get { return _Password; }
        }

        public string StoreRoom
        {
            get { return _StoreRoom; }
        }

        public string StoreName
        {
            get { return _StoreName; }
        }

        public string ExportXmlSchemaForOrders
        {
            get { return _ExportXmlSchemaForOrders; }
        }
        public string SessionID
        {
            get { return _SessionID; }
        }
        public Boolean AutoCredentials
        {
            get { return _AutoCredentials; }
        }

        public string ES_TO_LOCAL_CustomTransformationSchemaFile
        {
            get { return _ES_TO_LOCAL_CustomTransformationSchemaFile; }
        }
        public string ES_TO_LOCAL_CustomTransformationSchemaType
        {
            get { return _ES_TO_LOCAL_CustomTransformationSchemaType; }
        }
        /// <summary>
        /// Null when es_to_local_importmode was not passed; the import step reads it only when the
        /// data files yield no mode.
        /// </summary>
        public EnumImportMode? ES_TO_LOCAL_ImportMode
        {
            get { return _ES_TO_LOCAL_ImportMode; }
        }
        public bool ES_TO_LOCAL_InsertDisabled
        {
            get { return _ES_TO_LOCAL_InsertDisabled; }
        }
        /// <summary>
        /// Null means the argument was absent, as opposed to an explicit false.
        /// </summary>
        public bool? LOCAL_TO_SERVER_WithFiles
        {
            get { return _LOCAL_TO_SERVER_WithFiles; }
        }
        public bool LOCAL_TO_SERVER_UploadStore
        {
            get { return _LOCAL_TO_SERVER_UploadStore; }
        }
        public EnumExchangeMode? LOCAL_TO_SERVER_ExchangeMode
        {
            get { return _LOCAL_TO_SERVER_ExchangeMode; }
        }
        public string LOCAL_TO_SERVER_ExchangeType
        {
            get { return _LOCAL_TO_SERVER_ExchangeType; }
        }
        public bool LOCAL_TO_SERVER_Disabled
        {
            get { return _LOCAL_TO_SERVER_Disabled; }
        }

        public int SpecialImportProduct_SpecialWay
        {
            get { return _SpecialImportProduct_SpecialWay; }
        }
        public int SpecialImportProduct_Department
        {
            get { return _SpecialImportProduct_Department; }
        }
        public string SpecialImportProduct_CategorizationTextID
        {
            get { return _SpecialImportProduct_CategorizationTextID; }
        }
        public string SpecialImportProduct_DepartmentTextID
        {
            get { return _SpecialImportProduct_DepartmentTextID; }
        }
        public string SpecialImportProduct_LevelTextID
        {
            get { return _SpecialImportProduct_LevelTextID; }
        }
        public string SpecialImportProduct_SupplierTextID
        {
            get { return _SpecialImportProduct_SupplierTextID; }
        }
        public string SpecialImportProduct_PriceListTextID
        {
            get { return _SpecialImportProduct_PriceListTextID; }
        }
        public string SpecialImportProduct_CurrencyCode
        {
            get { return _SpecialImportProduct_CurrencyCode; }
        }
        public bool SpecialImportProduct_PreserveEndPrices
        {
            get { return _SpecialImportProduct_PreserveEndPrices; }
        }
        public string[] SpecialImportProduct_PreserveLanguages
        {
            get { return _SpecialImportProduct_PreserveLanguages; }
        }

        public DateTime? DatumOd
        {
            get { return _DatumOd; }
        }
        public string DatumDo
        {
            get { return _DatumDo; }
        }

        public bool Vsechny
        {
            get { return _Vsechny; }
        }

        public bool ExportCSV
        {
            get { return _ExportCSV; }
        }
        public bool ExportXML
        {
            get { return _ExportXML; }
        }
        public string ExportDir
        {
            get { return _ExportDir; }
        }

        public string ProtocolFileName
        {
            get { return _ProtocolFileName; }
        }
        public ProtocolFileNameModeEnum ProtocolFileNameMode
        {
            get { return _ProtocolFileNameMode; }
        }
        /// <summary>
        /// Returns null when no protocol file name was given. The name is made absolute against the
        /// current directory, and then the mode picks the layout: None keeps it, PrefixDateTime
        /// turns dir\log.txt into dir\&lt;stamp&gt;_log.txt, and CreateDateTimeDirectory turns it
        /// into dir\&lt;stamp&gt;\log.txt. The stamp is the run start time formatted as
        /// yyyy-MM-dd_HH-mm-ss.
        /// </summary>
        public string ProtocolFileNameByMode
        {
            get
            {
                if (string.IsNullOrEmpty(ProtocolFileName))
                    return null;

                string ResultStr = Path.GetFullPath(ProtocolFileName);

                switch (ProtocolFileNameMode)
                {
                    case ProtocolFileNameModeEnum.None:
                        break;

                    case ProtocolFileNameModeEnum.PrefixDateTime:
                        // Reads DataExchangeInfo.Runned.Value, so the run start time must already
                        // hold a value when either timestamped mode is used; the dated directory
                        // is not created here.
                        ResultStr = Path.Combine(Path.GetDirectoryName(ResultStr), DataExchangeInfo.Runned.Value.ToString("yyyy-MM-dd_HH-mm-ss_") + Path.GetFileName(ResultStr));
                        break;

                    case ProtocolFileNameModeEnum.CreateDateTimeDirectory:
                        ResultStr = Path.Combine(Path.Combine(Path.GetDirectoryName(ResultStr), DataExchangeInfo.Runned.Value.ToString("yyyy-MM-dd_HH-mm-ss")), Path.GetFileName(ResultStr));
                        break;

                    default:
                        // Reached only for a value outside the three handled members.
                        throw new Exception("Unknown ProtocolFileNameMode: " + ProtocolFileNameMode.ToString());
                }

                return ResultStr;
            }
        }

        public bool SuppressErrorMessages
        {
            get { return _SuppressErrorMessages; }
        }

        public DateTime? DateFrom
        {
            get { return _DateFrom; }
        }

        /// <summary>
        /// Returns the raw arguments as received, not a list rebuilt from the parsed fields.
        /// </summary>
        public override string ToString()
        {
            return _AllParams;
        }
    }
}
