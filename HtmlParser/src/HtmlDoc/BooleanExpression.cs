/*
 * Splits boolean and comparison expressions held as plain strings into their parts.
 * SplitByOperator drives the boolean split by calling getNextPart repeatedly and passing the
 * operator found so far by ref. getNextPart uses getNextPosition to skip quoted text and balanced
 * brackets, and uses the two operator matchers to find where a part ends. The first operator found
 * fixes the operator for the whole split, and a later different operator leaves the remainder as
 * one last part. Split2ArgsByCompareOperator stands apart: it is a static single-pass character
 * state machine that separates a comparison into left argument, operator and right argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    class BooleanExpression
    {
        /// <summary>
        /// Returns the index just past the element that starts at startPos, and changes context as
        /// it goes. In quoted mode this is the index after the closing context.quot, or
        /// value.Length if the quote never closes, and the context goes back to normal. In normal
        /// mode a top-level space gives startPos + 1 and a top-level quote switches to quoted mode.
        /// Anything else is scanned for brackets. startPos must lie inside value, because
        /// value[startPos] is read unchecked in normal mode.
        /// </summary>
        private int getNextPosition(String value, int startPos, ExpressionContext context)
        {
            if (context.type == ContextType.quotedValue)
            {
                // hledej do konce uvozovky
                int pos = value.IndexOf(context.quot, startPos);
                // If the closing quote is missing, the end of the string is returned.
                if (pos < 0)
                    pos = value.Length - 1;
                context.type = ContextType.normal;
                // vrat pozici o 1 vic
                return pos + 1;
            }
            else
            {
                char ch = value[startPos];
                if (ch == ' ' && context.openedBrackets == 0)
                {
                    // vratit pozici o +1
                    return startPos + 1;
                }
                if ((ch == '"' || ch == '\'') && context.openedBrackets == 0)
                {
                    // jedna se o implicitni retezec
                    context.type = ContextType.quotedValue;
                    context.quot = ch;
                    // posun pocatek na 'dovnitr uvozovky
                    int newStart = startPos + 1;
                    // Recursing with the quoted context finds the matching quote, so the whole
                    // quoted literal counts as one element.
                    return getNextPosition(value, newStart, context);
                }
                // getNextPart starts this with openedBrackets at 1 and startPos just after '(', so
                // the loop finds the matching ')'. For "(a(b))c" scanned from index 1, the depth
                // goes 1, 2, 1, 0 and the result is 6, the index of 'c'. Quote characters are not
                // special inside this loop.
                for (int iPos = startPos; iPos < value.Length; iPos++)
                {
                    char actCh = value[iPos];
                    
                    if (actCh == '(')
                    {
                        // pokud je zavorka, pak si to pamatuj
                        context.openedBrackets++;
                        continue;
                    }
                    if (actCh == ')')
                    {
                        context.openedBrackets--;
                        // ukonci tento element 
                        if (context.openedBrackets == 0)
                            return iPos + 1;
                    }
                }
                // -1 means the brackets never balanced; getNextPart replaces it with value.Length.
                return -1; 
            }
        }

        private int getOpPosition(string value, int startPos)
        { 
            return -1;
        }

        /// <summary>
        /// Maps the trimmed operator text from the matchers to an enum value. The empty string and
        /// any unrecognised text both give AND, so only "or" and "||" yield OR.
        /// </summary>
        private BooleanOperator strToOperator(string value)
        {
            switch (value)
            {
                case "":
                case "and":
                case "&&":
                    return BooleanOperator.AND;
                case "or":
                case "||":
                    return BooleanOperator.OR;
            }
            return BooleanOperator.AND; // defaultni operator
        }

        /// <summary>
        /// Returns the next operand starting at startPos and sets nextPos to where the following
        /// call should begin. op is shared across calls through ref: while it is null it takes the
        /// first operator found. Once it is set, a different operator ends the split by returning
        /// the rest of the string with nextPos at value.Length. For example, "a and b or c" yields
        /// "a" with op AND, then "b or c" as the final part.
        /// </summary>
        private string getNextPart(string value, int startPos, out int nextPos, ref BooleanOperator? op)
        {
            int endPos = 0;
            
            // A part that opens with '(' runs to its matching ')', and an operator is looked for
            // directly after that bracket.
            if (value[startPos] == '(')
            {
                ExpressionContext context = new ExpressionContext();
                context.openedBrackets++;
                // jdi za zavorku
                endPos = getNextPosition(value, startPos + 1, context);
                if (endPos < 0)
                    endPos = value.Length;
                nextPos = endPos + 1;
                // E: jsem za zavorkou, zkontroluj, jet tam neni nejaky operator
                int operatorLen;
                BooleanOperator? operatorAfter = getOperatorAfterBracket(value, endPos, out operatorLen);
                if (operatorAfter != null)
                {
                    // mam operator
                    nextPos = endPos + operatorLen;
                    // Substring(startPos + 1, endPos - startPos - 2) is the text between the
                    // brackets. For "(a)and b", ')' is at 2 and endPos is 3, so the part is "a";
                    // "and " has length 4, so nextPos is 7, at 'b'.
                    if (op == null)
                    {
                        // jakej operator je v tehle casti ?
                        op = operatorAfter.Value;
                        // fixed bug [StartPosition, Length]
                        return value.Substring(startPos + 1, endPos - startPos - 1 - 1);
                    }
                    else
                    {
                        // mam operator, at je ten kde je
                        if (op == operatorAfter)
                        {
                            // fixed bug [StartPosition, Length]
                            return value.Substring(startPos + 1, endPos - startPos - 1 - 1);
                        }
                        // tady operator nesedi
                        nextPos = value.Length;
                        // The operator differs from the one fixed earlier, so everything from the
                        // bracket onward becomes the last part.
                        return value.Substring(startPos);
                    }
                }
                // nemam operator, jsem na konci zavorky, vratim zavorku jako celek
                return value.Substring(startPos);
            }
            else // Beginning of expression is meaning string value or number value or identificator value. 
                 // it ends with operator after white space  or  with operator directly or end of string
            {
                // jsem na prvnim znaku vyrazu, projdu cely vyraz a hledam prvni operator
                for (int iPos = startPos; iPos < value.Length; iPos++)
                {
                    // pokud jsou tam uvozovky jdi za ne
                    if (value[iPos] == '\'' || value[iPos] == '"')
                    {
                        // Quoted text is skipped whole, so operator words inside quotes do not
                        // split it. In "'x and y' or z", iPos jumps to 9, just past the closing
                        // quote, and the operator check below runs there before the loop
                        // increments.
                        ExpressionContext context = new ExpressionContext();
                        context.quot = value[iPos];
                        context.type = ContextType.quotedValue;
                        iPos = getNextPosition(value, iPos + 1, context);
                    }

                    int operatorLen;
                    // Word operators are matched with their surrounding spaces. "a and b" splits
                    // at index 1 on " and " (length 5), returning "a" with nextPos 6, while "a&&b"
                    // splits on "&&" with no spaces.
                    BooleanOperator? operatorAtPos = getOperatorOnPosition(value, iPos, out operatorLen);
                    if (operatorAtPos != null)
                    {
                        // mam operator
                        nextPos = iPos + operatorLen;
                        // poprve nalezenej operator, ulozim si ho pro dalsi zpracovani a restartuji zpracovani s planovanou pozici
                        if (op == null)
                        {
                            op = operatorAtPos;
                            return value.Substring(startPos, iPos - startPos);
                        }
                        else
                        {
                            // mam operator, at je ten kde je
                            if (op == operatorAtPos)
                            {
                                return value.Substring(startPos, iPos - startPos);
                            }
                            // tady operator nesedi
                            nextPos = value.Length;
                            return value.Substring(startPos);
                        }
                    }
                }
                // nemam operator
                nextPos = value.Length;
                // No operator remains, so the rest of the string is the last part and nextPos at
                // value.Length ends the loop in SplitByOperator.
                return value.Substring(startPos);
            }
        }

        /// <summary>
        /// Tests each pattern, in array order, for an exact match at startPos and returns the first
        /// hit, with operatorLen set to how far the caller should advance. The strict &gt; test
        /// matches a pattern only when at least one character follows it, so an operator at the
        /// very end of value is not found.
        /// </summary>
        private BooleanOperator? getOperatorOnPosition(string value, int startPos, out int operatorLen)
        {
            operatorLen = 0;
            
            // For the ")and" forms, operatorLen still counts the ')'. For the " and(" forms, the
            // '(' is taken off operatorLen, so the next part starts on the bracket and is parsed
            // as a bracketed part.
            string[] ops = new string[] {" and ", " or ", "&&", "||", ")and", ")or", " and(", " or(", " &&", ")&&" };
            foreach (string op in ops)
            {
                if ((value.Length > startPos + op.Length))
                {
                    string subString = value.Substring(startPos, op.Length);
                    if (subString == op)
                    {
                        operatorLen = op.Length;
                        
                        if (subString.StartsWith(")"))
                            subString = subString.Substring(1);
                        if (subString.EndsWith("("))
                        {
                            subString = subString.Substring(0, subString.Length - 1);
                            operatorLen = operatorLen - 1; // preskocim zavorku
                        }

                        return strToOperator(subString.Trim());
                    }
                }
            }
            return null;
        }

        // bez zavorek nahore a dole
        private BooleanOperator? getOperatorAfterBracket(string value, int startPos, out int operatorLen)
        {
            // Works like getOperatorOnPosition, but with patterns for text that follows a ')'
            // directly, so word operators need no leading space: "(a)and b" matches "and " at
            // index 3. The same strict length test applies, and a trailing '(' is again left for
            // the next part.
            operatorLen = 0;

            string[] ops = new string[] { "and ", "or ", "&&", "||", "and(", "or(", "and(", " and(", " and ", " or ", " or(" };
            foreach (string op in ops)
            {
                if ((value.Length > startPos + op.Length))
                {
                    string subString = value.Substring(startPos, op.Length);
                    if (subString == op)
                    {
                        operatorLen = op.Length;

                        if (subString.StartsWith(")"))
                            subString = subString.Substring(1);
                        if (subString.EndsWith("("))
                        {
                            subString = subString.Substring(0, subString.Length - 1);
                            operatorLen = operatorLen - 1; // preskocim zavorku
                        }

                        return strToOperator(subString.Trim());
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// rozdeli podle logickeho operatoru, vypouzi ten prvni ktery najde, ostatni ignoruje
        /// </summary>
        /// <param name="value"></param>
        /// <param name="foundOperator"></param>
        /// <returns></returns>
        public string[] SplitByOperator(string value, out BooleanOperator foundOperator)
        {
            // With no operator anywhere, the whole string comes back as one part and AND is
            // reported.
            foundOperator = BooleanOperator.AND; // at vrati alespon neco pokud by snad neprisel zadnej operator, to by nemelo nastat, ale...
            int nextPos = 0;
            
            List<string> list = new List<string>();
            BooleanOperator? op = null;
            // Each pass consumes one part, and the loop ends once nextPos reaches or passes the
            // end. value must be non-empty, because getNextPart reads value[startPos] before any
            // length check.
            while (true)
            {
                int nextStringPointer;
                string tmpItem = getNextPart(value, nextPos, out nextStringPointer, ref op);
                nextPos = nextStringPointer;
                if(op != null)
                    foundOperator = op.Value;
                // ignore empty
                if(!string.IsNullOrEmpty(tmpItem))
                    list.Add(tmpItem);
                if (nextStringPointer >= value.Length)
                {
                    break;
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Splits a comparison such as "a == b" into arg1 "a", op "==" and arg2 "b" in one pass,
        /// moving through phases flagged by isArg1, isOp and isArg2. An unprotected '=', '&lt;',
        /// '&gt;', '!' or whitespace ends arg1. Letters in the operator phase are collected as
        /// well, so "x like 5" gives op "like". The bracketing and quote flags choose, per
        /// argument, whether brackets and quotes protect operator characters inside it, and the
        /// quote characters stay in the arguments.
        /// </summary>
        public static void Split2ArgsByCompareOperator(string value, bool useBracketingInArg1, bool useBracketingInArg2, bool useQuotesInArg1, bool useQuotesInArg2,
            out string arg1, out string arg2, out string op)
        {

            arg1 = string.Empty;
            arg2 = string.Empty;
            op = string.Empty;
            bool isQuoted = false;
            bool isArg2Quoted = false;
            bool isArg1 = true;
            bool isOp = false;
            bool isArg2 = false;
            int openSquareBracket = 0;
            int openRoundBracket = 0;
            char openSquareBracketChar = '[';
            char closeSquareBracketChar = ']';
            char openRoundBracketChar = '(';
            char closeRoundBracketChar = ')';
            bool isQuotedInValue = false;
            char openbracket = '\0';
            char prevChar = '\0';

                for (int iLoop = 0; iLoop < value.Length; iLoop++)
                {
                    char actualChar = value[iLoop];

                    if (!isQuotedInValue)
                    {
                        // While a bracket is open these characters count as argument text. With
                        // bracketing on for arg1, "f(a = b) = c" keeps "f(a = b)" as arg1 and "c"
                        // as arg2.
                        if (((actualChar == '=') || (actualChar == '<') || (actualChar == '>') || (actualChar == '!') ||
                            (Functions.isWhiteSpace(actualChar)))
                            &&
                            ((openSquareBracket <= 0) && (openRoundBracket <= 0)))
                        {
                            // znak operatoru nebo mezera
                            if (isArg1)
                            {
                                isArg1 = false;
                                isOp = true;
                                if (!Functions.isWhiteSpace(actualChar))
                                    op += actualChar;
                            }
                            else
                            {
                                // In the operator phase, an operator character extends op and
                                // switches to arg2. A space switches to arg2 only when it follows
                                // a non-space, so a run of spaces before the operator is absorbed.
                                if (isOp)
                                {
                                    if (!Functions.isWhiteSpace(actualChar))
                                    {
                                        op += actualChar;
                                        isArg2 = true;
                                        isOp = false;
                                    }
                                    else
                                    {
                                        if (!Functions.isWhiteSpace(prevChar))
                                        {
                                            isArg2 = true;
                                            isOp = false;
                                        }
                                    }
                                }
                                else
                                {
                                    //zacatek uvozovek
                                    if (useQuotesInArg2 && (actualChar == '\'' || actualChar == '\"'))
                                    {
                                        openbracket = actualChar;
                                        isQuotedInValue = true;
                                    }
                                    else if (arg2.Length == 0 && !Functions.isWhiteSpace(actualChar))
                                    {
                                        // Operator characters that come after the switch but
                                        // before arg2 has text still belong to op, which gives
                                        // "==" or "<=". Once arg2 has text, such characters are
                                        // dropped.
                                        op += actualChar;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // There is not operator
                            if (isArg1 || isArg2)
                            {
                                if (isArg1)
                                    arg1 += actualChar;
                                else
                                    arg2 += actualChar;
                                bool useBracketing = useBracketingInArg1;
                                bool useQuotes = useQuotesInArg1;
                                if (isArg2)
                                {
                                    useQuotes = useQuotesInArg2;
                                    useBracketing = useBracketingInArg2;
                                }

                                // zacatek uvozovek
                                if (useQuotes && (actualChar == '\"' || actualChar == '\''))
                                {
                                    isQuotedInValue = true;
                                    openbracket = actualChar;
                                }

                                // zacatek bracketu
                                if (useBracketing && actualChar == openSquareBracketChar)
                                {
                                    openSquareBracket++;
                                }
                                if (useBracketing && actualChar == openRoundBracketChar)
                                {
                                    openRoundBracket++;
                                }

                                // konec bracketu
                                if (useBracketing && actualChar == closeSquareBracketChar && openSquareBracket > 0)
                                {
                                    // Closing brackets only lower a positive count, so a stray ']'
                                    // or ')' never makes the depth negative.
                                    openSquareBracket--;
                                }
                                if (useBracketing && actualChar == closeRoundBracketChar && openRoundBracket > 0)
                                {
                                    openRoundBracket--;
                                }
                            }
                            else
                            {
                                if (isOp)
                                {
                                    // In the operator phase, a quote or a digit starts arg2 even
                                    // without a space, so "a=5" gives op "=" and arg2 "5". Any
                                    // other character extends op.
                                    if (actualChar == '\'' || actualChar == '\"' || Functions.CharIsNumber(actualChar))
                                    {
                                        // zacina arg2
                                        isOp = false;
                                        arg2 = string.Empty + actualChar;
                                        isArg2 = true;
                                        if (actualChar == '\'' || actualChar == '\"')
                                        {
                                            isQuoted = true;
                                            openbracket = actualChar;
                                        }
                                    }
                                    else
                                    {
                                        op += actualChar;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // While quoted, every character goes into the current argument, and only
                        // the same quote character that opened the run ends it.
                        if (actualChar == openbracket)
                        {
                            if (isArg1)
                                arg1 += value[iLoop];
                            else
                                arg2 += value[iLoop];
                            isQuotedInValue = false;
                        }
                        else
                        {
                            if (isArg1)
                                arg1 += value[iLoop];
                            else
                                arg2 += value[iLoop];

                        }
                    }
                    prevChar = actualChar;
                }

            }
    }
}
