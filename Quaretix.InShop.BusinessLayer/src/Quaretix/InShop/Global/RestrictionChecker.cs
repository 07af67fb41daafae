/*
 * Checks a shop's licence restrictions against what the database currently holds. For each key in
 * Restrictions.Table, CheckRestrictions builds one validity object, whose constructor queries the
 * database, stores the measured CurrentValue next to the licensed EnabledValue, and sets State
 * through a count, bool or payment-list rule. Every built object goes into AllRestrictions, and
 * only those whose State is INVALID or Error also go into InvalidRestrictions. Each constructor
 * catches its own exceptions and records them in State and Error, so one failing query does not
 * stop the remaining checks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;

using Quaretix.InShop.DatabaseLayer;

using RestrictionTable = System.Collections.Generic.Dictionary<string, Quaretix.InShop.Global.RestrictionValue>;
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.Global
{
    #region RestrictionsInfo
    public static class RestrictionChecker
    {

        #region CheckRestrictions
        /// <summary>
        /// Shortcut that runs the checks in client mode, where inputcondition_count is reported as
        /// UNKNOWN instead of being counted.
        /// </summary>
        public static RestrictionsInfo CheckRestrictions(DBEngine dbEngine)
        {
            return CheckRestrictions(dbEngine, true);
        }
        /// <summary>
        /// Keys are matched case-insensitively by lowercasing. A key with no case here yields null
        /// and is left out of both lists. Client only changes how inputcondition_count is handled.
        /// </summary>
        public static RestrictionsInfo CheckRestrictions(DBEngine dbEngine, bool Client)
        {
            var response = new RestrictionsInfo();
            foreach (var key in Restrictions.Table.Keys)
            {

                // Reset on every iteration, so a key that matches no case stays null and is
                // skipped below.
                RestrictionValidityInfo restrictionInfo = null;                                
                switch (key.ToLower())
                {
                    case "accountgroup_count":                       
                        restrictionInfo = new CountRestrictionValidityInfo(key, Restrictions.Table[key], "AccountGroup", true, dbEngine);
                        break;
                    case "googleanalytics_enabled":                        
                        restrictionInfo = new AvailabilityRestrictionValidityInfo(key, Restrictions.Table[key], dbEngine, "GoogleAnalytics", "Enabled");
                        break;
                    case "heureka_enabled":
                        restrictionInfo = new AvailabilityRestrictionValidityInfo(key, Restrictions.Table[key], dbEngine, "Heureka", "Enabled");
                        break;
                    case "inputcondition_count":
                        if (Client)
                        {
                            // In client mode this restriction is not measured, so its state is
                            // UNKNOWN and it never appears among the invalid restrictions.
                            restrictionInfo = new UnknwnRestrictionValidityInfo(key, Restrictions.Table[key], dbEngine);
                        }
                        else
                        {
                            restrictionInfo = new CountRestrictionValidityInfo(key, Restrictions.Table[key], "LAY_InputCondition", false, dbEngine);
                        }
                        break;
                    case "language_count":
                        restrictionInfo = new CountRestrictionValidityInfo(key, Restrictions.Table[key], "LAY_ProfileLanguage",false, dbEngine);
                        break;
                    case "paymentmethod_select":
                        restrictionInfo = new PaymentRestrictionValidityInfo(key, Restrictions.Table[key], dbEngine);
                        break;
                    case "pricelist_count":
                        restrictionInfo = new CountRestrictionValidityInfo(key, Restrictions.Table[key], "Pricelist", true, dbEngine);
                        break;
                    case "currency_count":
                        restrictionInfo = new CurrencyCountValidityInfo(key, Restrictions.Table[key], dbEngine);
                        break;
                    case "product_count":
                        restrictionInfo = new CountRestrictionValidityInfo(key, Restrictions.Table[key], "Product", true, dbEngine);
                        break;
                    case "rss_enabled":
                        restrictionInfo = new AvailabilityRestrictionValidityInfo(key, Restrictions.Table[key], dbEngine, "RSS", "RSS_Enabled");
                        break;
                    case "skinconditions_count":
                        restrictionInfo = new CountRestrictionValidityInfo(key, Restrictions.Table[key], "LAY_SkinUsageCondition", false, dbEngine);
                        break;
                    case "smssender_enabled":
                        restrictionInfo = new AvailabilityRestrictionValidityInfo(key, Restrictions.Table[key], dbEngine, "SMSSender", "Enabled");
                        break;
                    case "visualsearch_enabled":
                        restrictionInfo = new AvailabilityRestrictionValidityInfo(key, Restrictions.Table[key], dbEngine, "OpenSearch", "OpenSearch_Enabled");
                        break;
                    case "volumediscount_count":
                        // Only discounts with DiscountType=5 count against this limit, added to
                        // the non-deleted ISObject filter as an extra AND condition.
                        restrictionInfo = new CountRestrictionValidityInfo(key, Restrictions.Table[key], "Discount", true, dbEngine, "DiscountType=5");
                        break;
                    case "webadminorders_enabled":
                        // Neither this key nor currentmanager_count is measured here. Both are
                        // listed with state UNKNOWN so callers can still show their licensed
                        // values.
                        restrictionInfo = new UnknwnRestrictionValidityInfo(key, Restrictions.Table[key], dbEngine);
                        break;
                    case "currentmanager_count":
                        restrictionInfo = new UnknwnRestrictionValidityInfo(key, Restrictions.Table[key], dbEngine);                        
                        break;
                    default:
                        restrictionInfo = null;
                        break;
                }
                if (restrictionInfo != null)
                {
                    response.AllRestrictions.Add(restrictionInfo);
                    // UNKNOWN and VALID both count as acceptable. INVALID and Error both go into
                    // InvalidRestrictions, so a failed query is reported the same way as an
                    // exceeded limit.
                    if (restrictionInfo.State != RestrictionValidityState.VALID && restrictionInfo.State != RestrictionValidityState.UNKNOWN)
                        response.InvalidRestrictions.Add(restrictionInfo);
                }
            }
            return response;
        }
        
        #endregion

        #region RestrictionValidityInfo
        /// <summary>
        /// UNKNOWN is the first member, so it is also the default value of the State field until a
        /// constructor sets it.
        /// </summary>
        public enum RestrictionValidityState
        {
            UNKNOWN,
            VALID,
            INVALID,
            Error
        }

        /// <summary>
        /// Holds one restriction's licensed values, taken from RestrictionValue in the constructor,
        /// and its measured CurrentValue and State, set by subclass constructors through the
        /// protected setters.
        /// </summary>
        public abstract class RestrictionValidityInfo
        {

            #region Interfaces and Types
            //Porovnani CurrentValue a EnabledValue - informace o platnosti omezeni
            internal interface IValueComparer
            {
                RestrictionValidityState CompareValue(object CurrentValue, object EnabledValue);
            }
            //Count comparer
            internal class CountComparer : IValueComparer
            {
                /// <summary>
                /// A current value that is not an int counts as 0, and a limit that is not an int
                /// counts as Int32.MaxValue, so a missing or differently typed limit means
                /// unlimited. For example, limit 100 with 120 products gives INVALID, and limit 100
                /// with 100 products gives VALID.
                /// </summary>
                public RestrictionValidityState CompareValue(object CurrentValue, object EnabledValue)
                {
                    RestrictionValidityState ret = RestrictionValidityState.INVALID;

                    int limit = 0;
                    int enabledLimit = Int32.MaxValue;
                    if (CurrentValue is int)
                        limit = (int)CurrentValue;
                    if (EnabledValue is int)
                        enabledLimit = (int)EnabledValue;

                    // The comparison is inclusive, so reaching the limit exactly is still valid.
                    if (enabledLimit >= limit)
                        ret = RestrictionValidityState.VALID;
                    return ret;
                }
            }
            //Bool comparer
            internal class BoolComparer : IValueComparer
            {
                /// <summary>
                /// A current value that is not a bool counts as off (false), and a licence value
                /// that is not a bool counts as allowed (true). The result is INVALID only when the
                /// licence says false and the feature is on. For example, licence false with the
                /// feature on gives INVALID, and licence false with the feature off gives VALID.
                /// </summary>
                public RestrictionValidityState CompareValue(object CurrentValue, object EnabledValue)
                {
                    RestrictionValidityState ret = RestrictionValidityState.INVALID;

                    bool limit = false;
                    bool enabledLimit = true;
                    if (CurrentValue is bool)
                        limit = (bool)CurrentValue;
                    if (EnabledValue is bool)
                        enabledLimit = (bool)EnabledValue;

                    if (enabledLimit || !limit)
                        ret = RestrictionValidityState.VALID;
                    return ret;
                }
            }
            #endregion

            
            #region Properties
            private string key;
            public string Key { get { return key; } private set { key = value; } }
            private Object currentValue;
            public Object CurrentValue { get { return currentValue; } protected set { currentValue = value; } }
            private Object enabledValue;
            public Object EnabledValue { get { return enabledValue; } private set { enabledValue = value; } }
            private string enabledVersion;
            public string EnabledVersion { get { return enabledVersion; } private set { enabledVersion = value; } }
            private Type valueType;
            public Type ValueType { get { return valueType; } set { valueType = value; } }
            private RestrictionValidityState state;
            /// <summary>
            /// Copied from RestrictionValue in the constructor, along with Rank. Nothing in this
            /// class reads it afterwards.
            /// </summary>
            public bool BuyEnabled { get { return buyEnabled; } set { buyEnabled = value; } }
            public int? Rank { get; set; }
            public RestrictionValidityState State { get { return state; } protected set { state = value; } }
            private Exception error;
            public Exception Error { get { return error; } set { error = value; } }
            private bool buyEnabled;

            #endregion

            #region Constructor
            /// <summary>
            /// Takes only the licence side of the restriction. Measuring the database and setting
            /// State are left to each subclass constructor.
            /// </summary>
            internal RestrictionValidityInfo(string key, RestrictionValue value)
            {
                this.Key = key;
                this.EnabledValue = value.Value;
                this.EnabledVersion = value.Version;
                this.BuyEnabled = value.BuyEnabled;
                this.Rank = value.Rank;
            }                        
            #endregion
        }
        /// <summary>
        /// Measures whether a feature is switched on, by reading one tag property value. It
        /// defaults to BoolComparer when no comparer is passed in.
        /// </summary>
        internal class AvailabilityRestrictionValidityInfo : RestrictionValidityInfo
        {
            public AvailabilityRestrictionValidityInfo(string key, RestrictionValue value, DBEngine dbEngine, string Tag, string TagProperty)
                : this(key, value, dbEngine, Tag, TagProperty, null)
            {

            }
            public AvailabilityRestrictionValidityInfo(string key, RestrictionValue value, DBEngine dbEngine, string Tag, string TagProperty, IValueComparer valueComparer)
                : base(key, value)
            {
                try
                {
                    ValueType = typeof(bool);
                    if (valueComparer == null)
                        valueComparer = new BoolComparer();

                    // Reads the value stored for profile 1 and falls back to the property's
                    // default value. It also reads the declared type name. Tag and property names
                    // are placed inside SQL string literals with single quotes doubled.
                    string select = "select isNull(TagPropertiesValues.strValue,TagProperties.strDefaultValue),TagProperties.strType from TagProperties " +
                        " left join TagPropertiesValues on [TagPropertiesValues].intIDTagProperties = TagProperties.intIDTagProperties and TagPropertiesValues.intIDProfile = 1 " +
                        " inner join Tag on Tag.intIDTag = TagProperties.intIDTag WHERE Tag.strName = '{0}' and TagProperties.strName='{1}'";

                    //uprava dotazu s dosazenimi hodnot do stringu
                    select = String.Format(select, Tag.Replace("'", "''"), TagProperty.Replace("'", "''"));


                    using (SqlDataReader reader = dbEngine.ExecuteReader(CommandType.Text, select))
                    {
                        // Only the first row is used, even if the joins return more than one.
                        if (reader.Read())//NAJDENO A PLATNE
                        {

                            string value2 = reader.IsDBNull(0) ? String.Empty : reader.GetString(0);
                            string valueType = reader.IsDBNull(1) ? String.Empty : reader.GetString(1);
                            // The stored type name is resolved without throwing. An unknown or
                            // empty name falls back to string, and XmlFormatter.Parse then returns
                            // text, which BoolComparer treats as off.
                            Type tp = Type.GetType(valueType, false);
                            if (tp == null)
                                tp = typeof(string);
                            // An empty or NULL stored value means the feature is off, and it is
                            // not passed to the parser.
                            if (String.IsNullOrEmpty(value2))
                                CurrentValue = false;
                            else
                                CurrentValue = XmlFormatter.Parse(value2, tp);
                            State = valueComparer.CompareValue(CurrentValue, EnabledValue);

                        }
                        else//NENI - NEPLATNE
                        {
                            // When the tag or property is not found at all, the feature is treated
                            // as off. This is valid unless the licence value is something
                            // BoolComparer reads as disallowing, and even then off is valid.
                            CurrentValue = false;
                            State = valueComparer.CompareValue(CurrentValue, EnabledValue);
                        }


                    }
                }
                catch (Exception exc)
                {
                    // Any failure, such as a query or parse error, leaves CurrentValue as it was
                    // and records the exception in Error, so the restriction ends up in
                    // InvalidRestrictions.
                    State = RestrictionValidityState.Error;
                    Error = exc;
                }



            }
        }
        /// <summary>
        /// Records a restriction without querying the database. dbEngine is accepted but not used.
        /// </summary>
        internal class UnknwnRestrictionValidityInfo : RestrictionValidityInfo
        {
            public UnknwnRestrictionValidityInfo(string key, RestrictionValue value, DBEngine dbEngine)
                : base(key, value)
            {
                // ValueType follows the runtime type of the licensed value, with string used when
                // that value is null.
                if (value.Value != null)
                    ValueType = value.Value.GetType();
                else
                    ValueType = typeof(string);
                CurrentValue = null;
                State = RestrictionValidityState.UNKNOWN;

            }
        }
        /// <summary>
        /// Compares the active built-in payment methods with a comma-separated list of allowed
        /// external IDs from the licence.
        /// </summary>
        internal class PaymentRestrictionValidityInfo : RestrictionValidityInfo
        {
            public PaymentRestrictionValidityInfo(string key, RestrictionValue value, DBEngine dbEngine)
                : base(key, value)
            {

                try
                {
                    ValueType = typeof(string);
                    string allow = string.Empty;
                    List<string> enabledPayments = new List<string>();
                    if (value.Value != null)
                    {
                        allow = value.Value.ToString();
                        // Empty entries are dropped, and each entry is only lowercased, not
                        // trimmed, so it must match an external ID exactly apart from case.
                        string[] values = allow.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var val in values)
                        {
                            enabledPayments.Add(val.ToLower());
                        }
                    }

                    // Counts only built-in methods that are not deleted and are enabled for use.
                    // Custom payment methods are never checked.
                    string select = "Select strExternalID From [PaymentMethod] INNER JOIN [ISObject] on [ISObject].[intIDISObject] = [PaymentMethod].[intIDISObject] WHERE IsNull([ISObject].bitBuiltIn,0)=1 AND [ISObject].[bitISDeleted]=0 AND isNull([PaymentMethod].bitUsageEnabled,0)=1";

                    List<string> curentPayments = new List<string>();
                    using (SqlDataReader reader = dbEngine.ExecuteReader(CommandType.Text,select))
                    {
                        while (reader.Read())
                        {
                            curentPayments.Add(reader.GetString(0).ToLower());
                        }
                    }
                    // CurrentValue holds the active methods as one lowercased, comma-joined
                    // string, for display next to the allowed list.
                    CurrentValue = String.Join(",", curentPayments.ToArray());

                    //porovname jestli jsou vsechny onlinove platby v allowed
                    bool error = false;
                    // The value all, in any case, skips the comparison and allows every method.
                    // Otherwise a single active method missing from the list makes the restriction
                    // INVALID. For example, allowed "Cash,Card" with active cash, card and paypal
                    // gives INVALID.
                    if(allow.ToLower() != "all")
                    foreach (var val in curentPayments)
                    {
                        if (enabledPayments.IndexOf(val) <0)
                        {
                            error = true;
                            break;
                        }
                    }

                    // With no active built-in methods, the loop finds nothing and the state is
                    // VALID.
                    if (error)
                        State = RestrictionValidityState.INVALID;
                    else
                        State = RestrictionValidityState.VALID;
                        

                }
                catch (Exception exc)
                {
                    State = RestrictionValidityState.Error;
                    Error = exc;
                }
            }
        }
        /// <summary>
        /// Counts rows in one table, with an optional extra condition, and compares the count with
        /// the licensed limit.
        /// </summary>
        internal class CountRestrictionValidityInfo : RestrictionValidityInfo
        {
            public CountRestrictionValidityInfo(string key, RestrictionValue value, string Table, bool IsISObjectBase, DBEngine dbEngine)
                : this(key, value, Table, IsISObjectBase, dbEngine, string.Empty)
            {

            }
            public CountRestrictionValidityInfo(string key, RestrictionValue value, string Table, bool IsISObjectBase, DBEngine dbEngine, string WhereCondition)
                : base(key, value)
            {

                try
                {
                    ValueType = typeof(int);
                    string query;
                    // Tables based on ISObject are joined to it so that soft-deleted rows are
                    // excluded. The extra condition is then added with AND, because a WHERE clause
                    // already exists.
                    if (IsISObjectBase)
                    {
                        if (!string.IsNullOrEmpty(WhereCondition.Trim()))
                            WhereCondition = " AND " + WhereCondition;
                        // Example for volumediscount_count: SELECT COUNT(*) FROM [Discount] INNER
                        // JOIN ISObject ... WHERE [ISObject].bitIsDeleted = 0  AND DiscountType=5.
                        query = String.Format("SELECT COUNT(*) FROM [{0}] INNER JOIN ISObject ON [ISObject].intIDISObject = [{0}].[intIDISObject] WHERE [ISObject].bitIsDeleted = 0 {1}", Table, WhereCondition);
                    }
                    else
                    {
                        // Tables not based on ISObject have no WHERE clause yet, so the extra
                        // condition brings its own WHERE. Without one, every row is counted.
                        if (!string.IsNullOrEmpty(WhereCondition.Trim()))
                            WhereCondition = " WHERE " + WhereCondition;
                        query = String.Format("SELECT COUNT(*) FROM [{0}] {1}", Table, WhereCondition);
                    }
                    // If the scalar result is null, CurrentValue stays null and CountComparer
                    // treats it as 0.
                    object countResult = dbEngine.ExecuteScalar(CommandType.Text, query);
                    if (countResult != null)
                        CurrentValue = Convert.ToInt32(countResult);

                    State = new CountComparer().CompareValue(CurrentValue, EnabledValue);
                }
                catch (Exception exc)
                {
                    State = RestrictionValidityState.Error;
                    Error = exc;
                }
            }
        }
        /// <summary>
        /// Measures the largest number of currencies assigned to any single profile language,
        /// rather than the total number of currencies.
        /// </summary>
        internal class CurrencyCountValidityInfo : RestrictionValidityInfo
        {
            public CurrencyCountValidityInfo(string key, RestrictionValue value, DBEngine dbEngine)
                : base(key, value)
            {

                try
                {
                    ValueType = typeof(int);
                    // Groups currency links by language, keeping only languages present in
                    // Lay_ProfileLanguage, and takes the maximum group size. For example,
                    // languages with 2 and 3 currencies give 3.
                    string query = "SELECT MAX(c) FROM (SELECT count(*) as C  FROM CurrenciesForLanguage INNER JOIN Lay_ProfileLanguage ON Lay_ProfileLanguage.intIDLanguage = CurrenciesForLanguage.intIDLanguage group by CurrenciesForLanguage.intIDLanguage) as s";
                    object countResult  = dbEngine.ExecuteScalar(CommandType.Text, query);
                    // With no profile languages, MAX returns NULL, which arrives as DBNull.
                    // CurrentValue then stays null, counts as 0, and the state is VALID.
                    if (countResult != null && countResult != DBNull.Value)
                        CurrentValue = Convert.ToInt32(countResult);

                    // Uses the same inclusive rule as the table counts: a count equal to the limit
                    // is valid.
                    State = new CountComparer().CompareValue(CurrentValue, EnabledValue);
                }
                catch (Exception exc)
                {
                    State = RestrictionValidityState.Error;
                    Error = exc;
                }
            }
        }
        
        #endregion

    }
    #endregion


}
