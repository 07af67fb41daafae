/*
 * Holds one CSS declaration's name with its current (raw), source, saved and inherited values, and
 * decides whether two values of that property count as equal. Every EqualsValue overload funnels
 * into EqualsValue(string, bool), which tries an exact match first, then rules chosen by the
 * property name: case-insensitive text, or parsing into color, background, transform, border or
 * side-value objects. ElementState and BaseStyle's diffing rely on that comparison.
 * ReplaceVariables substitutes "@name" references from a CssVariable dictionary. splitLine cuts a
 * value into parts while keeping parenthesized groups and quoted text whole.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.DesignerUtilities {
    /// <summary>
    /// One CSS declaration. It holds the current (raw), saved and inherited values, and compares
    /// values in a way that knows each property.
    /// </summary>
    public class BaseElement {
        /// <summary>
        /// BaseStyle.SetElementValue sets this to true on the entries it creates; nothing in this
        /// class reads it.
        /// </summary>
        private bool isAdded;
        public BaseElement() {
            this.IsAdded = false;
        }

        private string name = string.Empty;
        public string Name {
            get { return name; }
            set { name = value; }
        }

        private string rawValue = string.Empty;
        public virtual string RawValue {
            get { return rawValue; }
            set { rawValue = value; }
        }

        /// <summary>
        /// Used by ToString and EqualsSource; BaseStyle.GetDiff needs both EqualsValue and
        /// EqualsSource to hold before it treats an entry as unchanged.
        /// </summary>
        private string sourceValue = string.Empty;
        public virtual string SourceValue {
            get { return sourceValue; }
            set { sourceValue = value; }
        }

        /// <summary>
        /// The emptiness test reads the field, not the virtual property, so an override of
        /// SourceValue is not consulted there; e.g. name "color", raw "red", empty source gives
        /// "color:red".
        /// </summary>
        public override string ToString()
        {
          if (string.IsNullOrEmpty(this.sourceValue)) return this.Name + ":" + this.RawValue;
          return this.Name + ":" + this.SourceValue;
        }

        private string savedValue = string.Empty;
        public virtual string SavedValue {
            get { return savedValue; }
            set { savedValue = value; }
        }

        /// <summary>
        /// Besides ElementState, the font-family rule in EqualsValue compares against this value.
        /// </summary>
        private string inheritedValue = string.Empty;
        public virtual string InheritedValue {
            get { return inheritedValue; }
            set { inheritedValue = value; }
        }

        private string inheritedSource = string.Empty;
        public virtual string InheritedSource {
            get { return inheritedSource; }
            set { inheritedSource = value; }
        }

        private string comment = string.Empty;
        public string Comment {
            get { return comment; }
            set { comment = value; }
        }

        private bool isOverriden = false;
        public bool IsOverriden {
            get { return isOverriden; }
            set { isOverriden = value; }
        }

        /// <summary>
        /// The saved value is checked first, so an unsaved edit is reported even when it matches
        /// the inherited value.
        /// </summary>
        public ElementStateEnum ElementState {
            // Both checks compare RawValue under this property's rules; e.g. raw "red", saved
            // "red", inherited "blue" gives Modified.
            get {
                if (!this.EqualsValue(this.SavedValue)) return ElementStateEnum.New;
                if (!this.EqualsValue(this.InheritedValue)) return ElementStateEnum.Modified;
                return ElementStateEnum.Unchanged;
            }
        }

        private bool isImportant = false;
        public bool IsImportant {
            get { return this.isImportant; }
            set { this.isImportant = value; }
        }

        public static string ReplaceVariables(string aRawValue, System.Collections.Generic.Dictionary<string, CssVariable> variables) {
            // A null or empty dictionary returns the input untouched and skips tokenizing.
            if ((variables == null) || (variables.Keys.Count == 0)) return aRawValue;
            StringTokenizer st = new StringTokenizer(aRawValue);
            // '@' is among the symbol characters, so it reaches the loop as its own Symbol token
            // that opens a reference.
            st.SymbolChars = new char[] {'=','+','/', ',', '.', '*', '~', '!', '@', '#', '$', '%', '^', '&', '(', ')', '{', '}', '[', ']', ':', ';', '<', '>', '?', '|', '\\' };
            Token t = st.Next();
            Token lastToken = null;
            bool isCssVariable = false;
            string result = string.Empty;
            // A pending "@" still open when input ends is dropped from the result.
            while (t != null && t.Kind != TokenKind.EOF) 
            {
              if (t.Kind == TokenKind.Symbol) 
              {
                // E.g. with "@main" mapped to raw "red", "@" followed by the Word "main" becomes
                // "red"; a name not in the dictionary becomes an empty string.
                if (!isCssVariable && t.Value == "@")
                {
                  isCssVariable = true;
                }
                else if (isCssVariable && lastToken != null && lastToken.Kind == TokenKind.Word)
                {
                  string tmpKey = "@" + lastToken.Value;
                  isCssVariable = false;
                  string tmpValue = string.Empty;
                  if (variables.ContainsKey(tmpKey)) tmpValue = variables[tmpKey].RawValue;
                  result += tmpValue;
                }
                else
                {
                  // An "@" not followed by a word is written back literally, so "@@" stays "@@"
                  // and "@(" stays "@(".
                  if (isCssVariable) 
                  {
                    result += "@";
                    isCssVariable = false;
                  }
                  result += t.Value;
                }
              } else {
                if ((t.Kind == TokenKind.Word) && isCssVariable)
                {
                  string tmpKey = "@" + t.Value;
                  isCssVariable = false;
                  string tmpValue = string.Empty;
                  if (variables.ContainsKey(tmpKey)) tmpValue = variables[tmpKey].RawValue;
                  result += tmpValue;
                } else {
                  result += t.Value;
                }
              }
              lastToken = t;
              t = st.Next();
            }

            return result;
        }

        /// <summary>
        /// Reads the rawValue field rather than the virtual property, and returns a new string
        /// without changing the element.
        /// </summary>
        public virtual string Evaluate(System.Collections.Generic.Dictionary<string, CssVariable> variables) {
          return ReplaceVariables(this.rawValue, variables);
        }



        /// <summary>
        /// Defaults urlCaseSensitive to true.
        /// </summary>
        public virtual bool EqualsValue(string value) {
          return this.EqualsValue(value, true);
        }

        /// <summary>
        /// Equal when the raw strings match, when both are empty, or when they match under the
        /// rules of the property. Any exception gives false.
        /// </summary>
        public virtual bool EqualsValue(string value, bool urlCaseSensitive)
        {
          // Also covers both values being null.
          if (this.RawValue == value) return true;
        
          try
          {
            // Null and empty are treated as the same value here.
            if (string.IsNullOrEmpty(this.RawValue) && string.IsNullOrEmpty(value)) return true;

            // Applies to every border-* name too, including border-width, which also gets the
            // side-value rule below.
            if ((this.Name == "color") || (this.Name == "background-color") || ((name == "background") && ColorCssValue.isColor(value)) || (this.Name == "border") || (this.Name.StartsWith("border-")))
            {
              if (this.RawValue.ToLower() == value.ToLower()) return true; // IE8 design mode returns color values in lower case; 
            }

            // Colors are parsed so that different spellings of the same color count as equal.
            if ((this.Name == "color") || (this.Name == "background-color") || (((name == "background") && ColorCssValue.isColor(value)) && ColorCssValue.isColor(this.RawValue)))
            {
              // A parse failure here is swallowed so the later rules, such as the background
              // comparison, still run.
              try
              {
                ColorCssValue ownValue = new ColorCssValue(this.RawValue);
                ColorCssValue otherValue = new ColorCssValue(value);
                if (ownValue.EqualsValue(otherValue)) return true;
              } catch(Exception ) {
              }
            }

            // Background always returns here, so the later checks never run for it.
            if (this.Name == "background")
            {
                // https://developer.mozilla.org/en-US/docs/Web/CSS/background
                BackgroundElement ownValue = new BackgroundElement();
                ownValue.RawValue = this.RawValue;

                BackgroundElement otherValue = new BackgroundElement();
                otherValue.RawValue = value;
               
                // urlCaseSensitive is only passed on here; every other rule ignores it.
                if (ownValue.EqualsValue(otherValue, urlCaseSensitive)) return true;


                return false;
            }
            
            if (this.Name == "transform")
            {
              // https://developer.mozilla.org/en-US/docs/Web/CSS/transform
              TransformCssElement ownValue = new TransformCssElement(this.RawValue);
              TransformCssElement otherValue = new TransformCssElement(value);
              if (ownValue.EqualsValue(otherValue)) return true;

              return false;
            }

            // E.g. "Arial, Serif" against "arial, serif" is equal because both families are in the
            // generic list, while "Foo" against "foo" is equal only when the inherited value is
            // "foo" in some case.
            if (this.name == "font-family")
            {
              // Font lists that differ only in case count as equal only when they match the
              // inherited value or contain generic names alone.
              if (this.RawValue.ToLower() == value.ToLower() && (value.ToLower() == this.inheritedValue.ToLower() || this.areGenericFontFamilies(value))) return true;
              return false;
            }

            if (this.name == "border")
            {
              BorderCssElement ownValue = new BorderCssElement(this.RawValue);
              BorderCssElement otherValue = new BorderCssElement(value);
              if (ownValue.EqualsValue(otherValue)) return true;

              return false;
            }

            // These shorthands are parsed so that equal side values count as the same however they
            // are written.
            if (this.name == "margin" || this.name.StartsWith("margin-") || this.name == "padding" || this.name.StartsWith("padding-") || this.name == "border-width")
            {
              // The result is returned directly; a parse exception falls to the outer catch and
              // gives false.
              BorderWidthValue ownValue = new BorderWidthValue(this.RawValue);
              BorderWidthValue otherValue = new BorderWidthValue(value);
              return ownValue.EqualsValue(otherValue);
            }



          } catch (Exception) {
            // E.g. a null Name reaching StartsWith, or a null value reaching ToLower, ends here as
            // false.
            return false;
          }
          // Properties without a rule are equal only by exact text, so "10px" and "10PX" differ
          // for width.
          return false;
        }

        private static string[] genericFontFamilies;
        
        static BaseElement() 
        {
          // Lowercase, compared against ToLower() of each family in the list.
          string generics = "cursive;fantasy;monospace;arial;verdana;serif;sans-serif;courier;antiqua;modern;roman;script;times new roman;helvetica;swiss;frosty;fraktur;decorative";
          genericFontFamilies = generics.Split(';');
        }

        /// <summary>
        /// True only if every comma-separated family is in the list. An empty value gives false.
        /// </summary>
        private bool areGenericFontFamilies(string value)
        {
          if (string.IsNullOrEmpty(value)) return false;
          // Quotes are not stripped, so "'Arial'" is not found; "Arial, serif" splits to "Arial"
          // and " serif", both match after trimming and lowercasing, giving true.
          string[] families = value.Split(',');
          foreach (string family in families)
          {
            if (!this.isGenericFontFamily(family.Trim())) 
            {
              return false;
            }
          }
          return true;
        }

        private bool isGenericFontFamily(string family)
        {
          // Exact, linear match of the lowercased name against the list.
          int pos = Array.IndexOf<string>(genericFontFamilies, family.ToLower());
          return (pos >= 0);
        }

        public virtual bool EqualsValue(BaseElement obj) {
          return this.EqualsValue(obj, true);
        }

        public virtual bool EqualsValue(BaseElement obj, bool urlCaseSensitive) 
        {
          // The other element's raw value is judged under this element's name, so the result can
          // differ when the two names differ.
          if (obj != null) return this.EqualsValue(obj.RawValue, urlCaseSensitive);
          return false;
        }

        protected static string[] splitLine(string line) 
        {
          // Splits on whitespace only, so commas stay inside the parts.
          return splitLine(line, new char[] {' ', '\t', '\r', '\n'});
        }

        /// <summary>
        /// E.g. "1px solid rgb(0, 0, 0)" gives "1px", "solid" and "rgb(0, 0, 0)"; runs of
        /// separators produce no empty parts.
        /// </summary>
        protected static string[] splitLine(string line, params char[] separators) {
          List<string> result = new List<string>();
          string tmp = string.Empty;
          int bracketsLevel = 0;

          bool stringDelimeterFound = false;
          char stringDelimeter = '\0';
          char lastChar = '\0';
          bool isComment = false;

          for (int i = 0; i < line.Length; i++) 
          {
            char c = line[i];
            if (isComment)
            {
              if ((c == '/') && (lastChar == '*')) {
                isComment = false;
                lastChar = '\0';
              } else {
                lastChar = c;
              }
            }
            else if (stringDelimeterFound) 
            {
                // The closing quote is kept in the part, so "'Times New Roman' serif" yields
                // "'Times New Roman'" and "serif".
                if (c == stringDelimeter) 
                {
                    stringDelimeterFound = false;
                }
                tmp += c;
            } else {
                // The "/" was already added to tmp before the "*" was seen, so it stays in the
                // output.
                if ((c == '*') && (lastChar == '/'))
                {
                  isComment = true;
                  lastChar = '\0';
                }
                else
                if (bracketsLevel > 0) {
                    // Nesting is counted, so "calc((1px + 2px))" stays one part until the last ")"
                    // brings the level back to zero.
                    if (c == ')') {
                        bracketsLevel--;
                    }
                    if (c == '(') bracketsLevel++;
                    tmp += c;
                } else {
                    // The "(" itself is then checked as an ordinary character and appended to the
                    // current part.
                    if (c == '(') {
                        bracketsLevel++;
                    }

                    int separatorPos = Array.IndexOf<char>(separators, c);

                    if (separatorPos != -1) {
                        if (!(string.IsNullOrEmpty(tmp))) result.Add(tmp);
                        tmp = string.Empty;
                    } else {
                        // Outside quotes and parentheses, a quote character starts a run in which
                        // separators and parentheses are kept until the same quote character
                        // appears again.
                        if ((c == '\'') || (c == '"')) {
                            stringDelimeterFound = true;
                            stringDelimeter = c;
                        }
                        tmp += c;
                    }
                }
            }
          }
          // Flushes the part still open when the line ends.
          if (!(string.IsNullOrEmpty(tmp))) result.Add(tmp);

          return result.ToArray();
        }

        /// <summary>
        /// Joins with a single space, and only when both parts are non-empty.
        /// </summary>
        public static string appendValue(string originalValue, string addValue) 
        {
          // E.g. ("solid", "red") gives "solid red", ("", "red") gives "red", and ("solid", null)
          // gives "solid".
          string result = originalValue;
          if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(addValue)) result += " ";
          result += addValue;
          return result;
        }

        /// <summary>
        /// Plain string equality, with none of the value-specific rules.
        /// </summary>
        internal bool EqualsSource(BaseElement baseElement)
        {
            // A null argument throws a NullReferenceException rather than returning false.
            return this.SourceValue == baseElement.SourceValue;
        }

        public bool IsAdded {
            get { return this.isAdded; }
            set { this.isAdded = value; }
        }
    }
}
