using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Win32;

using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.DataExchange
{
  /// <summary>
  /// Closes an upload run: reports the import result to the shop, writes the version info the
  /// shop returned for the imported objects into the local ISObjects (unless disabled), then
  /// deletes the local export files.
  /// </summary>
  class FinishUploadAction : BaseExchangeAction
  {
    const int MAX_STEPS = 3;
    DataTransporter _Transfer;
    UserData _UserData;
    ExchangeConfig _ExchCfg;
    BusinessCore _Core;
    bool _DisableUpdateISObject = false;

    #region Public properties
    public UserData UserData
    {
      get { return _UserData; }
    }

    /// <summary>
    /// Skips writing the server version info into the local ISObjects (store upload).
    /// </summary>
    public bool DisableUpdateISObject
    {
      get { return _DisableUpdateISObject; }
      set { _DisableUpdateISObject = value; }
    }
    #endregion

    public FinishUploadAction(DataTransporter transfer, UserData userData, ExchangeConfig exchCfg, BusinessCore core)
    {
      _Transfer = transfer;
      _UserData = userData;
      _ExchCfg = exchCfg;
      _Core = core;
    }

    protected override void Load()
    {
      _Count = DisableUpdateISObject ? MAX_STEPS - 1 : MAX_STEPS;
      base.Load();
    }

    #region Overrided methods
    protected override EnumFinishState ProcessAction()
    {
      // The error table is the one the remote import read from the shop's import status.
      bool withError = (_UserData.ErrorTable != null) && (_UserData.ErrorTable.Rows.Count > 0);

      #region Ohlaseni konce uploadu
      Next(EnumAction.REMOTEFINISHUPLOAD.ToString(), 1, out _Cancel, EnumFinishState.SUCCESS);
      if (Cancel) return EnumFinishState.CANCELLED;
      Hashtable ht = new Hashtable();
      ht.Add("ExchangeStatus", withError ? (int)EnumExchangeStatus.ANYITEMSERROR : (int)EnumExchangeStatus.SUCCESS);
      _Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.FINISHUPLOAD, ht);
      RunFinishSubAction(EnumFinishState.SUCCESS);
      #endregion

      #region Aktualizace verzi v lokalni DB
      if (!DisableUpdateISObject)
      {
        // Table 0 of the import status lists the imported objects with the shop's version and key.
        DataTable versions = (_UserData.ResultData != null && _UserData.ResultData.Tables.Count > 0) ? _UserData.ResultData.Tables[0] : null;
        Next(EnumAction.UPDATECLIENTDB.ToString(), versions == null ? 0 : versions.Rows.Count, out _Cancel, EnumFinishState.SUCCESS);
        if (Cancel) return EnumFinishState.CANCELLED;
        if (versions != null)
        {
          for (int i = 0; i < versions.Rows.Count; i++)
          {
            SqlParameter[] param = new SqlParameter[4];
            param[0] = new SqlParameter("@intServerVersionID", versions.Rows[i]["intVersion"]);
            param[1] = new SqlParameter("@intIDISobjectType", versions.Rows[i]["intISobjectType"]);
            param[2] = new SqlParameter("@strExternalID", versions.Rows[i]["strExternalID"]);
            param[3] = new SqlParameter("@intServerPrimaryKey", versions.Rows[i]["intIDServerPrimaryKey"]);
            _Core.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_update_isobject_versioninfo", param);
            Progress(i + 1, string.Empty, out _Cancel);
          }
        }
        RunFinishSubAction(EnumFinishState.SUCCESS);
      }
      #endregion

      #region Smazani lokalnich souboru
      Next(EnumAction.DELETELOCALFILES.ToString(), 1, out _Cancel, EnumFinishState.SUCCESS);
      if (!string.IsNullOrEmpty(_UserData.OutputDir) && DirectoryFunctions.Exists(_UserData.OutputDir, _UserData.AllowLongPathNames))
        Directory.Delete(_UserData.OutputDir, true);
      RunFinishSubAction(EnumFinishState.SUCCESS);
      #endregion

      if (withError)
        return EnumFinishState.WITHERRORS;

      // As after a download: a clean upload marks the local data as checked.
      foreach (IDataChecker ch in new DataCheckAction(_Core, _UserData).ActiveDataChecker)
      {
        ch.MarkLocalDataAsCheck();
      }
      return EnumFinishState.SUCCESS;
    }
    #endregion
  }
}
