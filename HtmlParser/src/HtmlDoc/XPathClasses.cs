/*
 * Parses a path-query string into an object tree and tests tags against it. XPath splits the text
 * on '/' outside brackets into XPathItem steps. Each step splits on '|' into XPathNode
 * alternatives, each with a name, an optional index and an XPathNodeConditions tree built from the
 * bracket contents. Leaf conditions compare two XPathValue operands (constants, known functions or
 * nested paths) with an operator. A tag matches a step when any alternative's name, index and
 * conditions match, and an id equality found in a leaf is passed up as lastId.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
  public class UnknownFunctionException : Exception
  {
    /// <summary>
    /// The message is a fixed prefix followed by the function name, which can still be null when
    /// the constructor throws before setting it.
    /// </summary>
    public UnknownFunctionException(string msg) : base("Neznámá funkce v XPath: " + msg) { }
  }


  /// <summary>
  /// tridi podminek pro XPath
  /// </summary>
  public abstract class XPathConditionTreeItem
  {
    /// <summary>
    /// XPathNodeCondition implements a single comparison; XPathNodeConditions combines child items
    /// with and/or.
    /// </summary>
    public abstract bool match(HtmlTagNode htmlTag);
  }



  abstract class XPathValue
  {
    /// <summary>
    /// Passes any result of getValue, whether a node list, a number or text, through
    /// Functions.AsString.
    /// </summary>
    public string getStringValue(HtmlTagNode tag)
    {
      object value = getValue(tag);
      return Functions.AsString(value);
    }

    public abstract object getValue(HtmlTagNode tag);

    protected ValueTypeEnum _type = ValueTypeEnum.STRING_CONST;

    protected enum ValueTypeEnum
    {
      STRING_CONST = 0, NUMBER_CONST, FUNCTION,
      XPATH
    }

    public static XPathValue createInstance(string value)
    {
      if (value.StartsWith("'") && value.EndsWith("'"))  //konstanta
      {
        return new XPathString(value);
      }
      else  //prozkoumavani
      {
        int intNum;
        if (int.TryParse(value.Trim(), out intNum))
        {
          return new XPathIntNumber(intNum);
        }
        else
        {
          float floatNum;
          if (float.TryParse(value.Trim(), out floatNum))
          {
            return new XPathFloatNumber(floatNum);
          }
          else
          {
            XPathFunction func;
            if (XPathFunction.TryParse(value, out func))
            {
              return func;
            }
            else
            {
              return new XPathValueXPath(value);
            }
          }
        }
      }
    }
    protected XPathValue()
    { }
  }


  class XPathString : XPathValue
  {
    /// <summary>
    /// Strips one matching pair of single or double quotes from the ends; for example 'abc' becomes
    /// abc, while a text whose ends differ is kept whole.
    /// </summary>
    public XPathString(string value)
    {
      _value = value;
      _type = ValueTypeEnum.STRING_CONST;
      //orez uvozovky
      if (!string.IsNullOrEmpty(_value))
      {
        char c = _value[0];
        if (c=='\"' || c=='\'')
        {
          char pair = c;
          char rightChar = _value[_value.Length - 1];
          if (pair == rightChar)
          {
            _value = _value.Substring(1, _value.Length - 2);
          }
        }
      }
    }

    public override object getValue(HtmlTagNode tag)
    {
      return _value;
    }
    private string _value;
  }
  class XPathIntNumber : XPathValue
  {
    public XPathIntNumber(int value)
    {
      _value = value;
      _type = ValueTypeEnum.NUMBER_CONST;
    }

    public override object getValue(HtmlTagNode tag)
    {
      return _value;
    }
    private int _value = -32768;
  }

  class XPathFloatNumber : XPathValue
  {
    /// <summary>
    /// createInstance passes the parsed float here, widened to double.
    /// </summary>
    public XPathFloatNumber(double value)
    {
      _value = value;
      _type = ValueTypeEnum.NUMBER_CONST;
    }

    public override object getValue(HtmlTagNode tag)
    {
      return _value;
    }
    private double _value = double.NaN;
  }

  class XPathValueXPath : XPathValue
  {
    public string xpath
    {
      get
      {
        return _xpath;
      }
    }

    public XPathValueXPath(string value)
    {
      _xpath = value;
      _type = ValueTypeEnum.XPATH;
    }

    /// <summary>
    /// On an HtmlTag it runs SelectNodes: no match gives an empty string, one match gives that
    /// node's innerText, and more matches give the list itself, which count and
    /// XPathNodeCondition.match handle specially. On other HtmlTagNode kinds it uses
    /// SelectSingleNode and returns a tag's innerText or a plain text value; remarks, whitespace
    /// and no match give an empty string.
    /// </summary>
    public override object getValue(HtmlTagNode tag)
    {
      if (tag is HtmlTag)
      {
        HtmlTag node = tag as HtmlTag;
        HtmlNodeList nodesList = node.SelectNodes(_xpath);
        if (nodesList.Count == 0) return string.Empty;
        else if (nodesList.Count == 1)
        {
          return nodesList[0].innerText;
        }
        else
        {
          return nodesList;
        }
      }
      else
      {
        HtmlNode node = tag.SelectSingleNode(_xpath);
        if (node is HtmlTag)
        {
          HtmlTag t = node as HtmlTag;
          return t.innerText;
        }
        else if (node is HtmlText)
        {
          if (!(node is HtmlRemark || node is HtmlWhitespace))
            return (node as HtmlText).value;
        }
        return string.Empty;
      }
    }

    /// <summary>
    /// Always uses SelectSingleNode and returns null rather than an empty string when nothing
    /// usable is found, so getFuncNumber can tell that case apart and return NaN.
    /// </summary>
    public object getFirstValue(HtmlTagNode tag)
    {
      HtmlNode node = tag.SelectSingleNode(_xpath);
      if (node != null)
      {

        if (node is HtmlTag)
        {
          return node.innerText;
        }
        if (node is HtmlText)
          if (!(node is HtmlRemark || node is HtmlWhitespace))
            return (node as HtmlText).value;
      }
      return null;
    }
    private string _xpath;
  }


  class XPathFunction : XPathValue
  {
    /// <summary>
    /// Splits the name from its bracketed part, lowercases the name and checks it against the known
    /// list. Arguments are split on commas outside brackets, their outer parentheses are stripped,
    /// and each is parsed by createInstance, so arguments may themselves be functions. A missing
    /// bracket part or an unknown name throws UnknownFunctionException.
    /// </summary>
    public XPathFunction(string value)
    {
      string specChars = value;
      string[] parts = Functions.SplitByBrackets(specChars, true, false);
      if (parts.Length > 1)
      {
        _functionName = parts[0].ToLower();
        if (!isKnownFunction(_functionName))
          throw new UnknownFunctionException(_functionName);
        _type = ValueTypeEnum.FUNCTION;
        _arguments = new List<XPathValue>();
        string arguments = Functions.RemoveBrackets(parts[1]);
        string[] args = Functions.SplitBySeparatorUseBracketing(arguments, ",", true);
        foreach (string arg in args)
        {
          string argument = Functions.RemoveBrackets(arg, '(', ')');
          XPathValue xpathValue;
          xpathValue = XPathValue.createInstance(argument);
          if (xpathValue != null)
          {
            _arguments.Add(xpathValue);
          }
        }
      }
      else
        throw new UnknownFunctionException(_functionName);
    }

    private static bool isKnownFunction(string funcName)
    {
      // The name was lowercased first, so COUNT(...) is accepted too.
      string[] kfunctions = new string[] { "count", "concat", "text" };
      int i = Functions.IndexInArray(kfunctions, funcName);
      return i >= 0;
    }

    public static bool TryParse(string value, out XPathFunction function)
    {
      // Any exception from construction, not only UnknownFunctionException, turns into false, and
      // createInstance then treats the text as a path.
      try
      {
        XPathFunction func = new XPathFunction(value);
        function = func;
        return true;
      }
      catch (Exception)
      {
        function = null;
        return false;
      }
    }

    public override object getValue(HtmlTagNode tag)
    {
      // A name with no case here gives an empty string.
      switch (_functionName)
      {
        case "count":
          return getFuncCount(tag);
        case "text":
          return getFuncText(tag);
        case "concat":
          return getFuncConcat(tag);
        case "number":
          return getFuncNumber(tag);
      }
      return string.Empty;
    }

    /// <summary>
    /// Two or more matches arrive as a list and are counted directly. For zero or one match,
    /// getValue returns a string, so on an HtmlTag the path is queried again with SelectNodes to
    /// get 0 or 1. A non-path argument, or a context that is not an HtmlTag, gives 0.
    /// </summary>
    private int getFuncCount(HtmlTagNode tag)
    {
      if (_arguments != null &&
          _arguments.Count > 0)
      {
        object arg = _arguments[0].getValue(tag);
        if (arg is HtmlNodeList)
        {
          // Two or more matches come back as a list and are counted directly.
          return (arg as HtmlNodeList).Count;
        }
        if (_arguments[0] is XPathValueXPath && tag is HtmlTag)
          return (tag as HtmlTag).SelectNodes((_arguments[0] as XPathValueXPath).xpath).Count;
      }
      return 0;
    }

    /// <summary>
    /// Only the first argument is used; an empty argument list gives an empty string.
    /// </summary>
    private string getFuncText(HtmlTagNode tag)
    {
      if (_arguments != null &&
          _arguments.Count > 0)
        return _arguments[0].getStringValue(tag);
      else
        return string.Empty;
    }

    /// <summary>
    /// Accepts only a path argument. The first found node's text is parsed with double.TryParse
    /// under the current culture; any failure gives NaN.
    /// </summary>
    private double getFuncNumber(HtmlTagNode tag)
    {
      if (_arguments != null &&
          _arguments.Count > 0)
      {
        if (_arguments[0] is XPathValueXPath)
        {
          object value = (_arguments[0] as XPathValueXPath).getFirstValue(tag);
          double valueDouble;
          if (double.TryParse(value as string, out valueDouble))
            return valueDouble;
        }
      }
      return double.NaN;
    }

    /// <summary>
    /// Joins all arguments in order, each converted with getStringValue; with no arguments the
    /// result is an empty string.
    /// </summary>
    private string getFuncConcat(HtmlTagNode tag)
    {
      string result = string.Empty;

      foreach (XPathValue xpv in _arguments)
      {
        result += xpv.getStringValue(tag);
      }
      return result;
    }
    private string _functionName;
    private List<XPathValue> _arguments;
  }

  /// <summary>
  /// porovnani 2 hodnot pomoci operatoru
  /// </summary>
  class XPathNodeCondition : XPathConditionTreeItem
  {
    public XPathValue argument1 = null;
    public string op = string.Empty;
    public XPathValue argument2 = null;

    public XPathNodeCondition()
    { }

    public XPathNodeCondition(string value)
    {
      this.argument1 = null;
      this.op = string.Empty;
      this.argument2 = null;

      //______________________odstraneni vnejsich zavorek
      while (!string.IsNullOrEmpty(value) && (value[0] == '(' && value[value.Length - 1] == ')'))
        value = value.Substring(1, value.Length - 2);

      string attribute1 = string.Empty;
      string attribute2 = string.Empty;
      BooleanExpression.Split2ArgsByCompareOperator(value, true, true, true, true, out attribute1, out attribute2, out this.op);
      // Operands are created only when a first operand was found; otherwise both stay null.
      if (!string.IsNullOrEmpty(attribute1))
      {
        this.argument1 = XPathValue.createInstance(attribute1);
        this.argument2 = XPathValue.createInstance(attribute2);
      }
    }

    private bool matchRegEx(string value, string pattern)
    {
      // A new Regex is built on every call, and the match may occur anywhere in the value because
      // the pattern is not anchored.
      System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(pattern);
      System.Text.RegularExpressions.Match match = reg.Match(value);
      return match.Success;
    }

    /// <summary>
    /// A node list compared with a single value succeeds if any node's innerText matches, and the
    /// node text is always the left operand. Two lists compare the first list against the first
    /// node of the second. Int comparison is used when an int constant meets an int result, for
    /// example [count(td) &gt; 2] with three tds gives matchIntValue(3, 2), which is true.
    /// Everything else is compared as strings.
    /// </summary>
    public override bool match(HtmlTagNode htmlTag)
    {
      object arg1 = argument1.getValue(htmlTag);
      object arg2 = argument2.getValue(htmlTag);

      if ((arg1 is HtmlNodeList) && !(arg2 is HtmlNodeList))
      {
        string value = Functions.AsString(arg2);
        return matchValueToNodes(value, arg1 as HtmlNodeList, BooleanOperator.OR);
      }
      else if ((arg2 is HtmlNodeList) && !(arg1 is HtmlNodeList))
      {
        string value = Functions.AsString(arg1);
        return matchValueToNodes(value, arg2 as HtmlNodeList, BooleanOperator.OR);
      }
      else if ((arg1 is HtmlNodeList) && (arg2 is HtmlNodeList))
      {
        string value = (arg2 as HtmlNodeList)[0].innerText;
        return matchValueToNodes(value, arg1 as HtmlNodeList, BooleanOperator.OR);
      }
      else if (arg1 is int && (argument2 is XPathIntNumber))
      {
        return matchIntValue((int)arg1, (int)arg2);
      }
      else if ((argument1 is XPathIntNumber) && (arg2 is int))
      {
        return matchIntValue((int)arg1, (int)arg2);
      }
      else if((argument1 is XPathIntNumber) && (argument2 is XPathIntNumber))
      {
        return matchIntValue((int)arg1, (int)arg2);
      }
      else
      {
        string val1 = Functions.AsString(arg1);
        string val2 = Functions.AsString(arg2);
        return matchValue(val1, val2);
      }
    }

    /// <summary>
    /// A null list succeeds only for an empty value. With AND every node must match and an empty
    /// list succeeds; with OR one node is enough and an empty list fails.
    /// </summary>
    private bool matchValueToNodes(string value, HtmlNodeList nodes, BooleanOperator boolOperator)
    {
      bool result = true;
      if (nodes == null)
      {
        if (string.IsNullOrEmpty(value))
          return true;
        else
          return false;
      }
      foreach (HtmlNode node in nodes)
      {
        switch (boolOperator)
        {
          case BooleanOperator.AND:
            {
              result &= matchValue(node.innerText, value);
              if (!result)
                return false;
              break;
            }
          case BooleanOperator.OR:
            {
              if (matchValue(node.innerText, value))
                return true;
              break;
            }
        }
      }
      if (boolOperator == BooleanOperator.AND)
        return result;
      else
        return false;
    }

    /// <summary>
    /// The operator is lowercased, so Contains and contains behave alike. isempty and !isempty test
    /// only the first operand. An operator not listed here, including &lt; and &gt;, yields true.
    /// == and Contains compare ordinally, while StartsWith and EndsWith use the current culture.
    /// </summary>
    private bool matchValue(string arg1, string arg2)
    {
      switch (op.ToLower())
      {
        case "==":
        case "=":
          return arg1 == arg2;
        case "!=":
        case "<>":
          return arg1 != arg2;
        case "isempty":
          return string.IsNullOrEmpty(arg1);
        case "!isempty":
          return !string.IsNullOrEmpty(arg1);
        case "contains":
          return (arg1.Contains(arg2));
        case "!contains":
          return !(arg1.Contains(arg2));
        case "startswith":
          return arg1.StartsWith(arg2);
        case "!startswith":
          return !arg1.StartsWith(arg2);
        case "endswith":
          return arg1.EndsWith(arg2);
        case "!endswith":
          return !arg1.EndsWith(arg2);
        case "regex":
        case "regexp":
        case "re":
          return this.matchRegEx(arg1, arg2);
      }
      return true;
    }

    /// <summary>
    /// An unlisted operator yields false here, unlike matchValue.
    /// </summary>
    private bool matchIntValue(int arg1, int arg2)
    {
      switch (op.ToLower())
      {
        case "==":
        case "=":
          return arg1 == arg2;
        case "!=":
        case "<>":
          return !(arg1 == arg2);
        case "<":
          return arg1 < arg2;
        case "<=":
          return arg1 <= arg2;
        case ">":
          return arg1 > arg2;
        case ">=":
          return arg1 >= arg2;
      }
      return false;
    }
  }


  /// <summary>
  /// Vnorena XPath podminka - napriklad uvnitr [ ] a oddelena operaci and nebo or
  /// </summary>
  public class XPathNodeConditions : XPathConditionTreeItem
  {
    public string lastId
    {
      get
      {
        return _lastId;
      }
    }

    /// <summary>
    /// Leaves conditionList null, so match accepts every tag.
    /// </summary>
    public XPathNodeConditions()
    { }

    public XPathNodeConditions(string value)
    {
      conditionList = new List<XPathConditionTreeItem>();

      //----------------pokud jsou tam podminky s and/or, tak se rozeberou ----------------
      bool iscond = (value.Contains(" and ") || value.Contains(" or ") || value.Contains(")and") ||
                     value.Contains(")or") || value.Contains(" and(") || value.Contains(" or("));
      string[] tokens = null;

      // With and/or present, BooleanExpression splits at the operator and reports which one it is.
      // Otherwise the text is split on '&' and combined with AND, so a&b behaves like a and b.
      if (iscond)
      {
        BooleanExpression be = new BooleanExpression();
        tokens = be.SplitByOperator(value, out boolOper);

      }
      else
      {
        boolOper = BooleanOperator.AND;

        char[] chars = { '&' };
        tokens = value.Split(chars, StringSplitOptions.RemoveEmptyEntries);
      }

      //--------------rozebrane tokeny budou jine podminky - rekurzivni volani, nebo jednoduchy vyraz
      if (tokens != null)
        for (int i = 0; i < tokens.Length; i++)
        {
          bool isinnerCond = false;
          // Tokens that still contain and/or become nested groups; the rest become leaf
          // comparisons.
          string itoken = tokens[i].Trim();
          isinnerCond = (itoken.Contains(" and ") || itoken.Contains(" or ") || itoken.Contains(")and") ||
                         itoken.Contains(")or") || itoken.Contains(" and(") || itoken.Contains(" or("));

          if (!isinnerCond)
          {
            XPathNodeCondition xpc = new XPathNodeCondition(itoken);
            conditionList.Add(xpc);

            //-------------------za urcitych podminek ulozim posledni id
            if (xpc.argument1 is XPathValueXPath)
            {
              // Only a leaf whose path is exactly @id, compared with = or == to a quoted constant,
              // sets lastId; for example [@id='main'] gives main. A later leaf of this form
              // overwrites an earlier one.
              XPathValueXPath xvalueXpath = xpc.argument1 as XPathValueXPath;
              if (xvalueXpath.xpath == "@id")
              {
                if (xpc.argument2 is XPathString)
                {
                  if (xpc.op == "=" || xpc.op == "==")
                  {
                    XPathString xstring = xpc.argument2 as XPathString;
                    _lastId = xstring.getStringValue(null);
                  }
                }
              }
            }
          }
          else
          {
            XPathNodeConditions xpvnc = new XPathNodeConditions(itoken);
            conditionList.Add(xpvnc);
          }
        }
    }

    public override bool match(HtmlTagNode htmlNode)
    {
      // Under AND, once result is false the && skips the remaining match calls. Under OR the first
      // true returns at once, and no true gives false.
      bool result = true;
      if (conditionList == null)
        return result;

      foreach (XPathConditionTreeItem xpathCondTree in this.conditionList)
      {
        switch (this.boolOper)
        {
          case BooleanOperator.AND:
            result = result && xpathCondTree.match(htmlNode);
            break;
          case BooleanOperator.OR:
            if (xpathCondTree.match(htmlNode))
              return true;
            break;
        }
      }
      if (this.boolOper == BooleanOperator.AND)
        return result;
      else
        return false;
    }
    private string _lastId;
    private BooleanOperator boolOper;
    private List<XPathConditionTreeItem> conditionList;
  }


  /// <summary>
  /// prvek XPathu mezi | (or) a napr. [..]  pozor, obsahuje mozne podminky...
  /// </summary>
  public class XPathNode
  {
    public string lastId
    {
      get
      {
        return _lastId;
      }
    }

    /// <summary>
    /// odpovida nazev a index (osetreny v XPathu)
    /// </summary>
    /// <param name="htmlTag"></param>
    /// <returns></returns>
    public bool match(HtmlTag htmlTag)
    {
      // An empty or "*" name tests only the conditions and ignores the index. Otherwise the name
      // must equal the tag name exactly, case included, and an index other than -1 must equal
      // indexInParent; for example td[2] accepts a td whose indexInParent is 2.
      bool result = false;

      if (htmlTag == null)
      {
        return false;
      }

      if (string.IsNullOrEmpty(name) || name == "*")
      {
        result = conditions.match(htmlTag);
      }

      if (this.name == htmlTag.name)
      {
        bool indexEqual = true;
        if (this.index != -1)
        {
          indexEqual = htmlTag.indexInParent == this.index;
        }

        if (indexEqual)
          result = conditions.match(htmlTag);
      }
      return result;
    }

    /// <summary>
    /// vytvori se z textu
    /// </summary>
    /// <param name="value"></param>
    public XPathNode(string value)
    {
      // The name is the text before the first '['; without brackets the whole text is the name,
      // with index -1 and an empty condition group. For example, td[2][@class='x'] gives name td,
      // index 2 and the condition @class='x'.
      int first = value.IndexOf('[');  //index first [ character

      if (first >= 0)
      {
        if (first == 0)
          name = string.Empty;
        else
          name = value.Substring(0, first);
        int len = value.Length - first;
        string constraints = value.Substring(first, len);
        string indexStr = string.Empty;
        bool hasindex = false;
        string condition = string.Empty;
        List<string> conditionList = new List<string>();

        // This requires the bracket part to hold more than the brackets themselves.
        // Only the brackets are split, and each purely numeric token is taken as the index; only
        // the first such token counts.
        if (constraints.Length > 2)
        {
          int lBracket = constraints.IndexOf('[', 0);
          if (lBracket > -1)
          {

            string[] tokens = Functions.SplitByBrackets(constraints, true, true);
            foreach (string token in tokens)
            {
              int tokInt;
              if (int.TryParse(token, out tokInt))
              {
                if (!hasindex)
                {
                  hasindex = true;
                  indexStr = token;
                  index = tokInt;
                }
              }
              else
              {
                // podminka
                conditionList.Add(token);
              }
            }
          }
        }
        if (conditionList.Count == 0)
        {
          // condition is still empty at this point, so the parse does not succeed and an empty
          // entry is added, which goes through the merge below.
          indexStr = condition;
          int parsed;
          if (int.TryParse(indexStr, out parsed))
          {
            hasindex = true;
            index = parsed;
          }
          else
          {
            conditionList.Add(condition);
          }
        }

        if (conditionList.Count > 0)
        {
          // Separate bracket conditions are joined with " and ", so [a=1][b=2] acts as [a=1 and
          // b=2].
          condition = Functions.MergeList(conditionList, " and ");
          // pokud je to identifikace ID, tak ji ulozim pro moznost pozdejsi optimalizace vyhledavani prvku
          conditions = new XPathNodeConditions(condition);
          if (!string.IsNullOrEmpty(conditions.lastId))
          {
            _lastId = conditions.lastId;
          }
        }
        else
          conditions = new XPathNodeConditions();
      }
      else
      {
        conditions = new XPathNodeConditions();
        this.name = value;
        this.index = -1;
      }
    }

    public string name;
    public XPathNodeConditions conditions;
    private string _lastId;

    /// <summary>
    /// -1 means no positional constraint.
    /// </summary>
    public int index = -1;
  }



  /// <summary>
  /// One path step: its alternatives were separated by '|', and a tag matches if any alternative
  /// matches.
  /// </summary>
  public class XPathItem : List<XPathNode>
  {
    public string lastId
    {
      get
      {
        return _lastId;
      }
    }
    /// <summary>
    /// odpovida obecny tag 
    /// </summary>
    /// <param name="htmlTag"></param>
    /// <returns></returns>
    public bool match(HtmlTag htmlTag)
    {
      foreach (XPathNode xpn in this)
      {
        if (xpn.match(htmlTag))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// zkusi parsnout z textu
    /// </summary>
    /// <param name="value"></param>
    public XPathItem(string value)
    {
      char[] chars = { '|' };
      string[] nodes = value.Split(chars, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < nodes.Length; i++)
      {
        XPathNode xPathNode = new XPathNode(nodes[i]);
        // If several alternatives carry an id, the last one wins.
        if (!string.IsNullOrEmpty(xPathNode.lastId))
          this._lastId = xPathNode.lastId;
        this.Add(xPathNode);
      }

    }

    /// <summary>
    /// rodic samotny
    /// </summary>
    internal bool isParent()
    {
      // True only for a step with a single alternative named ".."; getNodeByXPath uses it to move
      // to the parent.
      if (this.Count == 1)
      {
        return (this[0].name == "..");
      }
      else
        return false;
    }

    /// <summary>
    /// kontroluje, zda jde o "." uzel
    /// </summary>
    internal bool IsCurrent()
    {
      if (Count == 1) return (this[0].name == ".");
      else return false;
    }
    private string _lastId;
  }

  public class XPath : List<XPathItem>
  {
    public string lastId
    {
      get
      {
        return _lastId;
      }
    }

    public XPath()
    {
    }
    /// <summary>
    /// rozdeli xpath na uzly
    /// </summary>
    public XPath(string xpath)
    {
      // Only one leading '/' is removed; it marks the path as absolute.
      if (xpath.StartsWith("/"))
      {
        xpath = xpath.Substring(1);
        _isRelative = false;
      }
      else
        _isRelative = true;
      string[] nodes = Split(xpath);
      for (int i = 0; i < nodes.Length; i++)
      {
        XPathItem xpi = new XPathItem(nodes[i]);
        this.Add(xpi);
        if (!string.IsNullOrEmpty(xpi.lastId))
          this._lastId = xpi.lastId;
      }
    }

    /// <summary>
    /// rozdeleni na jednotlive uzly
    /// </summary>
    /// <param name="xpath"></param>
    /// <returns></returns>
    static private string[] Split(string xpath)
    {
      // Splits on '/' only outside brackets, so div[@a='x/y']/td gives div[@a='x/y'] and td. A
      // slash at position 0 stays in the first token. Bracket tracking is one level deep, because
      // the first ']' ends it.
      List<string> list = new List<string>();
      bool br = false;

      string str = string.Empty;
      for (int i = 0; i < xpath.Length; i++)
      {
        char c = xpath[i];
        if ((i > 0) && (c == '/') && !br)
        {
          list.Add(str);
          str = string.Empty;
        }
        else
        {
          if (!br)
          {
            if (c == '[')
            {
              br = true;
            }
          }
          else
          {
            if (c == ']')
              br = false;
          }
          str = str + c;
        }
      }
      list.Add(str);
      return list.ToArray();
    }

    public bool isRelative
    {
      get
      {
        return _isRelative;
      }
    }

    /// <summary>
    /// The new path holds the same XPathItem objects, not copies. lastId is not carried over, and
    /// isRelative keeps its default of false. For example, getTail(1) on three steps returns the
    /// second and third steps.
    /// </summary>
    public XPath getTail(int fromIndex)
    {
      XPath result = new XPath();
      for (int i = fromIndex; i < this.Count; i++)
      {
        result.Add(this[i]);
      }

      return result;
    }

    private string _lastId;
    private bool _isRelative = false;
  }
}
