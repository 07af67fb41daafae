/*
 * Runs the final stage of a download as a sequence of progress steps. It reads the import error
 * table into the user data, reports the exchange status to the shop server unless the import came
 * only from files, drops the temporary error table and then has every active data checker mark
 * local data as checked. The step count set in Load matches the number of steps ProcessAction
 * announces.
 */
using System.Collections;

using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.DataExchange
{
  class FinishDownloadAction : BaseExchangeAction
  {
    const int MAX_STEPS = 3;
    const int MAX_STEPS_FILE = 2;
    BusinessCore _Core;
    UserData _UserData;
    DataTransporter _Transfer;
    ImportErrorTable _ErrorTable;
    /// <summary>
    /// Must be set before Load runs, since Load sizes the step count from it.
    /// </summary>
    bool _OnlyFromFile = false;

    #region Public properties
    /// <summary>
    /// Exposes the user data whose ErrorTable this action fills.
    /// </summary>
    public UserData UserData 
    {
      get { return _UserData; }

    } 
    #endregion

    /// <summary>
    /// Konstruktor tridy
    /// </summary>
    /// <param name="core"></param>
    /// <param name="userData"></param>
    /// <param name="transfer"></param>
    public FinishDownloadAction(BusinessCore core, UserData userData, DataTransporter transfer, ImportErrorTable ErrorTable)
    {
      _Core = core;
      _UserData = userData;
      _Transfer = transfer;
      _ErrorTable = ErrorTable;
    }

    protected override void Load()
    {
      // Three steps when the status is reported to the shop, two when only importing from file.
      if (!OnlyFromFile)
        _Count = MAX_STEPS;
      else
        _Count = MAX_STEPS_FILE;

      base.Load();
    }

    public bool OnlyFromFile
    {
      get { return _OnlyFromFile; }
      set { _OnlyFromFile = value; }
    }

    #region Overrided methods
    protected override EnumFinishState ProcessAction()
    {
      bool withError = false;

      #region Načtení chybové tabulky z DB
      Next(EnumAction.READ_ERRORSTABLE.ToString(), 1, out _Cancel, withError ? EnumFinishState.WITHERRORS : EnumFinishState.SUCCESS);
      // The errors are copied into UserData before Destroy below removes the table, so the status
      // sent next and the UserData property still see them.
      _UserData.ErrorTable = _ErrorTable.ReadErrors();
      RunFinishSubAction(EnumFinishState.SUCCESS);
      #endregion

      if (!OnlyFromFile)
      {
        #region Success
        Next(EnumAction.REMOTEFINISHDOWNLOAD.ToString(), 1, out _Cancel, EnumFinishState.SUCCESS);
        Hashtable ht = new Hashtable();
        // Status 100 when no error rows were read and -1 when at least one exists; e.g. 3 error
        // rows send -1.
        ht.Add("ExchangeStatus", _UserData.ErrorTable.Rows.Count > 0 ? -1 : 100);
        _Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.FINISHEXPORTFROMSERVER, ht);
        RunFinishSubAction(EnumFinishState.SUCCESS);
        #endregion Success
      }

      #region Remove temporary tables
      Next(EnumAction.DELETETEMPTABLES.ToString(), 1, out _Cancel, EnumFinishState.SUCCESS);
      _ErrorTable.Destroy();
      RunFinishSubAction(EnumFinishState.SUCCESS);
      #endregion

      if (withError)
        return EnumFinishState.WITHERRORS;
      else
      {
        //zavolat akci kontroly dat
        foreach (IDataChecker ch in new DataCheckAction(_Core, _UserData).ActiveDataChecker)
        {
          // Each active checker from a new DataCheckAction marks local data as checked, and only
          // on the success path.
          ch.MarkLocalDataAsCheck();
        }

        return EnumFinishState.SUCCESS;
      }
    } 
    #endregion
  }
}
