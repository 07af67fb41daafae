namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Rozhraní modulu
	/// </summary>
	public interface IInShopModule
	{
		/// <summary>
		/// Vrací jméno modulu
		/// </summary>
		/// <returns>Jméno modulu</returns>
		string GetModuleName();
		/// <summary>
		/// Vrací popis modulu
		/// </summary>
		/// <returns>Popis</returns>
        string GetModuleDescription();
		/// <summary>
		/// Vrací autora modulu
		/// </summary>
		/// <returns>Autor</returns>
		string GetAuthor();
		/// <summary>
		/// Vrací společnost pod kterou modul vznikl
		/// </summary>
		/// <returns>Společnost pod kterou modul vznikl</returns>
		string GetCompany();
		/// <summary>
		/// Vrací záznam autorských práv
		/// </summary>
		/// <returns>Autorská práva</returns>
		string GetCopyright();
		/// <summary>
		/// Vrací hlavní číslo verze modulu
		/// </summary>
		/// <returns>Hlavní číslo verze modulu</returns>
		int GetMajorVersion();
		/// <summary>
		/// Vrací vedlejší číslo verze modulu
		/// </summary>
		/// <returns>Vedlejší číslo verze modulu</returns>
		int GetMinorVersion();
		/// <summary>
		/// Vrací aktivační klíč
		/// </summary>
		/// <returns>Aktivační klíč</returns>
		string GetActivationKey();
	}
}
