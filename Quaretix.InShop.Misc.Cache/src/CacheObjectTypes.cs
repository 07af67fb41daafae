/*
 * Holds the string values that name kinds of cached objects, grouped by area: catalog, default
 * value, tag and action processing, MicroCore and base shop. All members are static, so callers
 * read them through the class name with no instance.
 */
namespace Quaretix.InShop.Misc.Cache
{
  /// <summary>
  /// CacheObjectTypes class
  /// </summary>
  public class CacheObjectTypes 
  {
    #region Constructor
    /// <summary>
    /// The constructor does nothing; no member depends on an instance.
    /// </summary>
    public CacheObjectTypes()
    {
    }
    #endregion

    #region Members
    // PRECO
    public static string Product = "$$.PRODUCT$__";
    /// <summary>
    /// Every value follows one pattern: the prefix "$$.", an upper-case name and the suffix "$__",
    /// and no two values are the same.
    /// </summary>
    public static string Category = "$$.CATEGORY$__";
    public static string Price = "$$.PRICE$__";

    // Default value
    public static string Default = "$$.DEFAULT$__";

    // TagProcessor
    public static string TagProcessor = "$$.SHOPMANAGER_TAGPROCESSOR$__";
    public static string ActionProcessor = "$$.SHOPMANAGER_ACTIONPROCESSOR$__";
    public static string TagStatus = "$$.SHOPMANAGER_TAGSTATUS$__";
    public static string ActionStatus = "$$.SHOPMANAGER_ACTIONSTATUS$__";
    public static string TagInfo ="$$.SHOPMANAGER_TAGINFO$__";
    public static string ActionInfo = "$$.SHOPMANAGER_ACTIONINFO$__";

    //MICROCORE
    public static string MicroCoreISObjectRight = "$$.MICROCOREISOBJECTRIGHT$__";
    public static string MicroCoreFunctionRight = "$$.MICROCOREFUNCTIONRIGHT$__";
    public static string MicroCoreSession = "$$.MICROCORESESSION$__" ;
    public static string MicroCoreAccount = "$$.MICROCOREACCOUNT$__" ;
    public static string MicroCoreAddress = "$$.MICROCOREADDRESS$__" ;
    public static string MicroCoreSubAccounts = "$$.MICROCORESUBACCOUNTS$__";
    public static string MicroCoreSubject = "$$.MICROCORESUBJECT$__" ;
    public static string MicroCoreFirm = "$$.MICROCOREFIRM$__" ;
    public static string MicroCoreSubAccountsCount = "$$.MICROCORESUBACCOUNTSCOUNT$__" ;

    //BASE SHOP
    public static string BsCollection = "$$.BSCOLLECTION$__";
    /// <summary>
    /// These are writable static fields, not constants, so an assignment anywhere changes the value
    /// for all later readers in the process.
    /// </summary>
    public static string BsConfig = "$$.BSCONFIG$__";
    public static string BsProceduresConfig = "$$.BSPROCEDURESCONFIG$__";
    public static string LanguageSpecificTexts = "$$.LANGUAGESPECIFICTEXTS$__";
    #endregion
  }
}
