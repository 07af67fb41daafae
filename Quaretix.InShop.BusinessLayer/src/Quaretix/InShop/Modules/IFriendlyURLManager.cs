using System;

using System.Collections;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Interface pro FriendlyURLManager
    /// </summary>
    public interface IFriendlyURLManager
    {
        #region Properties

        /// <summary>
        /// Příznak, který oznamuje, zda je povolen
        /// výrobu FriendlyURL.
        /// </summary>
        Boolean Enabled {get;}

        /// <summary>
        /// Příznak, který oznamuje, zda byl FriendlyURLManager
        /// inicializován, tj. byl mu předán objekt Application.
        /// 
        /// Pokud není inicializován, nemůžou se generovat rewritované
        /// adresy.
        /// </summary>
        Boolean IsInitialized { get; }

        /// <summary>
        /// Whether product URLs include the category.
        /// </summary>
        Boolean IsCategoryInProductUrl { get; }

        #endregion

        #region Public methods

        #region CreateFriendlyURL

        /// <summary>
        /// Overload without RequireFriendlyUrl; otherwise it takes the same parameters as the
        /// overloads below.
        /// </summary>
        Boolean CreateFriendlyURLForObject(ISObjectBase TranslatedObject, Boolean AbsoluteURL, Hashtable QueryStringParams, Nullable<Int32> LanguageID, Object Infrastructure, Boolean URLEncodeResult, out String FriendlyURL);
        /// <summary>
        /// Vytvoří z BO objektu nativní url a zavolá pro ni NativeURLToFriendlyURL.
        /// </summary>
        /// <remarks>Převodní tabulka je vybírána podle domény, kterou vrací metoda GetTargetDomain.</remarks>
        /// <remarks>Parametr QueryStringParams je určen pouze pro nastavení dalších parametrů v URL řetězci, kromě těch které jsou na URL specifické.</remarks>
        /// <param name="TranslatedObject">Pro tento objekt se má vytvořit FriendlyURL</param>
        /// <param name="AbsoluteURL">Má se vytvořit absolutní URL (hostname+cesta)?</param>
        /// <param name="QueryStringParams">Parametry QueryStringu. Tyto parametry pojedou ve výsledném URL vždy navíc.</param>
        /// <param name="LanguageID">Pokud je null, jsou všechny URL generovány pro defaultní jazyk. Pokud je NotNull, pak je URL vytvářeno podle ID jazyka. B se ale negeneruje, protože neexistuje konstantní, ale překlad se zajišťuje v InShop na/c</param>
        /// <param name="Infrastructure">Typově může být jakýmkoliv objektem, který má přiřazen korektní Application objekt InShopu ve vlatnosti Application</param>
        /// <param name="URLEncodeResult">Mají se kódovat specifické znaky v URL</param>
        /// <param name="FriendlyURL">Výsledné rewritované URL</param>
        /// <returns>Byla FriendlyURL nalezena?</returns>
        Boolean CreateFriendlyURLForObject(ISObjectBase TranslatedObject, Boolean AbsoluteURL, Hashtable QueryStringParams, Nullable<Int32> LanguageID, Object Infrastructure, Boolean URLEncodeResult, Boolean RequireFriendlyUrl, out String FriendlyURL);
        /// <summary>
        /// Vytvoří z BO objektu nativní url a zavolá pro ni NativeURLToFriendlyURL.
        /// </summary>
        /// <remarks>Převodní tabulka je vybírána podle domény, kterou vrací metoda GetTargetDomain.</remarks>
        /// <remarks>Parametr QueryStringParams je určen pouze pro nastavení dalších parametrů v URL řetězci, kromě těch které jsou na URL specifické.</remarks>
        /// <param name="TranslatedObject">Pro tento objekt se má vytvořit FriendlyURL</param>
        /// <param name="AbsoluteURL">Má se vytvořit absolutní URL (hostname+cesta)?</param>
        /// <param name="QueryStringParams">Parametry QueryStringu. Tyto parametry pojedou ve výsledném URL vždy navíc.</param>
        /// <param name="LanguageID">Pokud je null, jsou všechny URL generovány pro defaultní jazyk. Pokud je NotNull, pak je URL vytvářeno podle ID jazyka. B se ale negeneruje, protože neexistuje konstantní, ale překlad se zajišťuje v InShop na/c</param>
        /// <param name="Infrastructure">Typově může být jakýmkoliv objektem, který má přiřazen korektní Application objekt InShopu ve vlatnosti Application</param>
        /// <param name="URLEncodeResult">Mají se kódovat specifické znaky v URL</param>
        /// <param name="Host">Použije se tento host místo hosta podle aktuálního http response</param>
        /// <param name="FriendlyURL">Výsledné rewritované URL</param>
        /// <returns>Byla FriendlyURL nalezena?</returns>
        Boolean CreateFriendlyURLForObject(ISObjectBase TranslatedObject, Boolean AbsoluteURL, Hashtable QueryStringParams, Nullable<Int32> LanguageID, Object Infrastructure, Boolean URLEncodeResult, String Host, Boolean RequireFriendlyUrl, out String FriendlyURL);

        #endregion

        /// <summary>
        /// Z FriendlyURL vytvoří nativní URL podle definice v překladové tabulce.
        /// </summary>
        /// <remarks>Pro výběr překladové tabulky se používá doména akutální response streamu!</remarks>
        /// <param name="FriendlyURL">Rewritované URL</param>
        /// <param name="NativeURL">Výsledné nativní URL.</param>
        /// <returns>Byla nalezena odpovídající nativní URL?</returns>
        Boolean FriendlyURLToNativeURL(String FriendlyURL, out String NativeURL);

        /// <summary>
        /// Vygeneruje všem objektů, kterým jsou typu a ikdyž FriendlyName
        /// neobsahují žádný text, tak Friendly URL přiřazené k danému objektu.
        /// </summary>
        /// <param name="Core">Busines core objekt</param>
        /// <param name="Force">Mám vygenerovat i pro objekty, kteří mají FriendlyName nastavený ručně?</param>
        void GenerateAutoFriendlyNames(BusinessCore Core, Boolean Force);

        /// <summary>
        /// Vygeneruje Friendly URL pro sekce.
        /// </summary>
        /// <param name="Levels">Level data</param>
        void GenerateAutoFriendlyNames(LevelCollection Levels);

        /// <summary>
        /// Vygeneruje Friendly URL pro sekce.
        /// </summary>
        /// <param name="Level">Level</param>
        void GenerateAutoFriendlyNames(Level Level);

        /// <summary>
        /// Vygeneruje Friendly URL pro jazykovou variantu sekce.
        /// </summary>
        /// <param name="Attrs">Level data</param>
        void GenerateAutoFriendlyNames(LevelLangAttrs Attrs);

        /// <summary>
        /// Vygeneruje Friendly URL pro produkty.
        /// </summary>
        /// <param name="Products">Kolekce produktů.</param>
        void GenerateAutoFriendlyNames(ProductCollection Products);

        /// <summary>
        /// Vygeneruje Friendly URL.
        /// </summary>
        /// <param name="Product">Produkt pro generování.</param>
        void GenerateAutoFriendlyNames(Product Product);

        /// <summary>
        /// Vygeneruje Friendly URL.
        /// </summary>
        /// <param name="Attrs">Atributy pro generování.</param>
        void GenerateAutoFriendlyNames(ProductBaseLangAttrs Attrs);

        /// <summary>
        /// Z native URL vytvoří FriendlyURL podle definice v překladové tabulce.
        /// </summary>
        /// <param name="NativeURL">Nativní URL.</param>
        /// <param name="Infrastructure">Typově může být jakýmkoliv objektem, který má přiřazen korektní Application objekt InShopu ve vlatnosti Application</param>
        /// <param name="URLEncodeResult">Kódovat specifické znaky?</param>
        /// <param name="FriendlyURL">Out: Rewritované URL.</param>
        /// <returns>Bylo URL nalezeno?</returns>
        /// <remarks>Pro výběr překladové tabulky se používá doména akutální response streamu!</remarks>
        Boolean NativeURLToFriendlyURL(String NativeURL, Object Infrastructure, Boolean URLEncodeResult, out String FriendlyURL);

        /// <summary>
        /// Načte znovu data z databáze.
        /// </summary>
        /// <param name="LogFileName">Název souboru do kterého budou zapsány informace o plnění tabulek translace</param>
        /// <returns>Byla databáze načtena?</returns>
        [Obsolete]
        Boolean ReloadDataFromDatabase(String LogFileName);

        /// <summary>
        /// Načte znovu data z databáze.
        /// </summary>
        /// <returns>Byla databáze načtena?</returns>
        [Obsolete]
        Boolean ReloadDataFromDatabase();

        /// <summary>
        /// Načte data tabulek aktuální domény.
        /// </summary>
        /// <param name="DBEngine">DBEngine objekt uz CMSEngine</param>
        /// <returns>Byla databáze načtena?</returns>
        Boolean ReloadDomainSettingsFromDatabase(DBEngine DBEngine);

        /// <summary>
        /// Načte data pro generování Friendly URL z databáze.
        /// </summary>
        /// <returns>Byla databáze načtena?</returns>
        Boolean ReloadSettingsForFriendlyNameGenerating();

        /// <summary>
        /// Vrací absolutní URL adresu produktu
        /// </summary>
        Boolean GetProductURL(Int32 IDProduct, Int32 IDLanguage, String AbsoluteURL, out String ProductURL);

        /// <summary>
        /// Vrací absolutní URL adresu Levelu (sekce)
        /// </summary>
        Boolean GetLevelURL(Int32 IDLevel, Int32 IDLanguage, String AbsoluteURL, out String LevelURL);

        /// <summary>
        /// Releases the translation tables set up by InitTranslationByID.
        /// </summary>
        void DeinitTranslationByID();

        /// <summary>
        /// Inicialize the translation tables.
        /// </summary>
        void InitTranslationByID(Object Infrastructure);

        #endregion

        #region Diag methods

        /// <summary>
        /// Metoda vracející doménu pro pořebu přístupu na překladové tabulky.
        /// </summary>
        /// <returns>Doména, jako parametr přístupu.</returns>
        String GetTargetDomain();

        /// <summary>
        /// Zápis informace do logovacího souboru.
        /// </summary>
        /// <param name="Message">Zpráva ke logování.</param>
        void WriteToLog(String Message);

        #endregion


    }
}
