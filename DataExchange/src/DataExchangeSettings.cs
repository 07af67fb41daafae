/*
 * Wraps an INI file as typed settings. Each property reads one key from a fixed section through
 * INIFile and falls back to a default when the key is missing or cannot be parsed. Each setter
 * changes the in-memory copy and then calls ValueChanged, which saves the whole file. The file is
 * loaded once, when the object is constructed, so getters see only that snapshot plus this
 * object's own writes. A save overwrites any edits made to the file on disk since then.
 */
using System;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.DataExchange
{
    public class DataExchangeSettings
    {

        /// <summary>
        /// Section names used in the file. INIFile matches section names case-insensitively.
        /// Renaming one of these makes existing files look empty for that section, so every getter
        /// in it returns its default.
        /// </summary>
        private static string SECTION_SETTINGS = "SETTINGS";
        private static string SECTION_ACTIONS = "ACTIONS";
        private static string SECTION_STEPS = "STEPS";
        private static string SECTION_USER_PREFERENCES = "USER_PREFERENCES";
        private static string SECTION_ES_TO_LOCAL = "ES_TO_LOCAL";
        private static string SECTION_INSHOP3_TO_LOCAL = "INSHOP3_TO_LOCAL";
        private static string SECTION_STOREROOM = "STOREROOM";

        /// <summary>
        /// In-memory copy of the settings file. Getters never go back to disk; only a save writes
        /// to it.
        /// </summary>
        private INIFile DataExchangeIni;

        /// <summary>
        /// Static, so one flag is shared by all instances. Every constructor call sets it to true,
        /// and ValueChanged saves only while it is true.
        /// </summary>
        private static bool _AutoSaveEachChange;

        public DataExchangeSettings(String FileName)
        {
            // The INIFile constructor loads the file immediately, and its result is not checked
            // here. A missing or unreadable file just leaves every getter on its default, and the
            // first setter then writes a new file.
            this.DataExchangeIni = new INIFile(FileName);

            // Because the field is static, this also applies to instances that were created
            // earlier.
            _AutoSaveEachChange = true;
        }

        public bool ManualRun
        {
            get
            {
                // A missing or empty value gives false. Besides "true"/"false" in any case, "0"
                // and "1" are accepted. Any other text, such as "yes", also gives false.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_SETTINGS, "ManualRun", false);
            }
            set
            {
                // The bool is stored as "True" or "False". ValueChanged then rewrites the entire
                // file, so setting several properties in a row costs one full file write per
                // assignment.
                this.DataExchangeIni.WriteBoolValue(SECTION_SETTINGS, "ManualRun", value);
                ValueChanged();
            }
        }

        public bool PauseOnStart
        {
            get
            {
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_SETTINGS, "PauseOnStart", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_SETTINGS, "PauseOnStart", value);
                ValueChanged();
            }
        }

        public bool PauseOnEnd
        {
            get
            {
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_SETTINGS, "PauseOnEnd", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_SETTINGS, "PauseOnEnd", value);
                ValueChanged();
            }
        }

        public bool OverrideCommandlineArguments
        {
            get
            {
                // Read like the other SETTINGS flags: a missing key gives false.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_SETTINGS, "OverrideCommandlineArguments", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_SETTINGS, "OverrideCommandlineArguments", value);
                ValueChanged();
            }
        }

        public string OverridenCommandlineArguments
        {
            get
            {
                // A missing key gives "". On write the value is trimmed, so leading and trailing
                // spaces are lost. An '=' inside the value survives a reload, because Load splits
                // each line only at its first '='.
                return this.DataExchangeIni.ReadValueDef(SECTION_SETTINGS, "OverridenCommandlineArguments", "");
            }
            set
            {
                // Assigning null throws a NullReferenceException inside INIFile, because the value
                // is trimmed before it is stored.
                this.DataExchangeIni.WriteValue(SECTION_SETTINGS, "OverridenCommandlineArguments", value);
                ValueChanged();
            }
        }


        public bool ShowSettingsPath
        {
            get
            {
                // Missing or unparsable text gives false.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_SETTINGS, "ShowSettingsPath", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_SETTINGS, "ShowSettingsPath", value);
                ValueChanged();
            }
        }

        public string ForceDesignerPath
        {
            get
            {
                // An empty default is returned when the key is missing. A stored empty value also
                // reads back as "".
                return this.DataExchangeIni.ReadValueDef(SECTION_SETTINGS, "ForceDesignerPath", "");
            }
            set
            {
                this.DataExchangeIni.WriteValue(SECTION_SETTINGS, "ForceDesignerPath", value);
                ValueChanged();
            }
        }


        public bool IgnoreDesignerVersionCheck
        {
            get
            {
                // Missing or unparsable text gives false.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_SETTINGS, "IgnoreDesignerVersionCheck", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_SETTINGS, "IgnoreDesignerVersionCheck", value);
                ValueChanged();
            }
        }



        /// <summary>
        /// The ACTIONS section holds the flags for whole actions. Its key "DesignerExport_Disabled"
        /// has the same name as a key in STEPS, but the two are kept apart because they live in
        /// different sections.
        /// </summary>
        public bool Action_DesignerExport_Disabled
        {
            get
            {
                // Missing or unparsable text gives false.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_ACTIONS, "DesignerExport_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_ACTIONS, "DesignerExport_Disabled", value);
                ValueChanged();
            }
        }

        public bool Action_ESToLocal_Disabled
        {
            get
            {
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_ACTIONS, "ESToLocal_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_ACTIONS, "ESToLocal_Disabled", value);
                ValueChanged();
            }
        }

        public bool Action_LocalToServer_Disabled
        {
            get
            {
                // Same reading rules as the other ACTIONS flags: missing or unparsable text gives
                // false.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_ACTIONS, "LocalToServer_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_ACTIONS, "LocalToServer_Disabled", value);
                ValueChanged();
            }
        }

        public bool Action_ServerToLocal_Disabled
        {
            get
            {
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_ACTIONS, "ServerToLocal_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_ACTIONS, "ServerToLocal_Disabled", value);
                ValueChanged();
            }
        }
        public bool Action_LocalAndServerSync_Disabled
        {
            get
            {
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_ACTIONS, "LocalAndServerSync_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_ACTIONS, "LocalAndServerSync_Disabled", value);
                ValueChanged();
            }
        }

        public bool Action_LocalToCSV_Disabled
        {
            get
            {
                // Missing or unparsable text gives false.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_ACTIONS, "LocalToCSV_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_ACTIONS, "LocalToCSV_Disabled", value);
                ValueChanged();
            }
        }



        /// <summary>
        /// The STEPS section holds separate flags for individual steps. Setting this one does not
        /// change Action_DesignerExport_Disabled.
        /// </summary>
        public bool Step_DesignerExport_Disabled
        {
            get
            {
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "DesignerExport_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_STEPS, "DesignerExport_Disabled", value);
                ValueChanged();
            }
        }

        public bool Step_CSVToLocal_Catalogue_Disabled
        {
            get
            {
                // Missing or unparsable text gives false, as it does for every STEPS flag.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "CSVToLocal_Catalogue_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_STEPS, "CSVToLocal_Catalogue_Disabled", value);
                ValueChanged();
            }
        }


        public bool Step_CSVToLocal_Customers_Disabled
        {
            get
            {
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "CSVToLocal_Customers_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_STEPS, "CSVToLocal_Customers_Disabled", value);
                ValueChanged();
            }
        }

        public bool Step_CSVToLocal_Orders_Disabled
        {
            get
            {
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "CSVToLocal_Orders_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_STEPS, "CSVToLocal_Orders_Disabled", value);
                ValueChanged();
            }
        }

        public bool Step_Inshop3ToLocal_Customers_Disabled
        {
            get
            {
                // The key keeps the mixed case "Inshop3" as written.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "Inshop3ToLocal_Customers_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_STEPS, "Inshop3ToLocal_Customers_Disabled", value);
                ValueChanged();
            }
        }

        public bool Step_Inshop3ToLocal_Orders_Disabled
        {
            get
            {
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "Inshop3ToLocal_Orders_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_STEPS, "Inshop3ToLocal_Orders_Disabled", value);
                ValueChanged();
            }
        }

        public bool Step_LocalToServer_Joined_Disabled
        {
            get
            {
                // Missing or unparsable text gives false.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "LocalToServer_Joined_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_STEPS, "LocalToServer_Joined_Disabled", value);
                ValueChanged();
            }
        }

        public bool Step_ServerToLocal_Joined_Disabled
        {
            get
            {
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "ServerToLocal_Joined_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_STEPS, "ServerToLocal_Joined_Disabled", value);
                ValueChanged();
            }
        }
        public bool Step_LocalAndServerSync_Joined_Disabled
        {
            get
            {
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "LocalAndServerSync_Joined_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_STEPS, "LocalAndServerSync_Joined_Disabled", value);
                ValueChanged();
            }
        }

        public bool Step_LocalToCSV_Joined_Disabled
        {
            get
            {
                // Missing or unparsable text gives false.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_STEPS, "LocalToCSV_Joined_Disabled", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_STEPS, "LocalToCSV_Joined_Disabled", value);
                ValueChanged();
            }
        }

        // User preferences

        public string SelectedDesignerPath
        {
            // A missing key gives "". Like every string setter, the value is trimmed when written.
            get
            {
                return this.DataExchangeIni.ReadValueDef(SECTION_USER_PREFERENCES, "SelectedDesignerPath", "");
            }
            set
            {
                this.DataExchangeIni.WriteValue(SECTION_USER_PREFERENCES, "SelectedDesignerPath", value);
                ValueChanged();
            }
        }


        public string SelectedShopKey
        {
            get
            {
                // A missing key gives "". The value is stored and read back as text, apart from
                // the trimming done on write.
                return this.DataExchangeIni.ReadValueDef(SECTION_USER_PREFERENCES, "SelectedShopKey", "");
            }
            set
            {
                this.DataExchangeIni.WriteValue(SECTION_USER_PREFERENCES, "SelectedShopKey", value);
                ValueChanged();
            }
        }

        public bool AutoCloseWindow
        {
            get
            {
                // Unlike the flags in SETTINGS, ACTIONS and STEPS, the USER_PREFERENCES flags
                // default to true. A present but empty value also gives true.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_USER_PREFERENCES, "AutoCloseWindow", true);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_USER_PREFERENCES, "AutoCloseWindow", value);
                ValueChanged();
            }
        }

        public bool ImportCatalogue
        {
            get
            {
                // Defaults to true. For example, "0" gives false, while "" or "abc" give true.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_USER_PREFERENCES, "ImportCatalogue", true);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_USER_PREFERENCES, "ImportCatalogue", value);
                ValueChanged();
            }
        }

        public bool ImportCustomers
        {
            get
            {
                // Defaults to true, like the other USER_PREFERENCES flags.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_USER_PREFERENCES, "ImportCustomers", true);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_USER_PREFERENCES, "ImportCustomers", value);
                ValueChanged();
            }
        }

        public bool ImportOrders
        {
            get
            {
                // Defaults to true, like the other USER_PREFERENCES flags.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_USER_PREFERENCES, "ImportOrders", true);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_USER_PREFERENCES, "ImportOrders", value);
                ValueChanged();
            }
        }

        public int ImportMode
        {
            get
            {
                // A missing, empty or non-integer value gives 2. So does a number too large for an
                // int, for example "99999999999".
                return this.DataExchangeIni.ReadIntValueDef(SECTION_USER_PREFERENCES, "ImportMode", 2);
            }
            set
            {
                // Stored as the integer's text, for example "3".
                this.DataExchangeIni.WriteIntValue(SECTION_USER_PREFERENCES, "ImportMode", value);
                ValueChanged();
            }
        }

        /// <summary>
        /// Called by every setter after it writes. The bool returned by Save is ignored, so a
        /// failed save goes unnoticed. In that case the new value stays in memory, and getters on
        /// this instance keep returning it.
        /// </summary>
        protected void ValueChanged()
        {
            if (_AutoSaveEachChange)
            {
                this.DataExchangeIni.Save();
            }
        }


        public bool ES_TO_LOCAL_UseCustomTransformationSchema
        {
            get
            {
                // Missing or unparsable text gives false. This key name also appears in
                // INSHOP3_TO_LOCAL, but the two values are separate.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_ES_TO_LOCAL, "UseCustomTransformationSchema", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_ES_TO_LOCAL, "UseCustomTransformationSchema", value);
                ValueChanged();
            }
        }


        public string ES_TO_LOCAL_CustomTransformationSchemaFile
        {
            get
            {
                // A missing key gives "".
                return this.DataExchangeIni.ReadValueDef(SECTION_ES_TO_LOCAL, "CustomTransformationSchemaFile", "");
            }
            set
            {
                this.DataExchangeIni.WriteValue(SECTION_ES_TO_LOCAL, "CustomTransformationSchemaFile", value);
                ValueChanged();
            }
        }

        public string ES_TO_LOCAL_CustomTransformationSchemaType
        {
            get
            {
                // "xml" is returned only when the key is missing. A key that is present but empty
                // reads back as "", because ReadValueDef substitutes the default only for missing
                // keys.
                return this.DataExchangeIni.ReadValueDef(SECTION_ES_TO_LOCAL, "CustomTransformationSchemaType", "xml");
            }
            set
            {
                this.DataExchangeIni.WriteValue(SECTION_ES_TO_LOCAL, "CustomTransformationSchemaType", value);
                ValueChanged();
            }
        }

        public bool ES_TO_LOCAL_UseExistingFileList
        {
            get
            {
                // Missing or unparsable text gives false.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_ES_TO_LOCAL, "UseExistingFileList", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_ES_TO_LOCAL, "UseExistingFileList", value);
                ValueChanged();
            }
        }

        public string ES_TO_LOCAL_OverrideDateFormat
        {
            get
            {
                // A missing key gives "". Leading and trailing spaces are trimmed on write.
                return this.DataExchangeIni.ReadValueDef(SECTION_ES_TO_LOCAL, "OverrideDateFormat", "");
            }
            set
            {
                this.DataExchangeIni.WriteValue(SECTION_ES_TO_LOCAL, "OverrideDateFormat", value);
                ValueChanged();
            }
        }

        public string ES_TO_LOCAL_OverrideDateSeparator
        {
            get
            {
                return this.DataExchangeIni.ReadValueDef(SECTION_ES_TO_LOCAL, "OverrideDateSeparator", "");
            }
            set
            {
                // Because values are trimmed on write, a single space assigned here is stored as
                // empty and reads back as "".
                this.DataExchangeIni.WriteValue(SECTION_ES_TO_LOCAL, "OverrideDateSeparator", value);
                ValueChanged();
            }
        }



        public bool INSHOP3_TO_LOCAL_UseCustomTransformationSchema
        {
            get
            {
                // Kept separate from the ES_TO_LOCAL value of the same key name.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_INSHOP3_TO_LOCAL, "UseCustomTransformationSchema", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_INSHOP3_TO_LOCAL, "UseCustomTransformationSchema", value);
                ValueChanged();
            }
        }


        public string INSHOP3_TO_LOCAL_CustomTransformationSchemaFile
        {
            get
            {
                return this.DataExchangeIni.ReadValueDef(SECTION_INSHOP3_TO_LOCAL, "CustomTransformationSchemaFile", "");
            }
            set
            {
                this.DataExchangeIni.WriteValue(SECTION_INSHOP3_TO_LOCAL, "CustomTransformationSchemaFile", value);
                ValueChanged();
            }
        }

        public string INSHOP3_TO_LOCAL_CustomTransformationSchemaType
        {
            get
            {
                // As in ES_TO_LOCAL, "xml" applies only to a missing key. A stored empty value
                // reads back as "".
                return this.DataExchangeIni.ReadValueDef(SECTION_INSHOP3_TO_LOCAL, "CustomTransformationSchemaType", "xml");
            }
            set
            {
                this.DataExchangeIni.WriteValue(SECTION_INSHOP3_TO_LOCAL, "CustomTransformationSchemaType", value);
                ValueChanged();
            }
        }


        public bool INSHOP3_TO_LOCAL_UseExistingFileList
        {
            get
            {
                // Missing or unparsable text gives false.
                return this.DataExchangeIni.ReadBoolValueDef(SECTION_INSHOP3_TO_LOCAL, "UseExistingFileList", false);
            }
            set
            {
                this.DataExchangeIni.WriteBoolValue(SECTION_INSHOP3_TO_LOCAL, "UseExistingFileList", value);
                ValueChanged();
            }
        }


        public string STOREROOM_UserName
        {
            get
            {
                // A missing key gives "". Like all values in this class, it is kept in the same
                // file with no special handling.
                return this.DataExchangeIni.ReadValueDef(SECTION_STOREROOM, "UserName", "");
            }
            set
            {
                this.DataExchangeIni.WriteValue(SECTION_STOREROOM, "UserName", value);
                ValueChanged();
            }
        }

        public string STOREROOM_Password
        {
            get
            {
                // A missing key gives "". The value is stored and read back as text, apart from
                // trimming.
                return this.DataExchangeIni.ReadValueDef(SECTION_STOREROOM, "Password", "");
            }
            set
            {
                this.DataExchangeIni.WriteValue(SECTION_STOREROOM, "Password", value);
                ValueChanged();
            }
        }

        public string STOREROOM_StoreRoom
        {
            get
            {
                // A missing key gives "".
                return this.DataExchangeIni.ReadValueDef(SECTION_STOREROOM, "StoreRoom", "");
            }
            set
            {
                this.DataExchangeIni.WriteValue(SECTION_STOREROOM, "StoreRoom", value);
                ValueChanged();
            }
        }

        public string STOREROOM_SessionID
        {
            get
            {
                // A missing key gives "". Each assignment triggers a full file save, as for every
                // other property.
                return this.DataExchangeIni.ReadValueDef(SECTION_STOREROOM, "SessionID", "");                
            }
            set
            {
                this.DataExchangeIni.WriteValue(SECTION_STOREROOM, "SessionID", value);
                ValueChanged();
            }
        }
    }
}
