/*
 * Declares the numeric codes shared by the exchange code: step identifiers, exchange status,
 * import mode, version status, exchange method, exchange action, file format and transfer
 * direction. Most enums pin their values explicitly. Their numbers stay fixed when members are
 * reordered.
 */
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataTransfer;
using System.Data.SqlClient;
using Quaretix.InShop.Designer.Codebooks;
using System.Runtime.Remoting;
 

namespace Quaretix.InShop.DataExchange
{
  /// <summary>
  /// Step identifiers run from 1 to 42 with no gaps, so a default EnumAction value of 0 matches no
  /// member.
  /// </summary>
  public enum EnumAction : int
  {    
    EXPORTFROMDB = 1,
    DATAPACKING = 2,
    UPLOADDATA = 3,   
    IMPORT = 4,
    UPDATECLIENTDB = 5,
    FINISHUPLOAD = 6,
    DOWNLOAD = 7,
    UNPACKING = 8,
    FINSHDOWNLOAD = 9,
    EXPORTPICTURESFROMDB = 10,
    LOGIN = 11,
    INIIMPORT = 12,
    REMOTEUNPACKING = 13,
    REMOTEFINISHUPLOAD = 14,
    DELETELOCALFILES = 15,
    DELETETEMPTABLES = 16,
    REMOTEMAKEDIRECTORY = 17,
    REMOTEPACKING = 18,
    READ_ERRORSTABLE = 19,
    REMOTEFINISHDOWNLOAD = 20,
    UPLOADFILESTODB = 21,
        TESTFTP = 22, 
        TESTWWW = 23,       
        UPLOADCHANGETABLE = 24,
        GENERATEINLEVELS = 25,
        ORDERINGBYPRICE = 26,
        CLEARCACHE = 27,
        PRECOMPILETEMPLATE = 28,
        SENDMAILABOUTORDERSTATECHANGE = 29,
        GENERATEFRIENDLYURL = 30,
        MAILINGPREVIEW = 31,
        SENDMAILING = 32,
        COMPLETEMAILING = 33,
        COPYDOWNLOADEDFILES = 34,
        DELETEUNREFERENCEDFILES = 35,
        DC_TRANSFORMDATA = 36,
        DC_DATAPROVIDERSELECTDATA = 37,
        DC_DATAPROVIDERUPDATEDATA = 38,
        DC_CHECKACTION = 39,
        AUKRO_SENDAUCTIONS = 40,
        AUKRO_CREATEORDERS = 41,
        AUKRO_CHECKAUCTIONS = 42
  };

  /// <summary>
  /// SUCCESS is 100 and both failure codes are negative, so a check for a value below zero covers
  /// ERROR and ANYITEMSERROR, while PROCESSING sits at 0.
  /// </summary>
  public enum EnumExchangeStatus : int
  {
    PROCESSING = 0,
    SUCCESS=100,
    ERROR = -2,
    ANYITEMSERROR = -1
  }
  
  public enum EnumImportMode : int
  {
      /// <summary>
      /// UNDEFINED is -1, so a default-initialised EnumImportMode is ALL (0), not UNDEFINED.
      /// </summary>
      UNDEFINED = -1,
      ALL = 0,
      CHANGES = 1,
      INSERT = 2
  }

  public enum EnumVersionStatus : int
  {
      OK = 0,
      CLEAN = 1,
      OLDDB = 2,
      OLDAPP = 3,
      UNSUCCESSDATA = 4
  }

   /// <summary>
   /// Members up to EXPORTFROMINSHOPTOES are numbered implicitly from 0 to 12. DATACHECK is pinned
   /// to 14, so no member has 13, and the four members after it continue at 15 to 18. Inserting a
   /// member above DATACHECK shifts the earlier values but not DATACHECK or those after it.
   /// </summary>
   public enum EnumExchangeMethod : int
  {
    //nejprve export lokalni data - pak upload
    SYNCHRONISATION,
    //UPLOAD
    UPLOADTOSERVERFROMDB,
    //Stazeni dat o e-shopu
    DOWNLOADFROMSERVERTODB,
    TESTCONNECTION,

    ONLYEXPORT,

    ONLYIMPORT,
    //dokonceni Mailingu
    COMPLETEMAILING,
    //odeslani noveho Mailingu
    SENDNEWMAILING,
    //konfigurace pro mailing
    MAILINGCONFIG,
      //transformace importovanych dat
      DATATRANSFORMATION,
      /// <summary>
      /// Stahne stranky
      /// </summary>
      DOWNLOADPAGES,

      IMPORTFROMESTOINSHOP,

      EXPORTFROMINSHOPTOES,

      DATACHECK = 14,

      UPLOADAUCTIONS,

      DOWNLOADAUCTIONS,

      UPLOAD_STORE,

      FILLDEMODATA
  }


  public enum EnumExchangeAction : int
  {
      EXPORTDATAFROMDB,
      UPLOADDATA,
      EXPORTFILESFROMDB,
      UPLOADFILES,
      IMPORTDATA
  }

  /// <summary>
  /// Typ dat posilani ze serveru na klienta
  /// </summary>
  public enum EnumExchangeFile : int
  {
    XML, CSV, TXT
  }

  public enum EnumExchangeDirect : int
  {
    UPLOAD, DOWNLOAD, SYNCHRONISATION
  };

}
