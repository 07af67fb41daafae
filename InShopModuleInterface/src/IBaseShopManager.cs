using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Interface pro posktnutí bazických funkcností a veřejných členů ShopManageru
    /// </summary>
    public interface IBaseShopManager
    {
        /// <summary>
        /// Stránka na které se inShop renderuje
        /// </summary>
        Page Page { get; set; }
        /// <summary>
        /// Instance CacheManageru
        /// </summary>
        CacheManager CacheManager { get; }
        /// <summary>
        /// Instance BusinessCore
        /// </summary>
        BusinessCore BusinessCore { get; }
        /// <summary>
        /// Instance konfigurace
        /// </summary>
        ConfigManager ConfigManager { get; }
        /// <summary>
        /// Instance logovače
        /// </summary>
        LogObject LogObject { get; }
        /// <summary>
        /// Vyrovnávací pamět pro stránku
        /// </summary>
        Hashtable PageCache { get; set; }
        /// <summary>
        /// Vybraný produkt
        /// </summary>
        SelectedProduct ActualSelectedProduct { get; set; }
        /// <summary>
        /// Aktuálně zpracovávaná položka produktu
        /// </summary>
        SelectedProduct CurrentProductItem { get; set; }
        /// <summary>
        /// Produkt zobrazený v detailu
        /// </summary>
        SelectedProduct ActualDetailedProduct { get; set; }
        /// <summary>
        /// Instance aktuálního controlu na stránce
        /// </summary>
        Control CurrentControl { get; set; }
        /// <summary>
        /// Identifikátor kořenové úrovně
        /// </summary>
        int RootLevelID { get; set; }
        /// <summary>
        /// Aktuálně zvolené oddělení
        /// </summary>
        int ActualDepartmentID { get; set; }
        /// <summary>
        /// Aktuálně zvolené categorization
        /// </summary>
        int ActualCategorizationID { get; set; }
        /// <summary>
        /// Aktuání zvolená úroveň
        /// </summary>
        int ActualLevelID { get; }
        /// <summary>
        /// ActualLevelID has no setter, so the level can only be changed through this call, never
        /// by assigning the property.
        /// </summary>
        void SetActualLevelID(int LevelID);
        /// <summary>
        /// Defaultní nastavená úroveň
        /// </summary>
        int DefaultLevelID { get; }
        /// <summary>
        /// Úroveň seznamu produktů
        /// </summary>
        int ProductListLevelID { get; set; }
        /// <summary>
        /// Identifikátor aktuálního produktu
        /// </summary>
        int ActualProductID { get; set; }
        /// <summary>
        /// Aktuálně nastavený jazyk
        /// </summary>
        int ActualLanguageID { get; set; }
        /// <summary>
        /// Identifikátor aktuálného výrobce
        /// </summary>
        int ActualManufacturerID { get; set; }
        /// <summary>
        /// Identifikátor aktuálného dodavatele
        /// </summary>
        int ActualSupplierID { get; set; }
        /// <summary>
        /// Identifikátor aktuální měny
        /// </summary>
        int ActualCurrencyID { get; set; }
        /// <summary>
        /// Aktuální index produktu
        /// </summary>
        int ActualProductIndex { get; set; }
        /// <summary>
        /// Počet položek aktuální kolekce
        /// </summary>
        int ActualCollectionItemsCount { get; }
        /// <summary>
        /// Dotaz použitý pro načtení aktuální kolekce
        /// </summary>
        string ActualCollectionUsedQuery { get; }
        /// <summary>
        /// Doba vyvolání listingu
        /// </summary>
        TimeSpan ActualCollectionTime { get; }
        /// <summary>
        /// Aktuální index produktu na celé stránce produktů
        /// </summary>
        int ActualCollectionItemIndex { get; set; }
        /// <summary>
        /// Aktuální index produktu na dané stránce produktů
        /// </summary>
        int ActualCollectionItemIndexOnPage { get; }
        /// <summary>
        /// Aktuální počet stránek produktů
        /// </summary>
        int ActualCollectionPageCount { get; }
        /// <summary>
        /// Aktuálně zvolená velikost stránek produktů
        /// </summary>
        int ActualCollectionPageSize { get; }
        /// <summary>
        /// Aktuální index aktuální stránky produktů
        /// </summary>
        int ActualCollectionPageIndex { get; }
        /// <summary>
        /// Aktuální počet položek na stránce
        /// </summary>
        int CountItemsOnPage { get; set; }
        /// <summary>
        /// Aktuální číslo stránky seznamu produktů
        /// </summary>
        int ProductListPageIndex { get; set; }
        /// <summary>
        /// Aktuální stránka detailu produktu
        /// </summary>
        int ProductDetailPageIndex { get; set; }
        /// <summary>
        /// Aktuální adresář templatu
        /// </summary>
        string ActualTemplateSetDirectory { get; set; }
        /// <summary>
        /// Aktuální identifikátor templatu
        /// </summary>
        int ActualTemplateSetID { get; set; }
        /// <summary>
        /// Aktuální identifikátor stránky
        /// </summary>
        string ActualPageIdentifier { get; set; }
        /// <summary>
        /// Poslední načtená stránka
        /// </summary>
        string LastPageIdentifier { get; set; }
        /// <summary>
        /// Aktuální skin
        /// </summary>
        int ActualSkinID { get; set; }
        /// <summary>
        /// Aktuálně nastavená zobrazovací metoda produktů
        /// </summary>
        string ActualProductListDisplayType { get; set; }
        /// <summary>
        /// Fráze pro vyhledávání
        /// </summary>
        string SearchPhrase { get; set; }
        /// <summary>
        /// Aktuální akce
        /// </summary>
        string CurrectAction { get; set; }
        /// <summary>
        /// Je anonymní uživatel?
        /// </summary>
        bool IsAnonymousUser { get; }
        /// <summary>
        /// Kolekce ID
        /// </summary>
        ArrayList CollectionIDList { get; set; }
        /// <summary>
        /// Základní filtry
        /// </summary>
        LayoutFilters FullTimeFilters { get; set; }
        /// <summary>
        /// Aplikované filtry
        /// </summary>
        LayoutFilters AppliedFilters { get; set; }
        /// <summary>
        /// Vyhledávací parametry
        /// </summary>
        LayoutFilters SearchFilters { get; set; }
        /// <summary>
        /// Následující akce
        /// </summary>
        InShopNextAction NextAction { get; set; }
        /// <summary>
        /// Chybová hláška
        /// </summary>
        ErrorList ErrorList { get; }
        /// <summary>
        /// Tabulka skinů
        /// </summary>
        Hashtable SkinsTable { get; set; }
        /// <summary>
        /// Localhost?
        /// </summary>
        bool IsLocalHost { get; }
        /// <summary>
        /// Vybraná úroveň
        /// </summary>
        Level SelectedLevel { get; }
        /// <summary>
        /// Vybrané oddělení
        /// </summary>
        Level SelectedDepartment { get; }
        /// <summary>
        /// Vybrané kategoriazation
        /// </summary>
        Level SelectedCategorization { get; }
        /// <summary>
        /// IP adresa klienta
        /// </summary>
        string ClientIPAddress { get; }
        /// <summary>
        /// Pole, podle kterého je aplikováno řazení
        /// </summary>
        string ActualOrdering { get; }
        /// <summary>
        /// Typ řazení, který je používán
        /// </summary>
        string ActualOrderingType { get; }
        /// <summary>
        /// Systémová zpráva
        /// </summary>
        object SystemMessage { get; set; }
        /// <summary>
        /// Chyba akce
        /// </summary>
        Error ActionError { get; set; }
        /// <summary>
        /// Vrací poslední chybu
        /// </summary>
        /// <returns>Objekt Error</returns>
        Error GetLastError();
        /// <summary>
        /// Aktuální profil serveru
        /// </summary>
        int ActualProfileID { get; set; }
        /// <summary>
        /// Poslední použitý hlavní templát
        /// </summary>
        string LastMainTemplate { get; set; }

        /// <summary>
        /// This table has no setter, so its content can only change through members such as
        /// AssignBasicSearchQueryForListing or LoadBasicSearchQueryForListingFromSession, not by
        /// replacing the reference.
        /// </summary>
        Hashtable BasicSearchQueryForListing { get; }
        /// <summary>
        /// This is the text form of BasicSearchQueryForListing. It exposes the same data, so both
        /// members must describe the same query whenever either changes.
        /// </summary>
        string BasicSearchQueryForListingAsString { get; }

        /// <summary>
        /// This is the text form of OrderingQueryString. It is read-only, so changing the ordering
        /// means changing the table it is built from.
        /// </summary>
        string OrderingQueryStringAsString { get; }
        /// <summary>
        /// This is the text form of OrderingTypeQueryString. It is read-only, so changing the
        /// ordering type means changing the table it is built from.
        /// </summary>
        string OrderingTypeQueryStringAsString { get; }

        /// <summary>
        /// The table can be replaced as a whole. A caller still holding the previous reference will
        /// no longer see what OrderingQueryStringAsString reports.
        /// </summary>
        Hashtable OrderingQueryString { get; set; }
        /// <summary>
        /// The table can be replaced as a whole. A caller still holding the previous reference will
        /// no longer see what OrderingTypeQueryStringAsString reports.
        /// </summary>
        Hashtable OrderingTypeQueryString { get; set; }


        /// <summary>
        /// Ochrana proti opakovanému přihlašování
        /// </summary>
        IInShopLoginProtector LoginProtector { get; set; }
        
        /// <summary>
		/// Vrací tabulku parametrů ze zdroje
		/// </summary>
		/// <param name="Request">Zdroj parametrů</param>
		/// <returns>Tabulka parametrů</returns>
		InShopModuleParametersTable GetParameters(HttpRequest Request);
		/// <summary>
		/// Vrací kolekci, která implementuje dané rozhraní
		/// </summary>
		/// <param name="type">Rozhraní</param>
		/// <returns>Instance nalezené kolekce</returns>
		IInShopCollection GetCollectionByType(Type type);
		/// <summary>
		/// Uloží záznam do vyrovnávací paměti pro stránku
		/// </summary>
		/// <param name="key">Klíč uložené hodnoty</param>
		/// <param name="value">Uložená hodnota</param>
		void UpdatePageCache(Object key, Object value);
		/// <summary>
		/// Uloží vybraný produkt do paměti
		/// </summary>
		/// <param name="selProduct">Vybraný produkt</param>
		void UpdateActualSelectedProduct(SelectedProduct selProduct);
		/// <summary>
		/// Vrací textový řetězec na základě zadaného identifikátoru
		/// </summary>
		/// <param name="textID">Identifikátor textu</param>
		/// <returns>Textový řetězec</returns>
		string GetTextValue(string textID);
		/// <summary>
		/// Je zadaná položka v zadané kolekci?
		/// </summary>
		/// <param name="collection">Aktuální kolekce</param>
		/// <param name="item">Zadaná položka</param>
		/// <returns>True - zadaná položka je v kolekci</returns>
		bool CollectionContains(IInShopCollection collection, IInShopItem item);
		/// <summary>
		/// Vyplní seznam zadanými daty
		/// </summary>
		/// <param name="boundControl">Instance seznamu</param>
		/// <param name="table">Data</param>
		void FillDataBoundControl(string name, ListControl boundControl, InshopSelectTable table);
		/// <summary>
		/// Vyplní seznam zadanými daty
		/// </summary>
		/// <param name="boundControl">Instance seznamu</param>
		/// <param name="table">Data</param>
		/// <param name="FirstItemSelectEnabled"> povolnení první položky od zvoleného seznamu</param>
		void FillDataBoundControl(string name, ListControl boundControl, InshopSelectTable table, bool FirstItemSelectEnabled);
		/// <summary>
		/// Aktualizuje kolekci aktuálních parametrů
		/// </summary>
		/// <param name="session">Instance session</param>
		void UpdateSessionParams(Session session);
		/// <summary>
		/// Vrací instanci parseru zadanou infrastrukturou modulu
		/// </summary>
		/// <param name="infrastructure">Infrastruktura instance parseru</param>
		/// <returns>Instance parseru</returns>
		IInshopParser GetParser(InShopModuleInfrastructure infrastructure);
		/// <summary>
		/// Vrací instanci kolekce vyhledáním v ActualCollectionCollection pod daným klíčem
		/// </summary>
		/// <param name="Key">Klíč k hledání</param>
		/// <returns>Instance kolekce</returns>
		IInShopCollection GetCollectionByKey(string Key);
		/// <summary>
		/// Vrací identifikátor aktuální kolekce podle API ShopManageru
		/// </summary>
		/// <returns>Identifikátor aktuální kolekce</returns>
		string GetCollectionIdentity();
		/// <summary>
		/// Vrací identifikátor kolekce podle zadaného jména tagu
		/// </summary>
		/// <param name="tagName"></param>
		/// <returns></returns>
		string GetCollectionIdentity(string tagName);
		/// <summary>
		/// Je tag procesovatelný?
		/// </summary>
		/// <param name="tagName">Název tagu</param>
		/// <returns>True - tag je procesovatelný</returns>
		bool IsProcessableTag(string tagName);
		/// <summary>
		/// Zpracuje daný tag
		/// </summary>
		/// <param name="tagName">název tagu</param>
		/// <param name="parameters">parametry tagu</param>
		/// <returns>Výsledek zpracování tagu</returns>
		object ProcessTag(string tagName, InShopModuleParametersTable parameters);
		/// <summary>
		/// Zpracuje daný tag v ramci daného parent tagu
		/// </summary>
		/// <param name="parentIdentity">Identifikátor rodičovského tagu</param>
		/// <param name="tagName">Název tagu</param>
		/// <param name="parameters">Parametry tagu</param>
		/// <returns>Výsledek zpracování tagu</returns>
		object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters);
		/// <summary>
		/// Je již aktuální seznam produktů pro zadanou levlu načten?
		/// </summary>
		/// <param name="IDLevel">Identifikátor levlu</param>
		/// <returns>False - seznam není načten; true - není načten</returns>
		bool LevelFirstTimeVisited(int IDLevel);
		/// <summary>
		/// Zaznamená navštívení daného levlu
		/// </summary>
		/// <param name="IDLevel">Identifikátor levlu</param>
		void UpdateVisitedLevels(int IDLevel);
		/// <summary>
		/// Vrací levl o požadovaný typ nebo ignoruje aktuálně vybrané
		/// </summary>
		/// <param name="levelType">Požadovaný typ rodičovského levlu</param>
		/// <returns>Level</returns>
		Level GetParentForActualLevel(EnumLevelType levelType);
		/// <summary>
		/// Vytvoří objekt podle očekávaného typu
		/// </summary>
		/// <param name="FullTypeName">Plný název typu</param>
		/// <returns></returns>
		object CreateObject(string FullTypeName);
		/// <summary>
		/// Do objektu přiřadí hodnoty z tabulky parametrů, s kterými klíč začíná daným prefixem
		/// </summary>
		/// <param name="obj">Instance objektu</param>
		/// <param name="objPrefix">Prefix hodnot v tabulce parametrů</param>
		/// <param name="parameters">Tabulka parametrů</param>
		void AssignPropsFromParams(object obj, string objPrefix, InShopModuleParametersTable parameters);
		/// <summary>
		/// Vrátí uložené data z cache
		/// </summary>
		/// <param name="DataType">Očekávaný typ vrácených dat</param>
		/// <param name="HashCode">Vyhledávací klíč</param>
		/// <returns>Data první odpovídající očekávanému typu nebo null</returns>
		object LoadDataFromCache(Type DataType, int HashCode);
		/// <summary>
		/// Vrátí uložené data z cache
		/// </summary>
		/// <param name="DataType">Očekávaný typ vrácených dat</param>
		/// <param name="HashCode">Vyhledávací klíč</param>
		/// <param name="IDUser">Identifikátor uživatele</param>
		/// <returns>Data první odpovídající očekávanému typu nebo null</returns>
		object LoadDataFromCache(Type DataType, int HashCode, int IDUser);
		/// <summary>
		/// Vrátí uložené data z cache
		/// </summary>
		/// <param name="DataType">Očekávaný typ vrácených dat</param>
		/// <param name="HashCode">Vyhledávací klíč</param>
		/// <param name="IDUser">Identifikátor uživatele</param>
		/// <param name="LangID">Identifikátor jazyka</param>
		/// <returns>Data první odpovídající očekávanému typu nebo null</returns>
		object LoadDataFromCache(Type DataType, int HashCode, int IDUser, int LangID);
		/// <summary>
		/// Uloží data do cache
		/// </summary>
		/// <param name="HashCode">Identifikátor uložených dat</param>
		/// <param name="Data">Data k uložení</param>
		void SaveDataToCache(int HashCode, Object Data);
		/// <summary>
		/// Uloží data do cache
		/// </summary>
		/// <param name="HashCode">Identifikátor uložených dat</param>
		/// <param name="Data">Data k uložení</param>
		/// <param name="UserID">Identifikátor uživatele</param>
		void SaveDataToCache(int HashCode, Object Data, int UserID);
		/// <summary>
		/// Uloží data do cache
		/// </summary>
		/// <param name="HashCode">Identifikátor uložených dat</param>
		/// <param name="Data">Data k uložení</param>
		/// <param name="UserID">Identifikátor uživatele</param>
		/// <param name="LangID">Identifikátor jazyka</param>
		void SaveDataToCache(int HashCode, Object Data, int UserID, int LangID);
		/// <summary>
		/// Uloží data do cache po dobu určenou intervalem
		/// </summary>
		/// <param name="HashCode">Identifikátor uložených dat</param>
		/// <param name="Data">Data k uložení</param>
		/// <param name="IDUser">Identifikátor uživatele</param>
		/// <param name="LangID">Identifikátor jazyka</param>
		/// <param name="validTime">Interval platnosti</param>
		void SaveDataToCache(int HashCode, Object Data,
					int IDUser,
					int LangID,
					TimeSpan validTime);
		/// <summary>
		/// Uloží data do session
		/// </summary>
		/// <param name="name">Jméno klíče</param>
		/// <param name="value">Hodnota</param>
		void SaveDataToSession(string name, object value);
		/// <summary>
		/// Vrátí data podle serverové session
		/// </summary>
		/// <param name="name">Identifikátor dat</param>
		/// <returns>Hledaná data</returns>
		object LoadDataFromSession(string name);
		/// <summary>
		/// Vrátí data, jejichž klíče začínají zadaným prefixem
		/// </summary>
		/// <param name="prefix">Řetězec prefixu (začátek klíče)</param>
		/// <returns>Nalezená data</returns>
		Object LoadAllDataFromSessionWithKeyPrefix(string prefix);
		/// <summary>
		/// Odstraní data ze serverové session
		/// </summary>
		/// <param name="name">Identifikátor dat</param>
		void RemoveDataFromSession(string name);
		/// <summary>
		/// Odstraní data ze serverové session
		/// </summary>
		/// <param name="prefix">Řetězec prefixu (začátek klíče)</param>
		void RemoveAllDataFromSessionWithKeyPrefix(string prefix);
		/// <summary>
		/// Uloží parametry do vyrovnávací paměti stránky
		/// </summary>
		/// <param name="key">Identifikátor</param>
		/// <param name="value">Hodnota</param>
		void SaveDataToPageCache(Object key, Object value);
		/// <summary>
		/// Vrátí parametry z vyrovnávací paměti stránky
		/// </summary>
		/// <param name="name">Identifikátor parametru</param>
		/// <returns>Hledané parametry nebo null</returns>
		Object LoadDataFromPageCache(string name);
		/// <summary>
		/// Vrátí parametry z vyrovnávací paměti stránky
		/// </summary>
		/// <param name="key">Identifikátor parametru</param>
		/// <returns>Hledané parametry nebo null</returns>
		Object LoadParamFromPageCache(string key);
		
		/// <summary>
		/// Registruje modul 
		/// </summary>
		/// <param name="moduleFileName">Název souboru s modulem</param>
		/// <returns>Výsledek registrace</returns>
		bool RegisterModule(string moduleFileName);
		/// <summary>
		/// Odstraní parametr z vyrovnávací paměti stránky
		/// </summary>
		/// <param name="key">Identifikátor parametru</param>
		void RemoveParamFromPageCache(string key);
		/// <summary>
		/// Je daný parametr v PageCache?
		/// </summary>
		/// <param name="name">Identifikátor parametru</param>
		/// <returns>True - je v PageCache</returns>
		bool IsDataInPageCache(string name);
		/// <summary>
		/// Zpracuje akci
		/// </summary>
		/// <param name="actionName">Jméno akce</param>
		/// <param name="parameters">Parametry akce</param>
		/// <returns>Výsledek zpracování akce</returns>
		InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters);
		/// <summary>
		/// Zpracuje akci
		/// </summary>
		/// <param name="actionName">Jméno akce</param>
		/// <param name="parameters">Parametry akce</param>
		/// <param name="IgnoreSetLastError">Nastavení ignorování jejího nastavení jako aktuální</param>
		/// <returns>Výsledek zpracování akce</returns>
		InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters, bool IgnoreSetLastError);
		
		/// <summary>
		/// Zprovozní základní filtry podle konfigurace
		/// </summary>
		/// <param name="profile">Profil záznamu z tabulky Profil</param>
		void SetFullTimeFilters(Object profile);
		/// <summary>
		/// Aplikuje základní filtry na kolekci
		/// </summary>
		/// <param name="collection">Kolekce pro aplikaci filtrů</param>
		void ApplyFullTimeFilters(BasicCollection collection);
		/// <summary>
		/// Aplikuje vyhledávací filtry
		/// </summary>
		/// <param name="searchTable">Tabulka s objekty vyhledávání</param>
		/// <param name="orderingList">Seznam pro řazení</param>
		void SetSearchFilters(InshopSearchTable searchTable, ArrayList orderingList);
		/// <summary>
		/// Aplikuje vyhledávací filtry
		/// </summary>
		/// <param name="searchTable">Tabulka s objekty vyhledávání</param>
		/// <param name="orderingList">Seznam pro řazení</param>
		/// <param name="paramSearchTable">Tabulka s parametry vyhledávání</param>
		void SetSearchFilters(InshopSearchTable searchTable, InshopSearchTable paramSearchTable, ArrayList orderingList);
		/// <summary>
		/// Aplikuje vyhledávací filtry na kolekci
		/// </summary>
		/// <param name="collection">Kolekce do které se filtry aplikují</param>
		void ApplySearchFilters(BasicCollection collection);
		/// <summary>
		/// Aplikuje aplikované filtry podle požadavků čtenáře
		/// </summary>
		/// <param name="searchTable">Tabulka filtrů pro uplatnění</param>
		/// <param name="orderingList">Seznam se jmény sloupců pro setřídění</param>
		void SetAppliedFilters(InshopSearchTable searchTable, ArrayList orderingList);
		/// <summary>
		/// Aplikuje aplikované filtry podle požadavků čtenáře
		/// </summary>
		/// <param name="searchTable">Tabulka filtrů pro uplatnění</param>
		void SetAppliedFilters(InshopSearchTable searchTable);
		/// <summary>
		/// Aplikuje aplikované filtry podle požadavků čtenáře
		/// </summary>
		/// <param name="orderingList">Seznam se jmény sloupců pro setřídění</param>
		void SetAppliedFilters(ArrayList orderingList);
		/// <summary>
		/// Aplikuje aplikované filtry na kolekci
		/// </summary>
		/// <param name="collection">Kolekce do které se filtry aplikují</param>
		void ApplyAppliedFilters(BasicCollection collection);
		/// <summary>
		/// Aplikuje všechny filtry - plné filtry, vyhledávací, aplikované
		/// </summary>
		/// <param name="collection">Kolekce do které budou filtry aplikovány</param>
		/// <param name="SetDefaultOrdering">Podle použije default ordering</param>
		void ApplyAllFilters(BasicCollection collection, bool SetDefaultOrdering);

		
		/// <summary>
		/// Vrací identifikátor úrovně požadovaný v zadaném parameteru nebo vychází z aktuálně nastavené požadované úrovně
		/// </summary>
		/// <returns>Identifikátor požadované úrovně</returns>
		int GetLevelID();
		/// <summary>
		/// Konvertuje daný objekt s typem daného názvu typu na objekt s požadovaným typem v argumentu
		/// </summary>
		/// <param name="propertyValue">Objekt pro konverzi</param>
		/// <param name="propertyType">Požadovaný typ</param>
		/// <returns>Konvertovaný objekt nebo null v případě neúspěchu</returns>
		object ConvertToSystemType(object propertyValue, Type propertyType);
		/// <summary>
		/// Nastaví poslední chybou na zadanou Exception
		/// </summary>
		/// <param name="lastException">Exception</param>
		void SetLastError(Exception lastException);
		/// <summary>
		/// Nastaví aktuální chybu
		/// </summary>
		/// <param name="error">Objekt Error</param>
		void SetLastError(Error error);

		/// <summary>   
		/// Aktualizuje poslední pole chyby daty z nově vyvolané
		/// </summary>
		/// <param name="exc">Vyvolaná vyjímka</param>
		/// <param name="tableKey">Klíč pole do kterého chceme záznam přidat</param>
		/// <param name="tableValue">Hodnota pole do kterého chceme přidat</param>
		void UpdateLastError(ref Error error, Exception exc, object tableKey, object tableValue);
		/// <summary>   
		/// Aktualizuje poslední pole chyby daty z nově vyvolané
		/// </summary>
		/// <param name="error">  Vyvolaná chyba </param>
		/// <param name="exc">Vyvolaná vyjímka</param>
		/// <param name="userArrayItem">Data, která budou uložena v pole pole DataFields pod keyem "previousError"</param>
		void UpdateLastError(ref Error error, Exception exc, string userArrayItem);
		/// <summary>
		/// Vrátí soubor s templatem
		/// </summary>
		/// <param name="PageIdentifierName">Jméno identifikátoru stránky od kterého se bude ceta cesta</param>
		/// <param name="TemplateUsageTypeName">Jméno typu využití šablony</param>
		/// <returns>Objekt cesty souboru šablony</returns>
		object GetTemplate(string PageIdentifierName, string TemplateUsageTypeName);
		/// <summary>
		/// Vrací cestu souboru ve správné formě závisící na pozici souboru na disku (root, template, common)
		/// </summary>
		/// <param name="TemplatePath">Cesta souboru</param>
		/// <param name="TemplatePosition">Pozice souboru</param>
		/// <param name="TemplateSetDirectory">Aktuální požadovaný template</param>
		/// <returns>Cesta</returns>
		string GetTemplatePath(string TemplatePath, Quaretix.InShop.Misc.GlobalConstants.TemplatePosition TemplatePosition, string TemplateSetDirectory);
		/// <summary>
		/// Vrátí zadanou konfiguraci, pokud konfigurace neexistuje, nebo nemá null, objeví se v chybě
		/// </summary>
		/// <param name="config">Název konfigurace</param>
		/// <returns>Vyhledaná konfigurace</returns>
		object GetConfig(string config);
		/// <summary>
		/// Vrací zadanou vlastnost zadané konfigurace, pokud konfigurace nebo vlastnost neexistují nebo nemají v configuraci nastavenou hodnotu,   nastavý se chyba
		/// </summary>
		/// <param name="config">Název konfigurace</param>
		/// <param name="property">Název vlastnosti v konfiguraci</param>
		/// <returns>Objekt value z konfigurace nazvané config a vlastnosti property</returns>
		object GetConfigValue(string config, string property);
		/// <summary>
		/// Vrací zadanou vlastnost zadané konfigurace, pokud vlastnost neexistuje nebo nemá v configuraci nastavenou hodnotu,   nastavý se chyba
		/// </summary>
		/// <param name="config">Konfigurace</param>
		/// <param name="property">Název vlastnosti v konfiguraci</param>
		/// <returns>Objekt value z konfigurace nazvané config a vlastnosti property</returns>
		object GetConfigValue(object config, string property);
		/// <summary>
		/// Vrací zadanou rozšiřitelnou vlastnost zadané konfigurace, pokud konfigurace nebo vlastnost neexistují nebo nemají v configuraci nastavenou hodnotu, nastavý se chyba
		/// </summary>
		/// <param name="configs">Rozšiřující seznam konfigurací (rozšiřující seznam configuraci v metodě GetConfig)</param>
		/// <param name="property">Název vlastnosti v konfiguraci</param>
		/// <returns>Objekt value z konfigurace nazvané config a vlastnosti property</returns>
		object GetConfigValue(List<object> configs, string property);
		/// <summary>
		/// Vrací zadanou vlastnost zadané konfigurace, pokud konfigurace nebo vlastnost neexistují nebo nemají v configuraci nastavenou hodnotu, nastavý se chyba
		/// </summary>
		/// <param name="config">Název konfigurace</param>
		/// <param name="property">Název vlastnosti v konfiguraci</param>
		/// <returns>Objekt value z konfigurace nazvané config a vlastnosti property</returns>
		object GetConfigValue(string config, string property, Type type, object DefaultValue);

		/// <summary>
		/// Konverzní metoda (převod do textové hodnoty)
		/// </summary>
		/// <param name="list">List</param>
		/// <param name="delim">Oddělovač v textu</param>
		/// <returns>Textová hodnota</returns>
		string ListToString(List<string> list, string delim);

		/// <summary>
		/// Provádí kontrolu platných parametrů
		/// </summary>
		/// <param name="strConfig">Název konfigurace</param>
		/// <param name="regType">Název typu (kdoez string, atd..)</param>
		/// <param name="parameters">Vstupní paremetery</param>
		/// <returns>Chyba</returns>
		Error CheckEntriesValidity(string strConfig, string regType, InShopModuleParametersTable parameters);
		/// <summary>
		/// Aktualizuje hodnotu/vytvoří význam ve vyrovnávací paměti stránky
		/// </summary>
		/// <param name="key">Klíč</param>
		/// <param name="value">Hodnota</param>
		void UpdateParamInPageCache(string key, Object value);
		/// <summary>
		/// zaloguje do souboru na disk
		/// </summary>
		/// <param name="value">Stack Trace</param>
		void LogToFile(Object value);
		/// <summary>
		/// zaloguje do logu
		/// </summary>
		/// <param name="ex">Chybová exception</param>
		void LogToEventLog(Exception ex);
		/// <summary>
		/// Je daný název tagu precompilable a jakými typy?
		/// </summary>
		/// <param name="tagName">Název tagu</param>
		/// <param name="precompType">Typ precompilable tagu</param>
		/// <returns>True - je</returns>
		bool CheckTagPreCompilableType(string tagName, out InShopModulePrecompilableType precompType);
		/// <summary>
		/// Nastaví instanci vlastnosti objektu
		/// </summary>
		/// <param name="parentObj">Objekt, ve kterém se nachází vlastnost</param>
		/// <param name="name">Název vlastnosti k nastavení hodnoty</param>
		/// <param name="propertyObj">Objekt vlastnosti</param>
		void SetPropertyValue(object parentObj, string name, object propertyObj);
		/// <summary>
		/// Vrací parametry tagu v tabulce parametrů
		/// </summary>
		/// <param name="tagObject">Objekt tagu</param>
		/// <returns>Tabulka parametrů</returns>
		InShopModuleParametersTable GetTagParams(object tagObject);
		/// <summary>
		/// Vrací jste v one schema?
		/// </summary>
		/// <returns>True - jste v one schema</returns>
		bool IsOneSchema();
		/// <summary>
		/// Zalogování do DB
		/// </summary>
		/// <param name="obj">Zalogovaný objekt</param>
		void LogToDB(object obj);
		/// <summary>
		/// Renderuje první na in-Shop dostupný Body element v daném zdroji v argumentu
		/// </summary>
		/// <param name="TemplatePath">Zdroje HTML obsahující Body element</param>
		/// <returns>HTML Body element</returns>
		string RenderFromTemplate(string TemplatePath);
		/// <summary>
		/// Dynamicky renderuje zdroj na in-shopu
		/// </summary>
		/// <param name="InputString">Vstupní zdroj vyrenderovatelný in-Shopem</param>
		/// <returns>Dynamicky vygenerované HTML</returns>
		string RenderFromString(string InputString);
		/// <summary>
		/// Pokouší se načíst data ViewState do požadovaného datového typu      
		/// </summary>
		/// <param name="key">Klíč dat</param>
		/// <param name="valuetype">Datový typ pokud je data ke klíči v viewState</param>
		/// <param name="value">Hodnota dat pokud je data ke klíči v viewState</param>
		/// <returns>True - data mězeme načíst</returns>
		bool TryLoadViewState(string key, Type valuetype, out object value);
		/// <summary>
		/// Načítá data z viewState
		/// </summary>
		/// <param name="key">Klíč dat</param>
		/// <param name="valuetype">Datový typ pokud je data ke klíči v viewState</param>
		/// <returns>Načtené data, či null</returns>
		object LoadViewState(string key, Type valuetype);
		/// <summary>
		/// Ukládá data do viewState
		/// </summary>
		/// <param name="key">Klíč dat</param>
		/// <param name="value">Hodnota dat</param>
		void SaveViewState(string key, object value);
		/// <summary>
		/// Odstraní data z viewState
		/// </summary>
		/// <param name="key">Klíč dat</param>
		void RemoveFromViewState(string key, string prefix);
		/// <summary>
		/// Kontroluje platnost parametrů daného modulu
		/// </summary>
		/// <param name="parameters">Parametry k provedení kontroly</param>
		/// <returns>Null - parametry jsou v pořádku; chybový záznam</returns>
		Error CheckValidity(InShopModuleParametersTable parameters);
		/// <summary>
		/// Vrací detailní chybové hlášení
		/// </summary>
		/// <param name="error">Chybový záznam</param>
		/// <returns>Detailní chybové hlášení</returns>
		string GetDetailError(Error error);
		/// <summary>
		/// Nastaví aktivní jazyk v business coru
		/// </summary>
		/// <param name="IDLanguage">Identifikátor jazyka</param>
		void SetActiveLanguageToBusinessCore(int IDLanguage);
		/// <summary>
		/// Nastaví aktivní skin v business coru
		/// </summary>
		void SetActiveSkinToBusinessCore();
		/// <summary>
		/// Vrací zadanou rozšiřitelnou vlastnost zadané konfigurace, pokud konfigurace nebo vlastnost neexistují nebo nemají v configuraci nastavenou hodnotu, nastavý se chyba
		/// </summary>
		/// <param name="configs">Rozšiřující seznam konfigurací (rozšiřující seznam configuraci v metodě GetConfig)</param>
		/// <param name="property">Název vlastnosti v konfiguraci</param>
		/// <param name="ignoreValue">Pokud je hodnota rovná této hodnotě, je pokračováno o další konfigurace</param>
		/// <returns>Objekt value z konfigurace nazvané config a vlastnosti property</returns>
		object GetConfigValue(List<object> configs, string property, string ignoreValue);

		/// <summary>
		/// Aplikuje parametrické vyhledávání na kolekci
		/// </summary>
		/// <param name="collection">Kolekce do které se vyhledávání aplikuje</param>
		void ApplyParamSearch(BasicCollection collection);
		/// <summary>
		/// Aplikuje parametrické vyhledávání na kolekci s výjimkou zadané vlastnosti
		/// </summary>
		/// <param name="collection">Kolekce do které se vyhledávání aplikuje</param>
		/// <param name="exceptProperty">Vynechaná vlastnost</param>
		void ApplyParamSearch(BasicCollection collection, Property exceptProperty);
		/// <summary>
		/// Je aktivní parametrické vyhledávání?
		/// </summary>
		bool IsParamSearch();
		/// <summary>
		/// Je aktivní parametrické vyhledávání mimo zadanou vlastnost?
		/// </summary>
		/// <param name="exceptProperty">Vynechaná vlastnost</param>
		bool IsParamSearch(Property exceptProperty);
		/// <summary>
		/// Zpracuje událost
		/// </summary>
		/// <param name="InterfaceName">Jméno rozhraní procesoru událostí</param>
		/// <param name="Sender">Odesílatel</param>
		/// <param name="EventName">Jméno události</param>
		/// <param name="EventArgs">Argumenty události</param>
		/// <returns>Výsledek zpracování události</returns>
		InShopModuleActionProcessorResult ProcessEvent(string InterfaceName, object Sender, string EventName, InshopEventArgs EventArgs);
		/// <summary>
		/// Zpracuje událost
		/// </summary>
		/// <param name="Interface">Rozhraní procesoru událostí</param>
		/// <param name="Sender">Odesílatel</param>
		/// <param name="EventName">Jméno události</param>
		/// <param name="EventArgs">Argumenty události</param>
		/// <returns>Výsledek zpracování události</returns>
		InShopModuleActionProcessorResult ProcessEvent(Type Interface, object Sender, string EventName, InshopEventArgs EventArgs);
		/// <summary>
		/// Byla nastavena expirace odpovědi?
		/// </summary>
		bool ResponseExpirySet { get; set; }

		/// <summary>
		/// Checks the named fields against the parameter table. It returns an Error object, as
		/// CheckEntriesValidity and CheckValidity do, so the result is handled the same way as
		/// theirs.
		/// </summary>
		Error CheckObligedEntries(string[] fields, InShopModuleParametersTable parameters);

        /// <summary>
        /// The module is looked up by its name as a plain string.
        /// </summary>
        bool ModuleIsActivated(string moduleName);

        /// <summary>
        /// Statistics parameters as key/value pairs. Keys are unique because this is a Dictionary.
        /// </summary>
        Dictionary<string, string> GetStatsParams();

        /// <summary>
        /// Text form of the same statistics parameters returned by GetStatsParams.
        /// </summary>
        string GetStatsParamsAsString();

        /// <summary>
        /// Zda je konstanta aplikovana
        /// v businesLayer.basicCollectionu
        /// </summary>
        /// <param name="constraint">Název term omezení</param>
        /// <param name="Value">Hodnota omezení</param>
        /// <returns>Zda je omezení aplikované</returns>
        bool IsAppledConstraint(string constraint, object Value, bool valueCheck);

        /// <summary>
        /// Fills the basic listing search query from the given pairs. Because the input is a
        /// Dictionary, each key occurs at most once.
        /// </summary>
        void AssignBasicSearchQueryForListing(Dictionary<string, string> list);
        /// <summary>
        /// Fills the same basic listing search query from the server session, as the alternative to
        /// AssignBasicSearchQueryForListing.
        /// </summary>
        void LoadBasicSearchQueryForListingFromSession();

        /// <summary>
        /// Checks a key and a value against the page cache. The answer is a bool, unlike
        /// LoadDataFromPageCache, which returns the stored object.
        /// </summary>
        bool IsPageCache(object key, object value);

        /// <summary>
        /// This is nullable, so null is a third state distinct from false. Callers must not treat a
        /// missing value as false.
        /// </summary>
        bool? ShowProductsFromSubLevels { get; set; }
       
        //HTTPHeader
        bool IsClientCacheValid();
        /// <summary>
        /// The flag selects whether client cache invalidation applies for all or only for the
        /// current case. It works with IsClientCacheValid.
        /// </summary>
        void InvalidateClientCache(bool forAll);
        
    }
}
