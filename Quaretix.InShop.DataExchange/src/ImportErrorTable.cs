/*
 * Manages the client-side table where import errors are recorded. Create and Destroy add or drop
 * the table under a lock, WriteError inserts one row per exception through a stored procedure, and
 * ReadErrors returns tab_import_errors. Construction refuses a null core and server mode.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.DataExchange
{
  public sealed class ImportErrorTable
  {
    BusinessCore _Core;

    string _ImportID;

    object _SyncRoot = new Object();
    /// <summary>
    /// Records whether this instance created the table, so repeated Create calls run the procedure
    /// only once and Destroy drops the table only after a Create.
    /// </summary>
    bool _TableCreated = false;

    public ImportErrorTable(BusinessCore Core, string ImportID)
    {
      if (Core == null) throw new ArgumentNullException("Core");
      if (Core.ServerMode) throw new Exception("ImportErrorTable class cannot work in server mode.");
      _Core = Core;
      _ImportID = ImportID;
    }

    /// <summary>
    /// vytvori chybovou tabulku
    /// </summary>
    public void Create()
    {
      lock (_SyncRoot)
      {
        if (!_TableCreated)
        {
          _Core.DBEngineMod.ExecuteNonQuery(
            CommandType.StoredProcedure,
            "sp_create_import_table_client", 
            new SqlParameter("@name", _ImportID)
          );
          _TableCreated = true;
        };
      }
    }

    /// <summary>
    /// Returns the first table of the result, which holds every row of tab_import_errors.
    /// </summary>
    public DataTable ReadErrors()
    {
      return _Core.DBEngineMod.ExecuteDataset(CommandType.Text, "SELECT * FROM [tab_import_errors]").Tables[0];
    }

    /// <summary>
    /// Zrusi chybovou tabulku
    /// </summary>
    public void Destroy()
    {
      lock (_SyncRoot)
      {
        if (_TableCreated)
        {
          _Core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "DROP TABLE [tab_import_errors]");
          _TableCreated = false;
        };
      }
    }

    /// <summary>
    /// Zapise novou chybu do chybove tabulky
    /// </summary>
    /// <param name="e">Zaznam o vyjimce vzniknuvsi behem importu</param>
    /// <param name="externalid">ID objektu, u ktereho nastala chyba</param>
    /// <param name="ISObjectType">Typ objektu, u ktereho nastala chyba</param>
    public void WriteError(Exception e, string externalid, int ISObjectType, string Action, string ProtocolIdentity)
    {
      // The stored row uses the exception type name as the error and the full exception text, with
      // single quotes doubled, as the description. The import state is fixed at -1, and the
      // exchange ID comes from the core.
      string strException = StaticFunctions.ExceptionsToString(e, true, true, false);
      SqlParameter[] sqlParams = new SqlParameter[8];
      sqlParams[0] = new SqlParameter("@strExternalID", externalid);
      sqlParams[1] = new SqlParameter("@intISObjectType", ISObjectType);
      sqlParams[2] = new SqlParameter("@importstate", -1);
      sqlParams[3] = new SqlParameter("@strError", e.GetType().Name);
      sqlParams[4] = new SqlParameter("@strErrorDescription", strException.Replace("'", "''"));
      sqlParams[5] = new SqlParameter("@strAction", Action);
      sqlParams[6] = new SqlParameter("@ExchangeID", _Core.ExchangeID);
      sqlParams[7] = new SqlParameter("@ProtocolIdentity", ProtocolIdentity);
      _Core.DBEngineMod.ExecuteNonQuery(
        CommandType.StoredProcedure,
        "sp_insert_import_error_client",
        sqlParams
      );
    }
  }
}
