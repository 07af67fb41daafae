/*
 * An operand that never computes anything. Each arithmetic and ordering method returns a new
 * NOOPOperand whose value is the text of both sides joined by the operator symbol, so the
 * expression is rebuilt as a string instead of being evaluated. Equality and inequality against an
 * empty right side are the exception: they return a BoolOperand that tests whether the left side
 * is empty. AND and OR drop a side whose text is the identity value, which keeps chained
 * conditions short.
 */
using System;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager
{
    /// <summary>
    /// Summary description for NOOPOperand.
    /// </summary>
    public class NOOPOperand : Operand
    {
        public NOOPOperand(object strToken) : base(strToken)
        {
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public Operand Plus(Operand rs)
        {
            // Example: left "a" and right "b" give the text "a + b", and no numeric conversion is
            // attempted.
            return new NOOPOperand(Value.ToString() + " + " + rs.Value.ToString());
        }

        public Operand Minus(Operand rs)
        {
            return new NOOPOperand(Value.ToString() + " - " + rs.Value.ToString());
        }

        public Operand Multiply(Operand rs)
        {
            return new NOOPOperand(Value.ToString() + " * " + rs.Value.ToString());
        }

        public Operand Divide(Operand rs)
        {
            return new NOOPOperand(Value.ToString() + " / " + rs.Value.ToString());
        }

        public Operand Modulo(Operand rs)
        {
            return new NOOPOperand(Value.ToString() + " % " + rs.Value.ToString());
        }

        public object EqualTo(Operand rs)
        {
            // An empty right side turns the test into an emptiness check on the left, so left ""
            // gives True and left "x" gives False. Any other right side yields text such as "x =
            // y".
            if (rs.Value.ToString() == string.Empty)
                return new BoolOperand(Value.ToString() == string.Empty);
            else
                return new NOOPOperand(Value.ToString() + " = " + rs.Value.ToString());
        }

        public object NotEqualTo(Operand rs)
        {
            // This mirrors EqualTo. With an empty right side, left "x" gives True; otherwise the
            // result is text such as "x <> y".
            if (rs.Value.ToString() == string.Empty)
                return new BoolOperand(Value.ToString() != string.Empty);
            else
                return new NOOPOperand(Value.ToString() + " <> " + rs.Value.ToString());
        }

        public object LessThan(Operand rs)
        {
            // Ordering comparisons are never evaluated either, so left "a" and right "b" give the
            // text "a < b".
            return new NOOPOperand(Value.ToString() + " < " + rs.Value.ToString());
        }

        public object LessThanOrEqualTo(Operand rs)
        {
            return new NOOPOperand(Value.ToString() + " <= " + rs.Value.ToString());
        }

        public object GreaterThan(Operand rs)
        {
            return new NOOPOperand(Value.ToString() + " > " + rs.Value.ToString());
        }

        public object GreaterThanOrEqualTo(Operand rs)
        {
            return new NOOPOperand(Value.ToString() + " >= " + rs.Value.ToString());
        }

        /// <summary>
        /// A side equal to "True" drops out, so only the other side is kept. Otherwise the left
        /// side is put in parentheses and joined with " &amp;&amp; ". The right side is also
        /// bracketed.
        /// </summary>
        public Operand AND(Operand rs)
        {
            string value = String.Empty;
            // Example: left "True" with right "x" yields "x", and left "a" with right "b" yields
            // "(a) && (b)".
            if (StringValue == "True")
                value = rs.Value.ToString();
            else if (rs.StringValue == "True")
                value = StringValue;
            else
                value = "(" + StringValue + ")" + " && " + "(" + rs.StringValue + ")";
            return new NOOPOperand(value);
        }

        public Operand OR(Operand rs)
        {
            string value = String.Empty;
            // False is the identity of OR, so left "False" with right "x" yields "x", and left "x"
            // with right "False" also yields "x".
            if (StringValue == "False")
                value = rs.Value.ToString();
            else if (rs.StringValue == "False")
                value = StringValue;
            else
                value = "(" + StringValue + ")" + " || " + rs.StringValue;
            return new NOOPOperand(value);
        }
    }
}
