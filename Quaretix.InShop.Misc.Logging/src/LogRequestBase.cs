using System;

namespace Quaretix.InShop.Misc.Logging
{
	/// <summary>
	/// Priority is a plain int here, not the LoggingPriority enum, so any mapping between them is
	/// up to the implementer.
	/// </summary>
	public interface IMessageLogRequest
	{
		/// <summary>
		/// Identifikuje, do jakého logu toto logování patří
		/// </summary>
		LogFileIdentifier LogFileID { get; set; }

		/// <summary>
		/// Priorita logu
		/// </summary>
		int Priority { get; set; }

		/// <summary>
		/// Zpráva, jíž se bude log plnit
		/// </summary>
		string Message { get; set; }

		/// <summary>
		/// Detailnější popisek k zaslané zprávě
		/// </summary>
		string Description { get; set; }

		/// <summary>
		/// Datum a čas, kdy došlo k tomuto logu
		/// </summary>
		DateTime TimeStamp { get; set; }

		/// <summary>
		/// Určuje typ logu - důležitost
		/// </summary>
		LogRequestType RequestType { get; set; }

		/// <summary>
		/// Iniciátor tohoto požadavku na log (User.ID v InShopu)
		/// </summary>
		int UserID { get; set; }

		/// <summary>
		/// ID pobočky v InShopu
		/// </summary>
		int ShopID { get; set; }
	} //interface IMessageLogRequest

	/// <summary>
	/// Duration is a double with no unit stated, unlike the TimeSpan in ISQLActionLogRequest.
	/// ActionType tells a start record from a finish record of the action named by ActionID.
	/// </summary>
	public interface IActionLogRequest
	{
		/// <summary>
		/// Identifikuje, do jakého logu toto logování patří
		/// </summary>
		LogFileIdentifier LogFileID { get; set; }

		/// <summary>
		/// Priorita logu
		/// </summary>
		int Priority { get; set; }

		/// <summary>
		/// Zpráva, jíž se bude log plnit
		/// </summary>
		string Message { get; set; }

		/// <summary>
		/// Detailnější popisek k zaslané zprávě
		/// </summary>
		string Description { get; set; }

		/// <summary>
		/// Datum a čas, kdy došlo k tomuto logu
		/// </summary>
		DateTime TimeStamp { get; set; }

		/// <summary>
		/// Doba, po kterou probíhala tato akce
		/// </summary>
		double Duration { get; set; }

		/// <summary>
		/// Určuje typ logu - důležitost
		/// </summary>
		LogRequestType RequestType { get; set; }

		/// <summary>
		/// Určuje fázi logu - počátek nebo konec akce
		/// </summary>
		ActionType ActionType { get; set; }

		/// <summary>
		/// Identifikuje jednu akci
		/// </summary>
		Guid ActionID { get; set; }

		/// <summary>
		/// Iniciátor tohoto požadavku na log (User.ID v InShopu)
		/// </summary>
		int UserID { get; set; }

		/// <summary>
		/// ID pobočky v InShopu
		/// </summary>
		int ShopID { get; set; }

		/// <summary>
		/// Výsledek akce (zpráva z chybové výpisu v případě chyby)
		/// </summary>
		object Result { get; set; }
	} //interface IActionLogRequest

	/// <summary>
	/// This interface has no Message or RequestType. The statement text travels in SQLQuery, and
	/// Duration is a TimeSpan.
	/// </summary>
	public interface ISQLActionLogRequest
	{
		/// <summary>
		/// Identifikuje, do jakého logu toto logování patří
		/// </summary>
		LogFileIdentifier LogFileID { get; set; }

		/// <summary>
		/// Priorita logu
		/// </summary>
		int Priority { get; set; }

		/// <summary>
		/// Detailnější popisek k zaslané zprávě
		/// </summary>
		string Description { get; set; }
		
		/// <summary>
		/// Datum a čas, kdy došlo k tomuto logu
		/// </summary>
		DateTime TimeStamp { get; set; }

		/// <summary>
		/// Doba, po kterou probíhala tato akce
		/// </summary>
		TimeSpan Duration { get; set; }

		/// <summary>
		/// Určuje fázi logu - počátek nebo konec akce
		/// </summary>
		ActionType ActionType { get; set; }

		/// <summary>
		/// Identifikuje jednu akci
		/// </summary>
		Guid ActionID { get; set; }

		/// <summary>
		/// Zpráva odeslaná SQL serveru
		/// </summary>
		string SQLQuery { get; set; }

		/// <summary>
		/// Identifikace SQL serveru, na kterém probíhá příkaz
		/// </summary>
		string SQLServerName { get; set; }

		/// <summary>
		/// Iniciátor tohoto požadavku na log (User.ID v InShopu)
		/// </summary>
		int UserID { get; set; }

		/// <summary>
		/// ID pobočky v InShopu
		/// </summary>
		int ShopID { get; set; }
	} //interface ISQLActionLogRequest

	/// <summary>
	/// Values start at 1, so an unset field holds 0, which matches no member.
	/// </summary>
	public enum LogRequestType
	{
		/// <summary>
		/// Běžná informační hláška. Neindikuje chybný nebo abnormální běh aplikace.
		/// </summary>
		Information = 1,
		/// <summary>
		/// Hláška, která indikuje možnou chybu při běhu aplikace.
		/// </summary>
		Warning = 2,
		/// <summary>
		/// Hláška, která indikuje chybný běh aplikace.
		/// </summary>
		Error = 3
	}; 

	/// <summary>
	/// Leading zeros are plain decimal in C#, so the values run 0 to 6. An unset field equals
	/// DefaultLog.
	/// </summary>
	public enum LogFileIdentifier
	{
		/// <summary>
		/// Výchozí (standardní) log shopu
		/// </summary>
		DefaultLog = 00,
		/// <summary>
		/// Log modulu business layer
		/// </summary>
		BusinessLayer = 01,
		/// <summary>
		/// Log modulu datové vrstvy
		/// </summary>
		DatabaseLayer = 02,
		/// <summary>
		/// Log modulu prezentační vrstvy
		/// </summary>
		PresentationLayer = 03,
		/// <summary>
		/// Log modulu Micro-core
		/// </summary>
		MicroCore = 04,
		/// <summary>
		/// Log externích modulů (modifikace...)
		/// </summary>
		ExternalModules = 05,
		/// <summary>
		/// Log modulu DeepCodeScanu
		/// </summary>
		DeepCodeScan = 06
	}; //enum LogFileIdentifier

	/// <summary>
	/// ActionStart is 0, so an unset ActionType reads as a start.
	/// </summary>
	public enum ActionType
	{
		/// <summary>
		/// Zahájení běhu akce
		/// </summary>
		ActionStart = 0,
		/// <summary>
		/// Zakončení běhu akce
		/// </summary>
		ActionFinish = 1
	};

	
} //namespace Quaretix.InShop.Misc.Logging
