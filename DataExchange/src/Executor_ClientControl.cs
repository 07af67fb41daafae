using System;
using System.Threading;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.DataExchange
{
  /// <summary>
  /// Executor pro provádění importu/exportu přes control ExchangeClientControl
  /// </summary>
  internal class Executor_ClientControl :  Executor_Base
  {
    /// <summary>
    /// Control provádějící import/export
    /// </summary>
    protected ExchangeClientControl             _ClientControl; 

    /// <summary>
    /// Výsledky touto operací
    /// </summary>
    protected ResultData                        _ResultData;

    /// <summary>
    /// ManualResetEvent, který se nastaví při ukončení akce controlu
    /// </summary>
    protected ManualResetEvent                  _WaitObject;

    public Executor_ClientControl(ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params) : base(FileNames, Settings, Params)
    {
    }

    #region Base abstract class method overiden members

    /// <summary>
    /// Vytvoření (inicializace) Objektů potřebných pro běh executoru (předem nevytvořeno)
    /// </summary>
    protected override void Create_Invoked(object Sender, EventArgs Args)
    {
      base.Create_Invoked(Sender, Args);

      _ClientControl = new ExchangeClientControl();
      _Control = _ClientControl;
    }

    /// <summary>
    /// Testuje, zda string je null, nebo prázdný a pokud ano, vrátí default
    /// </summary>
    /// <param name="Value">testovaný string</param>
    /// <param name="Def">'default' hodnota</param>
    /// <returns>nenullovaný a neprázdný string: pokud daný na vstupu, jinak default</returns>
    protected string StringIsNullOrEmptyDef(string Value, string Def)
    {
      if (string.IsNullOrEmpty(Value))
        return Def;
      else
        return Value;
    }

    /// <summary>
    /// Vlastní inicializace (nastaví: pokud je uživatelské jméno, heslo, SessionID nebo StoreRoomID nevyplněno, převezme parametry z jiného 
    /// dialogu. Pokud parametry jsou již nastaveny, nechá je.
    /// 
    /// Pozn.: Vlastní vyvolané Inicializační metody nastaví interně i InitializeResult. Parametr Args.SuppressErrorWindow je nastaven pouze
    /// v případě, že inicializace selhala)
    /// </summary>
    protected override void Initialize_Invoked(object Sender, Executor_Base.InitParams_EventArgs Args)
    {
      string lUserName = null; 
      string lPassword = null;
      string lStoreRoom = null;
      string lStoreName = null;
      int lSessionID = 0;
      int lTmp = 0;
      bool lSessionIDSet = false;
      
      //Nejprve nakopírování priorit
      //Úroveň 1. neboli params
      lUserName = StringIsNullOrEmptyDef(_Params.UserName, lUserName);
      lPassword = StringIsNullOrEmptyDef(_Params.Password, lPassword);
      lStoreRoom = StringIsNullOrEmptyDef(_Params.StoreRoom, lStoreRoom);
      lStoreName = StringIsNullOrEmptyDef(_Params.StoreName, lStoreName);
      // A SessionID that does not parse as an int is ignored at this level and leaves any earlier
      // value in place. Only a parsed value marks the ID as set, so 0 can still be a valid ID.
      if (int.TryParse(_Params.SessionID, out lTmp))
      {
        lSessionID = lTmp;
        lSessionIDSet = true;
      }

      //Úroveň 2. neboli settings
      lUserName = StringIsNullOrEmptyDef(_Settings.STOREROOM_UserName, lUserName);
      lPassword = StringIsNullOrEmptyDef(_Settings.STOREROOM_Password, lPassword);
      lStoreRoom = StringIsNullOrEmptyDef(_Settings.STOREROOM_StoreRoom, lStoreRoom);
      if (int.TryParse(_Settings.STOREROOM_SessionID, out lTmp))
      {
        lSessionID = lTmp;
        lSessionIDSet = true;
      }

      //Úroveň 3. neboli Args
      lUserName =StringIsNullOrEmptyDef(Args.InitParams.UserName, lUserName);
      lPassword = StringIsNullOrEmptyDef(Args.InitParams.Password, lPassword);
      lStoreRoom = StringIsNullOrEmptyDef(Args.InitParams.StoreRoom, lStoreRoom);
      // Args is the highest level. A SessionID present here overrides any ID parsed from params or
      // settings.
      if (Args.InitParams.SessionID.HasValue)
      {
        lSessionID = Args.InitParams.SessionID.Value;
        lSessionIDSet = true;
      }

      // Importing from InShop3 requires a SessionID from one of the three levels. Without one,
      // initialization fails and the error window is suppressed further below.
      if (_Params.ImportFromInShop3)
      {
        if (lSessionIDSet)
        {
          _InitializeResult = 
            _ClientControl.InitImportFrom3(_FileNames.ConfigXml, lSessionID, lStoreRoom);
          // The resolved values are written back into Args.InitParams, so the caller ends up with
          // the values actually used.
          Args.InitParams.SessionID = lSessionID;
          Args.InitParams.StoreRoom = lStoreRoom;
        }
        else
          _InitializeResult = false;
      }
      else
      {
        // With AutoCredentials, initialization is reported as successful without checking the
        // control's result. The final true argument makes the control take its values from the
        // config file first.
        if (_Params.AutoCredentials)
        {
          //pokud je nastaven parametr auto creds: musí být nastaven StoreRoom nebo StoreName. Poslední parametr (use config args) je True aby jako první
          //krokem převzal vše z konfiguračního souboru
          if (string.IsNullOrEmpty(lStoreRoom) && string.IsNullOrEmpty(lStoreName))
            throw new CustomException("S parametrem AutoCredentials musíte zároveň předat parametr StoreRoom nebo StoreName!");

          _ClientControl.InitImportFromES(_FileNames.ConfigXml, lUserName, lPassword, lStoreRoom, lStoreName, true);
          _InitializeResult = true;

          //vrácení inicializačních parametrů 
          Args.InitParams.UserName = _ClientControl.UserName;
          Args.InitParams.Password = _ClientControl.Password;
          Args.InitParams.StoreRoom = _ClientControl.StoreRoom;
        }
        else
        {
          //Pokud nemáme dosud Username atd., inicializujeme pro import z web služby "standardním" dialogem, který vybere StoreRoom i společnost a pokud 
          //ještě nemáme Username/Password z předchozích pokusů, také přístup (online přihlášení). Pokud máme StoreRoom nebo StoreName,
          //bude se jednat o import z předepsaného StoreRoomu, a to buďto se jménem uživatele a heslem (ESUsrImportSet) nebo prostě nastavené uživ. jm. a heslo (ESImportSet).
          //SessionID se nastaví nejprve dle konfiguračního souboru.
          if (string.IsNullOrEmpty(lUserName) || (string.IsNullOrEmpty(lStoreRoom) && string.IsNullOrEmpty(lStoreName)))
          {
            _InitializeResult = _ClientControl.InitImportFromES(_FileNames.ConfigXml);

            //vrácení inicializačních parametrů 
            if (_InitializeResult)
            {
              Args.InitParams.UserName = _ClientControl.UserName;
              Args.InitParams.Password = _ClientControl.Password;
              Args.InitParams.StoreRoom = _ClientControl.StoreRoom;
            }
          }
          else
          {
            // Without a StoreName, only the core is initialized for the StoreRoom. With a
            // StoreName, the ES import path is used, with config-args set to false.
            if (string.IsNullOrEmpty(lStoreName))
              _ClientControl.InitCore(_FileNames.ConfigXml, lUserName, lPassword, lStoreRoom);
            else
              _ClientControl.InitImportFromES(_FileNames.ConfigXml, lUserName, lPassword, lStoreRoom, lStoreName, false);

            _InitializeResult = true;

            //Na to aby se za nás neinicializoval nastavený jazyk, nastavíme si ho sami
            _ClientControl.IDSelectedlanguage = 1; 

            //jazyk se převezme z globálního nastavení (ESSETTINGS / DEFLANG) přes exchanger
            MainExchanger lExchanger = _ClientControl.Exchanger;
            // The language from ESSETTINGS/DEFLANG replaces the default of 1 only when the section
            // exists and ESEnabled is stored as a bool. Otherwise the language stays 1.
            GlobalSettSection lGSS = lExchanger.BusinessCore.GetGlobalSettSection("ESSETTINGS");
            if (lGSS != null)
            {
              object lESEnabledObj = lGSS.FindValue("ESSETTINGS", "ESEnabled");
              if ((lESEnabledObj != null) && (lESEnabledObj is bool))
              {
                //Nastavení jazyka
                lESEnabledObj = lGSS.FindValue("ESSETTINGS", "DEFLANG");
                if (lESEnabledObj != null)
                {
                  ISObjectType lLanguageISObjectType = lExchanger.BusinessCore.GetISObjectType((int)ISObjectTypeEnum.LANGUAGE);
                  lExchanger.UserData.IDSelectedLanguage =
                    lExchanger.BusinessCore.GetISObjectByExternalID(lLanguageISObjectType, lESEnabledObj.ToString()).PrimaryKey;
                }
              }
            }
          }
        }    
      }
      // A failed initialization suppresses the error message. The base call must run after
      // _InitializeResult is final.
      if (!_InitializeResult)
        Args.SuppressErrorMessage = true;

      base.Initialize_Invoked(Sender, Args);
    }

    /// <summary>
    /// Vlastní provádění exportu (přes control), používá vedlejší vlákno (invoke-funkce aby se vše dělo v hlavním vlákně).
    /// </summary>
    /// <returns>Konečný stav</returns>
    protected override EntityProcessingResult Perform()
    {
      //Nastavení a spuštění akce controlu proběhne přes invoke v hlavním vlákně, zde se pak čeká na dokončení

      _WaitObject = new ManualResetEvent(false);

      //invokeing
      _Control.Invoke(new MethodInvoker(() =>
      {
        //nastavení parametrů exchangeru
        _ClientControl.InputDir = _RunParams.InputDir;
        _ClientControl.CreateImportFileList = _RunParams.CreateImportFileList;
        _ClientControl.ExportTypeFile = _RunParams.ExportTypeFile;
        _ClientControl.TxtExportAttrs.ColumnLabelsEnabled = _RunParams.ColumnLabelsEnabled;
        _ClientControl.TxtExportAttrs.ColumnSeparator = _RunParams.ColumnSeparator;
        _ClientControl.TxtExportAttrs.IdiomSeparator = _RunParams.IdiomSeparator;
        _ClientControl.ProtocolPath = _RunParams.ProtocolPath;
        _ClientControl.ForcedImportType = _RunParams.ForcedImportType;
        _ClientControl.WithFiles = _RunParams.WithFiles;
        _ClientControl.ImportFileInfoPath = _RunParams.ImportFileInfoPath;
        _ClientControl.ImportFileRootDir = _RunParams.ImportFileRootDir;
        _ClientControl.ExchangeMethod = _RunParams.ExchangeMethod;
        _ClientControl.ImportCSVSchema = _RunParams.ImportCSVSchema;
        _ClientControl.ImportXmlSchema = _RunParams.ImportXmlSchema;
        _ClientControl.ExportXmlSchema = _RunParams.ExportXmlSchema;
        _ClientControl.ExchangeMode = _RunParams.ExchangeMode;
        _ClientControl.InsertImportDisabled = _RunParams.InsertDisabled;
        _ClientControl.ExchangeType = _RunParams.ExchangeType;
        _ClientControl.ImportFromInshop3 = _RunParams.ImportFromInShop;
        _ClientControl.CSVImportPictureFile = _RunParams.CSVImportPictureFile;
        _ClientControl.TxtTransformAssembly = _RunParams.TxtTransformAssembly;
        _ClientControl.TxtTransformType = _RunParams.TxtTransformType;
        _ClientControl.DestDir = _RunParams.DestDir;
        _ClientControl.InShop3Emulation = _RunParams.InShop3Emulation;
        _ClientControl.ConfigPath = _FileNames.ConfigPath;
        _ClientControl.XslInputDir = _RunParams.XslInputDir;
        _ClientControl.XslOutputDir = _RunParams.XslOutputDir;
        _ClientControl.XslTransformations = _RunParams.XslTransformations;
        _ClientControl.XslTransformationTemplateDir = _RunParams.XslTransformationTemplateDir;
        _ClientControl.CopyDownloadedXMLs = _RunParams.CopyDownloadedXMLs;
        _ClientControl.CopyDownloadedXMLsDestDir = _RunParams.CopyDownloadedXMLsDestDir;
        _ClientControl.SpecialImportData = _RunParams.SpecialImportData;
        _ClientControl.SuppressErrorMessage = SuppressErrorMessage;
        _ClientControl.DateFrom = _RunParams.DateFrom;

        //nastavení handleru
        _ClientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(OnActionCompleted);

        //vlastni spusteni importu
        _ClientControl.RunActionAsync();
      }));

      //getting 
      if (_RunParams.ProgressUpdateInterval <= 0)
      {
        //bez progresu - pouze čekáme na dokončení
        _WaitObject.WaitOne();
      }
      else
      {
        //přenos progresu - čekáme po intervalech a mezitím posíláme progress
        while (!_WaitObject.WaitOne(_RunParams.ProgressUpdateInterval, false))
        {
          if (_RunParams.ProgressHandler != null)
          {
            int lCurrentProgress = 0;
            _Control.Invoke(new MethodInvoker(() =>
            {
              lCurrentProgress = _ClientControl.ProgressState;
            }));
            _RunParams.ProgressHandler(this, new ProcessingProgress_EventArgs(lCurrentProgress));
          }
          //testujeme cancel
          if (CancelHandlingRequestWaiting())
          {
            HandleCancelRequest();
          } //cancel
        } //end while - pravidelného vysílání progresu
      } //end else testování progresu
      
      //odregistrace handleru a převzetí výstupu - v hlavním vlákně přes invoke
      _Control.Invoke(new MethodInvoker(() =>
      {
        // Removing the handler with a new delegate works because delegates for the same method and
        // target compare equal.
        _ClientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(OnActionCompleted);

        //vytvoření výstupu
        if (_RunParams.StorePathWithDownloadedData)
          _InterchangeData.PathWithDownloadedData = _ClientControl.Exchanger.UserData.LocalInDir;
      }));

      //odregistrace "čekače"
      _WaitObject = null;

      //testování a vracení výsledků exportu
      switch (_ResultData.Result)
      {
        case EnumFinishState.SUCCESS:
          return EntityProcessingResult.SUCCESS;
        case EnumFinishState.CANCELLED:
          return EntityProcessingResult.CANCELED;
        case EnumFinishState.WITHERRORS:
          return EntityProcessingResult.WARNING;
        // Any unlisted finish state, including ones added later, maps to ERROR.
        default: //ostatní stavy (i případně nově doplněné) jsou ERROR
          return EntityProcessingResult.ERROR;
      }
    }

    /// <summary>
    /// The cancel goes through the control's own Cancel button handler on the interface thread, and
    /// only then through the base handling.
    /// </summary>
    protected override void HandleCancelRequest()
    {
      //invokeing
      _Control.Invoke(new MethodInvoker(() =>
      {
        _ClientControl.btnCancel_Click(new EventArgs());
      }));

      base.HandleCancelRequest();
    }

    /// <summary>
    /// Handler události dokončení akce v controlu
    /// </summary>
    /// <param name="Result"></param>
    protected void OnActionCompleted(ResultData Result)
    {
      // The result is copied field by field into a new ResultData before the waiting thread is
      // released.
      _ResultData = new ResultData();
      _ResultData.Error = Result.Error;
      _ResultData.Errors = Result.Errors;
      _ResultData.Result = Result.Result;

      // This is null once Perform has finished, so a late completion does not signal a stale
      // event.
      if (_WaitObject != null)
        _WaitObject.Set();
    }

    /// <summary>
    /// Dispose 
    /// </summary>
    public override void Dispose()
    {
      _Control = null;
      // DeInitCore is called only if the creation step has run, since _ClientControl exists only
      // after Create_Invoked.
      if (_Created && (_ClientControl != null)) //nutno zkontrolovat že je vytvořen 
      {
        _ClientControl.DeInitCore();
      }
      
      base.Dispose();
    }
    #endregion

  }
}
