using System.Collections;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Rozhraní pro parser inShopu
	/// </summary>
	public interface IInshopParser
	{
		/// <summary>
		/// Vyhodnotí zadaný výraz
		/// </summary>
		/// <param name="operand1">první operand</param>
		/// <param name="operand2">druhý operand, pokud je null, pokud je null vrátí operand1 tj. nedělá nic</param>
		/// <param name="objOperator">Operand</param>
		/// <returns>Vyhodnocená hodnota</returns>
		object Evaluate(object operand1, object operand2, object objOperator);
		/// <summary>
		/// Kontroluje, jestli je zadaný objekt vyrazem či ne a vrátí jen objekt cast nebo celý výraz jako Hashtable
		/// </summary>
		/// <param name="expression">Kontrolovaný výraz</param>
		/// <returns>Kontrolovaný výraz nebo jen jeho cast</returns>
		object Parse(object expression);
		/// <summary>
		/// Parsuje objekt podle zadaného typu
		/// </summary>
		/// <param name="expression">Vstupní výraz</param>
		/// <param name="parseType">Typ parsování</param>
		/// <returns>Parsovaný výraz</returns>
		object Parse(object expression, ParseType parseType);
		/// <summary>
		/// Parsuje objekt podle zadaného vyhledávacího typu
		/// </summary>
		/// <param name="expression">Vstupní výraz</param>
		/// <param name="searchType">Vyhledávací typ</param>
		/// <returns>Parsovaný výraz</returns>
		object Parse(object expression, SearchType searchType);
		/// <summary>
		/// Parsuje objekt podle zadaného vyhledávacího typu
		/// </summary>
		/// <param name="expression">Vstupní výraz</param>
		/// <param name="searchType">Vyhledávací typ</param>
		/// <param name="Cache">Cachovat?</param>
		/// <returns>Parsovaný výraz</returns>
		object Parse(object expression, SearchType searchType, bool Cache);
		/// <summary>
		/// Vyhodnotí zadaný výraz
		/// </summary>
		/// <param name="Expression">Výraz k vyhodnocení</param>
		/// <returns>Vyhodnocená hodnota</returns>
		object Evaluate(object Expression);
	}

	/// <summary>
	/// Typ parseru
	/// </summary>
	public enum ParseType { EXPRESSION, TEXT, SHOPTAG, HTML, REGTEXT, HTMLHEAD, NOTPARSEABLE }
	/// <summary>
	/// Typ vyhledávání
	/// </summary>    
	public enum SearchType { SEARCHPHRASE, ALLWORDS, EXACTPHRASE, ATLEASTWORD, NOTWORDS, PREFIX, PROXIMITY, GENERATION, GENERATION_THESAURUS, LIKE, EQUAL, SIMPLEPHRASE, ATLEASTWORDWITHSTART, ALLWORDSWITHSTART, ATLEASTWORDFORCONTAINS, ALLWORDSFORCONTAINS, ATLEASTWORDGENERATION, MOSTIMPORTANTFIRST }

}
