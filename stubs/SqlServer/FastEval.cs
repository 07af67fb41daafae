// Stand-in for Microsoft SQL Server: evaluation of the simple expressions of procedure code
// (variables, literals, arithmetic, comparisons) without a round trip through SQLite, so that
// WHILE loops and cursor loops run at a usable speed. Anything else goes through SQLite.
using System;
using System.Globalization;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
	sealed partial class Session
	{
		bool TryFast(ScalarExpression expression, Frame frame, out object value, out SqlType type)
		{
			value = null;
			type = null;
			switch (expression)
			{
				case IntegerLiteral integer:
				{
					long l;
					if (!long.TryParse(integer.Value, NumberStyles.None, CultureInfo.InvariantCulture, out l))
						return false;
					value = l;
					type = SqlType.OfValue(l);
					return true;
				}
				case StringLiteral text:
					value = text.Value;
					type = new SqlType(text.IsNational ? SqlKind.NVarChar : SqlKind.VarChar, Math.Max(1, text.Value.Length));
					return true;
				case NullLiteral _:
					return true;
				case VariableReference variable:
				{
					Variable v;
					if (!frame.Variables.TryGetValue(variable.Name, out v) || v.Table != null)
						return false;
					value = v.Value;
					type = v.Type;
					return true;
				}
				case GlobalVariableExpression global:
					switch (global.Name.ToUpperInvariant())
					{
						case "@@FETCH_STATUS": case "@@ROWCOUNT": case "@@ERROR": case "@@TRANCOUNT": case "@@NESTLEVEL":
							value = GlobalVariable(global.Name, frame);
							type = SqlType.Int;
							return true;
					}
					return false;
				case ParenthesisExpression parenthesis:
					return TryFast(parenthesis.Expression, frame, out value, out type);
				case UnaryExpression unary:
				{
					if (unary.UnaryExpressionType == UnaryExpressionType.BitwiseNot || !TryFast(unary.Expression, frame, out value, out type) || !IsNumber(value))
						return false;
					if (unary.UnaryExpressionType == UnaryExpressionType.Negative && value != null)
						value = Functions.Arithmetic('-', 0L, value);
					return true;
				}
				case BinaryExpression binary:
				{
					object a, b;
					SqlType ta, tb;
					if (!TryFast(binary.FirstExpression, frame, out a, out ta) || !TryFast(binary.SecondExpression, frame, out b, out tb))
						return false;
					if (!Plain(a) || !Plain(b) || ta == null || tb == null)
						return false;
					char op;
					switch (binary.BinaryExpressionType)
					{
						case BinaryExpressionType.Add: op = '+'; break;
						case BinaryExpressionType.Subtract: op = '-'; break;
						case BinaryExpressionType.Multiply: op = '*'; break;
						case BinaryExpressionType.Divide: op = '/'; break;
						case BinaryExpressionType.Modulo: op = '%'; break;
						default: return false;
					}
					if (ta.IsString && tb.IsString)
					{
						if (op != '+')
							return false;
						// Every concatenation of two strings is typed as NVarCharMax or as a
						// varchar of length -1, while SQL Server gives the result a length that is
						// the sum of the two operand lengths.
						type = ta.IsUnicode || tb.IsUnicode ? SqlType.NVarCharMax : new SqlType(SqlKind.VarChar, -1);
						value = a == null || b == null ? null : (string)a + (string)b;
						return true;
					}
					if (!ta.IsNumeric || !tb.IsNumeric)
						return false;
					type = SqlType.Higher(ta, tb);
					if (type.Kind == SqlKind.Bit) type = SqlType.Int;
					value = Functions.Arithmetic(op, a, b);
					if (value != null)
						value = type.Convert(value);
					return true;
				}
				case CastCall cast:
				{
					object inner;
					SqlType innerType;
					if (!TryFast(cast.Parameter, frame, out inner, out innerType) || !Plain(inner))
						return false;
					type = SqlType.FromReference(cast.DataType);
					ParameterizedDataTypeReference parameterized = cast.DataType as ParameterizedDataTypeReference;
					if ((type.IsString || type.IsBinary) && type.Length > 0 && (parameterized == null || parameterized.Parameters.Count == 0))
						type = new SqlType(type.Kind, 30);
					value = type.Convert(inner);
					return true;
				}
			}
			return false;
		}

		static bool Plain(object v)
		{
			return v == null || v is long || v is string || v is decimal || v is double || v is bool;
		}

		static bool IsNumber(object v)
		{
			return v == null || v is long || v is decimal || v is double;
		}

		/// <summary>A condition of simple operands; null when it is unknown (a NULL involved).</summary>
		bool TryFastBool(BooleanExpression expression, Frame frame, out bool? result)
		{
			result = null;
			switch (expression)
			{
				case BooleanParenthesisExpression parenthesis:
					return TryFastBool(parenthesis.Expression, frame, out result);
				case BooleanNotExpression not:
				{
					if (!TryFastBool(not.Expression, frame, out result))
						return false;
					if (result.HasValue) result = !result.Value;
					return true;
				}
				case BooleanBinaryExpression binary:
				{
					bool? a, b;
					if (!TryFastBool(binary.FirstExpression, frame, out a) || !TryFastBool(binary.SecondExpression, frame, out b))
						return false;
					if (binary.BinaryExpressionType == BooleanBinaryExpressionType.And)
						result = a == false || b == false ? false : a == true && b == true ? true : (bool?)null;
					else
						result = a == true || b == true ? true : a == false && b == false ? false : (bool?)null;
					return true;
				}
				case BooleanIsNullExpression isNull:
				{
					object v;
					SqlType t;
					if (!TryFast(isNull.Expression, frame, out v, out t))
						return false;
					result = (v == null) != isNull.IsNot;
					return true;
				}
				case BooleanComparisonExpression comparison:
				{
					object a, b;
					SqlType ta, tb;
					if (!TryFast(comparison.FirstExpression, frame, out a, out ta) || !TryFast(comparison.SecondExpression, frame, out b, out tb))
						return false;
					if (!Plain(a) || !Plain(b))
						return false;
					if (a == null || b == null)
						return true;
					int? order = CompareValues(a, b);
					if (order == null)
						return false;
					int c = order.Value;
					switch (comparison.ComparisonType)
					{
						case BooleanComparisonType.Equals: result = c == 0; break;
						case BooleanComparisonType.NotEqualToBrackets: case BooleanComparisonType.NotEqualToExclamation: result = c != 0; break;
						case BooleanComparisonType.GreaterThan: result = c > 0; break;
						case BooleanComparisonType.LessThan: result = c < 0; break;
						case BooleanComparisonType.GreaterThanOrEqualTo: case BooleanComparisonType.NotLessThan: result = c >= 0; break;
						case BooleanComparisonType.LessThanOrEqualTo: case BooleanComparisonType.NotGreaterThan: result = c <= 0; break;
						default: return false;
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>Order of two values as T-SQL compares them (text case-insensitive, trailing spaces ignored).</summary>
		static int? CompareValues(object a, object b)
		{
			if (a is bool) a = (bool)a ? 1L : 0L;
			if (b is bool) b = (bool)b ? 1L : 0L;
			// Text is always compared case-insensitively and ordered by code point after case
			// folding, while SQL Server follows the collation in force, so a case-sensitive
			// collation, or the ordering of punctuation and accented letters, can give a different
			// result here.
			if (a is string && b is string)
				return string.Compare(((string)a).TrimEnd(' '), ((string)b).TrimEnd(' '), StringComparison.OrdinalIgnoreCase);
			if (a is string || b is string)
				return null;
			if (a is long && b is long)
				return ((long)a).CompareTo((long)b);
			if (a is double || b is double)
				return Convert.ToDouble(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(b, CultureInfo.InvariantCulture));
			return Convert.ToDecimal(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(b, CultureInfo.InvariantCulture));
		}
	}
}
