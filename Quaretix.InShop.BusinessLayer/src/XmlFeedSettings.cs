/*
 * Reads and writes XML feed options kept in a global settings section with the code
 * XMLFEEDSETTINGS, split into GENERAL, ZBOZICZ, HEUREKACZ and GOOGLE subsections. Each property
 * getter looks up its key through getSection and falls back to a fixed default when the lookup
 * yields null or throws. Each setter goes through setSection, which creates the section,
 * subsection and value entry on demand and stores the value as a string along with its runtime
 * type name. The constructor loads the section through RefreshSetting, and Save passes the section
 * on to its own Save.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.BusinessLayer
{
    public class XmlFeedSettings
    {
        /// <summary>
        /// The members take the values 0, 1 and 2 in the order listed.
        /// </summary>
        public enum EnumLevelInclude : int { ALWAYS, IFMORE, NEVER };

        /// <summary>
        /// Used both to load the section in RefreshSetting and as the code given to a section
        /// created in setSection.
        /// </summary>
        private const string SECTION_NAME= "XMLFEEDSETTINGS";
        private const string GENERAL_SUB_SECTION= "GENERAL";
        private const string ZBOZICZ_SUB_SECTION = "ZBOZICZ";
        private const string HEUREKACZ_SUB_SECTION = "HEUREKACZ";
        private const string GOOGLE_SUB_SECTION = "GOOGLE";

        private BusinessCore _BusinessCore;
        /// <summary>
        /// setSection treats null as meaning no section exists yet and creates one; getSection
        /// answers null in that state, so the getters return their defaults.
        /// </summary>
        private GlobalSettSection _Section = null;
        private string _RootLevelTextID;

        /// <summary>
        /// The section is loaded right away, so the properties can be read as soon as the object
        /// exists.
        /// </summary>
        public XmlFeedSettings(BusinessCore inBusinessCore) 
        {
            _BusinessCore = inBusinessCore;
            RefreshSetting();
        }
        
        /// <summary>
        /// Any exception from FindValue is swallowed and turned into null, including the
        /// NullReferenceException raised when _Section is null, so the caller falls back to its
        /// default.
        /// </summary>
        private object getSection(string subSection, string key)
        {
            try
            {
                return _Section.FindValue(subSection, key);
            }
            catch
            {
                return null;
            }
        }

        private void setSection(string subSectionName,string key,object value)
        {
            // The new section gets SECTION_NAME as its code so a later RefreshSetting can find it
            // by that code.
            if (_Section == null)
            {
                _Section = _BusinessCore.CreateGlobalSettSection();
                _Section.SectionCode = SECTION_NAME;
            }


            // The subsection is looked up by name and added when it is missing, so the first write
            // under a subsection creates it.
            GlobalSettSubSection subSection = _Section.FindSubSection(subSectionName);

            if (subSection == null)
            {
                subSection = _Section.AddNewSubSection();
                subSection.SubSectionCode = subSectionName;
            }


            // value must be non-null, since GetType is called on it; for a bool true the type
            // stored is "System.Boolean" and the string is "True".
            GlobalSettValue val = _Section.FindSettValueObject(subSectionName, key);
            string type = value.GetType().FullName;
            string str = value.ToString();

            if (val == null)
            {
                // After adding, the value object is looked up again so val refers to the stored
                // entry; the assignment below then updates an existing entry, or writes the same
                // string again on a new one.
                subSection.AddGlobalSettValue(key, str, type);
                val = _Section.FindSettValueObject(subSectionName, key);
            }

            val.Value = str;
        }

        /// <summary>
        /// Xml Property for XML Element &lt;title&gt;
        /// </summary>
        public string TitleProperty
        {
            get
            {
                object setting = getSection(GENERAL_SUB_SECTION, "TitleProperty");

                // The cast sits outside getSection's try block, so FindValue must return a string
                // for this key; "Name" is used when nothing is found.
                return (setting != null ? (string)setting : "Name");
            }
            set
            {
                setSection(GENERAL_SUB_SECTION, "TitleProperty", value);
            }
        }

        /// <summary>
        /// Xml Property for XML Element &lt;description&gt;
        /// </summary>
        public string DescriptionProperty
        {
            get
            {
                object setting = getSection(GENERAL_SUB_SECTION, "DescriptionProperty");

                // Defaults to "Description_PlainText512" when the key is absent.
                return (setting != null ? (string)setting : "Description_PlainText512");
            }
            set
            {
                setSection(GENERAL_SUB_SECTION, "DescriptionProperty", value);
            }
        }

        /// <summary>
        /// Xml Property for XML Element &lt;CATEGORY name=...&gt;
        /// </summary>
        public string TitleCategoryProperty
        {
            get
            {
                object setting = getSection(GENERAL_SUB_SECTION, "TitleCategoryProperty");

                return (setting != null ? (string)setting : "Name");
            }
            set
            {
                setSection(GENERAL_SUB_SECTION, "TitleCategoryProperty", value);
            }
        }

        /// <summary>
        /// Include hided records in feeds
        /// </summary>
        public bool IncludeHidden
        {
            get
            {
                // Getter and setter share the key "IncludeHiden", which differs from the property
                // name, so the two strings must change together.
                object setting = getSection(GENERAL_SUB_SECTION, "IncludeHiden");

                // The bool cast also sits outside the try block, so the stored value must come
                // back as a boxed bool; false is used when the key is absent.
                return (setting != null ? (bool)setting : false);
            }
            set
            {
                setSection(GENERAL_SUB_SECTION, "IncludeHiden", value);
            }
        }

        public bool IncludeSaleForbidden
        {
            get
            {
                object setting = getSection(GENERAL_SUB_SECTION, "IncludeSaleForbidden");

                return (setting != null ? (bool)setting : false);
            }
            set
            {
                setSection(GENERAL_SUB_SECTION, "IncludeSaleForbidden", value);
            }
        }

        /// <summary>
        /// Default true
        /// </summary>
        public bool IncludePreparing
        {
            get
            {
                object setting = getSection(GENERAL_SUB_SECTION, "IncludePreparing");

                // Defaults to true, unlike the other include flags in this section, which default
                // to false.
                return (setting != null ? (bool)setting : true);
            }
            set
            {
                setSection(GENERAL_SUB_SECTION, "IncludePreparing", value);
            }
        }

        /// <summary>
        /// Textove oznaceni kategorie, pod kterou budou pridavany nove zavedene kategorie
        /// </summary>
        public string RootLevelTextID
        {
            // Not backed by the settings section; it is a plain field that stays null unless the
            // private setter is called.
            get { return _RootLevelTextID; }
            private set { _RootLevelTextID = value; }
        }

        /// <summary>
        /// Include records without settled price
        /// </summary>
        public bool IncludeNullPrice
        {
            get
            {
                object setting = getSection(GENERAL_SUB_SECTION, "IncludeNullPrice");

                return (setting != null ? (bool)setting : false);
            }
            set
            {
                setSection(GENERAL_SUB_SECTION, "IncludeNullPrice", value);
            }
        }

        //*****************************************************
        public string CategoryPathSeparator
        {
            get
            {
                object setting = getSection(GENERAL_SUB_SECTION, "CategoryPathSeparator");

                // A vertical bar is the separator when no value is stored.
                return (setting != null ? (string)setting : "|");
            }
            set
            {
                setSection(GENERAL_SUB_SECTION, "CategoryPathSeparator", value);
            }
        }

        public string IncludeDepartmentCategory
        {
            get
            {
                // The stored key "IncludeDepartmentCategoryText" differs from the property name;
                // the string "IfMore" is returned when it is absent.
                object setting = getSection(GENERAL_SUB_SECTION, "IncludeDepartmentCategoryText");

                return (setting != null ? (string)setting : "IfMore");
            }
            set
            {
                setSection(GENERAL_SUB_SECTION, "IncludeDepartmentCategoryText", value);
            }
        }

        public string IncludeCategorization
        {
            get
            {
                object setting = getSection(GENERAL_SUB_SECTION, "IncludeCategorization");

                // Returns the plain string "IfMore" when absent; the value is a string here, not
                // an EnumLevelInclude.
                return (setting != null ? (string)setting : "IfMore");
            }
            set
            {
                setSection(GENERAL_SUB_SECTION, "IncludeCategorization", value);
            }
        }

        public bool IncludeRootCategoryText
        {
            get
            {
                object setting = getSection(GENERAL_SUB_SECTION, "IncludeRootCategoryText");

                return (setting != null ? (bool)setting : false);
            }
            set
            {
                setSection(GENERAL_SUB_SECTION, "IncludeRootCategoryText", value);
            }
        }

        //*****************************************************

        public string ZboziczPayClickEnabled
        {
            get
            {
                // Kept as a string rather than a bool, with an empty string when nothing is
                // stored.
                object setting = getSection(ZBOZICZ_SUB_SECTION, "PayClickEnabled");

                return (setting != null ? (string)setting : string.Empty);
            }
            set
            {
                setSection(ZBOZICZ_SUB_SECTION, "PayClickEnabled", value);
            }
        }

        public string ZboziczShowOnFirmyCz
        {
            get
            {
                object setting = getSection(ZBOZICZ_SUB_SECTION, "ShowOnFirmyCz");

                return (setting != null ? (string)setting : string.Empty);
            }
            set
            {
                setSection(ZBOZICZ_SUB_SECTION, "ShowOnFirmyCz", value);
            }
        }

        public string ZboziczPayClickValue
        {
            get
            {
                object setting = getSection(ZBOZICZ_SUB_SECTION, "PayClickValue");

                return (setting != null ? (string)setting : string.Empty);
            }
            set
            {
                setSection(ZBOZICZ_SUB_SECTION, "PayClickValue", value);
            }
        }


        public bool ZboziczParametersEnabled
        {
            get
            {
                // ZboziczParametersEnabled and HeurekaczParametersEnabled use the same key
                // "ParametersEnabled" but in different subsections, so each is stored and read on
                // its own.
                object setting = getSection(ZBOZICZ_SUB_SECTION, "ParametersEnabled");

                return (setting != null ? (bool)setting : false);
            }
            set
            {
                setSection(ZBOZICZ_SUB_SECTION, "ParametersEnabled", value);
            }
        }

        //*****************************************************

        public bool HeurekaczParametersEnabled
        {
            get
            {
                object setting = getSection(HEUREKACZ_SUB_SECTION, "ParametersEnabled");

                return (setting != null ? (bool)setting : false);
            }
            set
            {
                setSection(HEUREKACZ_SUB_SECTION, "ParametersEnabled", value);
            }
        }

        public string HeurekaczPayClickValue
        {
            get
            {
                object setting = getSection(HEUREKACZ_SUB_SECTION, "PayClickValue");

                return (setting != null ? (string)setting : string.Empty);
            }
            set
            {
                setSection(HEUREKACZ_SUB_SECTION, "PayClickValue", value);
            }
        }

        //*****************************************************

        public string HeurekaczVideoURL
        {
            get
            {
                // The value lives in the GOOGLE subsection under the key "VideoURL".
                object setting = getSection(GOOGLE_SUB_SECTION, "VideoURL");

                return (setting != null ? (string)setting : string.Empty);
            }
            set
            {
                setSection(GOOGLE_SUB_SECTION, "VideoURL", value);
            }
        }

        public string GoogleAdwordsEnabled
        {
            get
            {
                // Stored as a string; an empty string is returned when the key is absent.
                object setting = getSection(GOOGLE_SUB_SECTION, "AdwordsEnabled");

                return (setting != null ? (string)setting : string.Empty);
            }
            set
            {
                setSection(GOOGLE_SUB_SECTION, "AdwordsEnabled", value);
            }
        }

        public string GoogleAdwordsGrouping
        {
            get
            {
                object setting = getSection(GOOGLE_SUB_SECTION, "AdwordsGrouping");

                return (setting != null ? (string)setting : string.Empty);
            }
            set
            {
                setSection(GOOGLE_SUB_SECTION, "AdwordsGrouping", value);
            }
        }

        public string GoogleAdwordsLabels
        {
            get
            {
                object setting = getSection(GOOGLE_SUB_SECTION, "AdwordsLabels");

                return (setting != null ? (string)setting : string.Empty);
            }
            set
            {
                setSection(GOOGLE_SUB_SECTION, "AdwordsLabels", value);
            }
        }
        
        //*****************************************************

        public void RefreshSetting()
        {
            // Replaces the held section with a freshly loaded one, so any values set on the
            // earlier section object but not saved are no longer seen through this wrapper.
            _Section = _BusinessCore.GetGlobalSettSection(SECTION_NAME);
        }

        public void Save(bool CheckVersion)
        {
            // Needs a section, either loaded by RefreshSetting or created by a setter; with
            // _Section still null this call throws NullReferenceException. CheckVersion is passed
            // through unchanged.
            _Section.Save(CheckVersion);
        }
    }
}
