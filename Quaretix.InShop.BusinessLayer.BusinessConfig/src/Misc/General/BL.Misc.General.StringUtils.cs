#region Using


using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;


#endregion


namespace Quaretix.InShop.Misc.General {
  /// <summary>
  /// Obsahuje užitečné operace pro práci s textem
  /// </summary>
  public static class StringUtils {

    /// <summary>
    /// Pokud je <paramref name="Str"/> null, pak je vrácen <paramref name="Default"/>, jinak je vrácen <paramref name="Str"/>
    /// </summary>
    /// <param name="Str"></param>
    /// <param name="Default"></param>
    /// <returns></returns>
    public static string IsNull(object Str, string Default) {
      // A non-null Str that is not a string makes the cast throw InvalidCastException; the value
      // is never converted with ToString.
      if(Str == null)
        return Default;
      else
        return (string)Str;
    }
    /// <summary>
    /// Pokud je <paramref name="Str"/> null, pak je vrácen návrat <code>IsNull(<paramref name="StrOriginal" />, <paramref name="Default" />)</code>, jinak je vrácen <paramref name="Str"/>
    /// </summary>
    /// <param name="Str"></param>
    /// <param name="StrOriginal"></param>
    /// <param name="Default"></param>
    /// <returns>"Str"?:IsNull("StrOriginal","Default")</returns>
    public static string IsNull(object Str, object StrOriginal, string Default) {
      // The fallback chain is Str, then StrOriginal, then Default, and the first non-null value is
      // returned. An empty string counts as a value here.
      if(Str == null)
        return IsNull(StrOriginal, Default);
      else
        return (string)Str;
    }
    /// <summary>
    /// Pokud je <paramref name="Str"/> prazdny retezec nebo null, pak je vrácen <paramref name="Default"/>, jinak je vrácen <paramref name="Str"/>
    /// </summary>
    /// <param name="Str"></param>
    /// <param name="Default"></param>
    /// <returns>"Str"?:"Default"</returns>
    public static string IsNullOrEmpty(string Str, string Default) {
      // Both null and "" select Default, while whitespace-only text is kept.
      if(string.IsNullOrEmpty(Str))
        return Default;
      else
        return Str;
    }
    /// <summary>
    /// Pokud je <paramref name="Str"/> prazdny retezec nebo null, pak je vrácen návrat <code>IsNullOrEmpty(<paramref name="StrOriginal" />, <paramref name="Default" />)</code>, jinak je vrácen <paramref name="Str"/>
    /// </summary>
    /// <param name="Str"></param>
    /// <param name="Default"></param>
    /// <param name="StrOriginal"></param>
    /// <returns>"Str"?:IsNullOrEmpty("StrOriginal","Default")</returns>
    public static string IsNullOrEmpty(string Str, string StrOriginal, string Default) {
      if(string.IsNullOrEmpty(Str))
        return IsNullOrEmpty(StrOriginal, Default);
      else
        return Str;
    }
    /// <summary>
    /// Pokud je <paramref name="Obj"/> null, pak je vrácena hodnota null, jinak pak je vrácena textová reprezentace <paramref name="Obj"/>.
    /// </summary>
    /// <param name="Obj"></param>
    /// <returns>"Obj"?:"Obj.ToString()"</returns>
    public static string SafeToString(object Obj) {
      // A null input returns null rather than "", so callers that concatenate the result still
      // have to handle null.
      if(Obj == null)
        return null;
      else
        return Obj.ToString();
    }
    /// <summary>
    /// Vrací podřetězec z retězce <paramref name="Str" /> od pozice <paramref name="StartPos" /> (včetně) do pozice <paramref name="EndPos" /> (včetně). 
    /// Pokud není <paramref name="Str" /> platný (null nebo prázdný), je navrácen prázdný řetězec - "". Pokud je <paramref name="StartPos" /> větší než <paramref name="EndPos" />, je navrácen prázdný řetězec - "".
    /// </summary>
    /// <param name="Str">Zdrojový text</param>
    /// <param name="StartPos">Počáteční pozice</param>
    /// <param name="EndPos">Koncová pozice</param>
    /// <returns>"Str":""?:(Str.SubString("StartPos"..."EndPos"!...1, "EndPos"!...1))</returns>
    public static string CopySubstring(string Str, int StartPos, int EndPos) {
      // Empty input and reversed bounds both return "" before any index is checked. When StartPos
      // equals EndPos, one character is returned.
      if(string.IsNullOrEmpty(Str) || (StartPos > EndPos))
        return "";
      else {
        // A negative StartPos is clamped to 0, and an EndPos past the end is clamped to the last
        // index. For example, with "abcde", -2 and 10, the result is the whole "abcde".
        int startPos = Math.Max(StartPos, 0);
        // If StartPos is at or past Str.Length after clamping, the length becomes zero or
        // negative. Substring then throws, so only EndPos is tolerated beyond the end.
        return Str.Substring(startPos, Math.Min(EndPos, Str.Length - 1) - startPos + 1);
      }
    }
    /// <summary>
    /// Odstraní diakritiku z řetězce
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static StringBuilder RemoveDiacritics(string s) {
      // Decomposing to FormD first splits accented letters into a base letter and separate
      // NonSpacingMark code points, so the loop can drop the marks, for example "č" to "c". A null
      // s throws here.
      s = s.Normalize(NormalizationForm.FormD);
      StringBuilder sb = new StringBuilder();

      for(int k = 0; k < s.Length; k++) {
        // Only NonSpacingMark is removed. Spacing combining marks and enclosing marks stay in the
        // output.
        if(CharUnicodeInfo.GetUnicodeCategory(s[k]) != UnicodeCategory.NonSpacingMark)
          sb.Append(s[k]);
      }

      // The result is not recomposed to FormC, so any mark outside this category remains
      // decomposed.
      return sb;
    }
    /// <summary>
    /// Odstraní diakritiku z řetězce
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string RemoveDiacriticsStr(string s) {
      return RemoveDiacritics(s).ToString();
    }
    /// <summary>
    /// The Action selects the handling for C. ForbiddenChars, when given, overrides the Action for
    /// the characters it lists and applies ForbiddenAction and ForbiddenSubstitute instead.
    /// </summary>
    private static void ProcessCharacter(char C, StringBuilder SB, ConversionAction Action, string Substitute, 
      List<char> ForbiddenChars, ConversionAction ForbiddenAction, string ForbiddenSubstitute) {
      switch(Action) {
        case ConversionAction.KeepUnchanged:
          if (ForbiddenChars == null)
            SB.Append(C);
          else {
            // The recursive call passes null as the forbidden list, so the forbidden handling runs
            // at most one level deep and cannot recurse again.
            if(ForbiddenChars.Contains(C))
              ProcessCharacter(C, SB, ForbiddenAction, ForbiddenSubstitute, null, ConversionAction.Remove, "");
            else
              SB.Append(C);
          }
          break;
        case ConversionAction.Remove:
          break;
        case ConversionAction.Replace:
          if(ForbiddenChars == null) {
            // Replace with a null Substitute behaves like Remove. An empty Substitute has the same
            // effect.
            if(Substitute != null)
              SB.Append(Substitute);
          }else{
            // Replacing a listed character uses ForbiddenSubstitute instead of Substitute, so
            // forbidden characters can map to a different text than other characters of the same
            // category.
            if(ForbiddenChars.Contains(C))
              ProcessCharacter(C, SB, ForbiddenAction, ForbiddenSubstitute, null, ConversionAction.Remove, "");
            else {
              if(Substitute != null)
                SB.Append(Substitute);
            }
          }
          // An unknown Action value falls through the switch and appends nothing, which behaves
          // like Remove.
          break;
      }//switch
    }//ProcessCharacter
    /// <summary>
    /// Normalizuje řetězec - znaky jsou zpracovány podle své kategorie dle zadané normalizace
    /// </summary>
    /// <param name="S">Zdrojový text</param>
    /// <param name="Options">Parametry normalizace</param>
    /// <returns></returns>
    public static string Normalize(string S, NormalizationOptions Options) {
      // This method requires a non-null Options, because every non-empty input dereferences it.
      StringBuilder sb = new StringBuilder();
      UnicodeCategory uc;

      if(string.IsNullOrEmpty(S))
        return string.Empty;
      else {
        // Decomposing to FormD makes diacritics separate NonSpacingMark characters, so
        // Options.NonSpacingMark decides whether accents survive. The text is recomposed to FormC
        // at the end.
        string normalizedStr = S.Normalize(NormalizationForm.FormD);

        foreach(char c in normalizedStr) {
          uc = Char.GetUnicodeCategory(c);

          // Characters listed in SymbolsUntouched bypass every category rule, including case
          // conversion and the forbidden list. SymbolsUntouched must not be null.
          if(Options.SymbolsUntouched.IndexOf(c) >= 0)
            sb.Append(c);
          else {
            switch(uc) {
              // Each category uses its own Options action with SymbolsSubstitute. The separator
              // categories use SpacesSubstitute instead.
              case UnicodeCategory.ClosePunctuation:
                ProcessCharacter(c, sb, Options.ClosePunctuation, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.ConnectorPunctuation:
                ProcessCharacter(c, sb, Options.ConnectorPunctuation, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.Control:
                ProcessCharacter(c, sb, Options.Control, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.CurrencySymbol:
                ProcessCharacter(c, sb, Options.CurrencySymbol, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.DashPunctuation:
                ProcessCharacter(c, sb, Options.DashPunctuation, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.DecimalDigitNumber:
                ProcessCharacter(c, sb, Options.DecimalDigitNumber, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.EnclosingMark:
                ProcessCharacter(c, sb, Options.EnclosingMark, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.FinalQuotePunctuation:
                ProcessCharacter(c, sb, Options.FinalQuotePunctuation, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.Format:
                ProcessCharacter(c, sb, Options.Format, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.InitialQuotePunctuation:
                ProcessCharacter(c, sb, Options.InitialQuotePunctuation, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.LetterNumber:
                ProcessCharacter(c, sb, Options.LetterNumber, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.LineSeparator:
                ProcessCharacter(c, sb, Options.LineSeparator, Options.SpacesSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              // Letters skip ProcessCharacter, so they are never removed or replaced. The only
              // thing applied to them is CaseConversion, using invariant culture.
              case UnicodeCategory.LowercaseLetter:
                if(Options.CaseConversion == CharactersCase.Uppercase)
                  sb.Append(Char.ToUpperInvariant(c));
                else
                  sb.Append(c);
                break;
              case UnicodeCategory.MathSymbol:
                // Only MathSymbol and OtherPunctuation pass ForbiddenOtherPunctuation. In every
                // other category the forbidden list has no effect, because null is passed.
                ProcessCharacter(c, sb, Options.MathSymbol, Options.SymbolsSubstitute, Options.ForbiddenOtherPunctuation, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.ModifierLetter:
                ProcessCharacter(c, sb, Options.ModifierLetter, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.ModifierSymbol:
                ProcessCharacter(c, sb, Options.ModifierSymbol, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.NonSpacingMark:
                ProcessCharacter(c, sb, Options.NonSpacingMark, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.OpenPunctuation:
                ProcessCharacter(c, sb, Options.OpenPunctuation, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.OtherLetter:
                ProcessCharacter(c, sb, Options.OtherLetter, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.OtherNotAssigned:
              // default shares this branch, so any category without its own case is handled by the
              // OtherNotAssigned action.
              default:
                ProcessCharacter(c, sb, Options.OtherNotAssigned, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.OtherNumber:
                ProcessCharacter(c, sb, Options.OtherNumber, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.OtherPunctuation:
                ProcessCharacter(c, sb, Options.OtherPunctuation, Options.SymbolsSubstitute, Options.ForbiddenOtherPunctuation, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.OtherSymbol:
                ProcessCharacter(c, sb, Options.OtherSymbol, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.ParagraphSeparator:
                ProcessCharacter(c, sb, Options.ParagraphSeparator, Options.SpacesSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.PrivateUse:
                ProcessCharacter(c, sb, Options.PrivateUse, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.SpaceSeparator:
                ProcessCharacter(c, sb, Options.SpaceSeparator, Options.SpacesSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.SpacingCombiningMark:
                ProcessCharacter(c, sb, Options.SpacingCombiningMark, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.Surrogate:
                ProcessCharacter(c, sb, Options.Surrogate, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              // Titlecase letters go through ProcessCharacter like symbols, and CaseConversion
              // does not apply to them.
              case UnicodeCategory.TitlecaseLetter:
                ProcessCharacter(c, sb, Options.TitlecaseLetter, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                break;
              case UnicodeCategory.UppercaseLetter:
                if(Options.CaseConversion == CharactersCase.Lowercase)
                  sb.Append(Char.ToLowerInvariant(c));
                else
                  sb.Append(c);
                break;
            }//switch
          }//else
        }//foreach
        // Recomposing to FormC rejoins the kept base letters and marks. If a base letter was
        // removed, its marks are left standing alone.
        return sb.ToString().Normalize(NormalizationForm.FormC);
      }//else
    }////Normalize
    /// <summary>
    /// Má-li <paramref name="Extension" /> neprázdnou hodnotu, pak je navrácen text složený z textu <paramref name="FileName" /> a textu <paramref name="Extension" /> oddělených tečkou 
    /// (<code>IsNull(<paramref name="FileName" />)+"."+<paramref name="Extension" /></code>). V opačném případě je vrácena jen hodnota <code>IsNull(<paramref name="FileName" />)</code>.
    /// </summary>
    /// <param name="FileName">Text reprezentující jméno souboru bez přípony</param>
    /// <param name="Extension">Text reprezentující příponu souboru</param>
    /// <returns>Text reprezentující jméno souboru s příponou</returns>
    /// <returns>"Extension":IsNull("FileName")-"(IsNull("FileName")+'.'+"Extension")</returns>
    public static string CombineFileNameExtension(string FileName, string Extension) {
      // Only Extension is tested for null or empty. A null FileName with an extension gives
      // ".ext".
      if(string.IsNullOrEmpty(Extension))
        return IsNull(FileName, "");
      else
        return IsNull(FileName, "") + '.' + Extension;
    }
    /// <summary>
    /// Text <paramref name="Str" /> je obalen závorkami definovanými <paramref name="Brackets" />. Pokud <paramref name="Str" /> null, pak je použit prázdný řetězec.
    /// </summary>
    /// <param name="Str">Text</param>
    /// <param name="Brackets">Typ závorky</param>
    /// <returns>Text se závorkou na začátku i konci textu</returns>
    public static string EncloseIntoBrackets(string Str, BracketsType Brackets) {
      // A null Str is wrapped as if it were "", so the result for Parenthesis is "()" and not
      // null.
      string bStr = IsNull(Str, "");

      switch(Brackets) {
        case BracketsType.NoBrackets:
          return bStr;
        case BracketsType.Parenthesis:
          return '(' + bStr + ')';
        case BracketsType.Brackets:
          return '[' + bStr + ']';
        case BracketsType.Braces:
          return '{' + bStr + '}';
        case BracketsType.Chevrons:
          return '<' + bStr + '>';
        // An unknown BracketsType returns the text unwrapped, the same as NoBrackets.
        default:
          return bStr;
      }
    }
    /// <summary>
    /// Navrací text nacházející se mezi poslední počáteční a poslední koncovou závorkou typu <paramref name="Brackets" />. 
    /// Pokud v <paramref name="Str" /> není obsažena závorka daného typu nebo závorka není správně uzavřena, 
    /// navrací se null, pokud je <paramref name="Str" /> null, je navrácen null. Pokud je <paramref name="Brackets" /> typu <see cref="BracketsType.NoBrackets" />, je navrácen 
    /// celý text <paramref name="Str" />.
    /// </summary>
    /// <param name="Str">Zdrojový text</param>
    /// <param name="Brackets">Typ závorky</param>
    /// <returns></returns>
    public static string GetTextFromBrackets(string Str, BracketsType Brackets) {
      int nejkrajnějžávorka, nejkrajnějokonsávorka;

      if(Str == null)
        return null;
      else if(Brackets == BracketsType.NoBrackets) {
        return Str;
      } else {

        // Both searches use the last occurrence, so nested or repeated brackets are not matched as
        // pairs. For "(a(b)c)" the start is index 2 and the end is 6, giving "b)c".
        nejkrajnějžávorka = Str.LastIndexOf(GetStartingBracket(Brackets));
        nejkrajnějokonsávorka = Str.LastIndexOf(GetEndingBracket(Brackets));

        // The last closing bracket must come after the last opening bracket. For "(a)(" this gives
        // null, even though an earlier pair exists.
        if((nejkrajnějžávorka >= 0) && (nejkrajnějokonsávorka >= 0) && (nejkrajnějokonsávorka > nejkrajnějžávorka)) {
          // Adjacent brackets such as "()" give CopySubstring a start greater than its end, which
          // returns "" rather than null.
          return CopySubstring(Str, nejkrajnějžávorka + 1, nejkrajnějokonsávorka - 1);
        }
        else {
          return null;
        }
      }
    }
    /// <summary>
    /// Vrací počáteční závorku daného typu <paramref name="Bracket" />
    /// </summary>
    /// <param name="Bracket">Typ závorky</param>
    /// <returns></returns>
    public static char GetStartingBracket(BracketsType Bracket) {
      switch(Bracket) {
        case BracketsType.NoBrackets:
          // NoBrackets and unknown values map to a space. Callers that search for this character
          // would match ordinary spaces.
          return ' ';
        case BracketsType.Parenthesis:
          return '(';
        case BracketsType.Brackets:
          return '[';
        case BracketsType.Braces:
          return '{';
        case BracketsType.Chevrons:
          return '<';
        default:
          return ' ';
      }
    }
    /// <summary>
    /// Vrací koncovou závorku daného typu <paramref name="Bracket" />
    /// </summary>
    /// <param name="Bracket">Typ závorky</param>
    /// <returns></returns>
    public static char GetEndingBracket(BracketsType Bracket) {
      switch(Bracket) {
        case BracketsType.NoBrackets:
          return ' ';
        case BracketsType.Parenthesis:
          return ')';
        case BracketsType.Brackets:
          return ']';
        case BracketsType.Braces:
          return '}';
        case BracketsType.Chevrons:
          return '>';
        default:
          return ' ';
      }
    }
    /// <summary>
    /// Pokud je <paramref name="StartingBracket" /> uvozovací závorka (normální, hranatá, složená, lomená), je navrácena reprezentace ukončovací závorky;
    /// pokud <paramref name="StartingBracket" /> není uvozovací závorka, je vyvolána výjimka <see cref="System.ArgumentException" />.
    /// </summary>
    /// <param name="StartingBracket">Uvozovací závorka (normální, hranatá, složená, lomená)</param>
    /// <returns>Reprezentace ukončovací závorky</returns>
    public static char GetEndingBracket(char StartingBracket) {
      switch(StartingBracket) {
        case '(':
          return ')';
        case '[':
          return ']';
        case '{':
          return '}';
        case '<':
          return '>';
        default:
          // Closing brackets also throw here. Only the four opening characters are accepted.
          throw new ArgumentException("Argument '" + StartingBracket + "' neni uvozovaci zavorka.");
      }
    }
    /// <summary>
    /// Pokud je <paramref name="Bracket" /> typu (), [], {}, &lt;&gt;, je navráceno odpovídající <see cref="BracketsType" />.
    /// V ostatních případech je navráceno <see cref="BracketsType.NoBrackets" />.
    /// </summary>
    /// <param name="Bracket"></param>
    /// <returns></returns>
    public static BracketsType GetBracketType(char Bracket) {
      switch(Bracket) {
        case '(':
        case ')':
          return BracketsType.Parenthesis;
        case '[':
        case ']':
          return BracketsType.Brackets;
        case '{':
        case '}':
          return BracketsType.Braces;
        case '<':
        case '>':
          return BracketsType.Chevrons;
        default:
          return BracketsType.NoBrackets;
      }
    }
    /// <summary>
    /// Zjistí, zda je daný znak v <paramref name="Bracket" /> začátek závorky (true) nebo konec závorky (false). 
    /// Pro jiné vstupní hodnoty argumentu <paramref name="Bracket" /> je vyvolána výjimka <see cref="System.ArgumentException" />
    /// </summary>
    /// <param name="Bracket">Reprezentace závorky</param>
    /// <returns></returns>
    public static bool IsStartingBracket(char Bracket) {
      // Any character other than the eight bracket characters throws. Callers must filter the
      // input first, as DivideByBrackets does with IndexOfAny.
      switch(Bracket) {
        case '(':
        case '<':
        case '[':
        case '{':
          return true;//zacatek zavorky
        case ')':
        case '>':
        case ']':
        case '}':
          return false;//konec zavorky
        default:
          throw new ArgumentException("Argument '" + Bracket + "' neni zavorka.");
      }
    }
    /// <summary>
    /// Provede rozdělení textu <paramref name="Str" /> na dvě části podle daného dělitele <paramref name="Divider" />. Pokud <paramref name="FromBeginning" /> má hodnotu true, 
    /// pak se používá první nalezený dělitel, jeho pozice je dána metodou <see cref="System.String.IndexOf(string)" />, jinak se používá poslední nalezený dělitel, jeho pozice je dána metodou 
    /// <see cref="System.String.LastIndexOf(string)" />. Pokud dělitel nelze najít, <paramref name="FirstPart" /> je <paramref name="Str" /> nebo prázdný řetězec, <paramref name="SecondPart" /> je 
    /// <paramref name="Str" /> nebo prázdný řetězec, podle hodnoty argumentu <paramref name="FromBeginning" /> a metoda navrací false. 
    /// Pokud dělitel byl nalezen, je proveden výše popsaný postup a metoda navrací true.
    /// </summary>
    /// <param name="Str">Text k rozdělení</param>
    /// <param name="Divider">Dělítko</param>
    /// <param name="FromBeginning">False pokud se má použít poslední výskyt dělitele, true pokud se použije první výskyt dělitele</param>
    /// <param name="FirstPart">První část rozděleného textu</param>
    /// <param name="SecondPart">Druhá část rozděleného textu</param>
    /// <returns></returns>
    public static bool Divide(string Str, string Divider, bool FromBeginning, out string FirstPart, out string SecondPart) {
      string bStr = IsNull(Str, "");
      string bDivider = IsNull(Divider, "");
      int i;

      // Null and empty Str give two empty parts and false, whatever the value of FromBeginning.
      if(bStr == string.Empty) {
        FirstPart = string.Empty;
        SecondPart = string.Empty;
        return false;
      } else {
        // An empty Divider counts as not found. The whole text goes to FirstPart when
        // FromBeginning is true and to SecondPart otherwise, and the result is false.
        if(bDivider == string.Empty) {
          if(FromBeginning) {
            FirstPart = bStr;
            SecondPart = string.Empty;
          } else {
            FirstPart = string.Empty;
            SecondPart = bStr;
          }
          return false;
        } else {
          if(FromBeginning)
            i = bStr.IndexOf(bDivider);
          else
            i = bStr.LastIndexOf(bDivider);

          if(i >= 0) {
            // The divider itself is left out of both parts. For "a.b.c" with "." and FromBeginning
            // false, the parts are "a.b" and "c".
            FirstPart = bStr.Substring(0, i);
            SecondPart = bStr.Substring(i + bDivider.Length, bStr.Length - (i + bDivider.Length));
            return true;
          }else{
            // When the divider is not found, the text lands on the same side as in the
            // empty-divider case, so callers can distinguish the cases only by the return value.
            if(FromBeginning) {
              FirstPart = bStr;
              SecondPart = string.Empty;
            } else {
              FirstPart = string.Empty;
              SecondPart = bStr;
            }
            return false;
          }
        }
      }
    }
    /// <summary>
    /// Provádí rozdělení textu v <paramref name="Str" /> na dvě části s odříznutím části textu dané pozicí <paramref name="DividerPos" /> a délkou <paramref name="DividerLength" />. 
    /// Pokud není <paramref name="Str" /> platný (null nebo prázdný), je vrácena hodnota false a do <paramref name="FirstPart" /> i do <paramref name="SecondPart" /> je vrácen prázdný text (""). 
    /// Text <paramref name="FirstPart" /> je začátek textu <paramref name="Str" /> od pozice 0 (včetně) do pozice <paramref name="DividerPos" /> (ne včetně). Pokud je <paramref name="DividerPos" /> 
    /// nula či méně, je <paramref name="FirstPart" /> prázdný text. Pokud <paramref name="DividerPos" /> je větší, nebo se rovná délce <paramref name="Str" />, je <paramref name="FirstPart" /> 
    /// takový, jako <paramref name="Str" />.
    /// Text <paramref name="SecondPart" /> je začátek textu <paramref name="Str" /> od pozice <paramref name="DividerPos" />+<paramref name="DividerLength" /> 
    /// (včetně) do konce <paramref name="Str" /> (včetně). Pokud <paramref name="DividerPos" />+<paramref name="DividerLength" /> se rovná, nebo je větší délky <paramref name="Str" />, je <paramref name="SecondPart" /> prázdný text. 
    /// Pokud <paramref name="DividerPos" />+<paramref name="DividerLength" />-1 je menší než nula, je <paramref name="SecondPart" /> takový, jako <paramref name="Str" />.
    /// V ostatních případech je vrácena hodnota true.
    /// </summary>
    /// <param name="Str">Zdrojový text</param>
    /// <param name="DividerPos">Pozice počátku dělitele</param>
    /// <param name="DividerLength">Délka dělitele</param>
    /// <param name="FirstPart">První část textu</param>
    /// <param name="SecondPart">Druhá část textu</param>
    /// <returns></returns>
    public static bool Divide(string Str, int DividerPos, int DividerLength, out string FirstPart, out string SecondPart) {
      string bStr = IsNull(Str, "");
      bool vrát = false;

      if(bStr == string.Empty) {
        FirstPart = string.Empty;
        SecondPart = string.Empty;
        return false;

      } else {
        vrát = true;

        // The two parts are computed independently, so they can overlap when DividerLength is
        // negative, or both can be the whole text.
        if(DividerPos <= 0)
          FirstPart = string.Empty;
        else {
          if(DividerPos >= bStr.Length)
            FirstPart = bStr;
          else
            FirstPart = bStr.Substring(0, DividerPos);
        }

        // Worked example: with "abcdef", 2 and 1, FirstPart is "ab" and SecondPart is "def". With
        // position 5 and length 1, SecondPart is "" because the divider reaches the end.
        if((DividerPos + DividerLength) >= bStr.Length)
          SecondPart = string.Empty;
        else {
          // When position plus length is zero or negative, the cut lies before the text, so
          // SecondPart is the whole text.
          if((DividerPos + DividerLength) <= 0)
            SecondPart = bStr;
          else
            SecondPart = bStr.Substring(DividerPos + DividerLength, bStr.Length - (DividerPos + DividerLength));
        }

        // Any non-empty Str returns true, even when the position lies outside the text.
        return vrát;
      }
    }
    /// <summary>
    /// Zavolá <code>C.ToString()</code>
    /// </summary>
    /// <param name="C"></param>
    /// <returns></returns>
    public static string CharToString(char C) {
      return C.ToString();
    }
    /// <summary>
    /// Odděluje z daného textu jeho části podle závorek
    /// </summary>
    /// <param name="Str">Zdrojový text</param>
    /// <returns>Počet prvků závisí na počtu levých závorek na počáteční úrovni závorkování v textu<paramref name="Str"/></returns>
    public static List<StringInBrackets> DivideByBrackets(string Str) {
      List<StringInBrackets> vrát = new List<StringInBrackets>();
      // The set holds exactly the characters that IsStartingBracket accepts, so the call below
      // never throws.
      char[] brackets = new char[8] { '(', '[', '{', '<', '>', ')', ']', '}' };
      int iKonecKusu = 0;
      // Each bracket type remembers only the latest opening position, so an inner bracket of the
      // same type replaces the outer one.
      int z = -1, lz = -1, hz = -1, sz = -1, chevronz = -1; //l - kulata, h - hranata, s - slozena
      int jejichzavorka = 0;
      bool konec = false;


      if(Str == null)
        return vrát;
      else {


        // z begins at -1 so that the first search starts at index 0. The loop ends when IndexOfAny
        // finds nothing.
        while(!konec && z < Str.Length) {
          z = Str.IndexOfAny(brackets, z + 1);
          if(z >= 0) {
            if(IsStartingBracket(Str[z])) {//zacatek zavorky
              switch(GetBracketType(Str[z])) {
                case BracketsType.Parenthesis:
                  lz = z;
                  break;
                case BracketsType.Brackets:
                  hz = z;
                  break;
                case BracketsType.Braces:
                  sz = z;
                  break;
                case BracketsType.Chevrons:
                  chevronz = z;
                  break;
              }
            } else {//konec
              // A closing bracket with no opening bracket of its type is ignored and stays inside
              // the next plain piece.
              bool konecNalezen = false;
              switch(GetBracketType(Str[z])) {
                case BracketsType.Parenthesis:
                  if(lz >= 0) {
                    jejichzavorka = lz;
                    konecNalezen = true;
                  }
                  break;
                case BracketsType.Brackets:
                  if(hz >= 0) {
                    jejichzavorka = hz;
                    konecNalezen = true;
                  }
                  break;
                case BracketsType.Braces:
                  if(sz >= 0) {
                    jejichzavorka = sz;
                    konecNalezen = true;
                  }
                  break;
                case BracketsType.Chevrons:
                  if(chevronz >= 0) {
                    jejichzavorka = chevronz;
                    konecNalezen = true;
                  }
                  break;
              }

              // Text between the previous piece and the opening bracket becomes a NoBrackets
              // piece. The enclosed text follows as a piece of the bracket's type.
              if(konecNalezen) {
                if(iKonecKusu < jejichzavorka)
                  vrát.Add(new StringInBrackets(CopySubstring(Str, iKonecKusu, jejichzavorka - 1), BracketsType.NoBrackets));
                vrát.Add(new StringInBrackets( CopySubstring(Str, jejichzavorka + 1, z - 1), GetBracketType(Str[z])));
                // Clearing all the openings after a match means any earlier opening brackets of
                // other types are forgotten. For "(a[b]c)", the results are "(a", "b" and "c)".
                lz = -1;
                hz = -1;
                sz = -1;
                chevronz = -1;
                // Text that precedes an unmatched opening bracket stays in the pending range and
                // is emitted later as plain text.
                iKonecKusu = z + 1;
              }
            }
          } else {
            konec = true;
          }
        }

        // The trailing plain text is added only when something remains. A string ending with a
        // closing bracket adds no empty piece.
        if(iKonecKusu < Str.Length) {
          vrát.Add(new StringInBrackets(CopySubstring(Str, iKonecKusu, Str.Length - 1), BracketsType.NoBrackets));
        }
        return vrát;
      }
    }//DivideByBrackets
    /// <summary>
    /// Pokud je <paramref name="S" /> prázdný, její hodnota je null. V ostatních případech je provedena konverze do int, 
    /// jestliže konverze proběhne bez chyby, jeho hodnota je navrácena, pokud je ale v konverzi chyba, hodnota null je navrácena.
    /// </summary>
    /// <param name="S">Konvertovaný text</param>
    /// <returns></returns>
    public static int? ToNullableInt(string S) {
      int i;

      if(string.IsNullOrEmpty(S))
        return null;
      else {
        // int.TryParse uses the current culture, so thousands separators are not accepted.
        // Whitespace around the number is allowed.
        if(int.TryParse(S, out i))
          return i;
        else
          return null;
      }
    }
    /// <summary>
    /// <paramref name="S" /> je konvertován do <paramref name="B" />, pokud je konverze úspěšná, je navrácena hodnota true, 
    /// když konverze selže, je navrácena hodnota false. 
    /// </summary>
    /// <param name="S">Konvertovaný text</param>
    /// <param name="B">Navrácená hodnota</param>
    /// <returns></returns>
    public static bool ConvertToBool(string S, ref bool B) {
      bool vrácenáhodnota = true;
      try {
        // Convert.ToBoolean accepts only "True" or "False", ignoring case and surrounding
        // whitespace. A null S yields false and returns true. B is left unchanged on failure.
        B = Convert.ToBoolean(S);
      } catch {
        vrácenáhodnota = false;
      }
      return vrácenáhodnota;
    }
    /// <summary>
    /// <paramref name="S" /> je konvertován do <paramref name="C" />, pokud je konverze úspěšná, je navrácena hodnota true, 
    /// když konverze selže, je navrácena hodnota false. 
    /// </summary>
    /// <param name="S">Konvertovaný text</param>
    /// <param name="C">Navrácená hodnota</param>
    /// <returns></returns>
    public static bool ConvertToChar(string S, ref char C) {
      bool vrácenáhodnota = true;
      try {
        // Convert.ToChar requires exactly one character, and a null S throws. C is left unchanged
        // on failure.
        C = Convert.ToChar(S);
      } catch {
        vrácenáhodnota = false;
      }
      return vrácenáhodnota;
    }
    /// <summary>
    /// <paramref name="S" /> je konvertován do <paramref name="I" />, pokud je konverze úspěšná, je navrácena hodnota true, 
    /// když konverze selže, je navrácena hodnota false. 
    /// </summary>
    /// <param name="S">Konvertovaný text</param>
    /// <param name="I">Navrácená hodnota</param>
    /// <returns></returns>
    public static bool ConvertToInt(string S, ref int I) {
      bool vrácenáhodnota = true;
      try {
        // A null S converts to 0 and returns true. Overflow and bad format return false.
        I = Convert.ToInt32(S);
      } catch {
        vrácenáhodnota = false;
      }
      return vrácenáhodnota;
    }

    /// <summary>
    /// Consecutive, leading and trailing slashes produce no empty parts. For "/a//b/" the result is
    /// {"a","b"}, and a null Path gives an empty array.
    /// </summary>
    public static string[] SeparatePathParts(string Path) {
      return IsNull(Path, string.Empty).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Separator and Quotes are used only when they are non-empty. Each item is wrapped in the same
    /// Quotes text on both sides without escaping. A null item throws.
    /// </summary>
    public static string Join(string Separator, string Quotes, System.Collections.IEnumerable Objects) {
      var builder = new StringBuilder();
      bool first = true;
      bool mustAddSeparator = (Separator != null && Separator.Length > 0);
      bool useQuotes = (Quotes != null && Quotes.Length > 0);

      foreach(var value in Objects) {
        if(mustAddSeparator) {
          if(first) {
            first = false;
          } else {
            builder.Append(Separator);
          }
        }
        if(useQuotes)
          builder.Append(Quotes);
        builder.Append(value.ToString());
        if(useQuotes)
          builder.Append(Quotes);
      }

      return builder.ToString();
    }
    /// <summary>
    /// Vloží podřetězec <paramref name="Substring" /> do <paramref name="Text" /> na pozici <paramref name="Position" />.
    /// </summary>
    /// <param name="Text">Text do kterého bude vložen podřetězec</param>
    /// <param name="Substring">Vkládaný podřetězec</param>
    /// <param name="Position">Pozice, na kterou bude vložen podřetězec</param>
    /// <returns></returns>
    public static string Insert(string Text, string Substring, int Position) {
      var builder = new StringBuilder(Text);
      // Position must be between 0 and Text.Length, otherwise StringBuilder.Insert throws
      // ArgumentOutOfRangeException.
      builder.Insert(Position, Substring);
      return builder.ToString();
    }
  }//class
}//namespace
