/*
 * Renders a full-text search node whose children are filter values: their configured full-text
 * expressions are grouped by table and turned into SQL Server CONTAINS predicates for a WHERE
 * clause (ToDynSql) or into a CONTAINSTABLE-based INNER JOIN that ranks products (ToDynSqlJoin).
 * Both methods take the search text from the first child and use it for every column.
 * Language-text constraints add per-table column lists that are searched under a default-language
 * condition or against rows for the current and default language ids. When Language is not
 * English, each search is repeated with LANGUAGE 'English'.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer;
using System.Data.SqlClient;
using System.Text;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    public class FilterContainsBindOperator : FilterBindOperator, IFilter
    {
        #region Private members
        /// <summary>
        /// Written verbatim after LANGUAGE in every generated predicate, so it carries its own SQL
        /// quotes, as the default does.
        /// </summary>
        private string _Language = "'Czech'";
        #endregion

        #region Public properties
        public string Language
        {
            get { return _Language; }
            set { _Language = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Created by FilterBindOperator.AddFilterOperator for CONTAINSOPERATOR.
        /// </summary>
        internal FilterContainsBindOperator(FilterBindOperator Parent) : base(Parent)
        {
        }

        #endregion

        #region Public methods

        //generovani where klauzule
        public override string ToDynSql(List<AvailableWhereConstraint> availConstrs)
        {
            return ToDynSql(availConstrs, true);

        }

        public override string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool withFullText)
        {
            // Returning empty text when full text is off makes the parent's ToDynSql skip this
            // node entirely.
            if (!withFullText) return string.Empty;
            StringBuilder sb = new StringBuilder();
            if (ChildItems.Count > 0)
            {
                // tmpColumns maps the table part of each full-text expression (the empty key when
                // there is no dot) to a comma list of whole expressions. tmpLangColumns maps a
                // default-language table to a comma list of table.column names, and
                // tmpDefLangConds keeps the first condition seen per table.
                Hashtable tmpColumns = new Hashtable();
                Hashtable tmpLangColumns = new Hashtable();
                Dictionary<string, string> tmpDefLangConds = new Dictionary<string,string>();
                string expression;
                string[] columns;
                string column;
                string table;
                string column_name;
                char[] delimiter = new char[] { '.' };
                var DefLangCondition = string.Empty;

                // The first child's value is the search text for every column, so that child must
                // be a WhereFilterValue or the cast throws; later values contribute only their
                // columns.
                var SearchText = ((WhereFilterValue)ChildItems[0]).Value.ToString();
                foreach (IFilter Itm in ChildItems)
                {
                    if (Itm is WhereFilterValue)
                    {
                        var itm_FilVal = Itm as WhereFilterValue;
                        var itm_cnstr = (Itm as WhereFilterValue).GetAvailConstraint(availConstrs);

                        // zjisteni pole s vyrazem pro fulltext,
                        // kde na prvni pozici je sloupec a na druhe pozici je relevance
                        expression = ((QueryConstraint)itm_cnstr).GetFullTextExpression();
                        table = string.Empty;
                        if (itm_FilVal.ConstraintConfig.IsLangTextConstraint())
                        {
                            table = ((QueryConstraint)itm_cnstr).GetDefLangTable();
                            DefLangCondition = ((QueryConstraint)itm_cnstr).DefLangCondition;
                            // A condition is stored only when both it and the table are non-empty,
                            // and a later condition for the same table is ignored.
                            if (!string.IsNullOrEmpty(DefLangCondition) && !string.IsNullOrEmpty(table))
                            {
                                if (!tmpDefLangConds.ContainsKey(table))
                                    tmpDefLangConds.Add(table, DefLangCondition);
                            }
                        }
                        // Splits on dots: "ProductBase.strName" gives table "ProductBase" and
                        // column "strName", and the whole expression goes under "ProductBase".
                        // With "ProductBase.strKeywords" as well, the list becomes
                        // "ProductBase.strName,ProductBase.strKeywords".
                        columns = expression.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                        if (columns.Length > 1)
                        {
                            column_name = columns[0].Trim();
                            column = columns[1].Trim();
                            if (!tmpColumns.Contains(column_name))
                            {
                                tmpColumns.Add(column_name, expression);
                            }
                            else
                            {
                                tmpColumns[column_name] = tmpColumns[column_name] + "," + expression;
                            }
                        }
                        else
                        {
                            column_name = string.Empty;
                            column = columns[0].Trim();
                            if (!tmpColumns.Contains(column_name))
                            {
                                tmpColumns.Add(column_name, expression);
                            }
                            else
                            {
                                tmpColumns[column_name] = tmpColumns[column_name] + "," + expression;
                            }
                        }
                        if (!string.IsNullOrEmpty(table))
                        {
                            // The language list pairs the default-language table with this value's
                            // column part, such as "T.strName" for table T.
                            var langColumn = table + "." + column;
                            if (!tmpLangColumns.ContainsKey(table))
                                tmpLangColumns.Add(table, langColumn);
                            else
                                tmpLangColumns[table] = tmpLangColumns[table] + "," + langColumn;

                        }
                    }
                }

                // Hashtable enumeration order is unspecified, so the OR-ed CONTAINS terms need not
                // follow the children's order. The first term opens the outer bracket, giving for
                // example "(CONTAINS ((ProductBase.strName,ProductBase.strKeywords),<text>,
                // LANGUAGE 'Czech')".
                foreach (var _key in tmpColumns.Keys)
                {
                    column_name = (string)_key;
                    if (sb.Length == 0)
                        sb.Append("(CONTAINS (");
                    else
                        sb.Append(" OR CONTAINS (");
                    sb.Append("(" + tmpColumns[_key] + "),");
                    // The search text is embedded as a varchar literal by
                    // WhereFilterValue.ToSqlValue, not passed as a parameter.
                    sb.Append(WhereFilterValue.ToSqlValue(SearchText, "varchar"));
                    sb.Append(", LANGUAGE " + Language + ")");
                }

                // Each language table adds " OR (condition AND CONTAINS(...))". Every value also
                // adds an entry to tmpColumns, so the loop above has already opened the clause
                // when this one runs.
                foreach (var _key in tmpLangColumns.Keys)
                {
                    column_name = (string)_key;
                    table = column_name;
                    if (tmpDefLangConds.ContainsKey(table)) DefLangCondition = tmpDefLangConds[table];
                    else DefLangCondition = "ProductBaseLangAttrs.intIDProductBase is null";
                    sb.Append(" OR (");
                    sb.Append(DefLangCondition);
                    sb.Append(" AND CONTAINS (");
                    sb.Append("(" + tmpLangColumns[_key] + "),");
                    sb.Append(WhereFilterValue.ToSqlValue(SearchText, "varchar"));
                    sb.Append(", LANGUAGE " + Language + ")");
                    sb.Append(")");
                }

                // alternativni fulltextove pole pro anglictinu, pokud neni defaultni
                if (Language.ToUpper() != "ENGLISH")
                {
                    // Repeats both groups of terms under LANGUAGE 'English', OR-ed onto the same
                    // clause.
                    foreach (var _key in tmpColumns.Keys)
                    {
                        column_name = (string)_key;
                        if (sb.Length == 0)
                            sb.Append("(CONTAINS (");
                        else
                            sb.Append(" OR CONTAINS (");
                        sb.Append("(" + tmpColumns[_key] + "),");
                        sb.Append(WhereFilterValue.ToSqlValue(SearchText, "varchar"));
                        sb.Append(", LANGUAGE 'English')");
                    }

                    foreach (var _key in tmpLangColumns.Keys)
                    {
                        column_name = (string)_key;
                        table = column_name;
                        if (tmpDefLangConds.ContainsKey(table)) DefLangCondition = tmpDefLangConds[table];
                        else DefLangCondition = "ProductBaseLangAttrs.intIDProductBase is null";
                        sb.Append(" OR (");
                        sb.Append(DefLangCondition);
                        sb.Append(" AND CONTAINS (");
                        sb.Append("(" + tmpLangColumns[_key] + "),");
                        sb.Append(WhereFilterValue.ToSqlValue(SearchText, "varchar"));
                        sb.Append(", LANGUAGE 'English')");
                        sb.Append(")");
                    }
                }


                // Closes the bracket opened by the first CONTAINS term.
                sb.Append(")");
            }
            return sb.ToString();
        }

        // alternativni fulltextove prohledavani, musi se joinovat na BusinessConfig.ProductBase
        public override string ToDynSqlJoin(List<AvailableWhereConstraint> availConstrs)
        {
            // Builds an INNER JOIN to a derived table FTResult of product ids and full-text ranks,
            // with one CONTAINSTABLE SELECT per grouping key. Here tmpColumns collects bare column
            // names, because CONTAINSTABLE takes the table as a separate argument. Search text and
            // default-language bookkeeping follow ToDynSql, and the first child must again be a
            // WhereFilterValue.
            StringBuilder sb = new StringBuilder();
            if (ChildItems.Count > 0)
            {
                Hashtable tmpColumns = new Hashtable();
                Hashtable tmpLangColumns = new Hashtable();
                Dictionary<string, string> tmpDefLangConds = new Dictionary<string, string>();

                string expression;
                string[] columns;
                string column;
                string table;
                string column_name;
                char[] delimiter = new char[] { '.' };
                var DefLangCondition = string.Empty;
                var columnName = string.Empty;

                var SearchText = ((WhereFilterValue)ChildItems[0]).Value.ToString();
                foreach (IFilter Itm in ChildItems)
                {
                    if (Itm is WhereFilterValue)
                    {
                        var itm_FilVal = Itm as WhereFilterValue;
                        var itm_cnstr = (Itm as WhereFilterValue).GetAvailConstraint(availConstrs);

                        // zjisteni pole s vyrazem pro fulltext,
                        // kde na prvni pozici je sloupec a na druhe pozici je relevance
                        expression = ((QueryConstraint)itm_cnstr).GetFullTextExpression();

                        table = string.Empty;
                        if (itm_FilVal.ConstraintConfig.IsLangTextConstraint())
                        {
                            table = ((QueryConstraint)itm_cnstr).GetDefLangTable();
                            DefLangCondition = ((QueryConstraint)itm_cnstr).DefLangCondition;
                            if (!string.IsNullOrEmpty(DefLangCondition) && !string.IsNullOrEmpty(table))
                            {
                                if (!tmpDefLangConds.ContainsKey(table))
                                    tmpDefLangConds.Add(table, DefLangCondition);
                            }
                        }

                        columns = expression.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                        if (columns.Length > 1)
                        {
                            column_name = columns[0].Trim();

                            // columnName starts as the table and, for the three columns tested
                            // below, becomes "table$$column$$N", which gives that column its own
                            // SELECT with its rank multiplied by N. Example: "ProductBase.strName"
                            // adds "strName" under "ProductBase$$strName$$3" and, because
                            // addBaseColumn is set, also under "ProductBase"; strcataloguenumber
                            // gets only its own key.
                            columnName = columns[0].Trim();
                            column = columns[1].Trim();
                            bool addBaseColumn = false;
                            //part is required for select from productbaselangattrs tables
                            //defined on productbaselangattrs.strname
                            if (column.ToLower() == "strcataloguenumber")
                            {
                                columnName = column_name + "$$" + column + "$$5";
                            }
                            if (column.ToLower() == "strname")
                            {
                                columnName = column_name + "$$" + column + "$$3";
                                addBaseColumn = true;
                            }
                            if (column.ToLower() == "strkeywords")
                            {
                                columnName = column_name + "$$" + column + "$$2";
                                addBaseColumn = true;
                            }
                            // Repeated columns for one key are comma-appended, so one
                            // CONTAINSTABLE call searches them together.
                            if (!tmpColumns.Contains(columnName))
                            {
                                tmpColumns.Add(columnName, column);
                            }
                            else
                            {
                                tmpColumns[columnName] = tmpColumns[columnName] + "," + column;
                            }

                            if ((columnName != column_name) && addBaseColumn)
                            {
                                if (!tmpColumns.Contains(column_name))
                                {
                                    tmpColumns.Add(column_name, column);
                                }
                                else
                                {
                                    tmpColumns[column_name] = tmpColumns[column_name] + "," + column;
                                }
                            }
                        }
                        else
                        {
                            // An expression without a dot is grouped under the empty key, and the
                            // whole trimmed expression is taken as the column.
                            column_name = string.Empty;
                            column = columns[0].Trim();
                            if (!tmpColumns.Contains(column_name))
                            {
                                tmpColumns.Add(column_name, column);
                            }
                            else
                            {
                                tmpColumns[column_name] = tmpColumns[column_name] + "," + column;
                            }

                        }
                        if (!string.IsNullOrEmpty(table))
                        {
                            var langColumn = table + "." + column;
                            if (!tmpLangColumns.ContainsKey(table))
                                tmpLangColumns.Add(table, langColumn);
                            else
                                tmpLangColumns[table] = tmpLangColumns[table] + "," + langColumn;
                        }
                    }
                }
                // Nothing is emitted unless at least one value was grouped.
                if (tmpColumns.Count > 0)
                {
                    sb.Append("-- fulltext join \n INNER JOIN (");

                    // When only one SELECT is produced, it is joined directly. When several are
                    // produced, all results are merged and each product keeps its highest rank.
                    bool UseUnion = (tmpColumns.Count > 1) || (Language.ToUpper() != "ENGLISH");
                    foreach (var _k in tmpColumns.Keys)
                    {
                        // Each key is split on "$$" to recover the table; a ProductBaseLangAttrs
                        // key forces the wrapper because it produces two SELECTs, one per language
                        // id.
                        if (_k.ToString().Split(new string[] { "$$" }, StringSplitOptions.None)[0].ToLower() == "productbaselangattrs")
                            UseUnion = true;
                    }
                    if (UseUnion)
                    {
                        sb.Append("Select intIDProductBase, Max(Rank) as Rank from ( \n");
                    }

                    bool first_column = true;
                    foreach (var _key in tmpColumns.Keys)
                    {
                        // UNION separates the SELECTs of successive keys; the first key gets none.
                        if (!first_column) sb.Append("UNION \n");
                        first_column = false;

                        column_name = _key.ToString();
                        string rank_column = "";
                        //extraction of additional rank_column for productbaselangattrs tables
                        if (column_name.Contains("$$"))
                        {
                            // Derives the rank multiplier from the key: for
                            // "ProductBase$$strName$$3" the part after the first "$$" is
                            // "strName$$3", the text after its "$$" is "3", the table becomes
                            // "ProductBase", and rank_column is " * 3 as Rank". Keys without "$$"
                            // keep the plain RANK column.
                            int position = column_name.IndexOf("$$");
                            var rankMultiplier = "2";
                            if (position < (column_name.Length - 2))
                            {
                                string tmpColumns_Part = string.Empty;
                                tmpColumns_Part = column_name.Substring(position + 2);
                                if (!string.IsNullOrEmpty(tmpColumns_Part) && tmpColumns_Part.Contains("$$"))
                                {
                                    int second_position = tmpColumns_Part.IndexOf("$$");
                                    rankMultiplier = tmpColumns_Part.Substring(second_position + 2);
                                }
                            }
                            column_name = column_name.Substring(0, position);
                            rank_column = " * " + rankMultiplier + " as Rank";
                        }
                        // ProductBaseLangAttrs hits are mapped to the product through
                        // intIDProductBase after a join on intIDRow; for other tables the
                        // CONTAINSTABLE key itself is used as the product id.
                        if (column_name.ToLower() == "productbaselangattrs")
                            sb.Append("  Select ProductBaseLangAttrs.intIDProductBase, KeyTable.RANK" + rank_column + " from CONTAINSTABLE(");
                        else
                            sb.Append("  Select KeyTable.[Key] as intIDProductBase, KeyTable.RANK" + rank_column + " from CONTAINSTABLE(");

                        sb.Append(column_name + ", ");
                        sb.Append("(" + tmpColumns[_key] + "),");
                        sb.Append(WhereFilterValue.ToSqlValue(SearchText, "varchar"));
                        sb.Append(", LANGUAGE " + Language);
                        sb.Append(") as KeyTable \n");
                        // Language-attribute tables are searched twice, for rows of
                        // {CURRENTLANGUAGEID} and of {DEFAULTLANGUAGEID}; both placeholders stay
                        // in the text as written.
                        if (column_name.ToLower() == "productbaselangattrs")
                        {
                            sb.Append("    INNER JOIN ProductBaseLangAttrs ON ProductBaseLangAttrs.intIDRow = KeyTable.[Key] and ProductBaseLangAttrs.intIDLanguage={CURRENTLANGUAGEID} \n");
                            sb.Append("UNION \n");
                            sb.Append("  Select ProductBaseLangAttrs.intIDProductBase, DefKeyTable.RANK" + rank_column + " from CONTAINSTABLE(");
                            sb.Append(column_name + ", ");
                            sb.Append("(" + tmpColumns[_key] + "),");
                            sb.Append(WhereFilterValue.ToSqlValue(SearchText, "varchar"));
                            sb.Append(", LANGUAGE " + Language);
                            sb.Append(") as DefKeyTable  \n");
                            sb.Append("    INNER JOIN ProductBaseLangAttrs ON ProductBaseLangAttrs.intIDRow = DefKeyTable.[Key] and ProductBaseLangAttrs.intIDLanguage={DEFAULTLANGUAGEID} \n");
                        }

                        // alternativni fulltextove pole pro anglictinu, pokud neni defaultni
                        if (Language.ToUpper() != "ENGLISH")
                        {
                            // A non-English language always sets UseUnion, so these SELECTs are
                            // merged by the outer GROUP BY wrapper and each product keeps one row.
                            if (sb.Length > 0) sb.Append("UNION \n");
                            // These SELECTs repeat the ones above for this key under LANGUAGE
                            // 'English', and the UNION before them is always written because sb
                            // already holds the join header.
                            if (column_name.ToLower() == "productbaselangattrs")
                                sb.Append("  Select ProductBaseLangAttrs.intIDProductBase, KeyTable.RANK" + rank_column + " from CONTAINSTABLE(");
                            else
                                sb.Append("  Select KeyTable.[Key] as intIDProductBase, KeyTable.RANK" + rank_column + " from CONTAINSTABLE(");
                            sb.Append(column_name + ", ");
                            sb.Append("(" + tmpColumns[_key] + "),");
                            sb.Append(WhereFilterValue.ToSqlValue(SearchText, "varchar"));
                            sb.Append(", LANGUAGE 'English') as KeyTable \n");
                            if (column_name.ToLower() == "productbaselangattrs")
                            {
                                sb.Append("    INNER JOIN ProductBaseLangAttrs ON ProductBaseLangAttrs.intIDRow = KeyTable.[Key] and ProductBaseLangAttrs.intIDLanguage={CURRENTLANGUAGEID} \n");
                                sb.Append("UNION \n");
                                sb.Append("  Select ProductBaseLangAttrs.intIDProductBase, DefKeyTable.RANK" + rank_column + " from CONTAINSTABLE(");
                                sb.Append(column_name + ", ");
                                sb.Append("(" + tmpColumns[_key] + "),");
                                sb.Append(WhereFilterValue.ToSqlValue(SearchText, "varchar"));
                                sb.Append(", LANGUAGE 'English'");
                                sb.Append(") as DefKeyTable  \n");
                                sb.Append("    INNER JOIN ProductBaseLangAttrs ON ProductBaseLangAttrs.intIDRow = DefKeyTable.[Key] and ProductBaseLangAttrs.intIDLanguage={DEFAULTLANGUAGEID} \n");
                            }
                        }
                    }
                    // The wrapper groups by product and keeps Max(Rank), so a product matched by
                    // several SELECTs yields one row with its highest rank.
                    if (UseUnion)
                    {
                        sb.Append("  ) as T1 \n ");
                        sb.Append("  GROUP BY intIDProductBase \n ");
                    }
                    // The join condition refers to ProductBase.intIDProductBase, so the enclosing
                    // query must have ProductBase in scope.
                    sb.Append(") as FTResult ON FTResult.intIDProductBase = ProductBase.intIDProductBase");

                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Vraci available filtr s nalezenym jmenem;
        /// da se pomoci tohoto prostrediku zjistit, nad kterym sloupcem je pracovano
        /// a nasledne pomoci toho zjisteni, jak je koncovy sql dotaz generovan.
        /// (pokud je definovany nejaky system constraint nad danym sloupecem, 
        /// pak generovani nabize i jine varianty nez konkatenace sloupcu pomoci || a fulltext )
        /// </summary>
        private AvailableWhereConstraint GetAvailConstraint(List<AvailableWhereConstraint> availConstrs, ConstraintDef constraintDef)
        {
            // Compares constraint names case-insensitively and returns the first hit, or null;
            // each entry must be a QueryConstraint for the cast.
            foreach (var awc in availConstrs)
            {
                if (((QueryConstraint)awc).Constraint.ToLower() == constraintDef.Name.ToLower()) return awc;
            }
            return null;
        }

        /// <summary>
        /// Defers to the base range rendering, which calls each child's own ToDynSql and so
        /// produces no CONTAINS text for this node.
        /// </summary>
        public override string ToDynSql(List<AvailableWhereConstraint> availConstrs, int indexFrom, int indexTo)
        {
            return base.ToDynSql(availConstrs, indexFrom, indexTo);
        }

        /// <summary>
        /// Uses the base text form: Operator followed by the children inside brackets.
        /// </summary>
        public override string ToText()
        {
            return base.ToText();
        }

        #endregion

    }
}
