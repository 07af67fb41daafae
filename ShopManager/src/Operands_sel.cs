/*
 * Turns raw parser tokens into typed operands and converts values to requested types.
 * CreateOperand chooses the operand class from the token's runtime type, or from its content when
 * the token is text. It applies any pending unary sign recorded in a shared ParserContext and then
 * clears that flag, so the sign affects only one token. True, false, zero and one reuse shared
 * instances. ConvertToType parses text into a double or a bool and otherwise returns the text, and
 * JoinOperands concatenates two operands' texts into a StringOperand.
 */
using System;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager
{
    /// <summary>
    /// A flag set here is consumed and cleared by the next CreateOperand call that reaches a number
    /// or non-empty text token; bool, null and empty tokens leave it set.
    /// </summary>
    internal class ParserContext
    {
        public bool TokenIsPositive;
        public bool TokenIsNegative;

        public ParserContext()
        { }
    }

    internal class OperandProvider
    {
        /// <summary>
        /// Returns an operand of
        /// appropriate type
        /// </summary>
        /// <param name="objToken"></param>
        /// <returns></returns>
        public static Operand CreateOperand(object objToken, IBaseShopManager shopManager, ParserContext parserContext)
        {
            Operand returnValue = null;
            if (objToken != null)
            {
                // Bool tokens map to the shared TrueOperand or FalseOperand and leave any pending
                // sign flag untouched.
                if (objToken is bool)
                {
                    if ((bool)objToken == true)
                        return BoolOperand.TrueOperand;
                    else
                        return BoolOperand.FalseOperand;
                }
                else if (objToken is double)
                {
                    double tokenValDouble = (double)objToken;
                    // A pending minus negates the value once, so token 5 with TokenIsNegative set
                    // gives -5 and clears the flag. A pending plus does not change a number and is
                    // only cleared.
                    if (parserContext.TokenIsNegative)
                    {
                        tokenValDouble = -tokenValDouble;
                        parserContext.TokenIsNegative = false;
                    }
                    if (parserContext.TokenIsPositive)
                    {
                        parserContext.TokenIsPositive = false;
                    }

                    // Zero and one reuse shared instances, and -0 compares equal to 0, so it also
                    // gets ZeroOperand.
                    if (tokenValDouble == 0)
                        return DigitOperand.ZeroOperand;
                    else if (tokenValDouble == 1)
                        return DigitOperand.OneOperand;
                    else
                        return new DigitOperand(tokenValDouble);
                }
                else if (objToken is int)
                {
                    // Integers follow the same path after being widened to double, so token 3
                    // becomes a DigitOperand holding 3.0.
                    double tokenValDouble = Convert.ToDouble(objToken);
                    if (parserContext.TokenIsNegative)
                    {
                        tokenValDouble = -tokenValDouble;
                        parserContext.TokenIsNegative = false;
                    }
                    if (parserContext.TokenIsPositive)
                    {
                        parserContext.TokenIsPositive = false;
                    }

                    if (tokenValDouble == 0)
                        return DigitOperand.ZeroOperand;
                    else if (tokenValDouble == 1)
                        return DigitOperand.OneOperand;
                    else
                        return new DigitOperand(tokenValDouble);
                }

                string tokenVal;

                // Any other token that is not a string is handled through its ToString text.
                if (!(objToken is string))
                {
                    tokenVal = objToken.ToString();
                }
                else
                    tokenVal = (string)objToken;

                // Empty text returns before sign handling, so a pending sign flag stays set for
                // the next token.
                if (tokenVal == string.Empty)
                    return new StringOperand(tokenVal);

                // For text the sign is kept as a prefix, so "5" with TokenIsNegative becomes "-5"
                // before the digit test. If both flags are set, the result is "+-5".
                if (parserContext.TokenIsNegative)
                {
                    tokenVal = "-" + tokenVal;
                    parserContext.TokenIsNegative = false;
                }
                if (parserContext.TokenIsPositive)
                {
                    tokenVal = "+" + tokenVal;
                    parserContext.TokenIsPositive = false;
                }

                // Only the exact texts "0" and "1" reuse the shared instances; any other text that
                // passes Parser.isDigit builds a new DigitOperand from the string.
                if (Parser.isDigit(tokenVal, shopManager))
                {
                    if (tokenVal == "0")
                        returnValue = DigitOperand.ZeroOperand;
                    else if (tokenVal == "1")
                        returnValue = DigitOperand.OneOperand;
                    else
                        returnValue = new DigitOperand(tokenVal);
                }
                else if (String.Compare(tokenVal, "true", true) == 0)
                {
                    returnValue = BoolOperand.TrueOperand;
                }
                else if (String.Compare(tokenVal, "false", true) == 0)
                {
                    returnValue = BoolOperand.FalseOperand;
                }
                else
                    returnValue = new StringOperand(tokenVal);
            }
            else
                returnValue = new NullOperand(objToken);

            return returnValue;
        }

        /// <summary>
        /// The token is wrapped without any type detection, so its text is only ever combined and
        /// never evaluated.
        /// </summary>
        public static Operand CreateNOOPOperand(object objToken)
        {
            return new NOOPOperand(objToken);
        }

        /// <summary>
        /// Returns a value of appropriate type from
        /// the provided value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object ConvertToType(object value, Type type)
        {
            // value must not be null, because ToString is called before any type check.
            string valueStr = value.ToString();
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Double:
                    double valDbl;
                    if (!double.TryParse(valueStr, out valDbl))
                    {
                        // When direct parsing fails, every '.' is replaced by ',' if the first '.'
                        // is not the leading character, and one pair of matching double or single
                        // quotes is stripped. For example, "'3.5'" becomes "3,5" before parsing
                        // again.
                        if (valueStr.IndexOf('.') > 0)
                        {
                            valueStr = valueStr.Replace('.', ',');
                        }
                        if (valueStr.StartsWith("\"") && valueStr.EndsWith("\""))
                            valueStr = valueStr.Substring(1, valueStr.Length - 2);
                        else if (valueStr.StartsWith("'") && valueStr.EndsWith("'"))
                            valueStr = valueStr.Substring(1, valueStr.Length - 2);
                        // If this parse also fails, TryParse sets the value to 0, so unparsable
                        // text converts to 0.0.
                        double.TryParse(valueStr, out valDbl);
                    }
                    return valDbl;
                case TypeCode.Boolean:
                    bool valBool;
                    // bool.TryParse accepts "true" or "false" in any case, and any other text
                    // gives false.
                    bool.TryParse(valueStr, out valBool);
                    return valBool;
                default:
                    // Every other target type receives the text itself rather than a converted
                    // value.
                    return valueStr;
            }
        }

        internal static Operand JoinOperands(Operand oprnd1, Operand oprnd2)
        {
            // The two texts are joined with no separator, so "ab" and "12" give "ab12". The
            // StringOperand constructor also turns "&0028" and "&0029" back into parentheses.
            return new StringOperand(oprnd1.Value.ToString() + oprnd2.Value.ToString());
        }
    }
}
