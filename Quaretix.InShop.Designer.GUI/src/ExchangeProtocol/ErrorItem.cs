/*
 * Classifies one error entry from an exchange protocol: load reads the entry's fields from XML,
 * then ressolveErrorType matches its description against a few built-in markers and then against a
 * rule list read from an embedded XML resource, setting the error type, a caption, a readable
 * remark and a label/value table. The rule list is static and shared by all instances; each
 * constructor call reloads it when the selected language code differs from the code it was loaded
 * for. The rule that matched is kept so that load can then extract ID2 from the protocol identity.
 */
using System;
using System.IO;
using System.Xml;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
	/// <summary>
	/// Summary description for ErrorItem.
	/// </summary>
	internal class ErrorItem
	{
		/// <summary>
		/// Shared by all ErrorItem instances and scanned in file order, so the first matching rule
		/// wins.
		/// </summary>
		private static ErrorIdentList errorIdents = new ErrorIdentList();
		/// <summary>
		/// Set by ressolveErrorType when a rule matches; load then uses its id2Regex.
		/// </summary>
		private ErrorIdent _ident;
		public String ErrorType;
		public String Description;
		public String ExternalID;
		public String Action;
		public String ProtocolIdentity;
		public String ID2;
		public Int32 ISObjectType;
		public String Caption;
		
		public ErrorTypeEnum knownErrorType;
		public string knownErrorTypeStr;
		public string errorRemark;
		public RemarksTable remarksTable;

		public ErrorItem(Quaretix.InShop.Designer.Languages.LanguageManager languageManager)
		{
			// A null manager keeps the existing shared list as it is; otherwise the list is
			// rebuilt only on a language code change, so items created under one language reuse
			// the parsed rules.
			if (errorIdents == null || (languageManager != null && languageManager.SelectedLanguage.LanguageCode != errorIdents.LangCode)) errorIdents = initErrorIdents(languageManager);
		}
		
		/// <summary>
		/// returns the ErrorIdentList instance for given LanguageManager
		/// </summary>
		/// <param name="languageManager">language manager instance</param>
		/// <returns>ErrorIdentList representation of all possible and known error</returns>
		private ErrorIdentList initErrorIdents(LanguageManager languageManager)
		{
			ErrorIdentList ret = new ErrorIdentList();

			#region prefill the errorIdent from external file

			if (languageManager != null) ret.LangCode = languageManager.SelectedLanguage.LanguageCode;
			// Looks up the translated file in the selected language's assembly by name suffix; if
			// that is not found, the namespace-qualified resource in this assembly is used
			// instead.
			Stream s = ResourceLoader.GetEmbeddedFile(languageManager,"ExchangeExceptions.xml");
			if (s == null) s = ResourceLoader.GetEmbeddedFile(null,"Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol", "Exceptions.xml"); //fallback for non-translated load
			XmlDocument xd = new XmlDocument();
			xd.Load(s);
			XmlNodeList list = xd.SelectNodes("/Exceptions/ItemError");
			ErrorIdent ident;
			// Each ItemError node becomes one rule, added in document order, which sets the
			// matching priority.
			foreach (XmlNode node in list)
			{
                ident = new ErrorIdent();
				ident.load(node);
				ret.Add(ident);
			}			
			#endregion

			return ret;
		}
		
		/// <summary>
		/// loads error itemparameters from given xml node
		/// </summary>
		/// <param name="node">xlm node with data representing a single error item</param>
		public void load(XmlNode node)
		{
			ErrorType          = Functions.getNodeValue(node,"strError");
			Description        = Functions.getNodeValue(node,"strErrorDescription");
			ExternalID         = Functions.getNodeValue(node,"strExternalID");
			Action             = Functions.getNodeValue(node,"strAction");
			ProtocolIdentity   = Functions.getNodeValue(node,"strProtocolIdentity");
			// A missing or non-numeric value falls back to the default 0 passed here.
			ISObjectType       = Functions.AsIntegerDef(Functions.getNodeValue(node,"intISObjectType"),0);
			// Must run before the ID2 step, because it is what sets _ident.
			ressolveErrorType();
			if (_ident != null && !string.IsNullOrEmpty(_ident.id2Regex) && !string.IsNullOrEmpty(ProtocolIdentity))
			{
				ID2 = findValueByRegular(ProtocolIdentity, _ident.id2Regex);
			}
		}

        /// <summary>
        /// searches for the regulat expression in the input
        /// </summary>
        /// <param name="value">the string to search within</param>
        /// <param name="reg">regular expression to search</param>
        /// <returns>value matching the expression, null for error situation</returns>
        private string findValueByRegular(string value, string reg)
        {
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(reg);
            System.Text.RegularExpressions.Match m = r.Match(value);
            // Group 0 is the whole match, so Count > 1 needs the pattern to define a capture
            // group; only the text of the first group is returned.
            if (m.Groups != null && m.Groups.Count > 1) return m.Groups[1].Value;
             else return null;
        }

        /// <summary>
        /// returns string representation of a known errot type
        /// </summary>
        /// <param name="value">type of error to return its string representation</param>
        /// <returns>string representation of the known error</returns>
        public static string getErrorTypeCaption(ErrorTypeEnum value)
		{
            // Values without a case here return their enum name.
            switch (value)
            {
                case ErrorTypeEnum.UNKNOWN :
                    return "Neznámá chyba";
                case ErrorTypeEnum.EDBITMNOTEXISTS :
                    return  "Položka v DB nenalezena";
                case ErrorTypeEnum.EEXCHANGEITEMMISSING :
                    return  "V Xml souboru chybí vyžadovaný uzel";

                case ErrorTypeEnum.PRIMARYKEYVIOLATION :
                    return  "Duplicita primárního klíče, záznam již existuje";
                case ErrorTypeEnum.FOREIGNKEYCONSTRAINTVIOLATIONINSERT :
                    return  "Nelze přidat záznam kvůli vazbě na jinou tabulku";
                case ErrorTypeEnum.FOREIGNKEYCONSTRAINTVIOLATIONUPDATE :
                    return  "Nelze změnit záznam kvůli vazbě na jinou tabulku";
                case ErrorTypeEnum.FOREIGNKEYCONSTRAINTVIOLATIONDELETE :
                    return  "Nelze odstranit záznam kvůli existujícím vazbám na jinou tabulku";
                case ErrorTypeEnum.DUPLICATECATALOGUENUMBER :
                    return  "Duplicitní katalogové číslo";

                case ErrorTypeEnum.EDELETELASTCATEGORIZATION :
                    return  "Nelze smazat jediné existující členění";
                case ErrorTypeEnum.EDELETELASTDEPARTMENT :
                    return  "Nelze smazat jediné existující oddělení";
                
                case ErrorTypeEnum.EACCOUNTALREADYEXISTS :
                    return  "Zákazník (účet) již existuje";

                case ErrorTypeEnum.INVALIDNULLVALUE :
                    return  "Nelze vložit prázdnou hodnotu (NULL)";

                case ErrorTypeEnum.ACCOUNTHASORDERS:
                    return  "Nelze odstranit zákazníka (účet) s objednávkami";
                case ErrorTypeEnum.OTHERDBERROR:
                    return "Databázová chyba";
				default :
					return value.ToString();
			}
		}
		
		private void ressolveErrorType()
		{
			ErrorTypeEnum type = ErrorTypeEnum.UNKNOWN;
            errorRemark = string.Empty;
            // Stays null unless a rule's regular expression matches and builds the table.
            remarksTable = null; //will be .Add(name)ed later if ressolves
			
			// Description must be non-null here. The built-in markers are checked before the rule
			// list, so they take precedence over any rule with the same marker.
			if (Description.StartsWith("EExchangeItemMissing"))
			{
                knownErrorType = ErrorTypeEnum.EEXCHANGEITEMMISSING;
                // Skips the marker plus one separator character. For "EExchangeItemMissing:Foo Not
                // found in Xml!rest", descRest is "Foo Not found in Xml!rest", the remark is cut
                // at '!' to "Foo Not found in Xml" and then rewritten to Uzel "Foo " chybí v XML
                // souboru.
                string descRest = Description.Substring("EExchangeItemMissing".Length + 1);
                int pos = descRest.IndexOf('!');
                // Second cut point, used when the text has no '!'; if neither is found the remark
                // stays empty.
                if (pos == -1) pos = descRest.IndexOf("v Quaretix."); //should not happen in InShop5, 4.0 error resulted in exception with this message
                if (pos != -1) errorRemark = descRest.Substring(0, pos);
                if (errorRemark.Contains("Not found in Xml"))
                {
                    errorRemark = "Uzel \"" + errorRemark.Replace("Not found in Xml", "\" chybí v XML souboru");
                }
        }
            else if (Description.Contains("EDELETELASTCATEGORIZATION"))
			{
				knownErrorType = ErrorTypeEnum.EDELETELASTCATEGORIZATION;
				knownErrorTypeStr = knownErrorType.ToString();
			}
			else if( Description.Contains("EAccountAlreadyExists"))
			{
				knownErrorType = ErrorTypeEnum.EACCOUNTALREADYEXISTS;
				knownErrorTypeStr = knownErrorType.ToString();
			}
			else
			{
                bool found = false;
                foreach (ErrorIdent item in errorIdents)
                {
                    found = false;
                    // Each rule is matched either as a plain substring or, when markerIsRegular is
                    // set, as a regular expression against the whole description.
                    if (!item.markerIsRegular) found = Description.Contains(item.marker);
                    else
                    {
                        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(item.marker);
                        found = r.IsMatch(Description);
                    }
                    if (found)
                    {
                        knownErrorType = item.resultingType;
                        Caption = item.caption;
                        // A matched rule whose type is UNKNOWN is reported as OTHERKNOWNERROR, so
                        // a recognised error is never left as UNKNOWN by this path.
                        if (knownErrorType == ErrorTypeEnum.UNKNOWN) knownErrorType = ErrorTypeEnum.OTHERKNOWNERROR;
                        knownErrorTypeStr = item.strType;
                        string regular = item.regular;
                        _ident = item; //remember the ident for later extract of additional details
                        // Without an extraction pattern, the type and caption are set but no
                        // remark or remarks table is built.
                        if (string.IsNullOrEmpty(regular)) return;                        

                        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(regular);
                        System.Text.RegularExpressions.Match match = reg.Match(Description);
                        if (match.Success) //found ValueMissing
                        {
                            remarksTable = new RemarksTable();
                            // Labels are matched to capture groups by position: label i-1 names
                            // group i.
                            string[] lbls = item.labels.Split(';');
                            for (int i = 1; i < match.Groups.Count; i++) //Groups[0] is whole regular set
                            {
                                System.Text.RegularExpressions.Group g = match.Groups[i];
                                string name = string.Empty;
                                // Empty groups are skipped and produce neither a table row nor
                                // remark text.
                                if (!string.IsNullOrEmpty(g.Value))
                                {
                                    // Groups beyond the label list get an empty name, so only the
                                    // value appears in the remark.
                                    if (i - 1 < lbls.Length) name = lbls[i - 1];
                                    remarksTable.Add(name, g.Value); //this will be used primary
                                    //english version for ERROR window
                                    if (!string.IsNullOrEmpty(name))
                                    {
                                        errorRemark += name;
                                        errorRemark += ": ";
                                    }
                                    errorRemark += g.Value;
                                    // With labels "Table;Column" and groups "Orders" and "Id", the
                                    // remark becomes "Table: Orders, Column: Id".
                                    if (i < match.Groups.Count - 1) errorRemark += ", ";                                            
                                }
                            }
                        }
                        // Stops at the first matching rule; later rules are never tried.
                        return;
                    }
                }
                // Reached only when no rule matched.
                if (ErrorType == "ESQLError")
                {
                        knownErrorType = ErrorTypeEnum.OTHERDBERROR;
                }                        
            }
        }

        /// <summary>
        /// based on error type string representation returns strongly typed value of the error
        /// </summary>
        /// <param name="strType">the strng representation of error type</param>
        /// <returns>enumerated error type</returns>
        internal static ErrorTypeEnum getErrorType(string strType)
        {
            // Only strType is upper-cased, so it matches enum names written in capitals; if
            // nothing matches, the result is UNKNOWN.
            foreach (ErrorTypeEnum item in Enum.GetValues(typeof(ErrorTypeEnum)))
            {
                if (item.ToString() == strType.ToUpper())
                {
                    return item;
                }
            }
            return ErrorTypeEnum.UNKNOWN;
        }
	}
}
