using System;

using Quaretix.InShop.DataTransfer;


namespace Quaretix.InShop.DataExchange
{
  /// <summary>
  /// <title>Export katalogu</title>
  /// <description>Parametry exportu: ExportXmlSchema, ExchangeMethod (ES_To_Local), Srdcem je control ExchangeClientControl</description>
  /// </summary>
  internal class ExchangeStep_ExportCatalogue : ExchangeStep_Base
  {
    /// <summary>
    /// OSF výstup (pouze v případě že to máme - pokud ne, je NULL) 
    /// </summary>
    protected OsfBatch _OSF;

    public ExchangeStep_ExportCatalogue(int ID, int ActionID, ProcessingDataType DataType, DataExchangeSettings Settings, ExchangeParams Params, ExchangeFileNames FileNames, ExecutorsManager ExecutorsManager, OsfBatch OSF) 
      : base(ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
    {
      _OSF = OSF;
    }

    /// <summary>
    /// Vyhodnocení stavu výsledku (ExchangeStatus.download)
    /// </summary>
    protected override void EvaluateResults()
    {
      // The catalogue result is recorded in the StoreDownload status.
      EvaluateExchangeStatusFromResult(Result, _DataType.Catalogue, ref _ExchangeStatusResults.StoreDownload);
    }

    /// <summary>
    /// Parametry pro executor - nad rámec Base nastavuje adresáře, ExportXmlSchema, ExchangeType, progress 
    /// a případně speciální import
    /// <see cref="ExchangeStep_Base.PrepareExecutorRunParams"/>
    /// </summary>
    protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
    {
      //výchozí standardní nastavení
      ExecutorRunParams lRunParams = base.PrepareExecutorRunParams(SubStep);
      //ImportFileInfoPath - neexistuje neboť WithFiles je nastaveno na false
      lRunParams.WithFiles = false;
      // WithFiles is false, so there is no file-info path.
      lRunParams.ImportFileInfoPath = string.Empty; 
      lRunParams.ImportFileRootDir = _FileNames.ImportFileRootDir(_Params, _ExecutorsManager.InitParams, _Settings);
      
      lRunParams.InputDir = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);
      // The downloaded catalogue is written into the same directory it is imported from.
      lRunParams.DestDir = lRunParams.InputDir;
      lRunParams.ExchangeMethod = EnumExchangeMethod.ONLYEXPORT;
      lRunParams.ExportTypeFile = EnumExchangeFile.XML;
      
      //nastavení transformačního schematu
      string lExportXmlSchema = "catalogue_cfg.xml";
      // A custom transformation schema replaces the default catalogue_cfg.xml. It is resolved
      // relative to the exchange client.
      if (!String.IsNullOrEmpty(_Params.ES_TO_LOCAL_CustomTransformationSchemaFile))
         lExportXmlSchema = _FileNames.ExchangeClientRelative(_Params.ES_TO_LOCAL_CustomTransformationSchemaFile);
      lRunParams.ForcedImportType = EnumImportMode.UNDEFINED;
      lRunParams.ExportXmlSchema = lExportXmlSchema; 

      //další parametry
      lRunParams.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_Export());
      lRunParams.ExchangeType = CreateExchangeTypeString(_DataType);

      //Pull progress
      lRunParams.ProgressHandler = Handle_Progress;
      // Progress is pulled every 250 ms. The executor also checks for cancel at this interval.
      lRunParams.ProgressUpdateInterval = 250;

      //nastavení speciálního importu - používáme pouze v případě, že někdo vůbec nastavil jeho parametry 
      if ((_Params.SpecialImportProduct_SpecialWay != 0) || (_Params.SpecialImportProduct_Department != 0) ||
        !String.IsNullOrEmpty(_Params.SpecialImportProduct_CategorizationTextID) ||
        !String.IsNullOrEmpty(_Params.SpecialImportProduct_DepartmentTextID) ||
        !String.IsNullOrEmpty(_Params.SpecialImportProduct_LevelTextID) ||
        !String.IsNullOrEmpty(_Params.SpecialImportProduct_SupplierTextID) ||
        _Params.SpecialImportProduct_PreserveEndPrices
        || _Params.SpecialImportProduct_PreserveLanguages != null
        )
      {
        // Existing SpecialImportData from the base parameters is reused and overwritten, not
        // replaced.
        if (lRunParams.SpecialImportData == null)
          lRunParams.SpecialImportData = new SpecialImportProduct();
        lRunParams.SpecialImportData.SpecialWay = _Params.SpecialImportProduct_SpecialWay;
        lRunParams.SpecialImportData.Department = _Params.SpecialImportProduct_Department;
        lRunParams.SpecialImportData.CategorizationTextID = _Params.SpecialImportProduct_CategorizationTextID;
        lRunParams.SpecialImportData.DepartmentTextID = _Params.SpecialImportProduct_DepartmentTextID;
        lRunParams.SpecialImportData.LevelTextID = _Params.SpecialImportProduct_LevelTextID;
        lRunParams.SpecialImportData.SupplierTextID = _Params.SpecialImportProduct_SupplierTextID;
        lRunParams.SpecialImportData.PreserveEndPrices = _Params.SpecialImportProduct_PreserveEndPrices;
        lRunParams.SpecialImportData.PreserveLanguages = _Params.SpecialImportProduct_PreserveLanguages;
      }

      return lRunParams;
    }

    /// <summary>
    /// Vrací mód importu - tento objekt nemá pojmenované soubory, proto vrací vždy impNone
    /// </summary>
    /// <param name="FileName"></param>
    /// <returns></returns>
    protected EnumImportMode GetMode(string FileName)
    {
      return EnumImportMode.UNDEFINED; 
    }
  }
}
