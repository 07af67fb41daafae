/*
 * Keeps one account's application settings in memory as a tree of sections, keys and typed values,
 * and stores them in database tables through stored procedures. LoadConfig needs AccountID set
 * first. It clears the tree and rebuilds it from three result sets in order: elements, then key
 * names, then this account's values. WriteValue and the typed Read methods work only on the tree:
 * writing creates any missing section or key, and each object records edits in its own Changed
 * flag. Nothing reaches the database until ApplyChanges walks the tree and inserts every flagged
 * element, key name and value, parents before children, so each insert already has the IDs it
 * needs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;


namespace Quaretix.InShop.DatabaseLayer
{
    /// <summary>
    /// trida pro komunikaci s databazi pro ukladani konfigurace aplikace
    /// </summary>
    public class SQLConfig
    {
        /// <summary>
        /// trida pro definici jednoho z elementu databaze, ktere drzi konfiguraci jednoho uzivatele v db tabulce UserSettings
        /// </summary>
        private class SQLConfigElement
        {
            /// <summary>
            /// Database ID of the element; -1 marks an element built in memory and not yet
            /// inserted. The field starts at 0, so assigning -1 counts as a change, and that is how
            /// new elements get flagged for the save pass.
            /// </summary>
            private int id;
            /// <summary>
            /// Holds the parent element object itself, not its ID; null means a top-level element
            /// kept directly in configElements.
            /// </summary>
            private SQLConfigElement parentID;
            private string name;
            /// <summary>
            /// Names from the root joined by the separator, such as "a.b.c"; section lookups
            /// compare against this text, ignoring case.
            /// </summary>
            private string fullName;
            /// <summary>
            /// Set by any setter that really alters a value; SaveChangedElementsInLevel inserts the
            /// element while this is true and then clears it.
            /// </summary>
            private bool changed = false;
            List<SQLConfigKey> configKeys;
            List<SQLConfigElement> childElements;


            public SQLConfigElement()
            {
                configKeys = new List<SQLConfigKey>();
                childElements = new List<SQLConfigElement>();
            }

            public List<SQLConfigKey> ConfigKeys
            {
                get
                {
                    return configKeys;
                }
            }

            /// <summary>
            /// Linear scan that returns the first key with this ID, or null when none has it.
            /// </summary>
            public SQLConfigKey GetKeyByID(int id)
            {
                SQLConfigKey retval = null;

                foreach (SQLConfigKey el in configKeys)
                {
                    if (el.ID == id)
                    {
                        retval = el;
                        break;
                    }
                }

                return retval;
            }

            public SQLConfigKey GetKeyByName(string name)
            {
                SQLConfigKey retval = null;

                foreach (SQLConfigKey el in configKeys)
                {
                    // Both sides are lowercased, so "Color" and "color" find the same key; name
                    // must not be null.
                    if (el.Name.ToLower().CompareTo(name.ToLower()) == 0)
                    {
                        retval = el;
                        break;
                    }
                }

                return retval;
            }

            public int ID
            {
                get
                {
                    return id;
                }
                set
                {
                    // Assigning the same ID again leaves Changed as it is, so only a real
                    // difference flags the element.
                    if (!id.Equals(value))
                    {
                        id = value;
                        this.changed = true;
                    }
                }
            }

            public SQLConfigElement Parent
            {
                get
                {
                    return parentID;
                }
                set
                {
                    if (parentID != value)
                    {
                        parentID = value;
                        this.changed = true;
                    }
                }
            }

            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    if (name != value)
                    {
                        name = value;
                        this.changed = true;
                    }
                }
            }

            public string FullName
            {
                get
                {
                    return fullName;
                }
                set
                {
                    if (fullName != value)
                    {
                        fullName = value;
                        this.changed = true;
                    }
                }
            }

            public bool Changed
            {
                get
                {
                    return changed;
                }
                // Public so LoadConfig and the save pass can clear the flag after the setters have
                // raised it.
                set
                {
                    changed = value;
                }
            }

            public List<SQLConfigElement> ChildElements
            {
                get
                {
                    return childElements;
                }
            }
        }

        /// <summary>
        /// trida pro definici polozky konfigurace v db tabulce UserSettingsToAccount
        /// </summary>
        private class SQLConfigKey
        {
            /// <summary>
            /// ID of the key name in the database, -1 until ApplyChanges inserts the name. As with
            /// elements, the field starts at 0, so setting -1 flags the key.
            /// </summary>
            private int id;
            private string name;
            private bool changed = false;
            private SQLConfigValue value;

            public int ID
            {
                get
                {
                    return id;
                }
                set
                {
                    if (!id.Equals(value))
                    {
                        id = value;
                        this.changed = true;
                    }
                }
            }

            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    if (name != value)
                    {
                        name = value;
                        this.changed = true;
                    }
                }
            }

            public bool Changed
            {
                get
                {
                    return changed;
                }
                set
                {
                    changed = value;
                }
            }

            public SQLConfigValue Value
            {
                get
                {
                    return value;
                }
                set
                {
                    // nema smysl testovat na changed - pokud obsahuje novou hodnotu, tak chci, aby se ulozila
                    // do db bez ohledu na to, jestli je stejna jako predtim nebo ne
                    this.value = value;
                }
            }
        }

        /// <summary>
        /// trida pro definici sloupce Value a ValueType z db tabulky UserSettingsToAccount
        /// </summary>
        private class SQLConfigValue
        {
            private string name;
            private object value;
            /// <summary>
            /// Saved as the text of Type.ToString(), such as "System.Int32", and turned back into a
            /// Type with Type.GetType on load.
            /// </summary>
            private Type valueType;
            private bool changed = false;

            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    if (name != value)
                    {
                        name = value;
                        this.changed = true;
                    }
                }
            }

            public Type ValueType
            {
                get
                {
                    return valueType;
                }
                set
                {
                    if (valueType != value)
                    {
                        valueType = value;
                        this.changed = true;
                    }
                }
            }

            public object Value
            {
                get
                {
                    return value;
                }
                set
                {
                    // Equality is judged by text: replacing the Int32 5 with the string "5" keeps
                    // the old object and leaves Changed alone. The first assignment always stores
                    // the value and sets the flag.
                    if (this.value == null || this.value.ToString().CompareTo(value.ToString()) != 0)
                    {
                        this.value = value;
                        this.changed = true;
                    }
                }
            }

            public bool Changed
            {
                get
                {
                    return changed;
                }
                set
                {
                    changed = value;
                }
            }
        }


        /// <summary>
        /// {0} receives the section and {1} the key, as the typed Read methods pass them.
        /// </summary>
        private const string EX_MSG = "Value '{1}' in section '{0}' doesn't exists!";

        private DBEngine dbEngine;
        /// <summary>
        /// -1 means no account has been chosen; LoadConfig refuses to run in that state.
        /// </summary>
        private int accountID = -1;
        /// <summary>
        /// Holds top-level elements only; deeper ones hang off each element's ChildElements.
        /// </summary>
        private List<SQLConfigElement> configElements;
        /// <summary>
        /// Splits section paths in CreateSection and is also passed to the element-loading
        /// procedure.
        /// </summary>
        private char elementSeparator;

        // konstanty, ktere vyjadruji nazev ulozene procedury v databazi
        private string dbProcedureGetElements = "DSG_UserSettings_Element_GetElements";
        private string dbProcedureGetKeyNames = "DSG_UserSettings_KeyName_GetKeynames";
        private string dbProcedureGetSettings = "DSG_UserSettings_GetSettings";
        private string dbProcedureElementInsert = "DSG_UserSettings_Element_Insert";
        private string dbProcedureKeyNameInsert = "DSG_UserSettings_KeyName_Insert";
        private string dbProcedureSettingsInsert = "DSG_UserSettingsToAccount_Insert";
        private string dbProcedureEraseUserSettings = "DSG_UserSettings_EraseUserSettings";
        private string dbProcedureEraseAll = "DSG_UserSettings_Erase";
        /// <summary>
        /// Longest value text, in characters, that goes in the short value argument of the insert
        /// procedure; longer text goes in the last argument instead.
        /// </summary>
        private const int MAX_STRING_SIZE = 4000;



        /// <summary>
        /// With '.' as the separator, the section "a.b" is element b under element a.
        /// </summary>
        public SQLConfig(DBEngine dbEngine)
        {
            this.dbEngine = dbEngine;
            this.elementSeparator = '.';
            this.configElements = new List<SQLConfigElement>();
        }

        public SQLConfig(DBEngine dbEngine, char elementSeparator)
        {
            this.dbEngine = dbEngine;
            this.elementSeparator = elementSeparator;
            this.configElements = new List<SQLConfigElement>();
        }

        public int AccountID
        {
            get
            {
                return accountID;
            }
            set
            {
                accountID = value;
            }
        }

        /// <summary>
        /// Searches the whole tree, not just the top level.
        /// </summary>
        private SQLConfigElement GetElementByID(int elementID)
        {
            return GetElement(configElements, elementID);
        }

        /// <summary>
        /// Depth-first: each element is tested before its children, and the first match wins.
        /// Unsaved elements all share ID -1, so ID lookups only make sense on a tree just loaded
        /// from the database.
        /// </summary>
        private SQLConfigElement GetElement(List<SQLConfigElement> elements, int id)
        {
            SQLConfigElement retval = null;

            foreach (SQLConfigElement el in elements)
            {
                if (el.ID == id)
                {
                    retval = el;
                    break;
                }
                else
                {
                    if (el.ChildElements.Count > 0)
                    {
                        retval = GetElement(el.ChildElements, id);
                        if (retval != null) break;
                    }
                }
            }

            return retval;
        }

        private SQLConfigElement GetElementByName(string name)
        {
            return GetElementByNameEx(configElements, name);
        }

        /// <summary>
        /// Same depth-first walk as GetElement, matching FullName without regard to case; returns
        /// null when nothing matches.
        /// </summary>
        private SQLConfigElement GetElementByNameEx(List<SQLConfigElement> elements, string name)
        {
            SQLConfigElement retval = null;

            foreach (SQLConfigElement el in elements)
            {
                if (el.FullName.ToLower().CompareTo(name.ToLower()) == 0)
                {
                    retval = el;
                    break;
                }
                else
                {
                    if (el.ChildElements.Count > 0)
                    {
                        retval = GetElementByNameEx(el.ChildElements, name);
                        if (retval != null) break;
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Appends the key without checking for an existing one of the same name; WriteValue checks
        /// first. Setting ID to -1 flags the key, so ApplyChanges will insert its name.
        /// </summary>
        private SQLConfigKey CreateKey(SQLConfigElement el, string key)
        {
            SQLConfigKey key1 = new SQLConfigKey();

            key1.ID = -1;
            key1.Name = key;

            el.ConfigKeys.Add(key1);
            return key1;
        }

        /// <summary>
        /// Creates any elements missing along the separator-delimited path and returns the deepest
        /// one. It tries growing prefixes ("a", then "a.b", then "a.b.c") and moves down past each
        /// prefix that already exists. At the first missing prefix it builds that level and every
        /// level below it. Example: with only "a" present, "a.b.c" finds "a", misses "a.b" at index
        /// 1, creates b and then c under a, and returns c.
        /// </summary>
        private SQLConfigElement CreateSection(string section)
        {
            string[] elements = section.Split(elementSeparator);
            string name = string.Empty;

            SQLConfigElement actEl = null;
            SQLConfigElement parEl = null;
            int elementType = -1; // -1 system, 0 categorie, 1 sekce
            int parentID = -1;

            foreach (string n in elements)
            {
                // elementType becomes the index of the current piece, which is where the child
                // branch starts creating elements.
                elementType++;
                if (name == string.Empty)
                    name += n;
                else
                    name += elementSeparator + n;

                // The lookup ignores case; new elements keep the case the caller gave.
                actEl = GetElementByName(name);

                if (actEl != null)
                {
                    // An existing prefix becomes the parent of the next level. If every prefix
                    // exists, the loop ends and returns the last one found.
                    parEl = actEl;
                    continue;
                }

                // element pro tuto sekci neexistuje, budu ho muset vytvorit
                if (parEl == null)
                {
                    // system
                    parEl = null;

                    // Reached only when the very first piece is missing, because any found prefix
                    // leaves parEl set. The whole path is then built, starting from a new
                    // top-level element.
                    foreach (string n1 in elements)
                    {
                        actEl = new SQLConfigElement();
                        // -1 flags the new element as Changed so the save pass inserts it.
                        actEl.ID = -1;
                        actEl.Name = n1;
                        actEl.Parent = parEl;
                        if (parEl == null)
                            actEl.FullName = n1;
                        else
                            actEl.FullName = parEl.FullName + elementSeparator + n1;

                        if (parEl == null)
                            configElements.Add(actEl);
                        else
                            parEl.ChildElements.Add(actEl);

                        parEl = actEl;
                    }

                    break;
                }
                else
                {
                    // vytvorit noveho potomka
                    for (int i = elementType; i <= elements.Length - 1; i++)
                    {
                        // Starts at the first missing level and chains each new element under the
                        // previous one, building FullName from the parent's FullName.
                        actEl = new SQLConfigElement();
                        actEl.ID = -1;
                        actEl.Name = elements[i];
                        actEl.Parent = parEl;
                        if (parEl == null)
                            actEl.FullName = elements[i];
                        else
                            actEl.FullName = parEl.FullName + elementSeparator + elements[i];

                        if (parEl == null)
                            configElements.Add(actEl);
                        else
                            parEl.ChildElements.Add(actEl);

                        parEl = actEl;
                    }

                    break;
                }
            }

            return actEl;
        }

        private void SaveChangedElements()
        {
            SaveChangedElementsInLevel(configElements);
        }

        /// <summary>
        /// Handles one level, then recurses into children. A changed element is inserted before its
        /// children and keys, so its returned ID is ready for their parent and element arguments.
        /// </summary>
        private void SaveChangedElementsInLevel(List<SQLConfigElement> elements)
        {
            foreach (SQLConfigElement e in elements)
            {
                if (e.Changed)
                {
                    SqlParameter par1 = new SqlParameter("@strElementName", System.Data.SqlDbType.NVarChar);
                    par1.Value = e.Name;

                    // Top-level elements send NULL as parent. Other elements send the parent's ID,
                    // which is already real because each parent is processed before its children.
                    SqlParameter par2 = new SqlParameter("@intElementParentID", System.Data.SqlDbType.Int);
                    if (e.Parent == null)
                        par2.Value = DBNull.Value;
                    else
                        par2.Value = e.Parent.ID;

                    // The procedure's scalar result becomes the element's ID. Assigning it raises
                    // Changed again, which is why the flag is cleared on the next line and not
                    // before.
                    e.ID = (int)dbEngine.ExecuteScalar(System.Data.CommandType.StoredProcedure, dbProcedureElementInsert, par1, par2);
                    e.Changed = false;
                }

                if (e.ID != int.MinValue)
                {
                    if (e.ChildElements.Count > 0)
                        SaveChangedElementsInLevel(e.ChildElements);

                    foreach (SQLConfigKey k in e.ConfigKeys)
                    {
                        if (k.Changed)
                        {
                            // Sends the key name and owning element ID as positional procedure
                            // arguments. The returned ID replaces -1, and Changed is cleared after
                            // because that assignment flags the key again.
                            k.ID = (int)dbEngine.ExecuteScalar(dbProcedureKeyNameInsert, k.Name, e.ID);
                            k.Changed = false;
                        }

                        // A key read from the database has no value when this account has no row
                        // for it; such keys are skipped here.
                        if (k.Value != null)
                        {
                            if (k.Value.Changed)
                            {
                                // en-US fixes the text format, so 1.5 is written "1.5" under any
                                // current culture, matching the en-US ChangeType in LoadConfig.
                                string value = Convert.ToString(k.Value.Value, new CultureInfo("en-US"));

                                // Example: 4000 characters go in the fourth argument with DBNull
                                // last; 4001 characters put DBNull fourth and the text last.
                                if (value.Length <= MAX_STRING_SIZE)
                                {
                                    // hodnota se vejde do sloupce varchar
                                    dbEngine.ExecuteNonQuery(dbProcedureSettingsInsert,
                                                                                        e.ID,
                                                                                    this.accountID,
                                                                                    k.ID,
                                                                                    value,
                                                                                    k.Value.ValueType.ToString(),
                                                                                    DBNull.Value);
                                }
                                else
                                {
                                    // hodnota se nevejde do sloupce varchar
                                    dbEngine.ExecuteNonQuery(dbProcedureSettingsInsert,
                                                                                        e.ID,
                                                                                    this.accountID,
                                                                                    k.ID,
                                                                                    DBNull.Value,
                                                                                    k.Value.ValueType.ToString(),
                                                                                    value);
                                }

                                // Cleared only after the call returns, so an exception from the
                                // insert leaves the value flagged.
                                k.Value.Changed = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from the database for the current AccountID. Elements must load first
        /// because key and value rows are attached by element ID, and keys must load before values
        /// because values are attached by key ID. Every object's Changed flag is cleared after its
        /// setters run, so a fresh load has nothing to save.
        /// </summary>
        public void LoadConfig()
        {
            SqlDataReader rdr;

            if (this.accountID == -1)
                throw new Exception("AccountID must be set before load config!");

            // Any unsaved changes in memory are thrown away.
            configElements.Clear();

            rdr = dbEngine.ExecuteReader(dbProcedureGetElements, elementSeparator);

            try
            {
                while (rdr.Read())
                {
                    SQLConfigElement el = new SQLConfigElement();
                    // The parent lookup only finds rows read earlier, so parents must come before
                    // their children in the result set. A row whose parent has not been read yet
                    // becomes a top-level element.
                    el.ID = Convert.ToInt32(rdr["intID"]);
                    el.Name = Convert.ToString(rdr["strElementName"]);
                    el.FullName = Convert.ToString(rdr["strFullName"]);
                    if (rdr["intElementParentID"] == DBNull.Value)
                        el.Parent = null;
                    else
                        el.Parent = GetElementByID(Convert.ToInt32(rdr["intElementParentID"]));

                    if (el.Parent == null)
                        configElements.Add(el);
                    else
                        el.Parent.ChildElements.Add(el);

                    // The setters above flagged the element; clearing the flag marks it as
                    // matching the database.
                    el.Changed = false;
                }
            }

            finally
            {
                // The finally block disposes each reader even when a row conversion throws.
                if (rdr != null) rdr.Dispose();
            }

            rdr = dbEngine.ExecuteReader(dbProcedureGetKeyNames);

            try
            {
                while (rdr.Read())
                {
                    // Key-name rows whose element is not in the tree are skipped.
                    SQLConfigElement el = GetElementByID(Convert.ToInt32(rdr["intElementID"]));
                    if (el != null)
                    {
                        SQLConfigKey k = new SQLConfigKey();
                        k.ID = Convert.ToInt32(rdr["intID"]);
                        k.Name = Convert.ToString(rdr["strKeyName"]);
                        k.Changed = false;
                        el.ConfigKeys.Add(k);
                    }
                }
            }

            finally
            {
                if (rdr != null) rdr.Dispose();
            }

            // Only this procedure receives the account ID; the element and key-name procedures get
            // no account.
            rdr = dbEngine.ExecuteReader(dbProcedureGetSettings, this.accountID);

            try
            {
                SQLConfigKey configKey = null;
                while (rdr.Read())
                {
                    SQLConfigElement el = GetElementByID(Convert.ToInt32(rdr["intElementID"]));
                    if (el != null)
                        configKey = el.GetKeyByID(Convert.ToInt32(rdr["intKeyNameID"]));

                    if (el != null && configKey != null)
                    {
                        SQLConfigValue value = new SQLConfigValue();
                        string strType = Convert.ToString(rdr["strValueType"]);
                        // Type.GetType returns null for a name it cannot resolve, and the value is
                        // then kept as a string.
                        value.ValueType = Type.GetType(strType);
                        if (value.ValueType == null) value.ValueType = typeof(String);
                        // Turns the stored text back into the saved type with en-US, mirroring the
                        // save. For example, "System.Boolean" with "True" gives true.
                        value.Value = Convert.ChangeType(rdr["strValue"], value.ValueType, new CultureInfo("en-US"));
                        configKey.Value = value;
                        // Cleared last, because the setters above have flagged the new value.
                        value.Changed = false;
                    }
                }
            }

            finally
            {
                if (rdr != null) rdr.Dispose();
            }
        }

        /// <summary>
        /// True only when the section, the key and a value for it all exist.
        /// </summary>
        public bool ValueExists(string section, string key)
        {
            return (ReadValue(section, key) != null);
        }

        /// <summary>
        /// pokud vraci null, hledana hodnota neexistuje
        /// </summary>
        public object ReadValue(string section, string key)
        {
            // Returns the stored object, or null when the section, the key or the key's value is
            // missing.
            SQLConfigElement el = GetElementByName(section.ToLower());
            object retval;

            if (el == null)
                return null;

            retval = null;
            foreach (SQLConfigKey k in el.ConfigKeys)
            {
                if (k.Name.ToLower().CompareTo(key.ToLower()) == 0)
                {
                    if (k.Value != null) retval = k.Value.Value;
                    break;
                }
            }
            return retval;
        }

        /// <summary>
        /// Gives an empty string both for a missing value and for a stored empty one, so callers
        /// cannot tell them apart.
        /// </summary>
        public string ReadString(string section, string key)
        {
            object o = ReadValue(section, key);

            if (o != null)
            {
                return o.ToString();
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Each typed reader throws on a missing value, then converts with Convert. A stored "42"
        /// still reads as 42, and text that is not a number throws from Convert.
        /// </summary>
        public int ReadInteger(string section, string key)
        {
            object o = ReadValue(section, key);

            if (o == null) throw new Exception(String.Format(EX_MSG, section, key));

            return Convert.ToInt32(o);
        }

        public bool ReadBoolean(string section, string key)
        {
            object o = ReadValue(section, key);

            if (o == null) throw new Exception(String.Format(EX_MSG, section, key));

            // Convert.ToBoolean accepts a Boolean, a number (non-zero is true), or the strings
            // "True"/"False" in any case.
            return Convert.ToBoolean(o);
        }

        public float ReadFloat(string section, string key)
        {
            object o = ReadValue(section, key);

            if (o == null) throw new Exception(String.Format(EX_MSG, section, key));

            // A string value is parsed with the current culture here, not with the en-US culture
            // LoadConfig uses.
            return Convert.ToSingle(o);
        }

        public DateTime ReadDateTime(string section, string key)
        {
            object o = ReadValue(section, key);

            if (o == null) throw new Exception(String.Format(EX_MSG, section, key));

            return Convert.ToDateTime(o);
        }

        public Int64 ReadInt64(string section, string key)
        {
            object o = ReadValue(section, key);

            if (o == null) throw new Exception(String.Format(EX_MSG, section, key));

            return Convert.ToInt64(o);
        }

        public byte ReadByte(string section, string key)
        {
            object o = ReadValue(section, key);

            if (o == null) throw new Exception(String.Format(EX_MSG, section, key));

            // Values outside 0 to 255 throw OverflowException.
            return Convert.ToByte(o);
        }

        /// <summary>
        /// Zapise hodnotu do zadane sekce pod zadany klic
        /// </summary>
        public void WriteValue(string section, string key, object value)
        {
            SQLConfigElement el = GetElementByName(section.ToLower());
            if (el == null)
                el = CreateSection(section);

            SQLConfigKey k = el.GetKeyByName(key);
            if (k == null)
                k = CreateKey(el, key);

            if (k.Value == null)
            {
                SQLConfigValue v = new SQLConfigValue();
                v.Name = key;
                v.ValueType = value.GetType();
                v.Value = value;
                k.Value = v;
            }
            else
            {
                // The type is set before the value, so a type change alone flags the value even
                // when its text is equal.
                k.Value.ValueType = value.GetType();
                k.Value.Value = value;
            }
        }

        /// <summary>
        /// Vymaze z databaze vsechny uzivatelem prenastavene hodnoty
        /// </summary>
        public void EraseUserSettings()
        {
            // Only database rows change; the in-memory tree keeps its values and flags.
            dbEngine.ExecuteNonQuery(dbProcedureEraseUserSettings, accountID);
        }

        /// <summary>
        /// Vymaze z databaze vsechna nastaveni
        /// </summary>
        public void EraseEntireSettings()
        {
            // Not limited to AccountID.
            dbEngine.ExecuteNonQuery(dbProcedureEraseAll);
        }

        public void ApplyChanges()
        {
            // Can run repeatedly; each pass sends only what is flagged at that moment.
            SaveChangedElements();
        }

        public bool WysiwygEditorDisabled
        {
            get
            {
                // Existence is checked first because ReadBoolean throws when the key is missing.
                if (ValueExists(GlobalSettingSection, DisableWysiwygEditor))
                    return ReadBoolean(GlobalSettingSection, DisableWysiwygEditor);
                else
                    return false;
            }
        }

        public static string GlobalSettingSection = "GlobalSettingSection";
        /// <summary>
        /// Key names embed the machine name and user name, giving per-machine, per-user keys such
        /// as "UseLastAgenda.&lt;machine&gt;.&lt;user&gt;". Only sections are split by the
        /// separator, so the dots stay inside one key name.
        /// </summary>
        public static string UseLastAgendaKey = string.Format("UseLastAgenda.{0}.{1}", Environment.MachineName, Environment.UserName);
        public static string DisableWysiwygEditor = string.Format("DisableWysiwygeditor.{0}.{1}", Environment.MachineName, Environment.UserName);
    }
}
