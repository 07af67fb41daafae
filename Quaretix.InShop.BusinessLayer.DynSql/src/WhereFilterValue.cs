/*
 * Represents one leaf condition of a filter tree and renders it as a T-SQL fragment. A caller sets
 * the operator through SetOperator or CompareOperator and assigns Value. ToDynSql then finds the
 * AvailableWhereConstraint whose Constraint matches the constraint definition's name. It renders
 * either the normal form (expression, operator, value) or, when that entry is Reverse, the
 * value-first form. Values become SQL literals through ToSqlValue, which formats them by the
 * definition's ConstraintType. Rendering also writes into state shared by the whole tree:
 * parameters and extra joins are stored on the root FilterBindOperator reached through Parent, so
 * each call adds entries there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    public class WhereFilterValue : IFilter
    {
        /// <summary>
        /// Signature of OnChangedAttrs; handlers receive an empty EventArgs that carries no detail
        /// about what changed.
        /// </summary>
        public delegate void ChangeAttrs(EventArgs Args);

        /// <summary>
        /// Supplies Name, which ties this filter to an AvailableWhereConstraint and appears in
        /// ToText, and ConstraintType, which decides how Value becomes a literal; it may also be a
        /// ConstraintDefEx whose FieldSQL replaces the left-hand expression.
        /// </summary>
        private BusinessConfig.ConstraintDef _ConstraintConfig;
        /// <summary>
        /// Enclosing bind operator; all parameter and join registration goes through it to the
        /// tree's root, so it must be set before rendering entries marked AsParameter or carrying a
        /// SqlJoin.
        /// </summary>
        private FilterBindOperator _Parent;
        
        #region CurrentLanguageTerm
        /// <summary>
        /// Language named in the LANGUAGE clause of CONTAINS and FREETEXT; any value other than
        /// English also makes CONTAINS add a second, English search joined by OR.
        /// </summary>
        private EnumLanguageTerm _CurrentLanguageTerm = EnumLanguageTerm.Czech;
        public EnumLanguageTerm CurrentLanguageTerm
        {
            get { return _CurrentLanguageTerm; }
            set { _CurrentLanguageTerm = value; }
        }
        #endregion

        
        
        /// <summary>
        /// IFilter operator
        /// </summary>
        private EnumCompareOperator _CompareOperator;
        /// <summary>
        /// SQL text of the operator that rendering branches on; it stays null until SetOperator or
        /// the CompareOperator setter assigns it, and the NOTDEFINED kinds set it to an empty
        /// string.
        /// </summary>
        private string _Operator;
        
        /// <summary>
        /// соответствующий constraint для использования
        /// </summary>
        private BusinessLayer.BusinessConfig.WhereConstraint _WhereConstraint;

        /// <summary>
        /// Raised by the CompareOperator and Value setters only; SetOperator and the
        /// WhereConstraint setter change state without raising it.
        /// </summary>
        public event ChangeAttrs OnChangedAttrs;

        /// <summary>
        /// No operator or value is set here; until one is, CompareOperator reads as the enum's
        /// first member ISEQUAL while Operator is still null.
        /// </summary>
        public WhereFilterValue(BusinessConfig.ConstraintDef ConstraintConfig, FilterBindOperator Parent)
        {
            _ConstraintConfig = ConstraintConfig;
            _Parent = Parent;
        }


        public BusinessConfig.ConstraintDef ConstraintConfig
        {
            get { return _ConstraintConfig; }
        }


        public FilterBindOperator Parent
        {
            get 
            {
                return _Parent;
            }
        }


        #region SetOperator
        /// <summary>
        /// Parses operator text, matching case-insensitively. Symbol operators and BETWEEN are
        /// stored exactly as passed, while word operators are stored uppercased, so like becomes
        /// LIKE. Text outside the listed cases, such as is  null with two spaces, leaves both
        /// fields as they were.
        /// </summary>
        public void SetOperator(string op)
        {
            switch (op.ToUpper())
            {
                case "=":
                    _CompareOperator = EnumCompareOperator.ISEQUAL;
                    _Operator = op;
                    break;
                case ">":
                    _CompareOperator = EnumCompareOperator.HIGHER;
                    _Operator = op;
                    break;
                case ">=":
                    _CompareOperator = EnumCompareOperator.HIGHEREQUAL;
                    _Operator = op;
                    break;
                case "<":
                    _CompareOperator = EnumCompareOperator.LESS;
                    _Operator = op;
                    break;
                case "<=":
                    _CompareOperator = EnumCompareOperator.LESSEQUAL;
                    _Operator = op;
                    break;
                case "LIKE":
                    _CompareOperator = EnumCompareOperator.LIKE;
                    _Operator = op.ToUpper();
                    break;
                case "<>":
                    _CompareOperator = EnumCompareOperator.NONEQUAL;
                    _Operator = op;
                    break;
                case "CONTAINS":
                    _CompareOperator = EnumCompareOperator.CONTAINS;
                    _Operator = op.ToUpper();
                    break;
                case "FREETEXT":
                    _CompareOperator = EnumCompareOperator.FREETEXT;
                    _Operator = op.ToUpper();
                    break;
                case "IS NULL":
                    _CompareOperator = EnumCompareOperator.ISNULL;
                    _Operator = op.ToUpper();
                    break;
                case "IS NOT NULL":
                    _CompareOperator = EnumCompareOperator.ISNOTNULL;
                    _Operator = op.ToUpper();
                    break;
                case "EXISTS":
                    _CompareOperator = EnumCompareOperator.EXISTS;
                    _Operator = op.ToUpper();
                    break;
                case "&=":
                    _CompareOperator = EnumCompareOperator.BITWISEANDEQUAL;
                    _Operator = op ;
                    break;
                case "BETWEEN":
                    _CompareOperator = EnumCompareOperator.BETWEEN;
                    _Operator = op;
                    break;
            }
        }
        #endregion
        /// <summary>
        /// Вычисляемый сравнительный оператор (для конвенции с XtraFilter)
        /// Вычисление рабочего expression = Constraint + такой оператор + Value (возможно еще и lookuptablevalue )
        /// </summary>
        public EnumCompareOperator CompareOperator
        {
            // Assigning the enum also rewrites the SQL text from it, so the two fields stay
            // consistent, and then notifies listeners.
            set { 
                _CompareOperator = value;
                switch (value)
                {
                    case EnumCompareOperator.ISEQUAL:
                        _Operator = "=";
                        break;
                    case EnumCompareOperator.HIGHER:
                        _Operator = ">";
                        break;
                    case EnumCompareOperator.HIGHEREQUAL:
                        _Operator = ">=";
                        break;
                    case EnumCompareOperator.LESS:
                        _Operator = "<";
                        break;
                    case EnumCompareOperator.LESSEQUAL:
                        _Operator = "<=";
                        break;
                    case EnumCompareOperator.LIKE:
                        _Operator = "LIKE";
                        break;
                    case EnumCompareOperator.NONEQUAL:
                        _Operator = "<>";
                        break;
                    case EnumCompareOperator.CONTAINS:
                        _Operator = "CONTAINS";
                        break;
                    case EnumCompareOperator.FREETEXT:
                        _Operator = "FREETEXT";
                        break;
                    case EnumCompareOperator.ISNULL:
                        _Operator = "IS NULL";
                        break;
                    case EnumCompareOperator.ISNOTNULL:
                        _Operator = "IS NOT NULL";
                        break;
                    // An empty operator sends rendering to the branch that emits the bare
                    // SqlExpression, with Value appended only for NOTDEFINEDWITHVALUE.
                    case EnumCompareOperator.NOTDEFINED:
                    case EnumCompareOperator.NOTDEFINEDWITHVALUE:
                        _Operator = string.Empty;
                        break;
                    case EnumCompareOperator.EXISTS:
                        _Operator = "EXISTS";
                        break;
                    case EnumCompareOperator.BITWISEANDEQUAL:
                        _Operator = "&=";
                        break;
                    case EnumCompareOperator.BETWEEN:
                        _Operator = "BETWEEN";
                        break;
                }

                if (OnChangedAttrs != null)
                {
                    OnChangedAttrs(new System.EventArgs());
                }
            }
            get { return _CompareOperator; }
        }

        public string Operator
        {
            get { return _Operator; }
        }
        

        /// <summary>
        /// Requires Parent to be set; the root is where rendering stores the parameters and joins
        /// shared by every filter of the tree.
        /// </summary>
        private FilterBindOperator FindRoot()
        {
            return Parent.FindRoot();
        }

        /// <summary>
        /// for xml serialize 
        /// </summary>
        public BusinessLayer.BusinessConfig.WhereConstraint WhereConstraint
        {
            get { return _WhereConstraint; }
            set { _WhereConstraint = value; }
        }

        /// <summary>
        /// for xml serialize 
        /// </summary>
        private object _Value;
        /// <summary>
        /// Raw value, rendered by ToSqlValue according to ConstraintType; every assignment notifies
        /// OnChangedAttrs, even when the value is unchanged.
        /// </summary>
        public object Value
        {
            get { return _Value; }
            set 
            { 
                _Value = value;
                if (OnChangedAttrs != null)
                {
                    OnChangedAttrs(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// called when operator or value of the expression parser contains in compare list
        /// </summary>
        /// <param name="WhereConstr">constraint for compare in filter tree</param>
        /// <returns>true - operator and value contains in constr defined</returns>
        public bool CompareToWhereConstraint(BusinessLayer.BusinessConfig.WhereConstraint WhereConstr)
        {
            // Matches on both the constraint name and the operator text, ignoring case, so a
            // filter for Price with > matches a WhereConstraint (Price, >) but not (Price, >=).
            return WhereConstr.Constraint.ToLower() == _ConstraintConfig.Name.ToLower() && WhereConstr.Operator.ToLower() == this.Operator.ToLower();
        }

       
        /// <summary>
        /// Return text value of filter, using while refresh query information
        /// </summary>
        public string ToText()
        {
            // Builds a readable form such as (Price > 10); a null Value adds nothing before the
            // closing parenthesis, so an IS NULL filter gives (Price IS NULL ).
            StringBuilder block = new StringBuilder();
            block.Append("("+_ConstraintConfig.Name);
            block.Append(" "+Operator +" ");
            block.Append(_Value + ")");
            return block.ToString();
        }
        /// <summary>
        /// Linear scan returning the first entry whose Constraint equals the definition's Name,
        /// ignoring case, or null when none does; ToDynSql uses the result directly, so a match
        /// must exist.
        /// </summary>
        public BusinessConfig.AvailableWhereConstraint GetAvailConstraint(List<BusinessConfig.AvailableWhereConstraint> availConstrs)
        {
            foreach (BusinessConfig.AvailableWhereConstraint awc in availConstrs)
                if (awc.Constraint.ToLower()==_ConstraintConfig.Name.ToLower()) // index search
                    return awc;
            return null;
        }

		/// <summary>
		/// Turns Value into a T-SQL literal chosen by type name, checked in this order: text types,
		/// double/float, bool values, bit, DateTime values, datetime strings, then anything else. A
		/// null Value becomes NULL, except for text types, which get an empty quoted string, so a
		/// null nvarchar value renders as ''.
		/// </summary>
		public static string ToSqlValue(object Value, string Type)
		{
			string style = Type.ToLower();
			// The substring test also covers nvarchar and sized forms such as nvarchar(50); single
			// quotes are doubled, so O'Neil becomes 'O''Neil'.
			if (style.IndexOf("varchar") > -1 || style.IndexOf("ntext") > -1)
				return "'" + (Value == null ? string.Empty : Value.ToString()).Replace("'","''") + "'";
			else if (style == "double" || style == "float")
			{
                // Commas become dots before the numeric check, so a value formatted with a comma
                // decimal separator, such as 3,5, is emitted as 3.5.
                if (Value != null)
				    return ToSqlLiteral(Value.ToString().Replace(",", "."));
                else
                    return "NULL";
            }
			else if (Value != null)
			{
				// Boolean values map to 1 or 0 for any type name, and this check runs before the
				// bit branch.
				if (Value is bool)
					return (bool)Value ? "1" : "0" ;
				else if (style == "bit")
				{
					// For bit, the strings 1 and 0 pass through, and text that Boolean.TryParse
					// accepts (true or false in any case) maps to 1 or 0. Anything else goes
					// through ToSqlLiteral, so abc becomes 'abc'.
					string s = Value.ToString();
                    if (s == "1" || s == "0")
						return s;
					else
					{
                        bool b;
						if (Boolean.TryParse(s, out b))
						{
							if (b)
								return "1";
							else
								return "0";
						}
						else
							return ToSqlLiteral(s);
					}
				}
                else if (Value is DateTime)
                {
                    // DateTime values are formatted by StaticFunctions.DateTimeToSql whatever the
                    // type name.
                    return Quaretix.InShop.Misc.General.StaticFunctions.DateTimeToSql((DateTime)Value);
                }
				else
				{
					// Strings for a datetime constraint are parsed with the current culture; when
					// parsing fails, the text is emitted through ToSqlLiteral instead.
					if (style == "datetime")
					{
						DateTime d = new DateTime();
                        if (DateTime.TryParse(Value.ToString(), out d))
							return Quaretix.InShop.Misc.General.StaticFunctions.DateTimeToSql(d);
						else
							return ToSqlLiteral(Value.ToString());
					}
					else
                    return ToSqlLiteral(Value.ToString());
				}
			}
			else
				return "NULL";
		}

        /// <summary>
        /// Emits numeric text unquoted and everything else as a quoted string. Blank input returns
        /// an empty string rather than NULL or '', so a blank value for an int constraint leaves
        /// nothing after the operator. The exact text NULL passes through unquoted.
        /// </summary>
        private static string ToSqlLiteral(string s)
        {
            if (s == null || s.Trim().Length == 0)
                return string.Empty;
            if (s == "NULL")
                return s;
            decimal d;
            // The invariant culture with NumberStyles.Float accepts signs, a dot separator and
            // exponents, but no thousands separators. So 12.5 and 1e3 stay bare while 1,000 is
            // quoted, and the trimmed original text is returned rather than the parsed decimal.
            if (decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return s.Trim();
            // Doubling single quotes keeps the whole value inside one string literal.
            return "'" + s.Replace("'", "''") + "'";
        }


        /// <summary>
        /// Convert to sql expression tobbak for current AvailableWhereConstraints
        /// </summary>
        /// <param name="availConstrs">Available info about construct condition in expression</param>
        /// <remarks>
        /// <![CDATA[Default CompareOperator: NOT DEFINED ]]>
        /// </remarks>
        public string ToDynSql(List<Quaretix.InShop.BusinessLayer.BusinessConfig.AvailableWhereConstraint> availConstrs)
        {
            // Uses the overload below with fulltext allowed.
            return ToDynSql(availConstrs, true);
        }

        /// <summary>
        /// Преобразовать в SQL выражение
        /// </summary>
        /// <param name="availConstrs">список доступных фильтров</param>
        /// <param name="withFullText">использовать FULLTEXT, если возможно</param>
        public string ToDynSql(List<Quaretix.InShop.BusinessLayer.BusinessConfig.AvailableWhereConstraint> availConstrs, bool withFullText)
        {

            // The constraint list must hold an entry for this filter's name. Reverse entries put
            // the value before the expression, and all others put the expression first.
            BusinessConfig.AvailableWhereConstraint availConstr = GetAvailConstraint(availConstrs);
            if (availConstr.Reverse == true)
                return ToDynSqlReverse(availConstr);
            else
                return ToDynSql(availConstr, withFullText);
        }


        
        /// <summary>
        /// Always returns an empty string; value filters add their joins to the root's WhereJoins
        /// during ToDynSql instead.
        /// </summary>
        public string ToDynSqlJoin(List<Quaretix.InShop.BusinessLayer.BusinessConfig.AvailableWhereConstraint> availConstrs)
        {
            return string.Empty;
        }
        #region private sub routines


        /// <summary>
        /// Picks the fragment shape by operator text, in this order: fulltext CONTAINS or FREETEXT,
        /// null tests and undefined operators, the bitwise test, BETWEEN, EXISTS, and finally
        /// ordinary comparisons. The result is normally wrapped in parentheses, and any SqlJoin and
        /// parameter entry is then registered on the root.
        /// </summary>
        private string ToDynSql(BusinessConfig.AvailableWhereConstraint availConstr, bool withFullText)
        {
            // первого взгляда на оператор достаточно для вычисления SQL выражения из входящих параметров
            StringBuilder workBlock = new StringBuilder();
            // Parentheses are left off only for a parameter entry whose operator is
            // NOTDEFINEDWITHVALUE, so that parameter holds just the expression and value; the
            // closing parenthesis uses the same test. This test reads CompareOperator before the
            // null fallback on the next lines.
            if (!availConstr.AsParameter || CompareOperator != EnumCompareOperator.NOTDEFINEDWITHVALUE)
                workBlock.Append("(");
            // When no operator was ever set, this falls back to NOTDEFINED through the setter,
            // which also empties the operator text and raises OnChangedAttrs.
            if (Operator == null)
                CompareOperator = EnumCompareOperator.NOTDEFINED;
            // Example with Czech and value chair for a varchar constraint: ( CONTAINS
            // (expr,'chair', LANGUAGE 'Czech') OR CONTAINS (expr,'chair', LANGUAGE 'English')),
            // where expr comes from GetFullTextExpression.
            if (Operator.ToLower() == "contains")
            {
                workBlock.Append(" " + Operator + " ");
                workBlock.Append("(");
                workBlock.Append(availConstr.GetFullTextExpression());
                workBlock.Append(",");
                workBlock.Append(ToSqlValue(Value, ConstraintConfig.ConstraintType));
                workBlock.Append(",");
                workBlock.AppendFormat(" LANGUAGE '{0}'", _CurrentLanguageTerm.ToString());
                workBlock.Append(")");
                // For English the extra clause would repeat the first one, so it is added only for
                // other languages.
                if (_CurrentLanguageTerm != EnumLanguageTerm.English)
                {
                    workBlock.Append(" OR");
                    workBlock.Append(" " + Operator + " ");
                    workBlock.Append("(");
                    workBlock.Append(availConstr.GetFullTextExpression());
                    workBlock.Append(",");
                    workBlock.Append(ToSqlValue(Value, ConstraintConfig.ConstraintType));
                    workBlock.Append(",");
                    workBlock.AppendFormat(" LANGUAGE '{0}'", EnumLanguageTerm.English.ToString());
                    workBlock.Append(")");
                }
            }
            else if (Operator.ToLower() == "freetext")
            {
                // FREETEXT searches only in the current language, with no English fallback.
                workBlock.Append(" " + Operator + " ");
                workBlock.Append("(");
                workBlock.Append(availConstr.GetFullTextExpression());
                workBlock.Append(",");
                workBlock.Append(ToSqlValue(Value, ConstraintConfig.ConstraintType));
                workBlock.Append(",");
                workBlock.AppendFormat(" LANGUAGE '{0}'", _CurrentLanguageTerm.ToString());
                workBlock.Append(")");
            }
            else if (Operator.ToLower() == "is null"
                || Operator.ToLower() == "is not null"
                || _Operator.ToLower() == string.Empty)
            {
                // SqlExpression carries the whole condition here, apart from the operator for null
                // tests. NOTDEFINED gives (expr  ), while NOTDEFINEDWITHVALUE appends the literal,
                // so an int value of 5 gives (expr  5).
                workBlock.Append(availConstr.SqlExpression);
                workBlock.Append(" " + Operator + " ");
                if (CompareOperator == EnumCompareOperator.NOTDEFINEDWITHVALUE)
                    workBlock.Append(ToSqlValue(Value, ConstraintConfig.ConstraintType));
            }
            else if (Operator.ToLower() == "&=")
            {
                // Value serves as both mask and expected result, so the test holds when all its
                // bits are set: Flags with value 4 gives ((Flags & 4 = 4)), with the outer
                // parentheses coming from the surrounding wrap.
                workBlock.Append("(");
                workBlock.Append(availConstr.SqlExpression)
                    .Append(" & ")
                    .Append(ToSqlValue(Value, ConstraintConfig.ConstraintType))
                    .Append(" = ")
                    .Append(ToSqlValue(Value, ConstraintConfig.ConstraintType));
                workBlock.Append(")");
            }
            else if (_CompareOperator == EnumCompareOperator.BETWEEN)
            {
                // Value comes first and SqlExpression supplies the range, so value 5 with
                // expression Low AND High gives (5 BETWEEN Low AND High). An expression that
                // already starts with BETWEEN (checked case-sensitively) follows after a single
                // space.
                workBlock.Append(ToSqlValue(Value, ConstraintConfig.ConstraintType));
                if (!string.IsNullOrEmpty(availConstr.SqlExpression) && !availConstr.SqlExpression.StartsWith("BETWEEN"))
                    workBlock.Append(" BETWEEN ");
                else
                    workBlock.Append(" ");
                workBlock.Append(availConstr.SqlExpression);
            }
            else if (Operator.ToLower() == "exists")
            {
                // SqlExpression is used as the EXISTS subquery, and Value does not take part.
                workBlock.Append(" EXISTS(");
                workBlock.Append(availConstr.SqlExpression);
                workBlock.Append(")");
            }
            else
            {
                // Ordinary comparison: the left side is SqlExpression unless a ConstraintDefEx
                // supplies a non-empty FieldSQL.
                string left = availConstr.SqlExpression;
                // переопределение доступа к полям строка + BLOB
                if (ConstraintConfig is BusinessConfig.ConstraintDefEx)
                {
                    // переопределение алиаса таблицы или выражения в добавленом запросе
                    BusinessConfig.ConstraintDefEx cdefEx = ConstraintConfig as BusinessConfig.ConstraintDefEx;
                    if (!string.IsNullOrEmpty(cdefEx.FieldSQL))
                    {
                        left =  cdefEx.FieldSQL;
                    }
                }
                // конвертирование типов для запросов типа:
                // Article.LongName = cast(PurchName as nvarchar(255))
                if ((Operator == "=" || Operator == "!=" || Operator == "<>") && ConstraintConfig.ConstraintType.ToLower() == "ntext")
                {
                    // SQL Server does not allow = or <> on ntext, so the column is cast to
                    // nvarchar(max) first.
                    left = "cast(" + left +" as nvarchar(max))";
                }

                // обработка случая для NULL значений в WhereClause
                if (Operator == "=" || Operator == "!=")
                    if (ConstraintConfig.IsTextConstraint())
                        if (Value == null || Value.ToString() == "")
                        {
                            // IsNull(AdvancedTable1.String, '')=''
                            left = "IsNull("+left+", '')";
                        }
                // By this point a null or empty text value compared with = has turned the left
                // side into IsNull(expr, ''), so rows holding NULL and rows holding an empty
                // string both match ''.
                workBlock.Append(left);

                // A NULL literal cannot be compared with = or <>, so those become IS NULL or IS
                // NOT NULL: an int constraint with a null Value and = gives (expr IS NULL ). Other
                // operators with NULL are emitted as written.
                string sqlValue = ToSqlValue(Value, ConstraintConfig.ConstraintType);
                if (sqlValue == "NULL" && Operator == "=")
                    workBlock.Append(" IS NULL ");
                else if (sqlValue == "NULL" && (Operator == "!=" || Operator == "<>"))
                    workBlock.Append(" IS NOT NULL ");
                else
                {
                    // Example: expression Article.Price, operator > and int value 10 give
                    // (Article.Price > 10).
                    workBlock.Append(" " + Operator + " ");
                    workBlock.Append(sqlValue);
                }
            }
            if (!availConstr.AsParameter || CompareOperator != EnumCompareOperator.NOTDEFINEDWITHVALUE)
                workBlock.Append(")");

            
            if (!string.IsNullOrEmpty(availConstr.SqlJoin)) // экспериментальный маркер для наложения rule на запрос
            {
                // Joins are kept on the root so that one list collects them for the whole tree;
                // the list is created on first use.
                FilterBindOperator root = FindRoot();
                if (root.WhereJoins == null)
                    root.WhereJoins = new List<string>();
                // A join is recorded only for an equality test on a constraint whose type is
                // exactly bit (case-sensitive) and whose Value is a boxed Int32 equal to 1; a bool
                // true or a string 1 does not qualify. The returned fragment is the same either
                // way.
                if (CompareOperator == EnumCompareOperator.ISEQUAL && ConstraintConfig.ConstraintType == "bit" && Value is Int32 && (Int32)Value == 1)
                    root.WhereJoins.Add(availConstr.SqlJoin);
            }

            // Each call adds one DictionaryEntry to the root's Parametres, keyed by @ plus the
            // constraint name, so repeated calls add repeated keys.
            if (availConstr.AsParameter)
            {
                FilterBindOperator root = FindRoot();
                if (root.Parametres == null)
                    root.Parametres = new ArrayList();
                DictionaryEntry de = new DictionaryEntry();
                de.Key = "@" + availConstr.Constraint;  //or SqlParameter for T-Sql procedure
                // Without UseSQLExpression, the parameter carries the whole rendered condition and
                // the method returns an empty string, so the condition appears only through the
                // parameter. With it, the parameter carries only the value literal and the
                // fragment is also returned.
                if (!availConstr.UseSQLExpression)
                    de.Value = workBlock.ToString();
                else
                {
                    // определение значения по вводным данным
                    string sqlValue = ToSqlValue(Value, ConstraintConfig.ConstraintType);
                    de.Value = sqlValue;
                }
                root.Parametres.Add(de);    // добавление параметров
                if (availConstr.UseSQLExpression == false)  
                    return string.Empty;    //nothing, return to execute parameter as rendered result
            }
            return workBlock.ToString();
        }

        /// <summary>
        /// Convert to sql expression tobbak for REVERSED AvailableWhereConstraints
        /// </summary>
        /// <param name="availConstr">Available info about construct condition in expression</param>
        /// <remarks>
        /// <![CDATA[Default CompareOperator: NOT DEFINED ]]>
        /// </remarks>
        private string ToDynSqlReverse(BusinessConfig.AvailableWhereConstraint availConstr)
        {
           // первого взгляда на оператор достаточно для вычисления SQL выражения из входящих параметров
            StringBuilder workBlock = new StringBuilder();
            // Counterpart of ToDynSql for Reverse entries, with the same branches. Ordinary
            // comparisons and BETWEEN put the value literal first and the expression second, and
            // the operator is not flipped, so > with value 10 and expression Article.Price gives
            // (10 > Article.Price).
            if (!availConstr.AsParameter || CompareOperator != EnumCompareOperator.NOTDEFINEDWITHVALUE)
                workBlock.Append("(");
            if (Operator == null)
                CompareOperator = EnumCompareOperator.NOTDEFINED;
            if (Operator.ToLower() == "contains")
            {
                workBlock.Append(" " + Operator + " ");
                workBlock.Append("(");
                workBlock.Append(availConstr.GetFullTextExpression());
                workBlock.Append(",");
                workBlock.Append(ToSqlValue(Value, ConstraintConfig.ConstraintType));
                workBlock.Append(",");
                workBlock.AppendFormat(" LANGUAGE '{0}'", _CurrentLanguageTerm.ToString());
                workBlock.Append(")");
                if (_CurrentLanguageTerm != EnumLanguageTerm.English)
                {
                    workBlock.Append(" OR");
                    workBlock.Append(" " + Operator + " ");
                    workBlock.Append("(");
                    workBlock.Append(availConstr.GetFullTextExpression());
                    workBlock.Append(",");
                    workBlock.Append(ToSqlValue(Value, ConstraintConfig.ConstraintType));
                    workBlock.Append(",");
                    workBlock.AppendFormat(" LANGUAGE '{0}'", EnumLanguageTerm.English.ToString());
                    workBlock.Append(")");
                }
            }
            else if (Operator.ToLower() == "freetext")
            {
                workBlock.Append(" " + Operator + " ");
                workBlock.Append("(");
                workBlock.Append(availConstr.GetFullTextExpression());
                workBlock.Append(",");
                workBlock.Append(ToSqlValue(Value, ConstraintConfig.ConstraintType));
                workBlock.Append(",");
                workBlock.AppendFormat(" LANGUAGE '{0}'", _CurrentLanguageTerm.ToString());
                workBlock.Append(")");
            }
            else if (Operator.ToLower() == "is null"
                || Operator.ToLower() == "is not null"
                || _Operator.ToLower() == string.Empty)
            {
                workBlock.Append(availConstr.SqlExpression);
                workBlock.Append(" " + Operator + " ");
                if (CompareOperator == EnumCompareOperator.NOTDEFINEDWITHVALUE)
                    workBlock.Append(ToSqlValue(Value, ConstraintConfig.ConstraintType));
            }
            else if (Operator.ToLower() == "&=")
            {
                workBlock.Append("(");
                workBlock.Append(availConstr.SqlExpression)
                    .Append(" & ")
                    .Append(ToSqlValue(Value, ConstraintConfig.ConstraintType))
                    .Append(" = ")
                    .Append(ToSqlValue(Value, ConstraintConfig.ConstraintType));
                workBlock.Append(")");
            }
            else
            {
                // Unlike the forward method, BETWEEN is handled inside this comparison branch,
                // after the NULL checks.
                if (Operator.ToLower() == "exists")
                {
                    workBlock.Append(" EXISTS(");
                    workBlock.Append(availConstr.SqlExpression);
                    workBlock.Append(")");
                }
                else
                {
                    string left = availConstr.SqlExpression;
                    // переопределение доступа к полям строка + BLOB
                    if (ConstraintConfig is BusinessConfig.ConstraintDefEx)
                    {
                        // переопределение алиаса таблицы или выражения в добавленом запросе
                        BusinessConfig.ConstraintDefEx cdefEx = ConstraintConfig as BusinessConfig.ConstraintDefEx;
                        if (!string.IsNullOrEmpty(cdefEx.FieldSQL))
                        {
                            left = cdefEx.FieldSQL;
                        }
                    }
                    // конвертирование типов для запросов типа:
                    // Article.LongName = cast(PurchName as nvarchar(255))
                    if ((Operator == "=" || Operator == "!=" || Operator == "<>") && ConstraintConfig.ConstraintType.ToLower() == "ntext")
                    {
                        left = "cast(" + left + " as nvarchar(max))";
                    }

                    // обработка случая для NULL значений в WhereClause
                    if (Operator == "=" || Operator == "!=")
                        if (ConstraintConfig.IsTextConstraint())
                            if (Value == null || Value.ToString() == "")
                            {
                                // IsNull(AdvancedTable1.String, '')=''
                                left = "IsNull(" + left + ", '')";
                            }

                    string sqlValue = ToSqlValue(Value, ConstraintConfig.ConstraintType);
                    // Even in reverse form, a NULL value with = or <> puts the expression first,
                    // as in (Article.Price IS NULL ).
                    if (sqlValue == "NULL" && Operator == "=")
                        workBlock.Append(left + " IS NULL ");
                    else if (sqlValue == "NULL" && (Operator == "!=" || Operator == "<>"))
                        workBlock.Append(left + " IS NOT NULL ");
                    else if (Operator.ToUpper() == "BETWEEN")
                    {
                        // Same layout as the forward BETWEEN, but the prefix test here ignores
                        // case and the keyword is taken from the stored operator text.
                        workBlock.Append(sqlValue);
                        if (!string.IsNullOrEmpty(left) && !left.ToLower().StartsWith("between"))
                            workBlock.Append(" " + Operator + " ");
                        else
                            workBlock.Append(" ");
                        workBlock.Append(left);
                    }
                    else
                    {
                        workBlock.Append(sqlValue);
                        workBlock.Append(" " + Operator + " ");
                        workBlock.Append(left);
                    }

                }
            }
            if (!availConstr.AsParameter || CompareOperator != EnumCompareOperator.NOTDEFINEDWITHVALUE)
                workBlock.Append(")");
            // Parameter registration follows the same rules as in ToDynSql: without
            // UseSQLExpression the caller receives an empty string.
            if (availConstr.AsParameter)
            {
                FilterBindOperator root = FindRoot();
                if (root.Parametres == null)
                    root.Parametres = new ArrayList();
                DictionaryEntry de = new DictionaryEntry();
                de.Key = "@" + availConstr.Constraint;  //or SqlParameter for T-Sql procedure
                if (!availConstr.UseSQLExpression)
                    de.Value = workBlock.ToString();
                else
                {
                    // определение значения по вводным данным
                    string sqlValue = ToSqlValue(Value, ConstraintConfig.ConstraintType);
                    de.Value = sqlValue;
                }
                root.Parametres.Add(de);    // добавление параметров
                if (availConstr.UseSQLExpression == false)
                    return string.Empty;    //nothing, return to execute parameter as rendered result
            }
            return workBlock.ToString();
        }
       

        #endregion

    }
}
