/*
 * Turns shop expressions and text into values, and rewrites search phrases into full-text query
 * fragments. Text is cut into plain pieces and "shop:" tag pieces (ParseText, ParseRegText,
 * splitByShopTag). Each tag or expression is then split into tokens by a regex, put into reverse
 * Polish notation by ParseToRPN and reduced on a stack by EvaluateFromRPN. That last step either
 * applies operators to operands or gathers name=value parameters and hands the tag to the shop
 * manager's ProcessTag. ParseToRPN clears the public IsShopTag flag and caches it with the list,
 * and EvaluateFromRPN reads it to choose its mode, so the two must run in that order on one
 * instance. Split pieces, token lists, RPN lists and compiled regexes are cached under string hash
 * codes in the shop manager's cache, the page cache and static dictionaries that all instances
 * share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Web.Configuration;
using System.Text;
using System.Xml.Serialization;

using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer.DynSql;


namespace Quaretix.InShop.ShopManager
{
    /// <summary>
    /// Class for parsing general expressions
    /// </summary>
    public class Parser : IInshopParser
    {
        /// <summary>
        /// grammar for EBNF
        /// (http://en.wikipedia.org/wiki/Extended_Backus-Naur_Form)
        /// 
        /// Expression -> [ [ SignedFactor ] , "=" , Expression ] | [ [ ( shopTag | SignedFactor ) , { "<>" , "=" , "<" , ">" , "<=" , ">=" , ("(" | ")") } ] ]  
        /// SignedFactor -> [ "+" | "-"] Factor
        /// Factor -> Digit | Identifier | StringValue
        /// Identifier -> Alpha , { Alpha | Digit }
        /// Digit -> [ "+" | "-" ] Number , [ "." | "," ] , Number  
        /// StringValue -> '"' , Literal , '"' 
        /// Literal -> (letters | digits | punctuation)
        /// Letter -> ( 'A' | 'B' | ... | 'Z' | 'a' | 'b' | ... | 'z' )
        /// ShopTag -> "shop:" , shopFuncName , [ "(", parameters, ")" ]
        /// shopFuncName - execution of func defined by expression.
        /// (par, par,...)
        /// parameters -> parameter [ [, parameter1 ]... ]
        /// parameter -> parameterName = SignedFactor
        /// </summary>
        
        private IBaseShopManager shopManager;
        /// <summary>
        /// Set only by the infrastructure constructor. The TryParse overloads report caught
        /// exceptions through it, and ParseRegText prefers its page cache over the one on
        /// shopManager.
        /// </summary>
        private InShopModuleInfrastructure infrastructure;

        /// <summary>
        /// Static, so one value serves every Parser in the process. It stays null until a
        /// ShopManager constructor runs with a ShopBasePage page. While it is null or false,
        /// ParseRegText splits text with the balancing-group regex instead of splitByShopTag.
        /// </summary>
        private static bool? fastParsingEnabled = null;

        /// <summary>
        /// Holds the unary sign flags behind TokenIsNegative and TokenIsPositive, and is passed to
        /// every OperandProvider.CreateOperand call, so operands are built against the same state
        /// that ParseToRPN updates.
        /// </summary>
        private ParserContext context;

        /// <summary>
        /// Cleared by ParseToRPN before tokenizing and by EvalStack. EvaluateFromRPN reads it to
        /// decide between the tag-collecting mode and plain operator evaluation.
        /// </summary>
        public bool IsShopTag = false;
        /// <summary>
        /// When true, EvaluateFromRPN runs a tag only if the shop manager reports it as
        /// precompilable and none of its parameter values contains "shop:". Any other tag is
        /// emitted again as tag text inside a NOOP operand.
        /// </summary>
        private bool checkTagPrecompilability = false;

        public Parser()
        {
            // No shop manager is attached here, so ParseToRPN and the cache helpers, which all go
            // through shopManager, need one of the other constructors.
            Context = new ParserContext();
        }

        public Parser(InShopModuleInfrastructure infrastructure)
        {
            // The shop manager comes from the infrastructure object. Unlike the ShopManager
            // constructors, this one never reads the fast parsing setting.
            this.infrastructure = infrastructure;
            this.shopManager = infrastructure.BaseShopManager;
            Context = new ParserContext();
        }

        public Parser(ShopManager shopManager)
        {
            Context = new ParserContext();
            this.shopManager = shopManager;

            // The setting is read once per process, only while the static flag is still null and
            // the page is a ShopBasePage. asBool falls back to true when the app setting is
            // missing or cannot be read as a boolean.
            if (!fastParsingEnabled.HasValue && shopManager.Page != null && shopManager.Page is ShopBasePage)
            {
                fastParsingEnabled = asBool(WebConfigurationManager.AppSettings["Parser.FastParsingEnabled"], true);
            }
        }

        public Parser(ShopManager shopManager, bool checkPreComp)
        {
            Context = new ParserContext();
            this.shopManager = shopManager;
            // Same as the previous constructor, and it also turns on the precompilability check
            // used when tags are evaluated.
            this.checkTagPrecompilability = checkPreComp;

            if (!fastParsingEnabled.HasValue && shopManager.Page != null && shopManager.Page is ShopBasePage)
            {
                fastParsingEnabled = asBool(WebConfigurationManager.AppSettings["Parser.FastParsingEnabled"], true);
            }
        }

        #region Properties

        internal ParserContext Context
        {
            get => context;
            set => context = value;
        }

        /// <summary>
        /// Proxies to Context so that a sign seen on a "+" or "-" token is still set when the
        /// following "(" is handled in ParseToRPN. There it is moved into a local flag and cleared
        /// here.
        /// </summary>
        private bool TokenIsNegative
        {
            get { return Context.TokenIsNegative; }
            set { Context.TokenIsNegative = value; }
        }

        private bool TokenIsPositive
        {
            get { return Context.TokenIsPositive; }
            set { Context.TokenIsPositive = value; }
        }
        #endregion

        #region parsing expression public methods

        /// <summary>
        /// Evaluates expression.
        /// </summary>
        /// <param name="expression">Input expression.</param>
        /// <returns>Result of evaluation.</returns>
        public object Evaluate(object expression)
        {
 
            // Non-string input is turned into text with ToString, so a null expression throws here
            // instead of returning a value.
            string strExpression;
            if (expression is string)
                strExpression = (string)expression;
            else
                strExpression = expression.ToString();

            // OPERATORS has one capturing group, so Regex.Split keeps the matched operator. For
            // "price = 10", the lookbehind accepts "price " through its ^\w+\s* branch, and the
            // split gives ["price ", "=", " 10"].
            Regex opRegEx = GetRegEx("OPERATORS", shopManager);

            
            string[] splitExpr = null;

            // vyhledani operatoru

            splitExpr = opRegEx.Split(strExpression);

            // Exactly three parts means one comparison was found and is evaluated directly. No
            // match, or several matches, falls through to the full RPN parse of the untouched
            // string.
            if (splitExpr.Length == 3) {
                Operand op1 = OperandProvider.CreateOperand(splitExpr[0], shopManager, Context);
                Operand op2 = OperandProvider.CreateOperand(splitExpr[2], shopManager, Context);
                Operator optor = OperatorProvider.CreateOperator(splitExpr[1], this);

                return optor.Eval(op1, op2);
            }
            else
                return this.Parse(strExpression);
        }

        /// <summary>
        /// Evaluates expression.
        /// </summary>
        /// <param name="operand1">Left expression operand.</param>
        /// <param name="operand2">Right expression operand.</param>
        /// <param name="objOperator">Expression operator.</param>
        /// <returns>Result of evaluation.</returns>
        public object Evaluate(object operand1, object operand2, object objOperator)
        {           
            // Skips tokenizing altogether: both raw operands and the operator are wrapped by the
            // providers and evaluated once as a binary operation.
            Operand op1 = OperandProvider.CreateOperand(operand1, shopManager, Context);
            Operand op2 = OperandProvider.CreateOperand(operand2, shopManager, Context);
            
            Operator optor = OperatorProvider.CreateOperator(objOperator, this);

            return optor.Eval(op1, op2);
        }

        /// <summary>
        /// Evaluates parsing expression.
        /// </summary>
        /// <param name="expression">Input expression.</param>
        /// <returns>Result of evaluation.</returns>
        public object Parse(object expression)
        {
            string strExpr;
            if (expression is string)
                strExpr = (string)expression;
            else
                strExpr = expression.ToString();

            // Every double quote becomes a space before trimming, so "\"abc\"" is parsed as abc.
            // Quotes therefore never reach the tokenizer.
            strExpr = strExpr.Replace('\"', ' ').Trim();

            // ParseToRPN must run first because it sets IsShopTag, which EvaluateFromRPN reads to
            // choose how to reduce the list.
            return EvaluateFromRPN(ParseToRPN(strExpr));
        }

        /// <summary>
        /// Evaluates parsing expression.
        /// </summary>
        /// <param name="expression">Input expression.</param>
        /// <param name="result">Result of evaluation.</param>
        /// <returns>True if evaluation was successfull.</returns>
        public bool TryParse(object expression, out object result)
        {
            try {
                // Repeats the Parse pipeline inline, including the quote-to-space replacement, so
                // both behave the same on success.
                result = EvaluateFromRPN(ParseToRPN(expression.ToString().Replace('\"', ' ').Trim()));
                return true;
            }
            catch (Exception ex) {
                result = null;
                // Errors are recorded only when the parser was built from an infrastructure
                // object. With the other constructors, a failure shows up only as false and a null
                // result.
                if (infrastructure != null && infrastructure.BaseShopManager != null)
                    infrastructure.BaseShopManager.SetLastError(ex);
                return false;
            }
        }

        #endregion Parsing expression

        #region special parsing

        /// <summary>
        /// Evaluates parsing expression.
        /// </summary>
        /// <param name="expression">Input expression.</param>
        /// <param name="parseType">Type of result specification.</param>
        /// <param name="result">Result of evaluation.</param>
        /// <returns>True if evaluation was successfull.</returns>
        public bool TryParse(object expression, ParseType parseType, out object result)
        {
            try {
                result = Parse(expression, parseType);
                return true;
            }
            catch (Exception ex) {
                result = null;
                if (infrastructure != null && infrastructure.BaseShopManager != null)
                    infrastructure.BaseShopManager.SetLastError(ex);
                return false;
            }
        }

        /// <summary>
        /// Evaluates parsing expression.
        /// </summary>
        /// <param name="expression">Input expression.</param>
        /// <param name="parseType">Type of result specification.</param>
        /// <returns>Result of evaluation.</returns>
        public object Parse(object expression, ParseType parseType)
        {
            // SHOPTAG and any unlisted type both go to the RPN parse. NOTPARSEABLE returns the
            // input object unchanged, without even converting it to a string.
            switch (parseType)
            {
                case ParseType.TEXT:
                    return this.ParseText(expression);
                case ParseType.REGTEXT:
                    return this.ParseRegText(expression);
                case ParseType.EXPRESSION:
                    return this.Evaluate(expression);
                case ParseType.SHOPTAG:
                    return this.Parse(expression);
                case ParseType.HTML:
                    return this.ParseHtml(expression);
                case ParseType.HTMLHEAD:
                    return this.ParseHtmlHead(expression);
                case ParseType.NOTPARSEABLE:
                    return expression;
                default:
                    return this.Parse(expression);
            }
        }

        /// <summary>
        /// Zdroj pro zvazeni: http://www.codeproject.com/database/dbfulltext.asp
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public object Parse(object expression, SearchType searchType)
        {
            // Caching is on by default for the search overloads.
            return this.Parse(expression, searchType, true);
        }

        public object Parse(object expression, SearchType searchType, bool CacheEnabled)
        {
            // SEARCHPHRASE, SIMPLEPHRASE and the default case use the RPN-style phrase builder
            // with a plain "{0}" format. Every other type returns a two-item list from
            // ParseSpecialPhrases.
            switch (searchType)
            {
                case SearchType.SEARCHPHRASE:
                    return this.ParseSearchPhrase(expression);
                case SearchType.EXACTPHRASE:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND, CacheEnabled);
                case SearchType.ALLWORDS:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND, CacheEnabled);
                case SearchType.ATLEASTWORD:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND, CacheEnabled);
                case SearchType.MOSTIMPORTANTFIRST:
                    // Only this type binds with OR. This case and the two FORCONTAINS cases use
                    // the three-argument overload, which always caches, whatever CacheEnabled
                    // says.
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.OR);
                case SearchType.GENERATION:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND, CacheEnabled);
                case SearchType.ATLEASTWORDGENERATION:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND, CacheEnabled);
                case SearchType.PROXIMITY:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND, CacheEnabled);
                case SearchType.PREFIX:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND, CacheEnabled);
                case SearchType.ATLEASTWORDWITHSTART:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND, CacheEnabled);
                case SearchType.ALLWORDSWITHSTART:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND, CacheEnabled);
                case SearchType.GENERATION_THESAURUS:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND, CacheEnabled);
                case SearchType.LIKE:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND, CacheEnabled);
                case SearchType.ALLWORDSFORCONTAINS:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND);
                case SearchType.ATLEASTWORDFORCONTAINS:
                    return this.ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND);
                case SearchType.SIMPLEPHRASE:
                    return this.ParseSearchPhrase(expression, "{0}");
                default:
                    return this.ParseSearchPhrase(expression);
            }
        }
        
        #endregion Special parse

        #region fce parseru
        
        /// <summary>
        /// Walk trought formatted text and parse every operation
        /// </summary>
        private object ParseText(object expression)
        {
            // The cache key is the hash code of the expression object. For a string this depends
            // only on its content, so repeated identical text reuses the stored pieces.
            int HC = expression.GetHashCode();

            ArrayList rslts = LoadArrayListFromCache(HC);

            StringBuilder sb = new StringBuilder();

            // zpracovani textu
            // rozdeleni formatovaneho textu dle znacky  "shop:"

            if (rslts == null)
            {
                rslts = new ArrayList();

                // The text is split first on "shop:" and then on "&". Each piece after the first
                // gets its delimiter put back in front, so tag pieces still start with "shop:".
                string[] rawsplitpos = new string[] { "shop:", "&" };
                string[] split = rawsplitpos;
                // Set to false when a piece has no "shop:" marker. The loop then stops after the
                // first pass, so the "&" split only happens for text that contains at least one
                // tag marker.
                bool notFound = true;
                rslts.Add(expression.ToString());

                string[] delim = new string[1];
                ArrayList xr = new ArrayList();
                foreach (string del in split) 
                {
                    delim[0] = del;
                    xr.Clear();
                    foreach (string str in rslts)
                    {
                        object[] contentSections = str.Split(delim, StringSplitOptions.None);
                        if (contentSections.Length > 1) 
                        {
                            string cs = string.Empty;
                            for (int i = 0; i < contentSections.Length; i++) 
                            {
                                // Example: "a shop:x b" splits into ["a ", "x b"]. The first piece
                                // is added with an empty prefix and the second as "shop:x b",
                                // since cs holds the delimiter from then on.
                                xr.Add(cs + contentSections[i].ToString());
                                if (i < contentSections.Length - 1)
                                    cs = del;
                            }
                        }
                        else 
                        {
                            xr.Add(str);
                            if (del.CompareTo("shop:") == 0)
                                notFound = false;
                        }
                    }

                    rslts.Clear();
                    rslts.AddRange(xr);

                    if (!notFound) break;
                }

                // Stored with a 20-minute absolute expiry through SaveArrayListToCache, under the
                // same ArrayList item type as the search phrase results.
                SaveArrayListToCache(HC, rslts);
            }

            // projiti prvku pole 
            // pokud najde "shop:" tag -> zpracuje obsah tagu podle jeho nazvu

            object replacement = null;
            foreach (string str in rslts) {
                // A tag piece reaches Parse whole, with any trailing text before the next
                // delimiter, e.g. "shop:x b". Pieces split off at "&" keep their "&" and are
                // appended as they are.
                if (str.StartsWith("shop:", StringComparison.OrdinalIgnoreCase)) {
                    replacement = Parse(str, ParseType.SHOPTAG);
                    if (replacement != null)
                        sb.Append(replacement.ToString());
                    else
                        sb.Append(string.Empty);
                } else
                    sb.Append(str);
            }
            
            return sb.ToString();
        }

        private object ParseRegText(object expr) {

            // Unlike ParseText, this splitter respects nested parentheses, so a tag whose
            // parameters contain other tags stays one piece.
            StringBuilder sb = new StringBuilder();
            string text;
            if (expr is string)
                text = (string)expr;
            else
                text = expr.ToString();


            string[] split = null;

            // Text that contains "||" or "&&" is never split. The whole string is kept as one
            // piece, and the loop below checks it as a single possible tag.
            if (text.IndexOf("||") > -1 || text.IndexOf("&&") > -1)
            {
                split = new string[] { text };
            }
            else
            {
                bool simpleTag = false;
                // A simple tag starts with "shop:", has no space before its first "(", ends with
                // ")" and has no further "shop:" inside the parentheses. "shop:Price(id=5)"
                // qualifies; "shop:Price (id=5)" does not, because of the space.
                if (text.StartsWith("shop:", StringComparison.OrdinalIgnoreCase))
                {
                    int pos = text.IndexOf('(');
                    if (pos > 0)
                    {
                        string command = text.Substring(0, pos);
                        if (command.IndexOf(' ') == -1)
                        {
                            string @params = text.Substring(pos);
                            if (@params.EndsWith(")") && @params.IndexOf("shop:", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                simpleTag = true;
                                split = new string[] { text };
                            }
                        }
                    }
                }

                bool needToSplit = !simpleTag;

                // The split cache lives in the page cache under "Parser.rxShopSplitCache", keyed
                // by the full text, and the infrastructure's page cache is preferred. If neither
                // manager is set, a local dictionary is used and then dropped.
                Dictionary<string, string[]> cache = null;
                if (!simpleTag)
                {
                    if (this.infrastructure != null)
                        cache = this.infrastructure.BaseShopManager.PageCache["Parser.rxShopSplitCache"] as Dictionary<string, string[]>;
                    else if (this.shopManager != null)
                        cache = this.shopManager.PageCache["Parser.rxShopSplitCache"] as Dictionary<string, string[]>;
                    if (cache == null)
                    {
                        cache = new Dictionary<string, string[]>();
                        if (this.infrastructure != null)
                            this.infrastructure.BaseShopManager.PageCache.Add("Parser.rxShopSplitCache", cache);
                        else if (this.shopManager != null)
                            this.shopManager.PageCache.Add("Parser.rxShopSplitCache", cache);
                    }
                    if (cache.ContainsKey(text))
                    {
                        split = cache[text];
                        needToSplit = false;
                    }
                }


                if (needToSplit)
                {
                    // Operator based on recursive regular expression
                    Regex rxShopSplit = new Regex(@"(
                    shop:  \w+             \(
                     (?>
                      [^()]+
                     |
                      \( (?<DEPTH>)
                     |
                      \) (?<-DEPTH>)
                    )*
                    (?(DEPTH)(?!))
                    \)
                   )
                    ", RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

                    // The regex path is used while the static flag is unset or false. Otherwise
                    // the hand-written scanner runs with empty pieces kept and a space before "("
                    // allowed.
                    if (!fastParsingEnabled.HasValue || !fastParsingEnabled.Value)
                        split = rxShopSplit.Split(text);
                    else
                        split = splitByShopTag(text, true, true);

                    if (cache != null)
                        cache.Add(text, split);
                }
            }

            //parsing according to token type
            object replacement = null;
            // Empty pieces are skipped. Tag pieces are replaced by their evaluated value, and a
            // null value adds nothing. All other text is copied as it is.
            foreach (string str in split) {
                if (str == string.Empty)
                { // skip empty
                }
                else if (getIsShopTag(str))
                {
                    replacement = Parse(str, ParseType.SHOPTAG);
                    if (replacement != null)
                        sb.Append(replacement.ToString());
                }
                else
                    sb.Append(str);
            }

            return sb.ToString();
        }
        
        /// <summary>
        /// Zjišťuje, zda je řetězec shop znacka, tzn. dotaz do DB
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool getIsShopTag(string str) {

            // Quick rejections come first: fewer than six characters cannot hold "shop:" plus a
            // name, and a string without ':' cannot contain the marker.
            if (string.IsNullOrEmpty(str))
                return false;

            if (str.Length < 6)
                return false;

            if (str.IndexOf(':') == -1)
                return false;


            // fast split of nested tags
            string[] parts;
            // If the scanner returns exactly one piece, the whole string is a single tag and no
            // regex is needed. "shop:a b", for example, splits into "shop:a " and "b", so it falls
            // through to the regex.
            if (str.StartsWith("shop:", StringComparison.OrdinalIgnoreCase))
            {
                parts = splitByShopTag(str, false, true);
                if (parts.Length == 1)
                    return true;
            }


            // ISSHOPTAG is ^\(*shop:.* , which accepts any string that begins with optional "("
            // characters followed by "shop:". So "(shop:a" matches and "x shop:a" does not.
            Regex isShopTag = GetRegEx("ISSHOPTAG", shopManager);

            return isShopTag.IsMatch(str);
        }
        
        /// <summary>
        /// Porovnava jestli jsou pole stejna
        /// </summary>
        /// <param name="arr1"></param>
        /// <param name="arr2"></param>
        /// <returns></returns>
        private static bool IsEqualArray(string[] arr1, string[] arr2) {
            // arr1 may have one extra leading empty string, as String.Split gives when the text
            // starts with the delimiter. Example: ["", "a", "b"] against ["a", "b"] sets j to 1
            // and compares as equal.
            int j = 0;

            // pokud je pole ze string splitu 
            // (z nejakeho duvodu to splitu ridi i prazdnou tabulku :) )
            if (arr1.Length > 0 && arr1.Length == (arr2.Length + 1))
                if (arr1[0] == "")
                    if (arr2[0] != string.Empty)
                        j = 1;

            if (j == 0 && arr1.Length != arr2.Length)
                return false;

            for (int i = j; i < arr1.Length; i++) {
                if (arr1[i] != arr2[i - j])
                    return false;
            }

            return true;
        }
        
        private bool asBool(object value) {
            return asBool(value, false);
        }

        /// <summary>
        /// Order of checks: null gives the default, a bool is returned as is, "1" and "0" map
        /// directly, then bool.TryParse accepts "true" or "false" in any case. Anything else, such
        /// as "yes", gives the default.
        /// </summary>
        private bool asBool(object value, bool defValue) {
            if (value == null)
                return defValue;
            else if (value is bool)
                return ((bool)value);
            else {
                string strVal = value.ToString();
                if (strVal == "1")
                    return true;
                else if (strVal == "0")
                    return false;


                bool bVal;
                // bool.TryParse ignores case and surrounding whitespace, so " True " is read as
                // true.
                if (bool.TryParse(strVal, out bVal))
                    return bVal;

                return defValue;
            }
        }
        
        /// <summary>
        /// Parse html fragment
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        private object ParseHtml(object expression) {
            // The fragment is wrapped and escaped so it can be loaded as XML, and SafeHtml turns
            // it into a Hashtable that is returned unchanged.
            int HC = ("html" + expression).GetHashCode();
            Hashtable rslt = null;

            string strHtml = PrepareHtmlForLoadXml(expression);

            rslt = SafeHtml.ParseHtml(strHtml);
            
            return rslt;
        }

        private object ParseHtmlHead(object expression) {
            // Same as ParseHtml, but the text is placed inside a HEAD element and handed to
            // SafeHtml.ParseHtmlHead.
            int HC = ("html" + expression).GetHashCode();
            Hashtable rslt = null;

            string strHtml = PrepareHtmlHeadForLoadXml(expression);

            rslt = SafeHtml.ParseHtmlHead(strHtml);

            return rslt;
        }
        
        private static string PrepareHtmlForLoadXml(object expression) {

            string inputStr = expression.ToString();
            //offsetting the apostrophe
            // odstretni uvozovek u url (http:\\)
            Regex rx = new Regex(@"(?<=[\d*])\""");
            // Removes any double quote directly after a digit or '*'. For example, width=5"
            // becomes width=5.
            inputStr = rx.Replace(inputStr, string.Empty);
            // Every & becomes &amp;, including those that already start an entity, because a bare
            // & is invalid in XML.
            inputStr = inputStr.Replace("&", "&amp;");

            StringBuilder sb = new StringBuilder();
            // The HTML element gives the fragment a single root element, which loading it as XML
            // requires.
            sb.Append("<HTML>");
            sb.Append(inputStr);
            sb.Append("</HTML>");

            return sb.ToString();
        }
        
        private static string PrepareHtmlHeadForLoadXml(object expression)
        {
            string strHead = expression.ToString();
            Regex rx = new Regex(@"(?<=[\d*])\""");
            strHead = strHead.Replace("&", "&amp;");

            // Wrapped as HTML > HEAD so that head elements are found at a fixed depth. The
            // quote-stripping step used for whole fragments is not applied here.
            StringBuilder sb = new StringBuilder();
            sb.Append("<HTML>");
            sb.Append("<HEAD>");
            sb.Append(strHead);
            sb.Append("</HEAD>");
            sb.Append("</HTML>");

            return sb.ToString();
        }
        
        /// <summary>
        /// Combines words with & | ~ | to form natural language phrase
        /// converts to format supported by Full Text Searching in SQL Server
        /// </summary>
        /// <param name="objSearchPhrase"></param>
        /// <returns></returns>
        private ArrayList ParseSearchPhrase(object objSearchPhrase)
        {
            return this.ParseSearchPhrase(objSearchPhrase, "{0}");
        }

        private ArrayList ParseSearchPhrase(object objSearchPhrase, string exprFormat)
        {
            // prida k hashi "osp" jako indentifikace, ze jedna o full-text vyhladavani
            int HC = ("osp" + objSearchPhrase).GetHashCode();
            // Shunting-yard over the words from TokenizeSearchPhrase. Words go to the output, and
            // bind operators all share one priority. Example with AND as a bind operator: "red
            // car" becomes RED AND CAR, the notation RED CAR AND, and the result [AND, CAR, RED].
            ArrayList arlResult = LoadArrayListFromCache(HC);
            if (arlResult == null)
            {
                Stack stkOperators = new Stack();
                ArrayList arlNotation = new ArrayList();
                ArrayList arlSplits = TokenizeSearchPhrase(objSearchPhrase.ToString());

                foreach (string str in arlSplits)
                {
                    // odstraneni addicionalnich mezer
                    string strTrim = str.Trim();

                    if (strTrim.Length == 0)
                    {
                    }
                    else if (!BINDOperatorProvider.IsBINDOperator(strTrim))
                    {
                        // Each plain word, or joined quoted phrase, is trimmed and placed into
                        // exprFormat. With "{0}" it is added unchanged.
                        arlNotation.Add(string.Format(exprFormat, strTrim));
                    }
                    else if (strTrim == "(")
                    {
                        // Parentheses fall into this branch only because they are accepted as bind
                        // operators. A word that is not one is already handled above.
                        stkOperators.Push(strTrim);
                    }
                    else if (strTrim == ")")
                    {
                        string s;
                        // Pops operators to the output until the matching "(". If the stack
                        // empties first, an exception is thrown for the unmatched ")".
                        while ((s = (string)stkOperators.Pop()) != "(")
                        {
                            arlNotation.Add(s);
                            if (stkOperators.Count == 0)
                                throw new Exception("Unmatched braces!"); 
                        }
                    }
                    else
                    {
                        // An empty stack, or "(" on top, means there is nothing to compare
                        // against, so the operator is simply pushed.
                        if (stkOperators.Count == 0 || (string)stkOperators.Peek() == "(")
                        {
                            stkOperators.Push(strTrim);
                        }
                        else
                        {
                            // A repeat of the operator on top is dropped, so "A AND B AND C" gives
                            // A B C AND and then [AND, C, B, A], with one AND instead of two.
                            if (((string)stkOperators.Peek()).Equals(strTrim, StringComparison.OrdinalIgnoreCase))
                            {
                                // eleminace dvojice stejnych shod
                                continue;
                            }
                            // Since all bind operators rank the same, every operator down to the
                            // nearest "(" is emitted before the new one is pushed, which makes
                            // them left-associative.
                            while (stkOperators.Count != 0)
                            {
                                string s = (string)stkOperators.Peek();
                                if (s == "(")
                                {
                                    break;
                                }
                                s = (string)stkOperators.Pop();
                                arlNotation.Add(s);
                            }
                            stkOperators.Push(strTrim);
                        }
                    }
                }
                // Any operator still on the stack is emitted. A leftover "(" means a "(" was never
                // closed, and an exception is thrown.
                while (stkOperators.Count != 0)
                {
                    string s = (string)stkOperators.Pop();
                    if (s == "(")
                        throw new Exception("Unmatched braces");
                    arlNotation.Add(s);
                }

                // prvkem kolekce je hodnota parametru dotazu, zacinaji operatory
                // GOTCHA: při modifikaci parseru je třeba zkontrolovat, zda není důležité pořadí parametrů dotazu, tohle obrácení může způsobit neplechu někde jinde
                arlResult = ReverseArrayList(arlNotation);

                SaveArrayListToCache(HC, arlResult);
            }
            return arlResult;
        }

        private ArrayList ParseSpecialPhrases(object objSearchPhrase, SearchType searchType, EnumBindOperator bindOperator)
        {
            return this.ParseSpecialPhrases(objSearchPhrase, searchType, bindOperator, true);
        }

        /// <summary>
        /// Parse special syntax word search phrases and transform them to CONTAINSTABLE valid phrase 
        /// </summary>
        /// <param name="objSearchPhrase"></param>
        /// <param name="searchType"></param>
        /// <param name="bindOperator"></param>
        /// <returns></returns>
        private ArrayList ParseSpecialPhrases(object objSearchPhrase, SearchType searchType, EnumBindOperator bindOperator, bool Cache)
        {
            // The result always has two items: the bind operator's name, then one query string
            // built from the whole phrase according to searchType.
            string strObjSearchPhrase = objSearchPhrase.ToString().Trim();

            // Enum.ToString gives the member name, so the first item is "AND" or "OR".
            string strBindOperator = bindOperator.ToString().Trim();

            int HC = 0;

            ArrayList arlResult = null;

            // The cache key joins the phrase, the search type name and the operator name. The same
            // words under another type or operator are cached separately.
            if (Cache) {
                HC = (strObjSearchPhrase + searchType.ToString() + strBindOperator).GetHashCode();
                arlResult = LoadArrayListFromCache(HC);
            }

            if (arlResult == null) {

                arlResult = new ArrayList();
                // Consumers read item 0 as the operator and item 1 as the phrase, so the order of
                // these two Add calls matters.
                arlResult.Add(strBindOperator);

                switch (searchType) {
                    case SearchType.SIMPLEPHRASE:
                    case SearchType.SEARCHPHRASE:                        
                        arlResult.Add(strObjSearchPhrase);
                        break;
                    case SearchType.EXACTPHRASE:
                        arlResult.Add(String.Format("\"{0}\"", strObjSearchPhrase));
                        break;
                    case SearchType.ALLWORDS:
                        // Every single space becomes " AND ", e.g. "red car" gives "red AND car".
                        arlResult.Add(strObjSearchPhrase.Replace(" ", " AND "));
                        break;
                    case SearchType.ALLWORDSWITHSTART:
                        // Every word becomes a quoted prefix term, e.g. "red car" gives "red*" AND
                        // "car*", with the quotes included.
                        arlResult.Add("\"" + strObjSearchPhrase.Trim().Replace(" ", "*\" AND \"") + "*\"");
                        break;
                    case SearchType.ALLWORDSFORCONTAINS:
                        arlResult.Add(ParseForContains(strObjSearchPhrase, "AND"));
                        break;
                    case SearchType.ATLEASTWORDFORCONTAINS:
                        arlResult.Add(ParseForContains(strObjSearchPhrase, "OR"));
                        break;
                    case SearchType.ATLEASTWORD:
                        // Words are joined with OR and only the end of the string gets '*', e.g.
                        // "red car" gives "red OR car*".
                        arlResult.Add(strObjSearchPhrase.Replace(" ", " OR ") + "*");
                        break;
                    case SearchType.ATLEASTWORDWITHSTART:
                        arlResult.Add("\"" + strObjSearchPhrase.Trim().Replace(" ", "*\" OR \"") + "*\"");
                        break;
                    case SearchType.MOSTIMPORTANTFIRST:
                        arlResult.Add(strObjSearchPhrase.Replace(" ", " OR "));
                        break;
                    case SearchType.PREFIX:
                        // The whole phrase becomes one quoted prefix term, e.g. "red car*" in
                        // quotes.
                        arlResult.Add(String.Format("\"{0}*\"", strObjSearchPhrase));
                        break;
                    case SearchType.GENERATION:
                        // Asks for the inflected forms of the whole quoted phrase, e.g. FORMSOF
                        // (INFLECTIONAL,"red car").
                        arlResult.Add(String.Format("FORMSOF (INFLECTIONAL,\"{0}\")", strObjSearchPhrase));
                        break;
                    case SearchType.GENERATION_THESAURUS:
                        arlResult.Add(String.Format("FORMSOF (THESAURUS,\"{0}\")", strObjSearchPhrase));
                        break;
                    case SearchType.PROXIMITY:
                        // Words are joined with the "~" proximity operator, e.g. "red ~ car".
                        arlResult.Add(strObjSearchPhrase.Replace(" ", " ~ "));
                        break;
                    case SearchType.LIKE:
                        // Gives a LIKE pattern instead of a full-text term. See ParseForLike.
                        arlResult.Add(ParseForLike(strObjSearchPhrase));
                        break;
                    default:
                        arlResult.Add(strObjSearchPhrase);
                        break;
                }
                if (Cache) SaveArrayListToCache(HC, arlResult);
            }
            return arlResult;
        }

        /// <summary>
        /// Checks whether the input word is a member of the ignore list
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        private bool IgnoreList(string word)
        {
            // The word is lowercased before the lookup, so the fixed list of short words matches
            // in any case.
            string[] czechWords = { "do", "na", "po", "z", "za", "o", "i", "co", "a", "ni", "ma", "ta", "to", "já", "ty", "je" };

            return Array.IndexOf(czechWords, word.ToLower()) > -1;
        }

        /// <summary>
        /// Checks whether the word contains a number
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        private bool NumberInWord(string word)
        {
            string numbers = "0123456789";
            // True if any character is one of the ASCII digits 0–9. Other Unicode digits do not
            // count.
            return word.IndexOfAny(numbers.ToCharArray()) >= 0;
        }

        private bool IsNumber(char c)
        {
            string numbers = "0123456789";
            return numbers.IndexOf(c) >= 0;
        }

        /// <summary>
        /// Checks whether word is one of the following expressions
        /// or, and, not
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        private bool IsOperator(string word)
        {
            string[] operators = { "and", "or", "not" };

            // Matches "and", "or" and "not" in any case. ParseForContains uses such a word as the
            // operator for the next term instead of emitting it as a term.
            return Array.IndexOf(operators, word.ToLower()) > -1;
        }

        /// <summary>
        /// Rozsirene vyhledavani
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        private string ParseForContains(string expression, string op)
        {
            // Builds one query string in which each kept word becomes a term and terms are joined
            // by op. Example with op "AND" and "red or car": ` (FORMSOF(INFLECTIONAL,red) or
            // "red*") or (FORMSOF(INFLECTIONAL,car) or "car*") `.
            string result = string.Empty;
            string error = string.Empty;

            string[] removeables = new string[] { " ", ";", "(", ")", "\"", "!" };
            // Spaces, semicolons, parentheses, double quotes and '!' are removed as separators.
            // Empty entries are dropped, so runs of separators produce no empty words.
            string[] words = expression.Split(removeables, StringSplitOptions.RemoveEmptyEntries);

            List<string> list = new List<string>();

            foreach (string line in words)
            {
                // Commas are handled separately so that a comma between digits, as in a price, can
                // stay inside its word.
                List<string> splittedList = splitWordsByComma(line);
                list.AddRange(splittedList);
            }

            bool isNumber = false;
            string[] splitWords = list.ToArray();

            // A word is kept if it is the only word, or if it is longer than one character and not
            // on the ignore list. So "x y" gives an empty result, while "a" on its own is kept.
            foreach (string word in splitWords)
            {
                // pokud je to jen jeden slovo nebo je delsi jak operator
                if (splitWords.Length == 1 || (word.Length > 1 && !IgnoreList(word)))
                {
                    // Operator words are stored in error and used instead of op before the next
                    // term. An operator word at the very end is never emitted.
                    if (!IsOperator(word))
                    {
                        // Words containing a digit get only a prefix term, e.g. 50 gives ("50*").
                        // Other words also get FORMSOF(INFLECTIONAL,...). Words are lowercased in
                        // both cases.
                        isNumber = NumberInWord(word);
                        if (isNumber)
                        {
                            // zjistuji zda-li na zacatku
                            if (String.IsNullOrEmpty(result))
                                result += String.Format(" (\"{1}*\") ", op, word.ToLower());
                            else
                            {
                                // zjistuji zda je zapotrebi dat maly operator
                                if (String.IsNullOrEmpty(error))
                                    result += String.Format("{0} (\"{1}*\") ", op, word.ToLower());
                                else
                                {
                                    // A stored operator word is used for one term only and then
                                    // cleared, so the terms after it go back to op.
                                    result += String.Format("{0} (\"{1}*\") ", error, word.ToLower());
                                    error = String.Empty;
                                }
                            }
                        }
                        else
                        {
                            // zjistuji zda je zapotrebi dat maly operator
                            if (String.IsNullOrEmpty(result))
                                result += String.Format(" (FORMSOF(INFLECTIONAL,{1}) or \"{1}*\") ", op, word.ToLower());
                            else
                            {
                                if (String.IsNullOrEmpty(error))
                                    result += String.Format("{0} (FORMSOF(INFLECTIONAL,{1}) or \"{1}*\") ", op, word.ToLower());
                                else
                                {
                                    result += String.Format("{0} (FORMSOF(INFLECTIONAL,{1}) or \"{1}*\") ", error, word.ToLower());
                                    error = String.Empty;
                                }
                            }
                        }
                    }
                    else
                        error = word;
                }
            }
            return result;
        }

        // ceny 50,25,40
        private List<string> splitWordsByComma(string line)
        {
            // Splits on commas recursively. "red, blue ,green" gives ["red", "blue", "green"],
            // while "50,25" is kept as one word because the comma sits between digits.
            List<string> result = new List<string>();
            
            // prazdny retezec
            if (String.IsNullOrEmpty(line.Trim()))
                return result;
            
            int fromindex = 0;
            int index = line.IndexOf(',', fromindex);

            if (index != -1)
            {
                /// nasledujici dve cislice hleda v pravo a v leve strane
                /// jestli jsou nasledujici cislice cisla
                /// pokud neni cislice pokracuje v vetveni

                int left = index - 1;
                int right = index + 1;
                // Only the first comma is checked. If it sits between digits, the whole line is
                // kept, even if later commas separate words.
                if (left > -1 && right < line.Length - 1 && IsNumber(line[left]) && IsNumber(line[right]))
                {                    
                    result.Add(line);
                }
                else
                {
                    // levou stranu vlozi
                    string leftStr = line.Substring(0, index);
                    leftStr = leftStr.Trim();
                    if (!String.IsNullOrEmpty(leftStr))
                        result.Add(leftStr);

                    // prava prestava rekurentne pokracuje ve volani
                    string rightStr = line.Substring(index + 1, line.Length - index - 1);
                    // The right-hand part is trimmed and split again, so the pieces come out left
                    // to right, and pieces that are empty after trimming are dropped.
                    List<string> splittedList = splitWordsByComma(rightStr.Trim());
                    if (splittedList.Count > 0)
                        result.AddRange(splittedList);
                }

            }
            else
                result.Add(line);

            return result;
        } 

        private string ParseForLike(string expression)
        {
            // Each word becomes %word% and they are joined with nothing in between. So "red car"
            // gives %red%%car%, which as a LIKE pattern matches "red" followed later by "car".
            string result = string.Empty;
            
            string[] removeables = new string[] { " ", "\"" };
            string[] words = expression.Split(removeables, StringSplitOptions.RemoveEmptyEntries);

            foreach (string word in words)
            {
                if (!String.IsNullOrEmpty(word))
                {
                    result += String.Format("%{0}%", word.Trim());
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts operator between all words/phrases
        /// </summary>
        /// <param name="arrObj"></param>
        /// <param name="oper"></param>
        /// <returns></returns>        
        private ArrayList InsOperBtwTerms(object[] arrObj, string oper)
        {
            // Puts oper between neighbouring items unless either of them already is that operator,
            // ignoring case. With "AND", [a, b, and, c] gives [a, AND, b, and, c].
            ArrayList arlResult = new ArrayList();

            for (int i = 0; i < arrObj.Length; i++)
            {
                arlResult.Add(arrObj[i]);

                if (i < arrObj.Length - 1
                    && arrObj[i].ToString().ToLower().CompareTo(oper.ToLower()) != 0
                    && arrObj[i + 1].ToString().ToLower().CompareTo(oper.ToLower()) != 0)
                    arlResult.Add(oper);
            }
            return arlResult;
        }

        private string ArrayToString(ArrayList arrObj)
        {
            // Joins the items' ToString values with single spaces, adding no space at either end.
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < arrObj.Count; i++)
            {
                sb.Append(arrObj[i].ToString());
                if (i < arrObj.Count - 1)
                    sb.Append(" ");
            }

            return sb.ToString();
        }

        private string ReverseString(string str)
        {
            // Builds the reversed string one character at a time by concatenation.
            string result = "";
            for (int i = str.Length - 1; i >= 0; i--)
                result += str[i];

            return result;

        }

        private ArrayList ReverseArrayList(ArrayList arrList)
        {
            // Works on a copy, so the caller's list keeps its order.
            ArrayList result = new ArrayList(arrList);
            result.Reverse();

            return result;
        }
        
        /// <summary>
        /// Splits words/phrases for atoms used by parser
        /// </summary>
        /// <param name="strSplit"></param>
        /// <returns></returns>
        private ArrayList TokenizeSearchPhrase(string strSplit)
        {
            // Cached under the "splt" prefix with the phrase's hash. Several words are returned as
            // words separated by operators, and a phrase without spaces comes back as one
            // uppercased item.
            int HC = ("splt" + strSplit).GetHashCode();
            ArrayList words = LoadArrayListFromCache(HC);
            
            if (words == null) {
                words = new ArrayList();

                char[] chrDelims = new char[] {' ' };

                object[] objSplit;
                char[] chrDelim = new char[1];

                ArrayList arNew = new ArrayList();
                
                // Uppercasing lets Enum.IsDefined, which compares member names case-sensitively,
                // recognise "or" typed in lower case as the OR member.
                words.Add(strSplit.ToUpper());

                foreach (char c in chrDelims)
                {
                    chrDelim[0] = c;
                    arNew.Clear();

                    for (int i = 0; i < words.Count; i++)
                    {
                        // Splits on single spaces, so two spaces in a row produce an empty word
                        // between them.
                        objSplit = ((string)words[i]).Split(chrDelim);

                        if (objSplit.Length > 1)
                            for (int j = 0; j < objSplit.Length; j++)
                            {
                                // A word that opens with a quote is joined to the following words
                                // up to the closing quote, so "\"red car\"" stays one phrase.
                                // Without a closing quote the phrase runs to the last word.
                                if (objSplit[j].ToString().Trim().StartsWith("\""))
                                {
                                    int n = j - 1;
                                    string aponw = String.Empty;
                                    do
                                    {
                                        n++;
                                        // Joining starts from an empty string, so the phrase
                                        // carries one leading space. For example, "\"red car\" x"
                                        // gives [" \"RED CAR\"", "AND", "X"]. ParseSearchPhrase
                                        // later trims it.
                                        aponw = String.Join(" ", new string[] { aponw, objSplit[n].ToString() });

                                    } while (n < objSplit.Length - 1 && !objSplit[n].ToString().Trim().EndsWith("\""));

                                    j = n;
                                    objSplit[j] = aponw;
                                }

                                // AND is added only between two neighbours that are not bind
                                // operator names, so "RED OR CAR" stays as three items, while "RED
                                // CAR" becomes RED AND CAR.
                                arNew.Add(objSplit[j]);
                                // insert -default- words separated by space
                                if (j < objSplit.Length - 1
                                    && !Enum.IsDefined(typeof(EnumBindOperator), objSplit[j])
                                    && !Enum.IsDefined(typeof(EnumBindOperator), objSplit[j + 1]))
                                    arNew.Add("AND");
                            }
                        else
                        {
                            arNew.Add(words[i]);
                        }
                    }

                    words.Clear();
                    words.AddRange(arNew);
                }

                // All items in the stored list are strings. A cached list is returned directly on
                // the next call with the same phrase.
                SaveArrayListToCache(HC, words);
            }

            return words;
        }
        #endregion // fce parseru

        
        /// <summary>
        /// operator + ignorace pro doporućené výrazy ftext vyhledávání (Musi to byt specialni znak)
        /// </summary>
        /// <param name="token"></param>
        /// <param name="previosToken"></param>
        /// <returns></returns>
        private static bool IgnoreOperator(string token, string previosToken) {

            // True only for "|" directly after "=". ParseToRPN then treats that "|" as an ordinary
            // operand instead of an operator.
            bool ignored = false;

            switch (token)
            {
                case "|":
                // for safe search = | use |||

                ignored = previosToken == "=";

                break;
            }


            return ignored;
        }
        
        /// <summary>
        /// Convert infix expression format into reverse polish notation
        /// </summary>
        /// <param name="strExpression"></param>
        /// <returns></returns>
        private ArrayList ParseToRPN(string strExpression) {

            // Cached under "rpn" plus the expression's hash as an RPNExpression that also holds
            // the IsShopTag value. A cache hit therefore skips tokenizing but still restores the
            // flag.
            int HC = ("rpn" + strExpression).GetHashCode();

            // A parser built without a shop manager cannot get past this line.
            RPNExpression expr = (RPNExpression)shopManager.LoadDataFromCache(typeof(RPNExpression), HC);

            if (expr == null) {


                ArrayList arlResult = new ArrayList();

                // Cleared before building, so the value saved with the list below is whatever it
                // becomes while the list is built.
                IsShopTag = false;

                Stack stkOperators = new Stack();
                StringBuilder sbExpr = new StringBuilder();

                string previousToken = "";
                bool tokenIsNegative = false;
                bool tokenIsPositive = false;

                Regex rxTokenize = GetRegEx("TOKENIZE", shopManager);


                // TOKENIZE uses a capturing group, so operator tokens come out alongside the text
                // between them. For example, "a<=b" gives "a", "<=", "b".
                Tokenizer tokenizer = new Tokenizer(strExpression, rxTokenize);

                string currentOperator = string.Empty;
                
                bool ignoredOperator = false;
                bool tokenIgnored = false;

                
                int tokenIndex = -1;

                foreach (Token token in tokenizer)
                {
                    tokenIndex++;

                    // Tokens are trimmed, so whitespace-only text between operators turns empty
                    // and is skipped by the next branch.
                    string strToken = token.Value.ToString().Trim();

                    // eliminate unexpected word-delimiters
                    if (strToken.Length == 0)
                    {
                    }
                        // if ignored or test ignored
                    else if (!(
                        OperatorProvider.IsOperator(strToken) && !(ignoredOperator = OperatorProvider.IsIgnoredOperator(currentOperator, strToken))
                        && !(tokenIgnored = IgnoreOperator(strToken, previousToken))))
                    {
                        // A token is an operand when it is not an operator, when IsIgnoredOperator
                        // rejects it for the current parameter name, or when IgnoreOperator
                        // rejects it. The && short-circuits, so for plain operands the two flags
                        // keep their last values. Once an operator is ignored, each later token is
                        // therefore joined onto the same operand until "," or ")" resets
                        // ignoredOperator.
                        Operand objOperand = OperandProvider.CreateOperand(strToken, shopManager, Context);

                        // joins inside braced string
                        if (ignoredOperator && !tokenIgnored)
                            arlResult[arlResult.Count - 1] = OperandProvider.JoinOperands((Operand)arlResult[arlResult.Count - 1], objOperand);
                        else // add parsed   
                            arlResult.Add(objOperand);

                        sbExpr.Append(strToken);
                        previousToken = strToken;
                    }
                    else
                    {
                        // The token before "=" is the parameter name. IsIgnoredOperator receives
                        // it, so which operators are taken as literal text can depend on the
                        // parameter.
                        if (strToken == "=")
                            currentOperator = previousToken;

                        switch (strToken)
                        {
                            case "(":
                                // A sign recorded just before "(" is moved into a local flag, so
                                // it applies to the whole bracketed group when the matching ")"
                                // arrives.
                                stkOperators.Push(strToken);
                                if (TokenIsNegative)
                                {
                                    tokenIsNegative = true;
                                    TokenIsNegative = false;
                                }
                                if (TokenIsPositive)
                                {
                                    tokenIsPositive = true;
                                    TokenIsPositive = false;
                                }
                                break;
                            case ")":
                                if (ignoredOperator)
                                    ignoredOperator = false;
                                
                                string s;
                                // Pops operators to the output until "(", which is dropped.
                                // Finding no "(" ends in an exception.
                                while ((s = (string)stkOperators.Pop()) != "(")
                                {
                                    
                                    Operator optor = OperatorProvider.CreateOperator(s, this);
                                    arlResult.Add(optor);
                                    sbExpr.Append(s);
                                    if (stkOperators.Count == 0)
                                        throw new Exception("CS:Nebyla nalezena odpovidajici ukoncovaci zavorka! - EN:Unmatched braces!");
                                }
                                // For "-(2+3)" the output is 2 3 + followed by "_". The unary
                                // operators are "_" for minus and "#" for plus, emitted after the
                                // group they negate or keep.
                                if (tokenIsNegative)
                                {
                                    // Unary negative
                                    Operator optor = OperatorProvider.CreateOperator("_", this);
                                    arlResult.Add(optor);
                                    sbExpr.Append("_");
                                    tokenIsNegative = false;
                                }
                                if (tokenIsPositive)
                                {
                                    // Unary positive
                                    Operator optor = OperatorProvider.CreateOperator("#", this);
                                    arlResult.Add(optor);
                                    sbExpr.Append("#");
                                    tokenIsPositive = false;
                                }
                                break;
                            case ",":
                                if (ignoredOperator)
                                    ignoredOperator = false;

                                // A comma separates parameters. Operators back to the enclosing
                                // "(" are emitted but the "(" stays, because the group is still
                                // open.
                                while ((string)stkOperators.Peek() != "(")
                                {
                                    s = (string)stkOperators.Pop();
                                    Operator optor = OperatorProvider.CreateOperator(s, this);
                                    arlResult.Add(optor);
                                    sbExpr.Append(s);
                                }
                                break;
                            default:
                                //osetreni unarniho symbolu plus - unární plus
                                if (strToken == "+" || strToken == "-")
                                {
                                    // A sign is unary at the start of the expression, or after a
                                    // token containing an operator character when the next token
                                    // is a number. So "2*-5" makes "-" unary, while "a - 5" keeps
                                    // it binary.
                                    if (previousToken == "" || (rxTokenize.IsMatch(previousToken)
                                        && IsNextTokenDigit(tokenizer, tokenIndex, shopManager)))
                                    {
                                        if (strToken == "+")
                                            TokenIsPositive = true;
                                        else
                                            TokenIsNegative = true;

                                        // The sign is not pushed as an operator, and previousToken
                                        // stays unchanged, so the sign's own token never counts as
                                        // the previous one.
                                        continue;
                                    }
                                }

                                // The new operator is pushed straight away onto an empty stack,
                                // onto "(", or over an operator it outranks according to
                                // OperatorProvider.
                                if (stkOperators.Count == 0 || (string)stkOperators.Peek() == "(" || OperatorProvider.IsHigherPriority(strToken, (string)stkOperators.Peek()))
                                {
                                    stkOperators.Push(strToken);
                                }
                                else
                                {
                                    // Operators of equal or higher rank are emitted before the new
                                    // one is pushed, stopping at "(", which makes equal-rank
                                    // operators left-associative.
                                    while (stkOperators.Count != 0)
                                    {
                                        if (OperatorProvider.IsLowerPriority(strToken, (string)stkOperators.Peek())
                                            || OperatorProvider.IsEqualPriority(strToken, (string)stkOperators.Peek()))
                                        {
                                            s = (string)stkOperators.Peek();
                                            if (s == "(")
                                            {
                                                break;
                                            }
                                            s = (string)stkOperators.Pop();
                                            Operator optor = OperatorProvider.CreateOperator(s, this);
                                            arlResult.Add(optor);
                                            sbExpr.Append(s);
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    stkOperators.Push(strToken);
                                }

                                break;
                        }
                        previousToken = strToken;
                    }
                }
                // Operators left at the end are emitted from top to bottom. A "(" found here was
                // never closed.
                while (stkOperators.Count != 0)
                {
                    string s = (string)stkOperators.Pop();
                    if (s == "(")
                        throw new Exception("Unmatched braces");
                    
                    Operator optor = OperatorProvider.CreateOperator(s, this);
                    arlResult.Add(optor);
                    sbExpr.Append(s);
                }

                // The list and the flag are cached together, so later evaluations of the same text
                // keep the mode this parse produced.
                expr = new RPNExpression(arlResult, IsShopTag);
                shopManager.SaveDataToCache(HC, expr);
            } else {
                // On a cache hit the flag is only raised, never cleared, so a true value left from
                // an earlier parse on this instance stays set.
                if (expr != null && expr.IsShopTag)
                    IsShopTag = true;
            }

            return expr.List;
        }

        private static bool IsNextTokenDigit(Tokenizer tokenizer, int index, IBaseShopManager shopManager)
        {
            // Uses tokenIndex, which counts every token including empty ones, so index + 1 is the
            // next raw token, even if that token trims to nothing.
            Token nextToken = tokenizer.GetToken(index + 1);
            if (nextToken == null)
                return false;  
            return isDigit(nextToken.Value.Trim(), shopManager);
        }

        private static Operand ToOperand(object value)
        {
            Operand operand;

            // Operands are used as they are. An operator becomes a StringOperand of its value's
            // text, or a NullOperand when it has no value. Anything else becomes a NullOperand.
            if (value is Operand)
                operand = (value as Operand);
            else
                if (value is Operator)
                {
                    object objOperator = (value as Operator).Value;
                    if (objOperator != null)
                        operand = new StringOperand(objOperator.ToString());
                    else
                        operand = new NullOperand(string.Empty);
                }
                else
                    operand = new NullOperand(string.Empty);

            return operand;
        }

        /// <summary>
        /// Eval arraylist with RPN ordered-operators
        /// </summary>
        /// <param name="arrExpr"></param>
        /// <returns></returns>
        private object EvaluateFromRPN(ArrayList arrExpr) {
            // An empty list gives "". A single item is unwrapped to a string, bool, int, double or
            // the operator itself. Longer lists are reduced on a stack.
            if (arrExpr.Count == 0) {
                return string.Empty;
            }
            else if (arrExpr.Count == 1) {

                object objResult = string.Empty;

                if (arrExpr[0] != null) {
                    if (arrExpr[0] is StringOperand) {
                        StringOperand tmp = (StringOperand)arrExpr[0];
                        objResult = tmp.StringValue;
                    }
                    else if (arrExpr[0] is BoolOperand) {
                        BoolOperand tmp = (BoolOperand)arrExpr[0];
                        objResult = tmp.BoolValue;
                    }
                    else if (arrExpr[0] is DigitOperand) {
                        // convert to double because the number is float or int
                        bool tokenIsFloat = isFloat(arrExpr[0].ToString(), shopManager);

                        // A number with '.' or ',' becomes a double. Otherwise it is converted to
                        // Int32, so "5" returns the int 5.
                        if (!tokenIsFloat)
                            objResult = Convert.ToInt32(arrExpr[0]);
                        else
                            objResult = Convert.ToDouble(arrExpr[0]);

                    }
                    else if (arrExpr[0] is Operator)
                        objResult = arrExpr[0];
                    else
                        objResult = string.Empty;
                }

                return objResult;
            }
            else {


                // op1, op2 and optor are reused for every item, and stkParams holds both operands
                // and, in tag mode, raw items waiting for their ShopOperator.
                Operand op1 = null;
                Operand op2 = null;
                Operator optor = null;

                string stackOperator = null;

                string previousOperatorInStack = null;
                InShopModuleParametersTable parameters = null;

                Stack stkParams = new Stack();

                foreach (object obj in arrExpr) {
                    #region Parser processing switch tag
                    if (obj == null) {
                        // necera
                    }
                    else if (IsShopTag) {
                        // In tag mode items pile up on the stack until a ShopOperator appears.
                        // That item is never pushed itself; it triggers gathering of the items
                        // under it.
                        if (obj is ShopOperator) {
                            //sort stuffs
                            previousOperatorInStack = null;
                            stackOperator = null;
                            parameters = new InShopModuleParametersTable();
                            bool needParse = false;

                            // Pops back to the ":" marker, or to the bottom of the stack. Each "="
                            // pops a value and then a name into parameters. Other texts shift
                            // along, so the last one popped becomes the tag name and the one
                            // before it the suffix.
                            while (stkParams.Count != 0)
                            {
                                string stackText = stkParams.Pop().ToString();
                                
                                if (stackText.CompareTo(":") == 0) // "|shop:...:shop"
                                {
                                    break;
                                }
                                if (stackText.CompareTo("=") == 0) // parametr funkce
                                {
                                    // The value was pushed after the name, so it comes off first.
                                    op2 = ToOperand(stkParams.Pop());
                                    op1 = ToOperand(stkParams.Pop());
                                    parameters.Add(op1.Value.ToString(), op2.Value);

                                    // A parameter value that still holds "shop:" marks the tag as
                                    // unable to run ahead of time when precompilability is
                                    // checked.
                                    if (op2 != null && op2.Value != null && op2.StringValue.IndexOf("shop:", StringComparison.OrdinalIgnoreCase) != -1)
                                        needParse = true;                                
                                }
                                else
                                {
                                    if(previousOperatorInStack != null)
                                        stackOperator = previousOperatorInStack;
                                    
                                    previousOperatorInStack = stackText;
                                }
                            }

                            InShopModulePrecompilableType precompilableType;
                            // Without the check, every tag runs. With it, a tag runs only when the
                            // shop manager accepts its name as precompilable and needParse is
                            // still false.
                            if (!checkTagPrecompilability || (checkTagPrecompilability && shopManager.CheckTagPreCompilableType(previousOperatorInStack, out precompilableType) && !needParse))
                            {
                                // The current control's BindingContainer is added as a parameter
                                // only for tags that actually run, so the rebuilt tag text below
                                // never contains it.
                                if (shopManager.CurrentControl != null)
                                    parameters.Add("BindingContainer", shopManager.CurrentControl.BindingContainer);

                                object processTagResult = ProcessTag(previousOperatorInStack, parameters);

                                // The suffix text is appended to the tag's result. ProcessTag
                                // never returns null, so the text branch is the one that runs
                                // here.
                                if (!string.IsNullOrEmpty(stackOperator))
                                {
                                    if (processTagResult != null)
                                        stkParams.Push(OperandProvider.CreateOperand(processTagResult.ToString() + stackOperator, shopManager, Context));
                                    else
                                        stkParams.Push(OperandProvider.CreateOperand(processTagResult, shopManager, Context));
                                }
                                else
                                    stkParams.Push(OperandProvider.CreateOperand(processTagResult, shopManager, Context));
                            } else
                            { 
                                // The tag is rebuilt as "shop:name(k=v, ...)" plus the suffix and
                                // kept as a NOOP operand, so it passes through as text for a later
                                // stage.
                                stkParams.Push(OperandProvider.CreateNOOPOperand(CreateShopTag(previousOperatorInStack, parameters) + stackOperator));
                            }
                        }
                        else
                            stkParams.Push(obj);
                    }
                    #endregion Parser processing
                    else {
                        #region Evaluate expression without  tags
                        // In plain mode operands wait on the stack and each operator takes its
                        // arguments from the top.
                        if (obj is Operand)
                            stkParams.Push(obj);
                        else if (obj is Operator) {
                            op1 = null;
                            op2 = null;
                            Operand objResult = null;

                            // A monadic operator, such as the "_" or "#" unary signs, takes only
                            // the top operand.
                            if (obj is MonadicOperator) {
                                op1 = (Operand)(stkParams.Pop());
                                optor = (MonadicOperator)obj;

                                objResult = (Operand)optor.Eval(op1);
                            }
                            else if (obj is BinaryOperator) {
                                if (stkParams.Count > 1) {
                                    // The right operand is on top and comes off first, so "a - b"
                                    // evaluates as a minus b.
                                    op2 = (Operand)(stkParams.Pop());

                                    object leftItem = stkParams.Pop();

                                    // An operator found where the left operand should be means the
                                    // stack has lost its shape. The exception message carries the
                                    // whole expression and the stack contents for diagnosis.
                                    if (leftItem is BinaryOperator) {
                                        // [text] = [parameter] unparsed
                                        object[] stack = stkParams.ToArray();

                                        StringBuilder sb = new StringBuilder();

                                        foreach (object item in stack) {
                                            if (item != null) {
                                                if (item is Operand) {
                                                    sb.Append(((Operand)item).StringValue);
                                                }
                                                else if (item is Operator) {
                                                    sb.Append(((Operator)item).StringValue);
                                                }
                                                else
                                                    sb.Append(item.ToString());
                                            }
                                        }

                                        StringBuilder expr = getExpressionAsString(arrExpr);

                                        throw new Exception(string.Format
                                            ("expr:{0}, stack:{1}, op1:{2},op2:{3}", expr.ToString(), sb.ToString(), ((BinaryOperator)leftItem).Value, op2.Value));
                                    }
                                    else {
                                        op1 = (Operand)leftItem;
                                        optor = (BinaryOperator)obj;
                                        objResult = (Operand)optor.Eval(op1, op2);
                                    }

                                }
                                else if (stkParams.Count == 1) {
                                    // jeden operandu a ten odebere -> nastavuje na NULL
                                    objResult = (Operand)stkParams.Pop();
                                }
                            }

                            // With a single item on the stack, the operator is skipped and the
                            // item is pushed back. With an empty stack, a null is pushed.
                            stkParams.Push(objResult);
                        }
                        #endregion Evaluate expression without  tags
                    }
                }

                // The top of the stack is the result. A null there is returned as null.
                if (stkParams.Peek() == null)
                    return null;

                Type type = stkParams.Peek().GetType();

                // Plain values, such as tag results or strings, are returned as they are, without
                // being wrapped.
                if (type == typeof(string) || type == typeof(bool) || type == typeof(double) || type == typeof(int) || type == typeof(short))
                    return stkParams.Pop();
                else if (type.IsSubclassOf(typeof(Operator))) {
                    // An operator left on top means the tag-mode stack still holds an unreduced
                    // expression, so it is evaluated again in plain mode.
                    return EvalStack(stkParams);
                }
                else
                    return ((Operand)stkParams.Pop()).Value;
            }
        }

        internal static bool isFloat(string token, IBaseShopManager shopManager)
        {
            // Cheap checks run before the regex. A decimal separator is required, and so is a
            // digit first, after an optional sign. "3.5", "3," and "-2,75" pass; "abc" and "12" do
            // not.
            if (string.IsNullOrEmpty(token))
                return false;

            if (token.IndexOfAny(new char[] { '.', ',' }) == -1)
                return false;


            char first = token[0];
            if ((first == '+' || first == '-') && token.Length > 1)
            {
                first = token[1];
            }

            if (!Char.IsDigit(first))
                return false;


            // ISFLOAT needs exactly one '.' or ',' after the leading digits, so "3.5.1" fails.
            Regex isFloat = getIsFloatRegEx(shopManager);
            return isFloat.IsMatch(token);
        }

        private static char[] digits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

        private static bool isCharDigit(char c)
        {
            return Array.IndexOf(digits, c) != -1;
        }

        internal static bool isDigit(string token, IBaseShopManager shopManager)
        {
            // Accepts whole and decimal numbers with an optional sign. One- and two-character
            // tokens after the sign are checked without the regex.
            if (string.IsNullOrEmpty(token))
                return false;
            

            char first = token[0];
            int pos = 1;
            if (token.Length > 1 && (first == '+' || first == '-'))
            {
                first = token[1];
                pos = 2;
            }

            if (!isCharDigit(first))
                return false;


            // A lone digit such as "7" or "-7" returns at once. Two characters pass only if both
            // are digits.
            if (token.Length == pos)
                return true;
            else if (token.Length == pos + 1)
            {
                return isCharDigit(token[pos]);
            }
            else
            {
                // ISDIGIT allows one optional '.' or ',', so "12.5" and "12,5" count as numbers.
                Regex isDigit = getIsDigitRegEx(shopManager);
                return isDigit.IsMatch(token);
            }
        }

        private static object _locker = new object();
        private static Regex _isFloatRegex = null;
        private static Regex _isDigitRegex = null;

        private static Regex getIsFloatRegEx(IBaseShopManager shopManager)
        {
            // The regex is fetched once through GetRegEx and then kept in a static field, which
            // skips the dictionary lookup on later calls.
            if (!object.ReferenceEquals(_isFloatRegex, null))
                return _isFloatRegex;

            Regex rx = GetRegEx("ISFLOAT", shopManager);
            lock (_locker)
            {
                _isFloatRegex = rx;
            }

            return rx;
        }

        private static Regex getIsDigitRegEx(IBaseShopManager shopManager)
        {
            if (!object.ReferenceEquals(_isDigitRegex, null))
                return _isDigitRegex;

            Regex rx = GetRegEx("ISDIGIT", shopManager);
            lock (_locker)
            {
                _isDigitRegex = rx;
            }

            return rx;
        }

        private static StringBuilder getExpressionAsString(ArrayList arrExpr) {
            // Used only to build the diagnostic message. Items with a null Value are left out, and
            // no separators are added.
            StringBuilder sb = new StringBuilder();

            //sorting stuffs     
            foreach (object par in arrExpr) {
                if (par != null) {
                    if (par is Operand) {
                        if (((Operand)par).Value != null)
                            sb.Append(((Operand)par).StringValue);
                    }
                    else if (par is Operator) {
                        if (((Operator)par).Value != null)
                            sb.Append(((Operator)par).StringValue);
                    }
                    else {
                        if (par != null)
                            sb.Append(par.ToString());
                    }
                }
            }

            return sb;
        }

        private object EvalStack(Stack stack) {
            // Clears the flag so the recursive EvaluateFromRPN call runs in plain mode.
            IsShopTag = false;

            ArrayList arlResult = new ArrayList();
            
            object obj = null;
            while (stack.Count != 0) {
                obj = stack.Pop();

                if (obj != null) {
                    Type type = obj.GetType();
                    // Raw values left by tags are wrapped as operands so the plain evaluator can
                    // use them. Null items are dropped.
                    if (!type.IsSubclassOf(typeof(Operator)) && !type.IsSubclassOf(typeof(Operand)))
                        obj = OperandProvider.CreateOperand(obj, shopManager, Context);

                    arlResult.Add(obj);
                }
            }

            // Popping returned the items top-first, so reversing restores bottom-to-top order,
            // which is the RPN order.
            return EvaluateFromRPN(ReverseArrayList(arlResult));

        }

        private object ProcessTag(string tagName, InShopModuleParametersTable parameters) {

            // A tag that belongs to a collection is processed with that collection's identity; an
            // empty identity uses the two-argument overload.
            object result = null;

            string cmpgn = shopManager.GetCollectionIdentity(tagName);
            if (cmpgn == string.Empty)
                result = shopManager.ProcessTag(tagName, parameters);
            else
                result = shopManager.ProcessTag(cmpgn, tagName, parameters);

            // A null from the shop manager becomes "", so callers always get an object back.
            if (result == null)
                result = string.Empty;

            return result;
        }

        private string ConvertToString(ArrayList arrExpr) {

            // Concatenates each item's ToString with no separators.
            string strRslt = "";
            foreach (object obj in arrExpr) {
                strRslt += obj.ToString();
            }

            return strRslt;
        }



        private bool IsNotInsidePar(int index, string exp) {
            // Counts the "(" and ")" before index. Equal counts mean index is outside any
            // parentheses. For "f(a)b", index 4 gives true and index 2 gives false.
            string tmp = exp.Substring(0, index);

            return Count(tmp, '(') == Count(tmp, ')');
        }

        private int Count(string str, char chr) {
            int count = 0;

            foreach (char c in str) {
                if (c == chr)
                    count++;
            }

            return count;
        }

        private string CreateShopTag(string tagName, InShopModuleParametersTable parameters) {
            
            // Rebuilds tag text from the name and parameters. With no parameters it is just
            // "shop:name"; otherwise "shop:name(k1=v1, k2=v2)", in the table's enumeration order.
            StringBuilder tag = new StringBuilder();
            tag.Append("shop:" + tagName);
            if (parameters.Count > 0)
            {
                tag.Append("(");
                foreach (System.Collections.DictionaryEntry param in parameters)
                {
                    tag.Append(param.Key.ToString() + "=" + param.Value.ToString());
                    tag.Append(", ");
                }
                // Removes the ", " added after the last parameter.
                tag.Remove(tag.Length - 2, 2);
                tag.Append(")");
            }
            return tag.ToString();
        }
        
        private void SavePETDataToCache(int HashCode, object Data) {

            // The item type string is the uppercased type name between fixed markers. Entries are
            // keyed by that string plus the hash code as text.
            string itemType = typeof(InShopPETProcessTagItem).ToString().ToUpper();
            itemType = string.Format("$$__{0}_&_", itemType);

            // set expiration to 20 minutes
            shopManager.CacheManager.Add(itemType, HashCode.ToString(), Data, 0, 0, 0, 0, 0
                , 3 // expire absolute
                , DateTime.Now.AddMinutes(20));
        }

        private InShopPETProcessTagItem LoadPETDataFromCache(int HashCode) {

            string itemType = typeof(InShopPETProcessTagItem).ToString().ToUpper();
            itemType = string.Format("$$__{0}_&_", itemType);

            // Anything stored under this key that is not an InShopPETProcessTagItem is treated as
            // a miss.
            object objResult = shopManager.CacheManager.Get(itemType, HashCode.ToString(), 0, 0, 0, 0, 0);

            if (objResult != null && objResult is InShopPETProcessTagItem)
                return (InShopPETProcessTagItem)objResult;
            else
                return null;

        }

        private void SaveArrayListToCache(int HashCode, object Data) {

            // Every ArrayList result shares one item type, so the different users of this cache
            // are kept apart only by the prefixes hashed into their keys ("osp", "splt" and so
            // on).
            string itemType = typeof(ArrayList).ToString().ToUpper();
            itemType = string.Format("$$__{0}_&_", itemType);

            // ArrayList nema pevna vstupni HashCode -> je vygenerovany -> cacheovani nespravne fungovalo !!

            // set expiration to 20 minutes
            shopManager.CacheManager.Add(itemType, HashCode.ToString(), Data, 0, 0, 0, 0, 0
            , 3 // expire absolute
            , DateTime.Now.AddMinutes(20));
        }

        private ArrayList LoadArrayListFromCache(int HashCode) {

            string itemType = typeof(ArrayList).ToString().ToUpper();
            itemType = string.Format("$$__{0}_&_", itemType);
            // A miss or an entry of another type returns null, which callers read as "build and
            // store".
            object objResult = shopManager.CacheManager.Get(itemType, HashCode.ToString(), 0, 0, 0, 0, 0);

            if (objResult != null && objResult is ArrayList)
                return (ArrayList)objResult;
            else
                return null;

        }
        
        /// <summary>
        /// Static and keyed by the name exactly as passed, so "TOKENIZE" and "tokenize" are
        /// separate entries, even though both build the same pattern.
        /// </summary>
        private static Dictionary<string, Regex> _regExCache = new Dictionary<string, Regex>();
        
        public static Regex GetRegEx(string regExName, IBaseShopManager shopManager) {

            // Checked first, so once any instance has built a regex, later calls never reach the
            // shop manager's cache.
            if(_regExCache.ContainsKey(regExName))
                return _regExCache[regExName];

            int HC = regExName.ToUpper().GetHashCode();
            Regex exp = null;
            
            // The second level is the shop manager's cache, keyed by the uppercased name's hash. A
            // rebuilt regex is stored there for one day.
            if (shopManager != null)
                exp = (Regex)shopManager.LoadDataFromCache(typeof(Regex), HC);

            if (exp == null) {
                string regEx;

                switch (regExName.ToUpper())
                {
                    case "ISDIGIT":
                        // Optional sign, digits, then at most one '.' or ',' followed by optional
                        // digits. "5", "-12,50" and "3." match.
                        regEx = @"^[+-]{0,1}\d+[.,]{0,1}\d*$";
                        break;
                    case "ISSTTRING":
                        // few fixed chars (punctuation)
                        regEx = @"^\w*[\s*|\w*|.|,|:|;|?|!|\""|'|\-|_]*$";
                        break;
                    case "ISEMAIL":
                        regEx = @"([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                        @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                        @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})";
                        break;
                    case "ISWEBADDRESS":
                        regEx = @"(?<Protocol>\w+):\/\/(?<Domain>[\w.]+\/?)\S*";
                        break;
                    // GOTCHA: předpokladem algoritmu v Tokenizer je, že je toto jeden capturing group
                    case "TOKENIZE":
                        // One of + - * / % ( ) : , or one or two of = < > !, or exactly && or ||.
                        // The single capturing group is what keeps operators in the split output.
                        regEx = @"([+\-*/%():,]{1}|[=<>!]{1,2}|[&|]{2})";
                        break;

                    case "OPERATORS":
                        // An operator from <> = < <= > >=. It must follow "/>", a quote after a
                        // non-'=' character, or a leading word, and be followed by "<shop", a
                        // quoted word or a word.
                        regEx = @"(?<=.*/>\s*|[^=]""\s*|^\w+\s*)(<>|=|<|<=|>|>=)(?=\s*<shop|\s*""\w+""|\s*\w+)";
                        break;

                    case "ISSHOPTAG":
                        // Leading "(" characters are allowed before "shop:", and anything may
                        // follow it.
                        regEx = @"^\(*shop:.*";

                        break;
                    case "ISFLOAT":
                        // Like ISDIGIT but the '.' or ',' is required, so "5" fails while "5," and
                        // "5.25" match.
                        regEx = @"^[+-]{0,1}\d+[.,]{1}\d*$";
                        break;
                    default:
                        // An unknown name gives an empty pattern, which matches any input.
                        regEx = string.Empty;
                        break;
                }

                exp = new Regex(regEx, RegexOptions.Compiled);
                if (shopManager != null)
                    shopManager.SaveDataToCache(HC, exp, 0, 0, TimeSpan.FromDays(1));
            }

            // Stores the regex under the name as passed, whichever cache it came from.
            if (!_regExCache.ContainsKey(regExName))
                _regExCache.Add(regExName, exp);
            
            return exp;
        }

        /// <summary>
        /// Splits expression with RegEx
        /// based on 'Shop:' tags
        /// </summary>
        /// <param name="expression">Input.</param>
        /// <param name="includeEmpty">When true, zero-length items are included in the returned array.</param>
        /// <param name="spaceBeforeBracketEnabled">Bracket whitespace.</param>
        /// <returns>Array of string.</returns>
        private static string[] splitByShopTag(string expression, bool includeEmpty, bool spaceBeforeBracketEnabled)
        {
            // Hand-written scanner behind the fast parsing setting. Text before each tag, each
            // tag, and the rest become separate pieces. "a shop:f(x) b" gives ["a ", "shop:f(x)",
            // " b"].
            List<string> results = new List<string>();


            int lastPos = -1;
            int currentBracketLevel = 0;

            // Tag positions are searched in a lowercased copy, so "Shop:" and "SHOP:" are found,
            // while every piece is cut from the original text.
            string lineLow = expression.ToLower();

            int shopPos = getNextShopPos(lineLow, 0, true);

            while (true)
            {

                string part = string.Empty;
                // sekce pred informaci na 
                // - [vse mezi lastPos + 1 a shopPos -- lastPos while + 1, shopPos-(lastPos+1)]
                if (shopPos > lastPos + 1)
                {
                    // Text between the end of the last piece and the next tag becomes its own
                    // piece. A tag at position 0 produces no leading piece, even with
                    // includeEmpty.
                    part = expression.Substring(lastPos + 1, shopPos - lastPos - 1);
                    lastPos = shopPos - 1;
                    if (includeEmpty || !string.IsNullOrEmpty(part))
                        results.Add(part);
                }

                // strong start token not found or reached end of expression
                if (shopPos == -1)
                    break;

                // jump ahead too big
                if (shopPos <= lastPos)
                    break;

                // musi se najit vlastni uzaviraci zavorka
                bool success = false;
                // Scanning starts right after "shop:". Letters belong to the name, and digits are
                // neither letters nor terminators, so they are skipped too.
                for (int i = shopPos + 5; i < expression.Length; i++)
                {
                    char c = expression[i];

                    if (char.IsLetter(c))
                        continue;
                    else if (c == ')')
                    {
                        // The ")" that brings the depth back to zero ends the tag and is included
                        // in it, so nested parentheses stay inside one piece.
                        if (currentBracketLevel > 0)
                        {
                            currentBracketLevel--;
                            if (currentBracketLevel == 0)
                            {
                                part = expression.Substring(shopPos, i - shopPos + 1);
                                results.Add(part);
                                lastPos = i;
                                shopPos = getNextShopPos(lineLow, lastPos + 1, true);
                                success = true;
                                break;
                            }
                        }
                    }
                    else if (c == '(')
                    {
                        currentBracketLevel++;
                    }
                    else if (currentBracketLevel == 0 && c == ' ' && i < (expression.Length - 1))
                    {
                        // Outside parentheses a space ends the tag and is kept with it, unless
                        // spaceBeforeBracketEnabled is set and "(" follows. That is why "shop:f
                        // (x)" stays a single tag.
                        char next = expression[i + 1];
                        if (!spaceBeforeBracketEnabled || next != '(')
                        {
                            part = expression.Substring(shopPos, i - shopPos + 1);
                            results.Add(part);
                            lastPos = i;
                            shopPos = getNextShopPos(lineLow, lastPos + 1, true);
                            success = true;
                            break;
                        }
                    }
                    else if (currentBracketLevel == 0)
                    {
                        // Outside parentheses, other punctuation, separators, symbols and
                        // whitespace end the tag just before that character, which starts the next
                        // piece.
                        if (char.IsPunctuation(c) || char.IsSeparator(c) || char.IsSymbol(c) || char.IsWhiteSpace(c))
                        {
                            part = expression.Substring(shopPos, i - shopPos);
                            results.Add(part);
                            lastPos = i - 1;
                            shopPos = getNextShopPos(lineLow, lastPos + 1, true);
                            success = true;
                            break;
                        }
                    }
                }
                // No terminator before the end of the text stops the loop. Whatever follows
                // lastPos, including the unfinished tag, is added below as the last piece.
                if (!success)
                {
                    shopPos = -1;
                }

            }

            // add the rest
            if (lastPos < expression.Length - 1)
            {
                // Everything after the last piece is added as one final item.
                string part = expression.Substring(lastPos + 1, expression.Length - lastPos - 1);
                results.Add(part);
            }
            else
            {
                // If the text ends exactly at a tag, includeEmpty adds a trailing empty piece.
                // This is the only empty piece the flag can add.
                if (includeEmpty) results.Add(string.Empty);
            }

            return results.ToArray();
        }

        /// <summary>
        /// Return nextShopPos position
        /// </summary>
        /// <param name="line"></param>
        /// <param name="startIndex"></param>
        /// <param name="inBracketsEnabled"></param>
        /// <returns></returns>
        private static int getNextShopPos(string line, int startIndex, bool inBracketsEnabled)
        {
            // With inBracketsEnabled, the first "shop:" from startIndex is returned. Without it,
            // occurrences after an open "(" are skipped past the matching ")". In "f(shop:a)
            // shop:b" from 0, the first occurrence at 2 is skipped and 10 is returned.
            int result = -1;
            int itIndex = startIndex;

            while (true)
            {

                result = line.IndexOf("shop:", itIndex);
                if (result == -1)
                    return result;

                // not need to check brackes for begin shop tag index
                if (inBracketsEnabled)
                    return result;


                // The search for "(" starts at the current position. A "(" before the found tag
                // means that tag may be a parameter, so the search moves past the bracket's
                // matching ")".
                int leftBracket = line.IndexOf('(', itIndex);
                if (leftBracket >= 0 && leftBracket < result)
                {
                    int level = 1;
                    bool successFound = false;

                    // check as part of tag params
                    // - skip this founded shopPos, need relative bracket close index
                    for (int i = leftBracket + 1; i < line.Length; i++)
                    {
                        char c = line[i];
                        if (c == ')')
                        {
                            level--;
                            if (level == 0)
                            {
                                // next check position
                                itIndex = i + 1;
                                // safe exit from while
                                successFound = true;
                                break;
                            }
                        }
                        else if (c == '(')
                        {
                            level++;
                        }
                    }
                    // no relative close bracket found in string
                    if (!successFound)
                    {
                        // An unclosed "(" before the tag gives -1, so no later tag is reported.
                        result = -1;
                        break;
                    }
                }
                else
                {
                    // pos not in brackets
                    break;
                }

            }

            return result;
        }
    }
}
