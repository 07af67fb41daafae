/*
 * Finds language modules in DLLs in a directory, exposes the selected module's string lookups and
 * formatting, and writes looked-up text onto WinForms controls through reflection. LoadLanguages
 * must run before anything else, and SelectLanguage must then pick a module; the GetString
 * overloads check both steps and pass the call to the selected IInShopLanguage instance.
 * LocalizeControl takes a table and prefix from LocalisationAttribute, gathers prefixed strings
 * for the control's type and its base types, and hands each key to updateControlText as a property
 * path. That path can lead to child controls, list items, tool strip items or grid columns.
 * Tooltip keys that cannot be applied while a control has no parent are held in controlToolTips
 * and replayed when the control gets a parent; they are dropped when the control is disposed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Languages
{
    /// <summary>
    /// One attribute per class or property. LocalizeControl and getTableName read TableName and
    /// ControlName from a control's class. GetString(LocalisationAttribute) reads TextID only, and
    /// only when it parses as an integer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false)]
    public class LocalisationAttribute : Attribute
    {
        string _textID;
        public string TextID { get { return _textID; } set { _textID = value; } }

        string _tableName;
        public string TableName { get { return _tableName; } set { _tableName = value; } }

        string _controlName;
        public string ControlName { get { return _controlName; } set { _controlName = value; } }

        public LocalisationAttribute()
        { }

        /// <summary>
        /// Sets only TextID, so TableName stays null and LocalizeControl falls back to the "Normal"
        /// table.
        /// </summary>
        public LocalisationAttribute(string textID)
        {
            this.TextID = textID;
        }

        public LocalisationAttribute(string tableName, string textID)
        {
            _tableName = tableName;
            this.TextID = textID;
        }
    }

    public class LanguageManager
    {
        /// <summary>
        /// Rebuilt from scratch by every LoadLanguages call. It can be empty even after loading
        /// succeeds, which is why callers check Count separately from languagesLoaded.
        /// </summary>
        List<LanguageInfo> availableLanguages = new List<LanguageInfo>();
        LanguageInfo selectedLanguage = null;
        string languagesDirectory = String.Empty;
        bool languagesLoaded = false;

        /// <summary>
        /// Raised only by SelectLanguage, and only when a matching code is found.
        /// </summary>
        public delegate void LanguageChanged(object sender, LanguageChangedEventArgs e);
        public event LanguageChanged OnLanguageChanged;

        public string LanguageDirectory
        {
            get { return languagesDirectory; }
            set { languagesDirectory = value; }
        }

        /// <summary>
        /// Created on first use by registerControlToolTips, so it stays null until some parentless
        /// control has a tooltip it cannot apply yet. Each value holds the raw key and text pairs
        /// to replay for that control.
        /// </summary>
        Dictionary<Control, List<KeyValuePair<string, string>>> controlToolTips;

        public LanguageInfo SelectedLanguage
        {
            get { return selectedLanguage; }
        }

        public List<LanguageInfo> AvailableLanguages
        {
            get { return availableLanguages; }
        }

        /// <summary>
        /// Clears the list and the selection first, so SelectLanguage must be called again after
        /// every reload. Only files matching *.dll directly in languagesDirectory are scanned. A
        /// failure to load an assembly, list its types or construct a module is not caught, and it
        /// propagates to the caller.
        /// </summary>
        public void LoadLanguages()
        {
            availableLanguages.Clear();
            selectedLanguage = null;
            String[] files = Directory.GetFiles(languagesDirectory, "*.dll");

            foreach (String file in files)
            {
                Assembly reflectionLoad = Assembly.LoadFrom(file);

                Type[] types = reflectionLoad.GetTypes();

                foreach (Type type in types)
                {
                    // The interface is matched by its full name. A matching type also needs a
                    // parameterless constructor for Activator.CreateInstance. Each matching type
                    // in each assembly adds its own entry, so two modules can share a code, and
                    // SelectLanguage takes the first one.
                    if (type.IsPublic && !type.IsAbstract && type.GetInterface("Quaretix.InShop.Designer.Languages.IInShopLanguage") != null)
                    {
                        Object languageObject = Activator.CreateInstance(type);
                        IInShopLanguage languageInterface = (IInShopLanguage)languageObject;
                        LanguageInfo info = new LanguageInfo();
                        info.Instance = languageInterface;
                        info.LanguageAuthor = languageInterface.LanguageAuthor;
                        info.LanguageCode = languageInterface.LanguageCode;
                        info.LanguageFlag = languageInterface.LanguageFlag;
                        // A module without a flag gets a bitmap from this assembly's embedded
                        // resources. The resource name is built from the runtime class name, for
                        // example "LanguageManager.flag.defaultflag.bmp", so a subclass would look
                        // up a different name.
                        if (info.LanguageFlag == null)
                            info.LanguageFlag = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream(this.GetType().Name + ".flag.defaultflag.bmp")) as Bitmap;
                        info.LanguageName = languageInterface.LanguageName;
                        availableLanguages.Add(info);
                    }
                }
            }
            // Set only after every file has been processed.
            languagesLoaded = true;
        }

        /// <summary>
        /// Codes are compared case-insensitively, so "EN" matches "en". The first match wins, and
        /// the event fires even when that language was already selected. With no match the method
        /// returns false and leaves the previous selection unchanged. A null code throws from
        /// ToLower.
        /// </summary>
        public bool SelectLanguage(String languageCode)
        {
            if (!languagesLoaded)
                throw new ENoLanguagesLoaded();
            if (availableLanguages.Count == 0)
                throw new ENoLanguagesAvailable();

            foreach (LanguageInfo info in availableLanguages)
            {
                if (info.LanguageCode.ToLower().CompareTo(languageCode.ToLower()) == 0)
                {
                    selectedLanguage = info;
                    if (OnLanguageChanged != null)
                        OnLanguageChanged(this, new LanguageChangedEventArgs(selectedLanguage));
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each guarded overload checks its preconditions in this order: loaded, then available,
        /// then selected. Each failure throws its own exception type.
        /// </summary>
        public String GetString(int stringID)
        {
            if (!languagesLoaded)
                throw new ENoLanguagesLoaded();
            if (availableLanguages.Count == 0)
                throw new ENoLanguagesAvailable();
            if (selectedLanguage == null)
                throw new ENoLanguageSelected();

            return selectedLanguage.Instance.GetString(stringID);
        }

        public String GetString(String table, int stringID)
        {
            if (!languagesLoaded)
                throw new ENoLanguagesLoaded();
            if (availableLanguages.Count == 0)
                throw new ENoLanguagesAvailable();
            if (selectedLanguage == null)
                throw new ENoLanguageSelected();

            return selectedLanguage.Instance.GetString(table, stringID);
        }

        /// <summary>
        /// Only this overload replaces a null or empty table with "Normal". The others pass the
        /// table to the module as given.
        /// </summary>
        public String GetString(String table, String stringKey)
        {
            if (!languagesLoaded)
                throw new ENoLanguagesLoaded();
            if (availableLanguages.Count == 0)
                throw new ENoLanguagesAvailable();
            if (selectedLanguage == null)
                throw new ENoLanguageSelected();
            if (String.IsNullOrEmpty(table))
                table = "Normal";

            return selectedLanguage.Instance.GetString(table, stringKey);
        }

        public String GetString(String stringKey)
        {
            if (!languagesLoaded)
                throw new ENoLanguagesLoaded();
            if (availableLanguages.Count == 0)
                throw new ENoLanguagesAvailable();
            if (selectedLanguage == null)
                throw new ENoLanguageSelected();

            return selectedLanguage.Instance.GetString(stringKey);
        }

        /// <summary>
        /// The "Normal" table is used for this lookup.
        /// </summary>
        public String GetString(Control owner, String stringKey)
        {
            return GetString(owner, "Normal", stringKey);
        }

        /// <summary>
        /// Tries "TypeName.key" and then the names of the type's base classes, stopping before Form
        /// or UserControl, which are never queried. For MyDialog : BaseDialog : Form with key
        /// "Title", it looks up "MyDialog.Title", then "BaseDialog.Title", then stops, and returns
        /// whatever the last lookup gave, possibly empty.
        /// </summary>
        public String GetString(Control owner, String table, String stringKey)
        {
            Type t = owner.GetType();
            String s = t.Name;
            String value = GetString(table, s + "." + stringKey);

            while (String.IsNullOrEmpty(value))
            {
                t = t.BaseType;
                if (t == typeof(Form) || t == typeof(UserControl) || t == null)
                    break;
                s = t.Name;
                value = GetString(table, s + "." + stringKey);
            }

            return value;
        }

        /// <summary>
        /// TableName is ignored here. A null or non-numeric TextID makes TryParse fail, so the
        /// method returns an empty string instead of querying the module.
        /// </summary>
        public String GetString(LocalisationAttribute localisationAttribute)
        {
            int stringID = 0;
            if (Int32.TryParse(localisationAttribute.TextID, out stringID))
                return GetString(stringID);

            return String.Empty;
        }

        /// <summary>
        /// Inherited attributes count as well. A property without the attribute yields an empty
        /// string.
        /// </summary>
        public String GetString(PropertyInfo pi)
        {
            Object[] attributes = pi.GetCustomAttributes(typeof(LocalisationAttribute), true);
            if (attributes.Length == 1)
                return GetString((LocalisationAttribute)attributes[0]);

            return String.Empty;
        }

        /// <summary>
        /// Unlike GetString, this performs no guard checks, so a language must already be selected
        /// before it is called.
        /// </summary>
        public String FormatCountString(String format, params Object[] parameters)
        {
            return selectedLanguage.Instance.FormatCountString(format, parameters);
        }

        Dictionary<String, String> GetStringsForPrefix(String prefix)
        {
            return GetStringsForPrefix("Normal", prefix);
        }

        /// <summary>
        /// getStringsForControl adds base-type keys to the dictionary returned here.
        /// </summary>
        Dictionary<String, String> GetStringsForPrefix(String table, String prefix)
        {
            if (!languagesLoaded)
                throw new ENoLanguagesLoaded();
            if (availableLanguages.Count == 0)
                throw new ENoLanguagesAvailable();
            if (selectedLanguage == null)
                throw new ENoLanguageSelected();

            return selectedLanguage.Instance.GetStrings(table, prefix);
        }

        /// <summary>
        /// A value equal to Int32.MinValue is treated as a marker and replaced by language string
        /// 73 instead of being formatted.
        /// </summary>
        public String FormatNumber(double value, String unit)
        {
            if (value == Int32.MinValue)
                return GetString(73);

            return selectedLanguage.Instance.FormatNumber(value, unit);
        }

        public String FormatNumber(double value, String unit, int numOfDecimalPlaces)
        {
            if (value == Int32.MinValue)
                return GetString(73);

            return selectedLanguage.Instance.FormatNumber(value, unit, numOfDecimalPlaces);
        }

        /// <summary>
        /// Returns the first non-empty TableName among the class's LocalisationAttributes,
        /// inherited ones included, or null when there is none.
        /// </summary>
        public String getTableName(Control control)
        {
            Object[] attributes = control.GetType().GetCustomAttributes(typeof(LocalisationAttribute), true);
            if (attributes != null)
            {
                foreach (Object attribute in attributes)
                {
                    if (attribute is LocalisationAttribute)
                    {
                        LocalisationAttribute localisationAttribute = attribute as LocalisationAttribute;
                        if (!String.IsNullOrEmpty(localisationAttribute.TableName))
                            return localisationAttribute.TableName;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// If several attributes come back, later non-empty TableName and ControlName values
        /// override earlier ones. A ControlName replaces the type name as the lookup prefix for the
        /// control itself.
        /// </summary>
        public bool LocalizeControl(Control control)
        {
            String table = "Normal";
            String controlName = String.Empty;
            Object[] attributes = control.GetType().GetCustomAttributes(typeof(LocalisationAttribute), true);
            if (attributes != null)
            {
                foreach (Object attribute in attributes)
                {
                    if (attribute is LocalisationAttribute)
                    {
                        LocalisationAttribute localisationAttribute = attribute as LocalisationAttribute;
                        if (!String.IsNullOrEmpty(localisationAttribute.TableName))
                            table = localisationAttribute.TableName;
                        if (!String.IsNullOrEmpty(localisationAttribute.ControlName))
                            controlName = localisationAttribute.ControlName;
                    }
                }

                if (!String.IsNullOrEmpty(controlName))
                    return LocalizeControl(table, control, controlName);
            }

            return LocalizeControl(table, control);
        }

        public bool LocalizeControl(String table, Control control)
        {
            return LocalizeControl(table, control, null);
        }

        /// <summary>
        /// Returns false when no strings come back. Otherwise it returns true only if every key was
        /// applied, so a control with zero keys counts as fully localized.
        /// </summary>
        public bool LocalizeControl(String table, Control control, String controlName)
        {
            int nUpdated = 0;
            int nNotUpdated = 0;

            Dictionary<String, String> strings = getStringsForControl(table, control, controlName);

            if (strings == null)
                return false;

            List<KeyValuePair<String, String>> tooltips = null;

            // A tooltip list is only kept for a control with no parent, because setToolTip
            // searches the control's ancestors for a ToolTip component and would find none yet.
            if (control.Parent == null)
                tooltips = new List<KeyValuePair<string, string>>();

            foreach (String key in strings.Keys)
            {
                String propertyName = key;
                if (updateControlText(control, propertyName, strings[key]))
                    nUpdated++;
                else
                {
                    // A failed key is deferred if it is "tooltip" or contains ".tooltip". For
                    // example, "okButton.ToolTip" and "saveItem.ToolTipText" are deferred, but a
                    // failed "hint" is not.
                    if (control.Parent == null && (propertyName.ToLower() == "tooltip" || propertyName.ToLower().Contains(".tooltip")))
                    {
                        tooltips.Add(new KeyValuePair<string, string>(key, strings[key]));
                    }
                    nNotUpdated++;
                }
            }

            // Each call that defers adds another ParentChanged and Disposed handler.
            // registerControlToolTips replaces any list already stored for this control.
            if (control.Parent == null && tooltips != null && tooltips.Count > 0)
            {
                control.ParentChanged += new EventHandler(control_ParentChanged);
                registerControlToolTips(control, tooltips);
                control.Disposed += new EventHandler(control_Disposed);
            }

            return nNotUpdated == 0;
        }

        void control_Disposed(object sender, EventArgs e)
        {
            // Pending tooltip entries are dropped when the control is disposed.
            if (sender is Control)
            {
                Control control = sender as Control;
                if (controlToolTips != null)
                {
                    if (controlToolTips.ContainsKey(control))
                    {
                        List<KeyValuePair<string, string>> tooltips = controlToolTips[control];
                        tooltips.Clear();
                        controlToolTips.Remove(control);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the list under the control, overwriting an earlier list rather than merging with
        /// it.
        /// </summary>
        void registerControlToolTips(Control control, List<KeyValuePair<string, string>> tooltips)
        {
            if (controlToolTips == null)
                this.controlToolTips = new Dictionary<Control, List<KeyValuePair<string, string>>>();

            if (controlToolTips.ContainsKey(control))
                controlToolTips[control] = tooltips;
            else
                controlToolTips.Add(control, tooltips);
        }

        /// <summary>
        /// A change to a null parent is ignored. The indexer lookup relies on the control having
        /// been registered when this handler was attached. Entries are not removed after a replay,
        /// so every later reparenting applies them again.
        /// </summary>
        void control_ParentChanged(object sender, EventArgs e)
        {
            if (sender is Control && (sender as Control).Parent != null)
            {
                if (controlToolTips != null)
                {
                    List<KeyValuePair<string, string>> tooltips = controlToolTips[sender as Control];
                    if (tooltips != null)
                    {
                        foreach (var item in tooltips)
                        {
                            // A key such as "tooltip" now goes through setToolTip again, and with
                            // a parent it can find the form's ToolTip.
                            updateControlText((sender as Control), item.Key, item.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first prefix is controlName when one is given, otherwise the type name. After that
        /// each base type, stopping before UserControl, Form or Control, adds only keys not already
        /// present, so entries for derived types win. For OkCancelPanel : BasePanel : UserControl,
        /// "BasePanel" keys fill in whatever "OkCancelPanel" lacks.
        /// </summary>
        private Dictionary<String, String> getStringsForControl(String table, Control control, String controlName)
        {
            Type t = control.GetType();
            String s;

            if (!String.IsNullOrEmpty(controlName))
                s = controlName;
            else
                s = t.Name;

            Dictionary<String, String> strings = GetStringsForPrefix(table, s);

            while ((t = t.BaseType) != null && t != typeof(UserControl) && t != typeof(Form) && t != typeof(Control))
            {
                String baseTypeName = t.Name;

                Dictionary<String, String> baseStrings = null;
                baseStrings = GetStringsForPrefix(table, baseTypeName);
                foreach (String key in baseStrings.Keys)
                {
                    if (!strings.ContainsKey(key))
                        strings.Add(key, baseStrings[key]);
                }
            }
            return strings;
        }

        /// <summary>
        /// A key without a dot names a property or field on this control, optionally written as
        /// "Name:qualifier". A key with a dot names a child member followed by the rest of the
        /// path. Any exception along the way is caught and reported as false.
        /// </summary>
        bool updateControlText(Control mainControl, String property, String text)
        {
            try
            {
                Type t = mainControl.GetType();
                if (!property.Contains("."))
                {
                    // Both "tooltip" and "hint", in any case, are sent to the tooltip component
                    // instead of to a property.
                    if (property.ToLower() == "tooltip" || property.ToLower() == "hint")
                    {
                        return setToolTip(mainControl, text);
                    }
                    String qualifier = null;
                    // "Items:2" targets the item at index 2. "Items:Apple" targets the first item
                    // whose text equals "apple", ignoring case. Only the first two pieces of the
                    // split are used.
                    if (property.Contains(":"))
                    {
                        string[] ss = property.Split(':');
                        property = ss[0];
                        qualifier = ss[1];
                    }
                    // The property is looked up ignoring case, including non-public ones. A field
                    // is only searched when no property matches, and only among members declared
                    // on the type itself. For UserControls the search then continues to the base
                    // type and, unless that base is UserControl itself, to the base type's base.
                    PropertyInfo pi = t.GetProperty(property, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);
                    FieldInfo fi = null;
                    if (pi == null)
                        fi = t.GetField(property, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.DeclaredOnly);
                    if (fi == null && mainControl is UserControl)
                    {
                        fi = t.BaseType.GetField(property, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.DeclaredOnly);
                        if (fi == null && t.BaseType != typeof(UserControl) && t.BaseType.BaseType != null)
                            fi = t.BaseType.BaseType.GetField(property, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.DeclaredOnly);
                    }

                    if (pi != null)
                    {
                        // A class-typed property other than string is not assigned. Instead its
                        // current value is adjusted: a list collection needs a qualifier, and
                        // without one the method falls through to return false.
                        if (pi.PropertyType.IsClass && pi.PropertyType != typeof(String))
                        {
                            Object o = pi.GetValue(mainControl, null);
                            if (o is ListBox.ObjectCollection)
                            {
                                if (!String.IsNullOrEmpty(qualifier))
                                {
                                    int index;
                                    if (Int32.TryParse(qualifier, out index))
                                    {
                                        ListBox.ObjectCollection options = o as ListBox.ObjectCollection;
                                        // An index out of range throws, and the outer catch turns
                                        // that into false.
                                        options[index] = text;
                                        return true;
                                    }
                                    else
                                    {
                                        ListBox.ObjectCollection options = o as ListBox.ObjectCollection;
                                        for (int i = 0; i < options.Count; i++)
                                        {
                                            Object item = options[i];
                                            String itemText = item.ToString();
                                            if (itemText.ToLower() == qualifier.ToLower())
                                            {
                                                options[i] = text;
                                                return true;
                                            }
                                        }
                                        return false;
                                    }
                                }
                            }
                            else if (o is ComboBox.ObjectCollection)
                            {
                                if (!String.IsNullOrEmpty(qualifier))
                                {
                                    int index;
                                    if (Int32.TryParse(qualifier, out index))
                                    {
                                        ComboBox.ObjectCollection options = o as ComboBox.ObjectCollection;
                                        options[index] = text;
                                        return true;
                                    }
                                    else
                                    {
                                        ComboBox.ObjectCollection options = o as ComboBox.ObjectCollection;
                                        for (int i = 0; i < options.Count; i++)
                                        {
                                            Object item = options[i];
                                            String itemText = item.ToString();
                                            if (itemText.ToLower() == qualifier.ToLower())
                                            {
                                                options[i] = text;
                                                return true;
                                            }
                                        }
                                        return false;
                                    }
                                }
                            }
                            else if (o is Control)
                            {
                                if (o is DataGridViewTextBoxColumn)
                                {
                                    return updateControlText(o as Control, "HeaderText", text);
                                }
                                else
                                {
                                    // For a nested control, Text is tried first and Caption
                                    // second.
                                    if (updateControlText(o as Control, "Text", text) || updateControlText(o as Control, "Caption", text))
                                        return true;
                                }
                                return false;
                            }
                            return false;
                        }
                        else
                        {
                            // The text is assigned as-is, so a non-string value type such as a
                            // bool property throws and the method returns false.
                            pi.SetValue(mainControl, text, null);
                            return true;
                        }
                    }
                    else if (fi != null)
                    {
                        // Fields follow the same rule as class-typed properties: a control gets
                        // Text or Caption, and a ToolStripItem gets its Text.
                        if (fi.FieldType.IsClass && fi.FieldType != typeof(String))
                        {
                            Object o = fi.GetValue(mainControl);
                            if (o is Control)
                            {
                                if (o is DataGridViewTextBoxColumn)
                                {
                                    return updateControlText(o as Control, "HeaderText", text);
                                }
                                else
                                {
                                    if (updateControlText(o as Control, "Text", text) || updateControlText(o as Control, "Caption", text))
                                        return true;
                                }
                                return false;
                            }
                            else if (o is ToolStripItem)
                            {
                                return updateToolstripItem(o as ToolStripItem, "Text", text);
                            }
                            return false;
                        }
                        else
                        {
                            fi.SetValue(mainControl, text);
                            return true;
                        }
                    }

                    return false;
                }
                else
                {
                    // Only the first segment is resolved here, and the remainder is passed on. For
                    // example, "okButton.Text" finds okButton and then sets "Text". For
                    // "panel.okButton.Text", the remainder "okButton.Text" recurses only because
                    // panel is a Control.
                    String[] parts = property.Split('.');
                    Object o = getChildObject(mainControl, parts[0]);
                    if (o != null)
                    {
                        if (o is Control)
                        {
                            String sProp = property.Substring(parts[0].Length + 1);
                            return updateControlText(o as Control, sProp, text);
                        }
                        else if (o is ToolStripItem)
                        {
                            String sProp = property.Substring(parts[0].Length + 1);
                            return updateToolstripItem(o as ToolStripItem, sProp, text);
                        }
                        else if (o is DataGridViewColumn)
                        {
                            String sProp = property.Substring(parts[0].Length + 1);
                            return updateDataGridViewColumn(o as DataGridViewColumn, sProp, text);
                        }

                    }
                    return false;
                }
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Accepts only "text" and "tooltiptext", in any case. Any other property name returns
        /// false.
        /// </summary>
        bool updateToolstripItem(ToolStripItem tsItem, String property, String text)
        {
            try
            {
                Type t = tsItem.GetType();
                if (property.ToLower() == "text")
                {
                    tsItem.Text = text;
                    return true;
                }
                else if (property.ToLower() == "tooltiptext")
                {
                    tsItem.ToolTipText = text;
                    return true;
                }
                return false;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// "text", "headertext" and "header" all set the column header. "tooltiptext" and "tooltip"
        /// set the column's tooltip. Names are compared case-insensitively.
        /// </summary>
        bool updateDataGridViewColumn(DataGridViewColumn column, String property, String text)
        {
            try
            {
                Type t = column.GetType();
                if (property.ToLower() == "text" || property.ToLower() == "headertext" || property.ToLower() == "header")
                {
                    column.HeaderText = text;
                    return true;
                }
                else if (property.ToLower() == "tooltiptext" || property.ToLower() == "tooltip")
                {
                    column.ToolTipText = text;
                    return true;
                }
                return false;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// A false result here, when no ancestor has a ToolTip, is what leads LocalizeControl to
        /// defer tooltip keys on parentless controls.
        /// </summary>
        bool setToolTip(Control control, String text)
        {
            ToolTip parentTT = getParentFormToolTip(control);
            if (parentTT != null)
            {
                parentTT.SetToolTip(control, text);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Starts at the control itself and walks up through Parent, inspecting only the Form and
        /// UserControl levels. The nearest one that has a non-null ToolTip wins.
        /// </summary>
        static ToolTip getParentFormToolTip(Control control)
        {
            Control root = control;

            while (root != null)
            {
                if ((root is Form) || (root is UserControl))
                {
                    ToolTip ret = findToolTipControl(root as ContainerControl);
                    if (ret != null)
                    {
                        return ret;
                    }
                }
                root = root.Parent;
            }
            return null;
        }

        /// <summary>
        /// Checks public instance properties first, then non-public fields declared on the type,
        /// then non-public fields declared on its direct base unless the type is UserControl, Form
        /// or Object. Members holding null are skipped. Form and UserControl are both
        /// ContainerControls, so the cast in getParentFormToolTip never yields null.
        /// </summary>
        static ToolTip findToolTipControl(ContainerControl control)
        {
            Type t = control.GetType();
            PropertyInfo[] piArray = t.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (PropertyInfo pi in piArray)
            {
                if (isTypeOf(pi.PropertyType, typeof(ToolTip)))
                {
                    Object o = pi.GetValue(control, null);
                    if (o != null)
                        return o as ToolTip;
                }
            }
            FieldInfo[] fiArray = t.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            foreach (FieldInfo fi in fiArray)
            {
                if (isTypeOf(fi.FieldType, typeof(ToolTip)))
                {
                    Object o = fi.GetValue(control);
                    if (o != null)
                        return o as ToolTip;
                }
            }
            if (t == typeof(UserControl) || t == typeof(Form) || t == typeof(Object))
                return null;

            fiArray = t.BaseType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            foreach (FieldInfo fi in fiArray)
            {
                if (isTypeOf(fi.FieldType, typeof(ToolTip)))
                {
                    Object o = fi.GetValue(control);
                    if (o != null)
                        return o as ToolTip;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the BaseType chain of child. For example, a class derived from ToolTip returns
        /// true, and reaching null ends the walk with false.
        /// </summary>
        static bool isTypeOf(Type child, Type parent)
        {
            if (child == parent)
                return true;
            if (child == null)
                return false;
            return isTypeOf(child.BaseType, parent);
        }

        /// <summary>
        /// Looks for a property first, ignoring case. Then it looks for a field declared on the
        /// type, then one declared on the direct base unless the type is UserControl, Form or
        /// Object. A null result makes updateControlText return false.
        /// </summary>
        private static Object getChildObject(Control mainControl, String property)
        {
            Type t = mainControl.GetType();

            PropertyInfo pi = t.GetProperty(property, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);
            if (pi != null)
            {
                return pi.GetValue(mainControl, null);
            }
            else
            {
                FieldInfo fi = t.GetField(property, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.DeclaredOnly);
                if (fi == null && t != typeof(UserControl) && t != typeof(Form) && t != typeof(Object))
                {
                    Type tParent = t.BaseType;
                    fi = tParent.GetField(property, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.DeclaredOnly);
                }
                if (fi != null)
                {
                    return fi.GetValue(mainControl);
                }
                else
                    return null;
            }
        }

        static String removePrefix(String value, String prefix)
        {
            if (value.ToLower().StartsWith(prefix.ToLower() + "."))
            {
                return value.Substring(prefix.Length + 1);
            }
            return value;
        }
    }

    /// <summary>
    /// Carries the LanguageInfo that SelectLanguage has just made current.
    /// </summary>
    public class LanguageChangedEventArgs : EventArgs
    {
        LanguageInfo activeLanguage;
        public LanguageInfo ActiveLanguage
        {
            get
            {
                return activeLanguage;
            }
        }

        public LanguageChangedEventArgs(LanguageInfo activeLanguage)
        {
            this.activeLanguage = activeLanguage;
        }
    }

    /// <summary>
    /// Name, code, author and flag are read from the module once, when the language is loaded.
    /// Instance is the module object that every string lookup and formatting call goes through.
    /// </summary>
    public class LanguageInfo
    {
        String languageName;
        public String LanguageName
        {
            get { return languageName; }
            set { languageName = value; }
        }

        String languageCode;
        public String LanguageCode
        {
            get { return languageCode; }
            set { languageCode = value; }
        }

        String languageAuthor;
        public String LanguageAuthor
        {
            get { return languageAuthor; }
            set { languageAuthor = value; }
        }

        Bitmap languageFlag;
        public Bitmap LanguageFlag
        {
            get { return languageFlag; }
            set { languageFlag = value; }
        }

        IInShopLanguage instance;
        public IInShopLanguage Instance
        {
            get { return instance; }
            set { instance = value; }
        }
    }

    /// <summary>
    /// Thrown by the guarded lookups when languages are loaded and available but SelectLanguage has
    /// not succeeded.
    /// </summary>
    public class ENoLanguageSelected : Exception
    {
        public override string Message
        {
            get
            {
                return "No active language selected!";
            }
        }
    }

    /// <summary>
    /// Thrown by any guarded member called before LoadLanguages has finished.
    /// </summary>
    public class ENoLanguagesLoaded : Exception
    {
        public override string Message
        {
            get
            {
                return "No languages loaded yet! You must first fire 'LoadLanguages()' method.";
            }
        }
    }

    /// <summary>
    /// Thrown when loading found no public, non-abstract type implementing the language interface.
    /// </summary>
    public class ENoLanguagesAvailable : Exception
    {
        public override string Message
        {
            get
            {
                return "No any language module available.";
            }
        }
    }
}
