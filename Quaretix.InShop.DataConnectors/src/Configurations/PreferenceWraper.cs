/*
 * Exposes a dictionary of Preference objects keyed by name as typed properties, converting stored
 * strings to and from bool, DateTime, int, double and enum values. Every getter goes through
 * GetSavePreference, which creates and stores an empty preference for a missing name, so even
 * reading a property adds its key to the dictionary. Setters go through SavePreference, which
 * writes value.ToString(). Parse failures fall back to each property's own default. The exception
 * is enum parsing of a non-empty string that is not a member of the enum, which throws.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class PreferenceWraper
    {
        #region Fields

        /// <summary>
        /// Preferences keyed by name. getPreferences hands out this same dictionary, so changes
        /// made by callers and changes made here affect each other.
        /// </summary>
        private Dictionary<string, Preference> preference;

        #endregion

        #region Constructor

        /// <summary>
        /// Dictionary.Add throws on a duplicate or null name, so every preference in the list must
        /// have a unique, non-null Name.
        /// </summary>
        public PreferenceWraper(List<Preference> preferenceCollection)
        {
            preference = new Dictionary<string, Preference>();
            foreach (Preference pref in preferenceCollection)
            {
                preference.Add(pref.Name, pref);
            }
        }

        public PreferenceWraper(PreferenceWraper wraper)
        {
            // Copies the other wrapper's dictionary into a new one. The Preference objects
            // themselves are shared, so setting an existing value through either wrapper changes
            // both, while keys added later to one are not seen by the other.
            preference = new Dictionary<string, Preference>(wraper.getPreferences());
        }

        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public Dictionary<string, Preference> getPreferences()
        {
            return this.preference;
        }

        #endregion

        #region Methods

        #region Properties

        #region UseAccountingYear

        public bool UseAccountingYear
        {
            // Booleans are written as "True" or "False" by ToString, and bool.TryParse reads them
            // back case-insensitively.
            get { return GetAsBoolean("UseAccountingYear", false); }
            set { SavePreference("UseAccountingYear", value); }
        }

        #endregion

        #region AccountingYearFrom

        public DateTime AccountingYearFrom
        {
            // Unset or unparsable bounds default to DateTime.MinValue here and to MaxValue in
            // AccountingYearTo, which gives an open range.
            get { return GetAsDateTime("AccountingYearFrom", DateTime.MinValue); }
            set { SavePreference("AccountingYearFrom", value); }
        }

        #endregion

        #region AccountingYearTo

        public DateTime AccountingYearTo
        {
            get { return GetAsDateTime("AccountingYearTo", DateTime.MaxValue); }
            set { SavePreference("AccountingYearTo", value); }
        }

        #endregion

        #region UsePriceWithVat

        public bool UsePriceWithVat
        {
            get { return GetAsBoolean("UsePriceWithVat", false); }
            set { SavePreference("UsePriceWithVat", value); }
        }

        #endregion

        #region UseChargesWithVat

        public bool UseChargesWithVat
        {
            get { return GetAsBoolean("UseChargesWithVat", false); }
            set { SavePreference("UseChargesWithVat", value); }
        }

        #endregion

        #region OrderDateTimeIgnoreTo

        public DateTime OrderDateTimeIgnoreTo
        {
            // Falls back to a fixed date of 1 January 2000 when the value is unset or can't be
            // parsed.
            get { return GetAsDateTime("OrderDateTimeIgnoreTo", new DateTime(2000, 1, 1)); }
            set { SavePreference("OrderDateTimeIgnoreTo", value); }
        }

        #endregion

        #region WithAlreadyExportedOrders

        public bool WithAlreadyExportedOrders
        {
            get { return GetAsBoolean("WithAlreadyExportedOrders", false); }
            set { SavePreference("WithAlreadyExportedOrders", value); }
        }

        #endregion

        #region WithOrdersWithoutAddress

        public bool WithOrdersWithoutAddress
        {
            // Unlike the other switches, this one defaults to true when unset.
            get { return GetAsBoolean("WithOrdersWithoutAddress", true); }
            set { SavePreference("WithOrdersWithoutAddress", value); }
        }

        #endregion

        #region WithOrdersWithoutItems

        public bool WithOrdersWithoutItems
        {
            get { return GetAsBoolean("WithOrdersWithoutItems", false); }
            set { SavePreference("WithOrdersWithoutItems", value); }
        }

        #endregion

        #region ExternalHomeCurrency

        public string ExternalHomeCurrency
        {
            // String properties return the preference's Value. For a preference created on demand,
            // that is its empty default, so these getters yield "" rather than null when the value
            // was never set.
            get { return GetSavePreference("ExternalHomeCurrency").Value; }
            set { SavePreference("ExternalHomeCurrency", value); }
        }

        #endregion

        #region IgnoreCustomers

        public string IgnoreCustomers
        {
            get { return GetSavePreference("IgnoreCustomers").Value; }
            set { SavePreference("IgnoreCustomers", value); }
        }

        #endregion

        #region IgnoreOrderCustomers

        public string IgnoreOrderCustomers
        {
            get { return GetSavePreference("IgnoreOrderCustomers").Value; }
            set { SavePreference("IgnoreOrderCustomers", value); }
        }

        #endregion

        #region NewLevelParentLevel

        public string NewLevelParentLevel
        {
            get { return GetSavePreference("NewLevelParentLevel").Value; }
            set { SavePreference("NewLevelParentLevel", value); }
        }

        #endregion

        #region NewLevelParentLevelType

        public int NewLevelParentLevelType
        {
            // Reads 2 when the stored text is empty or is not an integer; for example, "abc" gives
            // 2.
            get { return GetAsInteger("NewLevelParentLevelType", 2); }
            set { SavePreference("NewLevelParentLevelType", value); }
        }

        #endregion

        #region RootLevel

        public string RootLevel
        {
            get { return GetSavePreference("RootLevel").Value; }
            set { SavePreference("RootLevel", value); }
        }

        #endregion

        #region ProductParameterAsSelectable

        public bool ProductParameterAsSelectable
        {
            get { return GetAsBoolean("ProductParameterAsSelectable", false); }
            set { SavePreference("ProductParameterAsSelectable", value); }
        }

        #endregion

        #region ImportDataFromFiles

        public bool ImportDataFromFiles
        {
            get { return GetAsBoolean("ImportDataFromFiles", false); }
            set { SavePreference("ImportDataFromFiles", value); }
        }

        #endregion

        #region PostageAsOrderItem

        public ServicesAsOrderItem PostageAsOrderItem
        {
            // SavePreference stores the enum member name, which GetAsEnum parses back. An unset
            // value gives Always here and OnlyWithValue for payment and packing.
            get { return this.GetAsEnum<ServicesAsOrderItem>("PostageAsOrderItem", ServicesAsOrderItem.Always); }
            set { SavePreference("PostageAsOrderItem", value); }
        }

        #endregion

        #region PaymentAsOrderItem

        public ServicesAsOrderItem PaymentAsOrderItem
        {
            get { return this.GetAsEnum<ServicesAsOrderItem>("PaymentAsOrderItem", ServicesAsOrderItem.OnlyWithValue); }
            set { SavePreference("PaymentAsOrderItem", value); }
        }
        #endregion

        #region PackingAsOrderItem
        public ServicesAsOrderItem PackingAsOrderItem
        {
            get { return this.GetAsEnum<ServicesAsOrderItem>("PackingAsOrderItem", ServicesAsOrderItem.OnlyWithValue); }
            set { SavePreference("PackingAsOrderItem", value); }
        }

        #endregion

        #region PostageAsOrderItemText

        public string PostageAsOrderItemText
        {
            get { return GetSavePreference("PostageAsOrderItemText").Value; }
            set { SavePreference("PostageAsOrderItemText", value); }
        }

        #endregion

        #region PaymentAsOrderItemText

        public string PaymentAsOrderItemText
        {
            get { return GetSavePreference("PaymentAsOrderItemText").Value; }
            set { SavePreference("PaymentAsOrderItemText", value); }
        }

        #endregion

        #region PackingAsOrderItemText

        public string PackingAsOrderItemText
        {
            get { return GetSavePreference("PackingAsOrderItemText").Value; }
            set { SavePreference("PackingAsOrderItemText", value); }
        }

        #endregion

        #region PostageAsOrderItemVatRate

        public string PostageAsOrderItemVatRate
        {
            get { return GetSavePreference("PostageAsOrderItemVatRate").Value; }
            set { SavePreference("PostageAsOrderItemVatRate", value); }
        }

        #endregion

        #region PaymentAsOrderItemVatRate

        public string PaymentAsOrderItemVatRate
        {
            get { return GetSavePreference("PaymentAsOrderItemVatRate").Value; }
            set { SavePreference("PaymentAsOrderItemVatRate", value); }
        }
        #endregion

        #region PackingAsOrderItemVatRate
        public string PackingAsOrderItemVatRate
        {
            get { return GetSavePreference("PackingAsOrderItemVatRate").Value; }
            set { SavePreference("PackingAsOrderItemVatRate", value); }
        }

        #endregion

        #endregion

        /// <summary>
        /// Returns the stored preference for a name, or creates one with an empty default,
        /// registers it and returns it. Setters therefore always have an object to write into, and
        /// getters never see a missing key.
        /// </summary>
        public Preference GetSavePreference(string name)
        {
            Preference prefer = null;
            if (preference.ContainsKey(name))
            {
                prefer = preference[name];
                if (prefer.Value == null)
                    prefer.Value = string.Empty;
            }
            else
            {
                prefer = new Preference(name);
                prefer.DefaultValue = string.Empty;
                preference.Add(name, prefer);
            }
            return prefer;
        }

        protected DateTime GetAsDateTime(string preferenceName, DateTime defaultValue)
        {
            // DateTime is written with ToString and read with TryParse, both under the current
            // culture, so a date saved under a different culture may fail to parse and yield the
            // default.
            string val = GetSavePreference(preferenceName).Value;
            DateTime returnValue;
            if (DateTime.TryParse(val, out returnValue))
                return returnValue;
            else
                return defaultValue;
        }

        protected bool GetAsBoolean(string preferenceName, bool defaultValue)
        {
            string val = GetSavePreference(preferenceName).Value;
            bool returnValue;
            // For example, a stored "false" returns false, while an empty value or "yes" returns
            // defaultValue.
            if (bool.TryParse(val, out returnValue))
                return returnValue;
            else
                return defaultValue;
        }

        protected int GetAsInteger(string preferenceName, int defaultValue)
        {
            string val = GetSavePreference(preferenceName).Value;
            int returnValue;
            // Uses int.TryParse with the current culture; values outside the int range also fail
            // and give the default.
            if (int.TryParse(val, out returnValue))
                return returnValue;
            else
                return defaultValue;
        }

        protected double GetAsDouble(string preferenceName, double defaultValue)
        {
            string val = GetSavePreference(preferenceName).Value;
            // Same pattern as the other readers: an unparsable or empty value returns
            // defaultValue.
            double returnValue;
            if (double.TryParse(val, out returnValue))
                return returnValue;
            else
                return defaultValue;
        }

        protected T GetAsEnum<T>(string preferenceName)
        {
            string val = GetSavePreference(preferenceName).Value;
            // No fallback: an empty value, or text that is neither a member name nor a number of
            // T, makes Enum.Parse throw. T must be an enum type.
            return (T)Enum.Parse(typeof(T), val);
        }

        protected T GetAsEnum<T>(string preferenceName, T defaultValue)
        {
            string val = GetSavePreference(preferenceName).Value;
            // Only an empty value counts as unset. Non-empty text that doesn't match a member of T
            // still throws from Enum.Parse instead of returning defaultValue.
            if (!string.IsNullOrEmpty(val))
                return (T)Enum.Parse(typeof(T), val);
            else
                return defaultValue;
        }

        protected void SavePreference(string name, object value)
        {
            // Null is stored as an empty string, which makes the typed getters return their
            // defaults on the next read.
            GetSavePreference(name).Value = value != null ? value.ToString() : string.Empty;
        }

        #endregion
    }
}
