/*
 * Loads filter constraints and saved filters from the database through stored procedures, writes
 * filter trees back, and builds localized display text for filters, conditions and operators. A
 * filter is a tree of levels, and each level holds select conditions that each point at a
 * constraint. GetFilter rebuilds that tree in three passes: the header row, then the levels linked
 * to their parents, then each level's conditions matched to constraints by ID. SaveFilter inserts
 * the levels depth-first, writing each new database ID back into the objects, and then inserts or
 * updates the header so it points at the root level's ID. Condition values are stored as en-US
 * strings on save and parsed back with the same culture on load. The static helpers use only the
 * language manager passed to them, never the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Globalization;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.Designer
{
    
    /// <summary>
    /// Instance methods use the injected infrastructure's database engine and the current user
    /// session. Static methods take the infrastructure as an argument, so display code can call
    /// them without a FilterManager.
    /// </summary>
    public class FilterManager {
        /// <summary>
        /// Separates the entries of the possible-values and possible-values-description columns,
        /// for example "Low|Medium|High" gives three entries.
        /// </summary>
        private const char VALUES_SEPARATOR = '|';

        /// <summary>
        /// Supplies DbEngine for the stored procedures, LanguageManager for display texts, and
        /// BusinessCore.UserSession for the current account ID.
        /// </summary>
        private DesignerInfrastructure infrastructure;

        public FilterManager(DesignerInfrastructure infrastructure) {
            this.infrastructure = infrastructure;
        }

        /// <summary>
        /// Reads the constraints of one module. The module ID from the argument is copied into
        /// every constraint rather than read from the row.
        /// </summary>
        public List<Constraint> GetConstraints(Guid moduleID) {
            List<Constraint> constraints = new List<Constraint>();

            using (SqlDataReader reader = infrastructure.DbEngine.ExecuteReader("DSG_Filters_GetConstraints", moduleID)) {
                while (reader.Read()) {
                    Constraint constraint = new Constraint();

                    constraint.ID = Convert.ToInt32(reader["intID"]);
                    constraint.ConstraintName = Convert.ToString(reader["strConstraint"]);
                    constraint.ModuleID = moduleID;
                    constraint.ConstraintDescription = Convert.ToString(reader["strConstraintDescription"]);
                    // Type.GetType resolves the stored type name and returns null when it cannot.
                    // A null DataType matches none of the branches below, so such a constraint
                    // gets no possible values.
                    constraint.DataType = Type.GetType(Convert.ToString(reader["strDataType"]));
                    
                    // An empty column splits to no entries, because RemoveEmptyEntries also drops
                    // empty pieces such as the one in "A||B".
                    string possibleValues = Convert.ToString(reader["strPossibleValues"]);
                    if (possibleValues != null) {
                        string[] values = possibleValues.Split(new char[] { VALUES_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                        // Only string and int constraints get possible values. For double, bool or
                        // DateTime the split entries are discarded.
                        if (constraint.DataType == typeof(string)) {
                            constraint.PossibleValues.AddRange(values);
                        }
                        else if (constraint.DataType == typeof(int)) {
                            int value;

                            for (int i = 0; i < values.Length; i++) {
                                // Entries that do not parse are skipped without an error, so
                                // "1|x|3" yields the values 1 and 3.
                                if (int.TryParse(values[i], out value)) constraint.PossibleValues.Add(value);
                            }
                        }
                    }

                    // Descriptions are split on their own, so they line up with PossibleValues by
                    // position only when both columns list the same number of entries and every
                    // int entry parses.
                    string possibleValuesDescription = Convert.ToString(reader["strPossibleValuesDescription"]);
                    if (possibleValuesDescription != null) {
                        string[] valuesDescription = possibleValuesDescription.Split(new char[] { VALUES_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                        constraint.PossibleValuesDescription.AddRange(valuesDescription);
                    }

                    constraints.Add(constraint);
                }
            }

           

            return constraints;
        }

        /// <summary>
        /// Same row mapping as GetConstraints, but for every module. Each row's module ID is parsed
        /// from its guidModuleID column, and new Guid throws if that text is not a valid GUID.
        /// </summary>
        public List<Constraint> GetAllConstraints() {
            List<Constraint> constraints = new List<Constraint>();

            using (SqlDataReader reader = infrastructure.DbEngine.ExecuteReader("DSG_Filters_GetAllConstraints")) {
                while (reader.Read()) {
                    Constraint constraint = new Constraint();

                    constraint.ID = Convert.ToInt32(reader["intID"]);
                    constraint.ConstraintName = Convert.ToString(reader["strConstraint"]);
                    constraint.ModuleID = new Guid(Convert.ToString(reader["guidModuleID"]));
                    constraint.ConstraintDescription = Convert.ToString(reader["strConstraintDescription"]);
                    constraint.DataType = Type.GetType(Convert.ToString(reader["strDataType"]));

                    string possibleValues = Convert.ToString(reader["strPossibleValues"]);
                    if (possibleValues != null) {
                        string[] values = possibleValues.Split(new char[] { VALUES_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                        if (constraint.DataType == typeof(string)) {
                            constraint.PossibleValues.AddRange(values);
                        }
                        else if (constraint.DataType == typeof(int)) {
                            int value;

                            for (int i = 0; i < values.Length; i++) {
                                if (int.TryParse(values[i], out value)) constraint.PossibleValues.Add(value);
                            }
                        }
                    }

                    string possibleValuesDescription = Convert.ToString(reader["strPossibleValuesDescription"]);
                    if (possibleValuesDescription != null) {
                        string[] valuesDescription = possibleValuesDescription.Split(new char[] { VALUES_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                        constraint.PossibleValuesDescription.AddRange(valuesDescription);
                    }

                    constraints.Add(constraint);
                }
            }

            return constraints;
        }

        /// <summary>
        /// Maps AND, OR, NAND and NOR to their long texts from the "Normal" section. Any other enum
        /// value gives an empty string.
        /// </summary>
        public static string GetLogicalOperatorFriendlyName(EnumLogicalOperator actualOperator, DesignerInfrastructure infrastructure) {
            switch (actualOperator) {
                case EnumLogicalOperator.AND:
                    return infrastructure.LanguageManager.GetString("Normal", "SimpleFilterConstructor.cbRootLevel.Items.AND");
                case EnumLogicalOperator.OR:
                    return infrastructure.LanguageManager.GetString("Normal", "SimpleFilterConstructor.cbRootLevel.Items.OR");
                case EnumLogicalOperator.NAND:
                    return infrastructure.LanguageManager.GetString("Normal", "SimpleFilterConstructor.cbRootLevel.Items.NAND");
                case EnumLogicalOperator.NOR:
                    return infrastructure.LanguageManager.GetString("Normal", "SimpleFilterConstructor.cbRootLevel.Items.NOR");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The resource key ends with the enum member name, for example
        /// "SimpleFilterConstructor.ShortLogicalOperator.AND". The result is whatever the language
        /// manager returns for that key.
        /// </summary>
        public static string GetLogicalOperatorShortFriendlyName(EnumLogicalOperator actualOperator, DesignerInfrastructure infrastructure) {
            return infrastructure.LanguageManager.GetString("Normal", "SimpleFilterConstructor.ShortLogicalOperator." + actualOperator.ToString());
        }

        /// <summary>
        /// The first possible value becomes the default, so a list-backed field starts on a valid
        /// choice. DateTime defaults to today at midnight; unknown types default to null.
        /// </summary>
        public static object GetConditionDefaultValue(Constraint constraint) {
            if (constraint.DataType == typeof(string)) {
                if (constraint.PossibleValues.Count == 0) {
                    return string.Empty;
                }
                else
                    return constraint.PossibleValues[0];
            }
            else if (constraint.DataType == typeof(int)) {
                // Both branches return a boxed int, so callers can cast the result to int whatever
                // the list holds.
                if (constraint.PossibleValues.Count == 0) return Convert.ToInt32(0);
                else
                    return constraint.PossibleValues[0];
            }
            else if (constraint.DataType == typeof(double)) {
                // Returns a boxed double 0.0 rather than int 0, so the default matches the
                // constraint's type.
                return Convert.ToDouble(0);
            }
            else if (constraint.DataType == typeof(bool)) {
                return true;
            }
            else if (constraint.DataType == typeof(DateTime)) {
                return DateTime.Today;
            }
            else
                return null;
        }
        /// <summary>
        /// Uses the same defaults as GetConditionDefaultValue, but the type comes from the argument
        /// instead of constraint.DataType. Possible values are still taken from the constraint, and
        /// any type not listed gives null.
        /// </summary>
        public static object GetDefaultValueForType(Constraint constraint, Type DataType)
        {
            if (DataType == typeof(string))
            {
                if (constraint.PossibleValues.Count == 0)
                {
                    return string.Empty;
                }
                else
                    return constraint.PossibleValues[0];
            }
            else if (DataType == typeof(int))
            {
                if (constraint.PossibleValues.Count == 0) return Convert.ToInt32(0);
                else
                    return constraint.PossibleValues[0];
            }
            else if (DataType == typeof(double))
            {
                return Convert.ToDouble(0);
            }
            else if (DataType == typeof(bool))
            {
                return true;
            }
            else if (DataType == typeof(DateTime))
            {
                return DateTime.Today;
            }
            else
                return null;
        }

        /// <summary>
        /// Picks the number for the next default filter name. For each name that starts with the
        /// localized "new filter" text (case ignored), the rest of the name is trimmed and parsed
        /// as an int. With a base text of "New filter" and the names "New filter 2", "new filter 5"
        /// and "New filter x", the highest number is 5 and the result is 6. When no name matches,
        /// the result is 1.
        /// </summary>
        public static int GetIndexOfNewFilter(List<Filter> filters, DesignerInfrastructure infrastructure) {
            int maxIndex = 0;
            string newFilter = infrastructure.LanguageManager.GetString("FilterEdit_NewFilter");
            foreach (Filter filter in filters) {
                if (filter.Name.StartsWith(newFilter, StringComparison.OrdinalIgnoreCase)) {
                    string index = filter.Name.Substring(newFilter.Length).Trim();
                    int num;
                    // A name equal to the bare base text leaves an empty rest, which does not
                    // parse and is ignored. Zero and negative numbers never beat the starting
                    // maximum of 0.
                    if (int.TryParse(index, out num)) {
                        if (num > maxIndex) maxIndex = num;
                    }
                }
            }

            return maxIndex + 1;
        }

        /// <summary>
        /// STARTSWITH, OLDER and YOUNGER are looked up in the "Normal" section, and the others
        /// through the one-argument lookup. ISEQUAL and any unlisted value fall to the default and
        /// show the Equal text.
        /// </summary>
        public static string GetSearchOperatorFriendlyName(EnumSearchOperator actualOperator, DesignerInfrastructure infrastructure)
        {
            switch (actualOperator)
            {
                case EnumSearchOperator.HIGHER: return infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.Higher");
                case EnumSearchOperator.HIGHEREQUAL: return infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.HigherEqual");
                case EnumSearchOperator.LESS: return infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.Less");
                case EnumSearchOperator.LESSEQUAL: return infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.LessEqual");
                case EnumSearchOperator.LIKE: return infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.Like"); 
                case EnumSearchOperator.STARTSWITH: return infrastructure.LanguageManager.GetString("Normal","FilterConstructor.SearchOperator.StartsWith");
                case EnumSearchOperator.OLDER: return infrastructure.LanguageManager.GetString("Normal", "FilterConstructor.SearchOperator.Older");
                case EnumSearchOperator.YOUNGER: return infrastructure.LanguageManager.GetString("Normal", "FilterConstructor.SearchOperator.Younger");
                case EnumSearchOperator.NONEQUAL: return infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.NonEqual");
                default: return infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.Equal");
            }
        }

        /// <summary>
        /// The key ends with the enum member name, for example
        /// "SimpleFilterConstructor.ShortSearchOperator.LIKE". GetConditionFriendlyName uses this
        /// method to put the operator between the description and the value.
        /// </summary>
        public static string GetSearchOperatorShortFriendlyName(EnumSearchOperator actualOperator, DesignerInfrastructure infrastructure) {
            return infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator." + actualOperator.ToString());
        }
        /// <summary>
        /// Passes no constraint definition, so the ntext restriction below never applies.
        /// </summary>
        public static List<EnumSearchOperator> GetSearchOperators(Constraint constraint) {
            return GetSearchOperators(constraint, null);
        }
        /// <summary>
        /// Builds the operators offered for a constraint. Traced cases: a string with possible
        /// values gets only ISEQUAL; a free string gets ISEQUAL, NONEQUAL, LIKE, STARTSWITH and the
        /// four comparisons; int and double get ISEQUAL, NONEQUAL and the comparisons; bool gets
        /// ISEQUAL and NONEQUAL; DateTime also gets OLDER and YOUNGER.
        /// </summary>
        public static List<EnumSearchOperator> GetSearchOperators(Constraint constraint, Quaretix.InShop.BusinessLayer.BusinessConfig.ConstraintDef constraintDef) {
            List<EnumSearchOperator> operators = new List<EnumSearchOperator>();
            bool blnLarge = false;

            // blnLarge is true only for string constraints whose definition type is "ntext". Such
            // a constraint gets just LIKE and STARTSWITH, or an empty list when it also has
            // possible values.
            if (constraint.DataType == typeof(string) && constraintDef != null && constraintDef.ConstraintType == "ntext") blnLarge = true;

            if (!blnLarge) operators.Add(EnumSearchOperator.ISEQUAL);
            // A string constraint with possible values is a pick list, so it skips everything
            // after ISEQUAL. Int constraints with possible values still get the full set.
            if (!(constraint.DataType == typeof(string) && constraint.PossibleValues.Count > 0)) {
                if (!blnLarge) operators.Add(EnumSearchOperator.NONEQUAL);
                if (constraint.DataType == typeof(string)) {
                    operators.Add(EnumSearchOperator.LIKE);
                    operators.Add(EnumSearchOperator.STARTSWITH);
                }

                if (constraint.DataType != typeof(bool)) {
                    if (!blnLarge) {
                        operators.Add(EnumSearchOperator.LESS);
                        operators.Add(EnumSearchOperator.LESSEQUAL);
                        operators.Add(EnumSearchOperator.HIGHER);
                        operators.Add(EnumSearchOperator.HIGHEREQUAL);
                    }
                }
                if (constraint.DataType == typeof(DateTime)) {
                    operators.Add(EnumSearchOperator.OLDER);
                    operators.Add(EnumSearchOperator.YOUNGER);
                }
            }
            return operators;
        }

        /// <summary>
        /// Returns the eight general operators in a fixed order, without the date-only OLDER and
        /// YOUNGER.
        /// </summary>
        public static List<EnumSearchOperator> GetAllSearchOperators()
        {
            List<EnumSearchOperator> operators = new List<EnumSearchOperator>();

            operators.Add(EnumSearchOperator.ISEQUAL);
            operators.Add(EnumSearchOperator.NONEQUAL);
            operators.Add(EnumSearchOperator.LIKE);
            operators.Add(EnumSearchOperator.STARTSWITH);
            operators.Add(EnumSearchOperator.LESS);
            operators.Add(EnumSearchOperator.LESSEQUAL);
            operators.Add(EnumSearchOperator.HIGHER);
            operators.Add(EnumSearchOperator.HIGHEREQUAL);
            

            return operators;
        }

        /// <summary>
        /// Builds a readable sentence only for simple filters, and returns an empty string for any
        /// other filter. It reads just the first level, so a simple filter must have at least one
        /// level.
        /// </summary>
        public static string GetFilterFriendlyName(Filter filter, DesignerInfrastructure infrastructure) {
            if (filter.IsSimpleFilter) {
                string filterName = string.Empty;
                FilterLevel rootLevel = filter.Levels[0];
                foreach (SelectCondition condition in rootLevel.SelectConditions) {
                    string operatorName = GetConditionFriendlyName(condition, infrastructure);
                    // The logical operator is inserted only between two non-empty parts. With
                    // conditions A and B under AND, the result reads "A and B", and a condition
                    // with empty text adds no separator.
                    if (!string.IsNullOrEmpty(filterName) && !string.IsNullOrEmpty(operatorName))
                        filterName += " " + GetLogicalOperatorShortFriendlyName(rootLevel.LogicalOperator, infrastructure) + " ";
                    filterName += operatorName;
                }

                // NAND and NOR are shown as the AND or OR sentence with the localized "not" text
                // in front.
                if (rootLevel.LogicalOperator == EnumLogicalOperator.NAND || rootLevel.LogicalOperator == EnumLogicalOperator.NOR) {
                    filterName = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortLogicalOperator.Not") + " " + filterName;
                }
                return filterName;
            }

            return string.Empty;
        }
        /// <summary>
        /// Builds one condition's text from the constraint description, the operator, the value and
        /// an optional suffix that depends on the operator.
        /// </summary>
        public static string GetConditionFriendlyName(SelectCondition condition, DesignerInfrastructure infrastructure) {
            string result = string.Empty;

            // For bool constraints only the flag state is shown, and a null value counts as not
            // set. This branch returns early, so bool conditions never get the operator suffix.
            if (condition.Constraint.DataType == typeof(bool)) {
                result = condition.Constraint.ConstraintDescription;
                if (condition.Value != null && (bool)condition.Value) {
                    result += " " + infrastructure.LanguageManager.GetString("SimpleFilterConstructor.FlagIsSet");
                } else
                    result += " " + infrastructure.LanguageManager.GetString("SimpleFilterConstructor.FlagIsNotSet");

                return result;
            }
            
            // Equal to an empty value reads as "is empty" and not equal to an empty value reads as
            // "is not empty". Otherwise the value is shown in double quotes after the short
            // operator name.
            if (condition.SearchOperator == EnumSearchOperator.ISEQUAL && string.IsNullOrEmpty(condition.ValueAsString as string))
                result = getConditionIsEmptyFriendlyName(condition, infrastructure);
            else 
            if (condition.SearchOperator == EnumSearchOperator.NONEQUAL && string.IsNullOrEmpty(condition.ValueAsString as string)) 
                result = getConditionIsNotEmptyFriendlyName(condition, infrastructure);
            else 
                result = condition.Constraint.ConstraintDescription + ' ' 
                    + GetSearchOperatorShortFriendlyName(condition.SearchOperator, infrastructure) + ' ' 
                    + '"' + condition.ValueAsString + '"';
                

            // The suffix key is looked up for every operator and added only when the language
            // manager returns non-empty text.
            string suffix = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperatorSuffix." + condition.SearchOperator.ToString());
            if (!string.IsNullOrEmpty(suffix)) result += " " + suffix;

            return result;
        }

        /// <summary>
        /// First tries a text specific to this constraint, keyed by ConstraintName. When that comes
        /// back empty or null, it uses the generic "IsEmpty" text.
        /// </summary>
        private static string getConditionIsEmptyFriendlyName(SelectCondition condition, DesignerInfrastructure infrastructure) {
            string operatorName = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.IsEmpty."+condition.Constraint.ConstraintName);
            if (string.IsNullOrEmpty(operatorName)) operatorName = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.IsEmpty");
            return condition.Constraint.ConstraintDescription + ' ' + operatorName;
        }

        /// <summary>
        /// Same fallback as the "is empty" case, using the "IsNotEmpty" keys.
        /// </summary>
        private static string getConditionIsNotEmptyFriendlyName(SelectCondition condition, DesignerInfrastructure infrastructure) {
            string operatorName = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.IsNotEmpty."+ condition.Constraint.ConstraintName);
            if (string.IsNullOrEmpty(operatorName)) operatorName = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperator.IsNotEmpty");
            return condition.Constraint.ConstraintDescription + ' ' + operatorName;
        }

        /// <summary>
        /// Vracia zoznam filtrov pre dany modul.
        /// </summary>        
        public List<Filter> GetFilters(Guid moduleID) {
            return GetFilters(moduleID, false, true);
        }

        /// <summary>
        /// Vracia zoznam rychlych filtrov pre dany modul.
        /// </summary>        
        public List<Filter> GetFastFilters(Guid moduleID) {
            return GetFilters(moduleID, true, false);
        }

        /// <summary>
        /// Vracia zoznam vsetkych filtrov pre dany modul.
        /// </summary>        
        public List<Filter> GetAllFilters(Guid moduleID) {
            return GetFilters(moduleID, true, true);
        }

        /// <summary>
        /// Lists the filter headers of a module for the current account. Levels and conditions are
        /// not loaded here, so callers need GetFilter for the full tree. FastFilters lets fast
        /// filters in and OtherFilters lets the rest in; the three public wrappers pass (false,
        /// true), (true, false) and (true, true).
        /// </summary>
        private List<Filter> GetFilters(Guid moduleID, bool FastFilters, bool OtherFilters) {
            List<Filter> filters = new List<Filter>();

            using (SqlDataReader filterReader = infrastructure.DbEngine.ExecuteReader("DSG_Filters_SelectModuleFilters", moduleID, infrastructure.BusinessCore.UserSession.IDAccount)) {
                while (filterReader.Read()) {
                    Filter filter = new Filter();
                    filter.ID = Convert.ToInt32(filterReader["intID"]);
                    filter.Name = Convert.ToString(filterReader["strName"]);
                    // The account ID comes from the session, not from the row, because the
                    // procedure was already called with that account.
                    filter.AccountID = infrastructure.BusinessCore.UserSession.IDAccount;
                    filter.IsFast = Convert.ToBoolean(filterReader["bitIsFastFilter"]);
                    bool modified = false;
                    if (FastFilters && filter.IsFast) {
                        modified = true;
                        // A "$$" prefix marks a built-in filter; it is stripped before the name is
                        // used as a resource key. In this method only fast filters are checked for
                        // the prefix.
                        if (filter.Name.StartsWith("$$")) {
                            filter.Name = filter.Name.Substring(2);
                            filter.BuiltIn = true;
                        }
                        // The tooltip is always taken from the resources. The name is replaced
                        // only when a localized name exists, otherwise the stored name is kept.
                        string strFriendlyName = infrastructure.LanguageManager.GetString("FastFilter."+filter.Name);
                        filter.ToolTip = infrastructure.LanguageManager.GetString("FastFilter." + filter.Name+".ToolTip");
                        if (!string.IsNullOrEmpty(strFriendlyName)) filter.Name = strFriendlyName;
                    }
                    if (OtherFilters && !filter.IsFast) modified = true;
                    if (modified) filters.Add(filter);
                }
            }      

            return filters;
        }

        /// <summary>
        /// Vracia Filter na zaklade dodaneho ID
        /// </summary>        
        public Filter GetFilter(int filterID) {
            return GetFilter(filterID, null);
        }
        /// <summary>
        /// Vracia Filter na zaklade dodaneho ID
        /// </summary>       
        public Filter GetFilter(int filterID, List<Constraint> allConstraints) {
            // allLevels gathers every level as a flat list, so the condition pass can visit each
            // level without walking the tree.
            List<FilterLevel> allLevels = new List<FilterLevel>();
            Filter Result = new Filter();
            using (SqlDataReader reader = infrastructure.DbEngine.ExecuteReader("DSG_Filters_SelectFilter", filterID)) {
                // When no header row comes back, the result keeps its default ID and name, but the
                // level and condition passes still run.
                if (reader.Read()) {
                    Result.ID = filterID;
                    // A null account column becomes Int32.MinValue.
                    if (reader["intAccountID"] == DBNull.Value) Result.AccountID = Int32.MinValue; else Result.AccountID = Convert.ToInt32(reader["intAccountID"]);
                    Result.Name = Convert.ToString(reader["strName"]);
                    Result.ModuleID = new Guid(Convert.ToString(reader["guidModuleID"]));
                    Result.IsFast = Convert.ToBoolean(reader["bitIsFastFilter"]);
                    // Unlike GetFilters, here any "$$" name is marked built-in and stripped. Only
                    // fast filters also get the localized name and tooltip.
                    if (Result.Name.StartsWith("$$")) {
                        Result.BuiltIn = true;
                        Result.Name = Result.Name.Substring(2); 
                        if (Result.IsFast)
                        {
                            string strFriendlyName = infrastructure.LanguageManager.GetString("FastFilter." + Result.Name);
                            Result.ToolTip = infrastructure.LanguageManager.GetString("FastFilter." + Result.Name + ".ToolTip");
                            if (!string.IsNullOrEmpty(strFriendlyName)) Result.Name = strFriendlyName;
                        }
                    }
                }
            }

            using (SqlDataReader reader = infrastructure.DbEngine.ExecuteReader("DSG_Filters_SelectLevelsByFilterID", filterID)) {
                while (reader.Read()) {
                    FilterLevel level = new FilterLevel();
                    level.ID = Convert.ToInt32(reader["intID"]);
                    level.LogicalOperator = (EnumLogicalOperator)reader["intOperator"];
                    // A null parent becomes int.MinValue, which marks a root level.
                    int parentID = reader["intParentID"] != DBNull.Value ? Convert.ToInt32(reader["intParentID"]) : int.MinValue;
                    if (parentID > int.MinValue) {
                        // The parent is searched only among levels already read, so the procedure
                        // must return parents before their children. A level whose parent has not
                        // been read yet is still kept in allLevels but is attached to no parent.
                        foreach (FilterLevel possibleParent in allLevels) {
                            if (possibleParent.ID == parentID) {
                                possibleParent.ChildLevels.Add(level);
                                break;
                            }
                        }
                        allLevels.Add(level);
                    }
                    else {
                        allLevels.Add(level);
                        // Root levels go straight into Result.Levels. SaveFilter treats Levels[0]
                        // as the root that the filter header points to.
                        Result.Levels.Add(level);
                    }
                }
            }

            List<Constraint> constraders = allConstraints;
            // Callers that load many filters can pass a constraint list they already have, so that
            // GetAllConstraints is not run again for every filter.
            if (constraders == null) constraders = GetAllConstraints();

            foreach (FilterLevel level in allLevels) {
                // Runs one query per level. The conditions are added to the same level objects
                // already linked into the tree.
                using (SqlDataReader reader = infrastructure.DbEngine.ExecuteReader("DSG_Filters_SelectConditionsInLevel", level.ID)) {
                    while (reader.Read()) {
                        SelectCondition condition = new SelectCondition();
                        condition.ID = Convert.ToInt32(reader["intID"]);
                        condition.SearchOperator = (EnumSearchOperator)reader["intOperator"];
                        int constraintID = Convert.ToInt32(reader["intConstraintID"]);
                        // Every condition's constraint ID must be in the list, because the value
                        // handling below reads condition.Constraint.
                        foreach (Constraint constraint in constraders) {
                            if (constraint.ID == constraintID) {
                                condition.Constraint = constraint;
                                break;
                            }
                        }
                        object equalityValue = reader["strValue"];
                        string equ = null;
                        // A null column becomes an empty string here, so it takes the
                        // default-value branch.
                        if (equalityValue != null) equ = equalityValue.ToString();
                        if (!string.IsNullOrEmpty(equ)) {

                            // The target type comes from the constraint for this operator, not
                            // always from DataType. The en-US culture matches the one SaveFilter
                            // uses to write the value, so "1.5" reads back as 1.5 whatever the
                            // user's locale.
                            Type realType = condition.Constraint.getTypeForOperator(condition.SearchOperator);

                            condition.Value = Convert.ChangeType(equ, realType, CultureInfo.GetCultureInfo("en-US"));
                        }

                        else {
                            // Empty stored values become false for bool, 0 for int and double, and
                            // an empty string for string. Any other type, such as DateTime, keeps
                            // the condition's default value.
                            if (condition.Constraint.DataType == typeof(bool))
                                condition.Value = false;
                            else
                                if (condition.Constraint.DataType == typeof(int) || condition.Constraint.DataType == typeof(double))
                                    condition.Value = 0;
                                else
                                    if (condition.Constraint.DataType == typeof(string))
                                        condition.Value = string.Empty;
                        }
                        level.SelectConditions.Add(condition);
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// A negative ID means the filter is not yet stored. Levels are inserted before the header
        /// because the header needs the root level's new ID.
        /// </summary>
        public void SaveFilter(Filter filter) {
            if (filter.ID < 0) {
                InsertFilterLevels(filter.Levels, null);
                // A new filter without levels writes no header row, so its ID stays negative.
                if (filter.Levels.Count > 0) {
                    int id = Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar("DSG_Filters_InsertFilter", filter.Name, filter.Levels[0].ID, filter.AccountID, filter.ModuleID, filter.IsFast));
                    filter.ID = id;
                }
            }
            else {
                // An existing filter's stored level tree is deleted and fully reinserted, so every
                // level and condition gets a new ID. The update then points the header at the new
                // root, which requires at least one level.
                infrastructure.DbEngine.ExecuteNonQuery("DSG_Filters_DeleteLevelsTree", filter.ID);
                InsertFilterLevels(filter.Levels, null);
                infrastructure.DbEngine.ExecuteNonQuery("DSG_Filters_UpdateFilter", filter.ID, filter.Name, filter.Levels[0].ID, filter.IsFast);
            }
        }

        /// <summary>
        /// Inserts the levels depth-first. Each level's new ID is stored in the object before its
        /// children are inserted, because each child is inserted with parent.ID.
        /// </summary>
        private void InsertFilterLevels(BindingList<FilterLevel> levels, FilterLevel parent) {
            int ID;
            foreach (FilterLevel level in levels) {
                if (parent != null) {
                    // Children pass their parent's ID, and top-level levels pass DBNull, which
                    // GetFilter reads back as a root.
                    ID = Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar("DSG_Filters_InsertLevel", (int)level.LogicalOperator, parent.ID));
                }
                else
                    ID = Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar("DSG_Filters_InsertLevel", (int)level.LogicalOperator, DBNull.Value));

                level.ID = ID;
                if (level.ChildLevels.Count > 0)
                    InsertFilterLevels(level.ChildLevels, level);

                // Conditions are written after the child levels, with sort values 10, 20, 30 and
                // so on, from their position in the list. Values are written as en-US strings so
                // that GetFilter can parse them with the same culture.
                for (int i = 0; i <= level.SelectConditions.Count - 1; i++) {
                    ID = Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar("DSG_Filters_InsertCondition", level.ID, level.SelectConditions[i].Constraint.ID, (int)level.SelectConditions[i].SearchOperator, Convert.ToInt32((i + 1) * 10),
                        Convert.ToString(level.SelectConditions[i].Value, CultureInfo.GetCultureInfo("en-US"))));
                    level.SelectConditions[i].ID = ID;
                }
            }
        }

        /// <summary>
        /// Zmaze filter z databazy
        /// </summary>      
        public void DeleteFilter(Filter filter) {
            // Deletes by ID only; the Filter object is not changed.
            infrastructure.DbEngine.ExecuteNonQuery("DSG_Filters_DeleteFilter", filter.ID);
        }
    }
}
