/*
 * Two operand kinds take part in evaluation: StringOperand works on text, and NullOperand stands
 * for a missing value. StringOperand methods accept only another StringOperand as the right side
 * and throw otherwise, and they return new operands instead of changing the left one. Equality and
 * inequality compare trimmed text without regard to case, while the ordering comparisons use
 * culture-sensitive CompareTo on untrimmed text. NullOperand sorts null below every value except
 * another null, and it gives zero from multiplication, division and modulo.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager
{
    /// <summary>
    /// Summary description for StringOperand.
    /// </summary>
    public class StringOperand : Operand
    {
        public StringOperand(object strToken) : base(strToken)
        {
            // Token text encodes parentheses as "&0028" and "&0029", and both are turned back into
            // "(" and ")", so "f&0028x&0029" becomes "f(x)". A null token stays null.
            _operandValue = _operandValue == null ? null : _operandValue.ToString().Replace("&0028", "(");
            _operandValue = _operandValue == null ? null : _operandValue.ToString().Replace("&0029", ")");
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public Operand Plus(Operand rs)
        {
            // This concatenates the two texts, so "ab" plus "cd" gives "abcd"; Convert.ToString
            // turns a null value into an empty string.
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.Plus : rs");

            StringOperand newOperand = new StringOperand(
                Convert.ToString(Value) + Convert.ToString(rs.Value));
            return newOperand;
        }

        public Operand Minus(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.Minus : rs");

            // Only the first occurrence of the right text is removed, so "abcab" minus "ab" gives
            // "cab". An empty right text is found at index 0 and removes nothing. When the right
            // text is absent the method returns null instead of an operand, so callers must handle
            // null.
            int index = Value.ToString().IndexOf(Convert.ToString(rs.Value));
            if (index > -1)
            {
                StringOperand newOperand = new StringOperand(
                    Value.ToString().Remove(index, rs.Value.ToString().Length));
                return newOperand;
            }
            else
                return null;
        }

        public object EqualTo(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.== : rs");

            // The texts are trimmed and compared without regard to case, so " Apple" equals
            // "apple".
            BoolOperand newOperand = new BoolOperand(
                String.Compare(Convert.ToString(Value).Trim(),
                Convert.ToString(rs.Value).Trim(), true) == 0);
            return newOperand;
        }

        public object NotEqualTo(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.!= : rs");

            BoolOperand newOperand = new BoolOperand(
                String.Compare(Convert.ToString(Value).Trim(),
                Convert.ToString(rs.Value).Trim(), true) != 0);
            return newOperand;
        }

        public object LessThan(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.< : rs");

            // CompareTo is culture-sensitive, case-sensitive and untrimmed, so "a" and "A" count
            // as equal under EqualTo but not here.
            BoolOperand newOperand = new BoolOperand(
                Value.ToString().CompareTo(rs.Value.ToString()) < 0 ? true : false);

            return newOperand;
        }

        public object LessThanOrEqualTo(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.<= : rs");

            // This is written as not-greater-than, so equal texts give True.
            BoolOperand newOperand = new BoolOperand(
                (Value.ToString().CompareTo(rs.Value.ToString()) > 0 ? false : true));

            return newOperand;
        }

        public object GreaterThan(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.> : rs");

            BoolOperand newOperand = new BoolOperand(
                Value.ToString().CompareTo(rs.Value.ToString()) > 0 ? true : false);

            return newOperand;
        }

        public object GreaterThanOrEqualTo(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.>= : rs");

            // This is written as not-less-than, so equal texts give True.
            BoolOperand newOperand = new BoolOperand(
                (Value.ToString().CompareTo(rs.Value.ToString()) < 0 ? false : true));

            return newOperand;
        }
    }

    /// <summary>
    /// Summary description for NullOperand.
    /// </summary>
    public class NullOperand : Operand
    {
        public NullOperand(object strToken)
            : base(strToken)
        {
        }

        public override string ToString()
        {
            return String.Empty;
        }

        public Operand Plus(Operand rs)
        {
            // Adding anything to null returns the right operand object itself, and null plus null
            // returns null rather than a NullOperand.
            if (!(rs is NullOperand))
                return rs;
            else
                return null;
        }

        public Operand Minus(Operand rs)
        {
            // The right operand is returned unchanged, so null minus 5 yields the operand 5.
            if (!(rs is NullOperand))
                return rs;
            else
                return null;
        }

        public Operand Multiply(Operand rs)
        {
            // Whatever the right side is, a null left side gives a new DigitOperand of zero.
            return new DigitOperand(0d);
        }

        public Operand Divide(Operand rs)
        {
            return new DigitOperand(0d);
        }

        public Operand Modulo(Operand rs)
        {
            return new DigitOperand(0d);
        }

        public object EqualTo(Operand rs)
        {
            // Null equals only another NullOperand.
            return new BoolOperand((rs is NullOperand) ? true : false);
        }

        public object NotEqualTo(Operand rs)
        {
            return new BoolOperand((rs is NullOperand) ? false : true);
        }

        public object LessThan(Operand rs)
        {
            // Null sorts below every non-null operand, so null < 5 is True and null < null is
            // False.
            return new BoolOperand((rs is NullOperand) ? false : true);
        }

        public object LessThanOrEqualTo(Operand rs)
        {
            // Null is less than or equal to everything, including another null.
            return new BoolOperand(true);
        }

        public object GreaterThan(Operand rs)
        {
            return new BoolOperand(false);
        }

        public object GreaterThanOrEqualTo(Operand rs)
        {
            // This is True only when both sides are null, because null is never greater than a
            // value.
            return new BoolOperand((rs is NullOperand) ? true : false);
        }
    }
}
