/*
 * Saves and restores the window bounds and state of WinForms forms, and also arbitrary control
 * property values, using two separate stores. The first is a DBEngine stored-procedure table keyed
 * by account ID and a hash of the form name. The second is an SQLConfig store whose keys embed the
 * machine name and user name. RegisterForm hooks a form's Load and FormClosing events, so the
 * SQLConfig placement is read on load and written on close; SaveFormPlacement and
 * LoadFormPlacement are called directly for the account-based store. LoadProperties reads stored
 * values, applies them by reflection and registers the names, and SaveProperties later writes back
 * only the names registered for the same control type and context.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.DatabaseLayer;
using System.Data.SqlClient;

namespace Quaretix.InShop.Designer.GUI.Components
{

    /// <summary>
    /// One instance can serve many forms and controls; its only per-control state is the
    /// registered-property map and the control currently being loaded.
    /// </summary>
    public class FormPlacementManager
    {
        /// <summary>
        /// Section pattern shared by both uses: {0} is the form's Name for placement, or the
        /// control key (type name plus optional context) for properties, e.g.
        /// FormPlacement.MainForm.
        /// </summary>
        private const string CONFIG_SECTION_NAME = "FormPlacement.{0}";
        /// <summary>
        /// Position keys take machine name then user name, so each machine and user pair keeps its
        /// own values inside one section, e.g. Position.Left_WS01_operator.
        /// </summary>
        private const string POSITION_LEFT_COMPUTER_USER_KEY = "Position.Left_{0}_{1}";
        private const string POSITION_TOP_COMPUTER_USER_KEY = "Position.Right_{0}_{1}";
        private const string POSITION_WIDTH_COMPUTER_USER_KEY = "Position.Width_{0}_{1}";
        private const string POSITION_HEIGHT_COMPUTER_USER_KEY = "Position.Height_{0}_{1}";
        private const string WINDOWSTATE_COMPUTER_USER_KEY = "WindowState_{0}_{1}";
        /// <summary>
        /// {0} is the property name exactly as registered, including any '.' path or ':' item
        /// suffix, followed by machine and user name.
        /// </summary>
        private const string PROPERTY_NAME_COMPUTER_USER_KEY = "Property.{0}_{1}_{2}";

        /// <summary>
        /// Used only by SaveFormPlacement and LoadFormPlacement; those calls fail with a null
        /// reference if it is not set first.
        /// </summary>
        Quaretix.InShop.DatabaseLayer.DBEngine dbEngine;

        public Quaretix.InShop.DatabaseLayer.DBEngine DBEngine
        {
            get { return dbEngine; }
            set { dbEngine = value; }
        }

        /// <summary>
        /// Only attaches handlers: placement is read from SQLConfig when the form loads and written
        /// when it starts closing. Calling this twice on one form attaches both handlers twice, so
        /// each load and close then runs twice.
        /// </summary>
        public void RegisterForm(Form form, string module)
        {
            form.Load += new EventHandler(formLoaded);
            form.FormClosing += new FormClosingEventHandler(formClosing);
        }

        /// <summary>
        /// Uloží pozici formu a jeho stav pro aktuálního uživatele (ID)
        /// </summary>
        /// <param name="form">Zobrazovany form</param>
        /// <param name="AccountID">Aktuaální uživatel je definován jeho ID</param>
        /// <returns>Je-li správný bool True,neporve False</returns>
        public bool SaveFormPlacement(Form form, int AccountID)
        {
            // The transaction begins outside the try, so a failure to begin propagates to the
            // caller instead of returning false.
            dbEngine.BeginTransaction();
            try
            {
                // When the form is maximised or minimised, Location and Size hold those bounds.
                // RestoreBounds holds the normal rectangle, so that rectangle is stored and a
                // later restore from maximised returns to a usable size. A minimised form is
                // stored as Normal, so it does not open minimised.
                if (form.WindowState == FormWindowState.Normal)
                    dbEngine.ExecuteNonQuery("DSG_FormSizeToAccount_Insert", AccountID, form.Name.GetHashCode(), form.Name, form.Location.X, form.Location.Y, form.Size.Width, form.Size.Height, (int)form.WindowState);
                else
                    dbEngine.ExecuteNonQuery("DSG_FormSizeToAccount_Insert", AccountID, form.Name.GetHashCode(), form.Name, form.RestoreBounds.X, form.RestoreBounds.Y, form.RestoreBounds.Width, form.RestoreBounds.Height, (int)(form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : form.WindowState));
                // Commit runs only after the single insert succeeds; any exception from the insert
                // goes to the catch, which rolls back and reports false instead of throwing.
                dbEngine.CommitTransaction();
                return true;
            }
            catch
            {
                dbEngine.RollbackTransaction();
                return false;
            }
        }

        /// <summary>
        /// Nahraje pozici formu a jeho stav pro aktuálního uživatele
        /// </summary>
        /// <param name="form">Zobrazenný form</param>
        /// <param name="AccountID">Aktuální uživatel je definován jeho ID</param>
        /// <returns>Je-li správný bool True,neporve False</returns>
        public bool LoadFormPlacement(Form form, int AccountID)
        {
            // Restores size and state but never applies the stored left and top; the position is
            // still pulled onto the working area.
            return LoadFormPlacement(form, AccountID, false);
        }

        /// <summary>
        /// Returns true only when a stored row was found and applied without error. When no row
        /// exists, defaults are still applied (maximise if too large, else centre) and false is
        /// returned, so false does not mean the form was left untouched.
        /// </summary>
        public bool LoadFormPlacement(Form form, int AccountID, bool withPosition)
        {
            // The row is found by account ID and the name's hash code, the same pair
            // SaveFormPlacement writes; the using block disposes the reader on every return path.
            using (SqlDataReader result = dbEngine.ExecuteReader("DSG_FormSizeToAccount_Get", AccountID, form.Name.GetHashCode()))
            {
                if (result.Read())
                {
                    // Layout stays suspended while several size and position properties change,
                    // and the finally resumes it whether applying succeeded or not.
                    form.SuspendLayout();
                    try
                    {
                        // Forcing Normal first makes the following Width, Height, Left and Top
                        // writes act on the normal bounds rather than on a maximised window; the
                        // stored state is applied afterwards.
                        if (form.WindowState != FormWindowState.Normal)
                            form.WindowState = FormWindowState.Normal;
                        // Stored size is used only for resizable borders; fixed-border forms keep
                        // their designed size and only have their position pulled onto the screen.
                        if (form.FormBorderStyle == FormBorderStyle.Sizable || form.FormBorderStyle == FormBorderStyle.SizableToolWindow)
                        {
                            int width = Convert.ToInt32(result["intWidth"]);
                            // Zero or negative stored sizes are ignored and the current size is
                            // kept.
                            if (width > 0) form.Width = width;

                            int height = Convert.ToInt32(result["intHeight"]);
                            if (height > 0) form.Height = height;

                            // Clamping uses the screen the form is currently on: size is cut to
                            // the working area, then left and top are raised to at least the
                            // working area's origin.
                            Screen screen = Screen.FromControl(form);
                            if (screen != null)
                            {
                                if (form.Width > screen.WorkingArea.Width)
                                    form.Width = screen.WorkingArea.Width;
                                if (form.Height > screen.WorkingArea.Height)
                                    form.Height = screen.WorkingArea.Height;
                                if (form.Left < screen.WorkingArea.X)
                                    form.Left = screen.WorkingArea.X;
                                if (form.Top < screen.WorkingArea.Y)
                                    form.Top = screen.WorkingArea.Y;
                                if (withPosition)
                                {
                                    int left = Convert.ToInt32(result["intLeft"]);
                                    // Stored left is applied only when it is non-negative and left
                                    // plus width stays within the working area's width. Example:
                                    // width 1920, form 800, stored left 1200 gives 2000, so Left
                                    // is kept; stored left 900 gives 1700 and is applied.
                                    if (left + form.Width <= screen.WorkingArea.Width && left >= 0)
                                    {
                                        form.Left = left;
                                    }
                                    int top = Convert.ToInt32(result["intTop"]);
                                    if (top + form.Height <= screen.WorkingArea.Height && top >= 0)
                                    {
                                        form.Top = top;
                                    }
                                }
                            }
                            // State goes on last, over the normal bounds just set; the stored
                            // integer is cast straight to FormWindowState.
                            form.WindowState = (FormWindowState)Convert.ToInt32(result["intState"]);
                        }
                        else
                        {
                            // Fixed-border forms: no stored values are read, only the current
                            // position is raised to the working area origin.
                            Screen screen = Screen.FromControl(form);
                            if (screen != null)
                            {
                                if (form.Left < screen.WorkingArea.X)
                                    form.Left = screen.WorkingArea.X;
                                if (form.Top < screen.WorkingArea.Y)
                                    form.Top = screen.WorkingArea.Y;
                            }
                        }
                        return true;
                    }
                    catch
                    {
                        // Any exception while applying gives false; the finally still resumes
                        // layout.
                        return false;
                    }
                    finally
                    {
                        form.ResumeLayout();
                    }
                }
                // default values
                Screen sc = Screen.FromControl(form);
                // Defaults when no row exists: a form larger than the working area in either
                // dimension is maximised, otherwise it is centred. Example: working area 1920x1040
                // with an 800x600 form gives Left 560 and Top 220.
                if (form.Width > sc.WorkingArea.Width || form.Height > sc.WorkingArea.Height)
                {
                    form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                }
                else
                {
                    form.Left = (sc.WorkingArea.Width - form.Width) / 2;
                    form.Top = (sc.WorkingArea.Height - form.Height) / 2;
                }
                // False here means no stored row was found, even though defaults were applied.
                return false;
            }
        }

        /// <summary>
        /// Names may be plain ('Text'), a path through child members ('panel1.Text') or a
        /// collection item ('Items:2' or 'Items:Apple'). Null reads are skipped, and a failure to
        /// apply is silent because setPropertyValue's result is ignored.
        /// </summary>
        public void LoadProperties(Control control, string context, String[] properties)
        {
            // While values are applied, this control is marked as loading, so any SaveProperties
            // call for it meanwhile returns early instead of writing partly loaded values back.
            // The finally clears the mark even when a read throws; the exception then propagates
            // and registration is skipped.
            this._loadingControl = control;
            try
            {
                foreach (string name in properties)
                {
                    object value = this.loadProperty(control, context, name);
                    if (value != null)
                        this.setPropertyValue(control, name, value);
                }
            }
            finally
            {
                this._loadingControl = null;
            }

            // Registration follows loading and replaces any earlier list for the same key; it runs
            // even when nothing was stored, which is what lets the first save write anything.
            this.registerProperties(control, context, properties);
        }

        public void SaveProperties(Control control, string context)
        {
            SaveProperties(control, context, false);
        }

        /// <summary>
        /// Writes only the names registered by an earlier LoadProperties for the same control type
        /// and context; without that call nothing is saved. Hidden controls are skipped unless
        /// saveWhenHidden is true, and null values are not written, so a stored value is never
        /// cleared here.
        /// </summary>
        public void SaveProperties(Control control, string context, bool saveWhenHidden)
        {
            if (control == this._loadingControl)
                return;
            if (!control.Visible && !saveWhenHidden)
                return;
            string[] names = getRegisteredProperties(control, context);
            if (names != null)
            {
                foreach (string name in names)
                {
                    object value = this.getPropertyValue(control, name);
                    if (value != null)
                        this.saveProperty(control, context, name, value);

                }
            }
        }

        /// <summary>
        /// Creates the map on first use; registering the same key again overwrites the earlier list
        /// rather than merging with it.
        /// </summary>
        private void registerProperties(Control control, string context, string[] properties)
        {
            if (_registeredProperties == null) _registeredProperties = new Dictionary<string,string[]>();
            string key = getControlKey(control, context);
            if (_registeredProperties.ContainsKey(key)) _registeredProperties[key] = properties;
            else _registeredProperties.Add(key, properties);
        }

        /// <summary>
        /// Returns null for an unknown key, which SaveProperties treats as nothing to save.
        /// </summary>
        private string[] getRegisteredProperties(Control control, string context)
        {
            if (_registeredProperties == null) _registeredProperties = new Dictionary<string,string[]>();
            string key = getControlKey(control, context);
            if (_registeredProperties.ContainsKey(key)) return _registeredProperties[key];
            else return null;
        }



        /// <summary>
        /// The key is the control's runtime type name, not its Name, optionally followed by '.' and
        /// the context, so two controls of the same type and context share registered names and
        /// stored values. Example: type OrderGrid with context Sales gives OrderGrid.Sales, stored
        /// under section FormPlacement.OrderGrid.Sales.
        /// </summary>
        private static string getControlKey(Control control, string context)
        {
            string controlKey = control.GetType().Name;
            if (!String.IsNullOrEmpty(context)) controlKey += "." + context;
            return controlKey;
        }


        /// <summary>
        /// Every exception, including one from an unset SQLConfig, is swallowed, so a failed save
        /// does not propagate out of the FormClosing handler.
        /// </summary>
        private void saveFormPosition(Form form)
        {

            try
            {
                string sectionName = String.Format(CONFIG_SECTION_NAME, form.Name);
                // A maximised or minimised form stores RestoreBounds, the normal rectangle, as
                // SaveFormPlacement does.
                Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
                SQLConfig.WriteValue(sectionName, String.Format(POSITION_LEFT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName), (long)bounds.Left);
                SQLConfig.WriteValue(sectionName, String.Format(POSITION_TOP_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName), (long)bounds.Top);
                SQLConfig.WriteValue(sectionName, String.Format(POSITION_WIDTH_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName), (long)bounds.Width);
                SQLConfig.WriteValue(sectionName, String.Format(POSITION_HEIGHT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName), (long)bounds.Height);
                // Values are written as long, and Minimized is stored as Normal so the form does
                // not reopen minimised.
                SQLConfig.WriteValue(sectionName, String.Format(WINDOWSTATE_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName), (long)(form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : form.WindowState));
            }
            catch (Exception) { }
        }




        /// <summary>
        /// Each value is read under the form's section with machine and user keys. A missing key or
        /// a value of another type falls back to the form's current value. The result is clamped to
        /// the current screen, and the state is applied last. Every exception is swallowed, so a
        /// bad store leaves the form as designed or only partly adjusted.
        /// </summary>
        private void loadFormPosition(Form form)
        {

            // Fixed at true, so the stored left and top are applied whenever they fit.
            bool withPosition = true;
            try
            {

                string sectionName = String.Format(CONFIG_SECTION_NAME, form.Name);

                long left;
                object objectValue = SQLConfig.ReadValue(sectionName, String.Format(POSITION_LEFT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName));
                if (objectValue != null && (objectValue is int || objectValue is long)) left = (long)objectValue;
                else left = form.Left;


                long top;
                objectValue = SQLConfig.ReadValue(sectionName, String.Format(POSITION_TOP_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName));
                if (objectValue != null && objectValue is long) top = (long)objectValue;
                else top = form.Top;


                // Stored size is read only for resizable borders, as in LoadFormPlacement.
                if (form.FormBorderStyle == FormBorderStyle.Sizable || form.FormBorderStyle == FormBorderStyle.SizableToolWindow)
                {
                    objectValue = SQLConfig.ReadValue(sectionName, String.Format(POSITION_WIDTH_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName));
                    if (objectValue != null && objectValue is long) form.Width = (int)(long)objectValue;

                    objectValue = SQLConfig.ReadValue(sectionName, String.Format(POSITION_HEIGHT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName));
                    if (objectValue != null && objectValue is long) form.Height = (int)(long)objectValue;
                }



                long windowState;
                objectValue = SQLConfig.ReadValue(sectionName, String.Format(WINDOWSTATE_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName));
                if (objectValue != null && objectValue is long) windowState = (long)objectValue;
                else windowState = (int)form.WindowState;

                // Size is cut to the working area and left and top are raised to its origin. They
                // are then applied only if non-negative and the form fits within the working
                // area's width and height. Example: area at 0,0 sized 1920x1040, stored left -50
                // with width 800: left becomes 0 and is applied.
                Screen sc = Screen.FromControl(form);
                if (sc != null)
                {
                    if (form.Width > sc.WorkingArea.Width) form.Width = sc.WorkingArea.Width;
                    if (form.Height > sc.WorkingArea.Height) form.Height = sc.WorkingArea.Height;
                    if (left < sc.WorkingArea.X) left = sc.WorkingArea.X;
                    if (top < sc.WorkingArea.Y) top = sc.WorkingArea.Y;
                    if (withPosition)
                    {
                        if (left + form.Width <= sc.WorkingArea.Width && left >= 0)
                        {
                            form.Left = (int)left;
                        }
                        if (top + form.Height <= sc.WorkingArea.Height && top >= 0)
                        {
                            form.Top = (int)top;
                        }
                    }
                }


                // State is applied after the normal bounds are in place.
                form.WindowState = (FormWindowState)windowState;
            }
            catch (Exception) { }
        }



        /// <summary>
        /// Returns null when nothing is stored for this property, machine and user, which
        /// LoadProperties treats as leave unchanged. Enum names saved as strings are turned back
        /// into enums later, in setPropertyValue.
        /// </summary>
        public object loadProperty(Control control, string context, string propName)
        {
            string controlKey = getControlKey(control, context);

            string sectionName = controlKey;
            string configKey = controlKey + "." + propName;
            sectionName = String.Format(CONFIG_SECTION_NAME, sectionName);

            string userKey = String.Format(PROPERTY_NAME_COMPUTER_USER_KEY, propName, Environment.MachineName, Environment.UserName);
            if (SQLConfig.ValueExists(sectionName, userKey))
            {
                return SQLConfig.ReadValue(sectionName, userKey);
            }
            return null;
        }

        /// <summary>
        /// Enum values are stored by name, which convertEnumValue parses back on load; other values
        /// go to SQLConfig as they are.
        /// </summary>
        public void saveProperty(Control control, string context, string propName, object value)
        {
            string controlKey = getControlKey(control, context);

            string sectionName = controlKey;
            string configKey = controlKey + "." + propName;
            if (value is Enum)
            {
                value = value.ToString();
            }

            sectionName = String.Format(CONFIG_SECTION_NAME, sectionName);
            SQLConfig.WriteValue(sectionName, String.Format(PROPERTY_NAME_COMPUTER_USER_KEY, propName, Environment.MachineName, Environment.UserName), value);
        }

        /// <summary>
        /// Walks up from the control's parent, not the control itself, and returns the nearest Form
        /// or UserControl, or null when there is none.
        /// </summary>
        public Control getParent(Control control)
        {
            for (Control aC = control.Parent; aC != null; aC = aC.Parent)
            {
                if (aC is Form || aC is UserControl) return aC;
            }
            return null;
        }

        /// <summary>
        /// Returns true only when a value was actually written. A name without '.' is resolved on
        /// the control itself. With '.', the first segment must name a member holding a Control,
        /// and the rest is set on that control recursively. Any exception is caught and gives
        /// false.
        /// </summary>
        private bool setPropertyValue(Control control, string property, object value)
        {
            try
            {
                Type controlType = control.GetType();
                if (!property.Contains("."))
                {
                    string childPropertyName = null;
                    // 'Items:2' splits into property Items and child name 2; only the first two
                    // parts of the split are used.
                    if (property.Contains(":"))
                    {
                        string[] split = property.Split(':');
                        property = split[0];
                        childPropertyName = split[1];
                    }

                    // Lookup ignores case and includes non-public and inherited properties. A
                    // field is tried only when no property matches, and only among fields declared
                    // on the control's own type.
                    System.Reflection.PropertyInfo propertyInfo = controlType.GetProperty(property, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty);
                    System.Reflection.FieldInfo fieldInfo = null;
                    if (propertyInfo == null) fieldInfo = controlType.GetField(property, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.DeclaredOnly);

                    if (propertyInfo != null)
                    {
                        // Reference-typed members other than string are never assigned directly.
                        // Only ListBox or ComboBox item collections addressed with ':' can be
                        // changed; everything else returns false.
                        if (propertyInfo.PropertyType.IsClass && propertyInfo.PropertyType != typeof(string))
                        {
                            object val = propertyInfo.GetValue(control, null);
                            if (val is ListBox.ObjectCollection)
                            {
                                if (!string.IsNullOrEmpty(childPropertyName))
                                {
                                    string newValue = value as string;
                                    int childIndex;
                                    // A numeric child name replaces the item at that index with
                                    // the stored value as a string; an out-of-range index throws
                                    // and ends in the catch with false.
                                    if (int.TryParse(childPropertyName, out childIndex))
                                    {
                                        ((ListBox.ObjectCollection)val)[childIndex] = newValue;
                                        return true;
                                    }
                                    // Otherwise the first item whose text matches ignoring case is
                                    // replaced; no match gives false.
                                    ListBox.ObjectCollection collection = val as ListBox.ObjectCollection;
                                    for (int i = 0; i < collection.Count; i++)
                                    {
                                        object item = collection[i];
                                        string itemText = item.ToString();
                                        if (itemText.ToLower() == childPropertyName.ToLower())
                                        {
                                            collection[i] = newValue;
                                            return true;
                                        }
                                    }
                                    return false;
                                }
                            }
                            // Same rules as the ListBox branch, applied to a ComboBox item
                            // collection.
                            if (val is ComboBox.ObjectCollection)
                            {
                                if (!string.IsNullOrEmpty(childPropertyName))
                                {
                                    string newValue = value as string;
                                    int childIndex;
                                    if (int.TryParse(childPropertyName, out childIndex))
                                    {
                                        ((ComboBox.ObjectCollection)val)[childIndex] = newValue;
                                        return true;
                                    }
                                    ComboBox.ObjectCollection collection = val as ComboBox.ObjectCollection;
                                    for (int i = 0; i < collection.Count; i++)
                                    {
                                        object item = collection[i];
                                        string itemText = item.ToString();
                                        if (itemText.ToLower() == childPropertyName.ToLower())
                                        {
                                            collection[i] = newValue;
                                            return true;
                                        }
                                    }
                                    return false;
                                }
                            }
                            if (val is Control)
                            {
                                return false;
                            }
                            return false;
                        }
                        else
                        {
                            // Value types and strings: an enum name read from the store is parsed
                            // to the member's enum type before SetValue.
                            value = convertEnumValue(value, propertyInfo.PropertyType);
                            propertyInfo.SetValue(control, value, null);
                            return true;
                        }
                    }
                    else if (fieldInfo != null)
                    {
                        // Fields follow the same rules as properties, except that no collection
                        // items are handled.
                        if (fieldInfo.FieldType.IsClass && fieldInfo.FieldType != typeof(string))
                        {
                            object val = fieldInfo.GetValue(control);
                            if (val is Control)
                            {
                                return false;
                            }
                            return false;
                        }
                        else
                        {
                            value = convertEnumValue(value, fieldInfo.FieldType);
                            fieldInfo.SetValue(control, value);
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Example: 'panel1.list1.Items:0' resolves panel1 here and recurses with
                    // 'list1.Items:0', then with 'Items:0', which reaches the item branch on
                    // list1.
                    string[] subdirectories = property.Split('.');
                    object val = getChildObject(control, subdirectories[0]);
                    if (val != null && val is Control)
                    {
                        string subproperty = property.Substring(subdirectories[0].Length + 1);
                        return setPropertyValue(val as Control, subproperty, value);
                    }
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Converts a stored enum name to the target enum type. Targets that are not enums, and
        /// values that are neither string nor Int32, pass through unchanged.
        /// </summary>
        private static object convertEnumValue(object value, Type type)
        {
            if (type.IsEnum && value is string)
            {
                try
                {
                    value = Enum.Parse(type, value as string);
                }
                catch
                {
                    Array arr = Enum.GetValues(type);
                    // A name that does not parse yields the first entry of Enum.GetValues instead
                    // of an error.
                    return arr.GetValue(0);
                }
            }
            else if (type.IsEnum && value is Int32)
            {
                value = Convert.ChangeType(value, type);
            }
            return value;
        }

        /// <summary>
        /// Non-null only while LoadProperties runs; SaveProperties compares against it to skip the
        /// control being filled.
        /// </summary>
        private System.Windows.Forms.Control _loadingControl = null;

        /// <summary>
        /// Gives the text of one collection item for saving. It returns null when there is no child
        /// name, when the index is out of range, or when no item text matches; a name match returns
        /// the item's own text. Example: 'Items:Apple' saves 'Apple', and on load the setter writes
        /// that value over the item whose text matches apple.
        /// </summary>
        private static string getItemText(System.Collections.IList collection, string childPropertyName)
        {
            if (string.IsNullOrEmpty(childPropertyName)) return null;
            int childIndex;
            if (int.TryParse(childPropertyName, out childIndex))
                return childIndex >= 0 && childIndex < collection.Count ? collection[childIndex].ToString() : null;
            foreach (object item in collection)
            {
                if (item.ToString().ToLower() == childPropertyName.ToLower()) return item.ToString();
            }
            return null;
        }

        /// <summary>
        /// Reading counterpart of setPropertyValue, with the same name syntax and lookup rules;
        /// collections return an item's text via getItemText. Reference-typed members other than
        /// string and those collections return null, which SaveProperties skips.
        /// </summary>
        private object getPropertyValue(Control control, string property)
        {
            try
            {
                Type controlType = control.GetType();
                if (!property.Contains("."))
                {
                    string childPropertyName = null;
                    if (property.Contains(":"))
                    {
                        string[] split = property.Split(':');
                        property = split[0];
                        childPropertyName = split[1];
                    }

                    System.Reflection.PropertyInfo propertyInfo = controlType.GetProperty(property, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty);
                    System.Reflection.FieldInfo fieldInfo = null;
                    if (propertyInfo == null) fieldInfo = controlType.GetField(property, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.DeclaredOnly);

                    if (propertyInfo != null)
                    {
                        if (propertyInfo.PropertyType.IsClass && propertyInfo.PropertyType != typeof(string))
                        {
                            object val = propertyInfo.GetValue(control, null);
                            if (val is ListBox.ObjectCollection)
                            {
                                ListBox.ObjectCollection collection = val as ListBox.ObjectCollection;
                                return getItemText(collection, childPropertyName);
                            }
                            if (val is ComboBox.ObjectCollection)
                            {
                                ComboBox.ObjectCollection collection = val as ComboBox.ObjectCollection;
                                return getItemText(collection, childPropertyName);
                            }
                            if (val is Control)
                            {
                                return null;
                            }
                            return null;
                        }
                        else
                        {
                            return propertyInfo.GetValue(control, null);
                        }
                    }
                    else if (fieldInfo != null)
                    {
                        if (fieldInfo.FieldType.IsClass && fieldInfo.FieldType != typeof(string))
                        {
                            object val = fieldInfo.GetValue(control);
                            if (val is Control)
                            {
                                return null;
                            }
                            return null;
                        }
                        else
                        {
                            return fieldInfo.GetValue(control);
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    string[] subdirectories = property.Split('.');
                    object val = getChildObject(control, subdirectories[0]);
                    if (val != null && val is Control)
                    {
                        string subproperty = property.Substring(subdirectories[0].Length + 1);
                        return getPropertyValue(val as Control, subproperty);
                    }
                    return null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves one path segment to the member's current value, trying a property first and
        /// then a field declared on the control's own type; returns null when neither exists.
        /// Callers recurse only when the value is a Control.
        /// </summary>
        private static object getChildObject(Control mainControl, string property)
        {
            Type controlType = mainControl.GetType();
            System.Reflection.PropertyInfo propertyInfo = controlType.GetProperty(property, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty);
            if (propertyInfo != null)
            {
                return propertyInfo.GetValue(mainControl, null);
            }
            else
            {
                System.Reflection.FieldInfo fieldInfo = controlType.GetField(property, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.DeclaredOnly);
                if (fieldInfo != null)
                {
                    return fieldInfo.GetValue(mainControl);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The sender is cast with as, so a sender that is not a Form reaches loadFormPosition as
        /// null, and the resulting exception is swallowed there.
        /// </summary>
        private void formLoaded(object sender, EventArgs args)
        {
            loadFormPosition(sender as Form);
        }

        /// <summary>
        /// Writes the SQLConfig placement as the form starts closing, under the same catch-all rule
        /// as loading.
        /// </summary>
        private void formClosing(object sender, EventArgs args)
        {
            saveFormPosition(sender as Form);
        }

        /// <summary>
        /// Registered property names per control key; created on first use by registerProperties or
        /// getRegisteredProperties.
        /// </summary>
        Dictionary<string, string[]> _registeredProperties;


        /// <summary>
        /// Get or set SQL Config object
        /// </summary>
        public Quaretix.InShop.DatabaseLayer.SQLConfig SQLConfig
        {
            get
            { return cp; }
            set { cp = value; }
        }
        /// <summary>
        /// Backs every machine and user keyed read and write. When it is unset, the event-driven
        /// placement methods swallow the error, but LoadProperties and SaveProperties throw.
        /// </summary>
        Quaretix.InShop.DatabaseLayer.SQLConfig cp;
    }
}
