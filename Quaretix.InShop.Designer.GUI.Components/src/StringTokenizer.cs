using System;
using System.Text;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    /// <summary>
    /// Kinds of tokens returned by StringTokenizer.Next.
    /// </summary>
    public enum TokenKind
    {
        Word,
        QuotedString,
        WhiteSpace,
        Symbol,
        EOL,
        EOF,
        Remark
    }

    /// <summary>
    /// One token: its kind, its text exactly as it stands in the input (quotes, line breaks and
    /// remark delimiters included) and the line and column (both from 1) where it starts.
    /// </summary>
    public class Token
    {
        private TokenKind kind;
        private string value;
        private int line;
        private int column;

        public Token(TokenKind kind, string value, int line, int column)
        {
            this.kind = kind;
            this.value = value;
            this.line = line;
            this.column = column;
        }

        public TokenKind Kind
        {
            get { return kind; }
        }

        public string Value
        {
            get { return value; }
        }

        public int Line
        {
            get { return line; }
        }

        public int Column
        {
            get { return column; }
        }

        public override string ToString()
        {
            return kind.ToString() + ": " + value;
        }
    }

    /// <summary>
    /// Remarks (comments) the tokenizer recognizes: when enabled, text from RemarkStart to
    /// RemarkEnd comes as one Remark token.
    /// </summary>
    public class StringTokenizerOptions
    {
        private bool remarksEnabled = false;
        private string remarkStart = "/*";
        private string remarkEnd = "*/";

        public bool RemarksEnabled
        {
            get { return remarksEnabled; }
            set { remarksEnabled = value; }
        }

        public string RemarkStart
        {
            get { return remarkStart; }
            set { remarkStart = value; }
        }

        public string RemarkEnd
        {
            get { return remarkEnd; }
            set { remarkEnd = value; }
        }
    }

    /// <summary>
    /// Splits a text into tokens. Every character of the input is in exactly one token, so joining
    /// the values of all tokens (without IgnoreWhiteSpace) gives the input back.
    /// <para>A symbol is a single character of SymbolChars. A quoted string runs from " or ' to the
    /// same quote on the same line; a quote without its pair on the line is a symbol. A line break
    /// (\r\n, \n or \r) is one EOL token. A word is a run of any other characters.</para>
    /// </summary>
    public class StringTokenizer
    {
        private string data;
        private int pos;
        private int line;
        private int column;
        private bool ignoreWhiteSpace = false;
        private char[] symbolChars = new char[] { '=', '+', '-', '/', ',', '.', '*', '~', '!', '@', '#', '$', '%', '^', '&', '(', ')', '{', '}', '[', ']', ':', ';', '<', '>', '?', '|', '\\' };
        private StringTokenizerOptions options = new StringTokenizerOptions();

        public StringTokenizer(string data)
        {
            this.data = data ?? String.Empty;
            pos = 0;
            line = 1;
            column = 1;
        }

        /// <summary>
        /// When true, Next skips whitespace and never returns WhiteSpace tokens.
        /// </summary>
        public bool IgnoreWhiteSpace
        {
            get { return ignoreWhiteSpace; }
            set { ignoreWhiteSpace = value; }
        }

        /// <summary>
        /// Characters returned as one-character Symbol tokens.
        /// </summary>
        public char[] SymbolChars
        {
            get { return symbolChars; }
            set { symbolChars = value ?? new char[0]; }
        }

        public StringTokenizerOptions Options
        {
            get { return options; }
        }

        /// <summary>
        /// Returns the next token; at the end of the input an EOF token, again on every later call.
        /// </summary>
        public Token Next()
        {
            while (true)
            {
                Token token = readToken();
                if (!(ignoreWhiteSpace && token.Kind == TokenKind.WhiteSpace))
                    return token;
            }
        }

        private char peek(int offset)
        {
            return pos + offset < data.Length ? data[pos + offset] : '\0';
        }

        private bool isSymbol(char c)
        {
            return Array.IndexOf(symbolChars, c) >= 0;
        }

        private static bool isWhiteSpace(char c)
        {
            return c == ' ' || c == '\t' || c == '\f' || c == '\v';
        }

        private static bool isQuote(char c)
        {
            return c == '"' || c == '\'';
        }

        private bool atRemarkStart()
        {
            return options.RemarksEnabled && !String.IsNullOrEmpty(options.RemarkStart)
                && String.CompareOrdinal(data, pos, options.RemarkStart, 0, options.RemarkStart.Length) == 0;
        }

        private Token readToken()
        {
            int startLine = line;
            int startColumn = column;
            if (pos >= data.Length)
                return new Token(TokenKind.EOF, String.Empty, startLine, startColumn);

            char c = data[pos];
            int start = pos;
            TokenKind kind;

            if (atRemarkStart())
            {
                int end = String.IsNullOrEmpty(options.RemarkEnd) ? -1 : data.IndexOf(options.RemarkEnd, pos + options.RemarkStart.Length, StringComparison.Ordinal);
                int length = end < 0 ? data.Length - pos : end + options.RemarkEnd.Length - pos;
                // the token's value is the remark's text without its delimiters (CSSParser writes them back)
                string remark = take(length);
                int textEnd = end < 0 ? remark.Length : remark.Length - options.RemarkEnd.Length;
                return new Token(TokenKind.Remark, remark.Substring(options.RemarkStart.Length, textEnd - options.RemarkStart.Length).Trim(), startLine, startColumn);
            }
            if (c == '\r' || c == '\n')
            {
                int length = (c == '\r' && peek(1) == '\n') ? 2 : 1;
                string value = data.Substring(pos, length);
                pos += length;
                line++;
                column = 1;
                return new Token(TokenKind.EOL, value, startLine, startColumn);
            }
            if (isWhiteSpace(c))
            {
                while (pos < data.Length && isWhiteSpace(data[pos]))
                    advance();
                kind = TokenKind.WhiteSpace;
            }
            else if (isQuote(c))
            {
                int end = pos + 1;
                while (end < data.Length && data[end] != c && data[end] != '\r' && data[end] != '\n')
                    end++;
                if (end < data.Length && data[end] == c)
                    return new Token(TokenKind.QuotedString, take(end + 1 - pos), startLine, startColumn);
                advance();
                kind = TokenKind.Symbol;
            }
            else if (isSymbol(c))
            {
                advance();
                kind = TokenKind.Symbol;
            }
            else
            {
                while (pos < data.Length)
                {
                    char w = data[pos];
                    if (w == '\r' || w == '\n' || isWhiteSpace(w) || isQuote(w) || isSymbol(w) || atRemarkStart())
                        break;
                    advance();
                }
                kind = TokenKind.Word;
            }
            return new Token(kind, data.Substring(start, pos - start), startLine, startColumn);
        }

        private void advance()
        {
            pos++;
            column++;
        }

        /// <summary>
        /// Takes length characters as one token, counting the line breaks inside them.
        /// </summary>
        private string take(int length)
        {
            string value = data.Substring(pos, length);
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\n' || (value[i] == '\r' && (i + 1 >= value.Length || value[i + 1] != '\n')))
                {
                    line++;
                    column = 1;
                }
                else
                    column++;
            }
            pos += length;
            return value;
        }
    }
}
