namespace Quaretix.InShop.Misc.Logging
{
	/// <summary>
	/// Priorita log zprav/akci (1 = nejdulezitejsi, 10 = nejmene dulezita). LogObject zachova zaznam,
	/// jehoz priorita je mensi nebo rovna minimalni priorite (vychozi 5).
	/// </summary>
	public enum LogPriority
	{
		/// <summary>
		/// Chyby, ktere se loguji vzdy
		/// </summary>
		High = 1,
		/// <summary>
		/// Bezna zprava, zachovana pri vychozi minimalni priorite
		/// </summary>
		Standard = 5,
		/// <summary>
		/// Prace s databazi (vychozi priorita SQL akci DBEngine)
		/// </summary>
		ProcessingDataBase = 6,
		/// <summary>
		/// Mereni doby behu funkci
		/// </summary>
		ProfileFunction = 7
	};
}
