using System.Collections.Generic;

using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.DataExchange
{
  /// <summary>
  /// After data were imported on the shop, asks the shop to regenerate what depends on them:
  /// catalogue data rebuild the product lists in levels, the ordering by price and the friendly
  /// URLs, a layout precompiles the templates, changed order states mail the customers, and the
  /// shop's cache is cleared last.
  /// </summary>
  class RemotePregenerateAction : BaseExchangeAction
  {
    DataTransporter _Transfer;
    UserData _UserData;
    BusinessCore _Core;

    public RemotePregenerateAction(DataTransporter transfer, UserData userData, BusinessCore core)
    {
      _Transfer = transfer;
      _UserData = userData;
      _Core = core;
    }

    /// <summary>
    /// The shop requests of this run, in order, with the step name each is reported under.
    /// </summary>
    private List<KeyValuePair<EnumAction, DataTransporter.EnumWWWAction>> GetRequests()
    {
      List<KeyValuePair<EnumAction, DataTransporter.EnumWWWAction>> requests = new List<KeyValuePair<EnumAction, DataTransporter.EnumWWWAction>>();
      string exportType = (_UserData.ExportType ?? string.Empty).ToUpper();

      if (exportType.Contains("CATALOGUE"))
      {
        requests.Add(new KeyValuePair<EnumAction, DataTransporter.EnumWWWAction>(EnumAction.GENERATEINLEVELS, DataTransporter.EnumWWWAction.GENERATEINLEVELS));
        requests.Add(new KeyValuePair<EnumAction, DataTransporter.EnumWWWAction>(EnumAction.ORDERINGBYPRICE, DataTransporter.EnumWWWAction.ORDERINGBYPRICE));
        requests.Add(new KeyValuePair<EnumAction, DataTransporter.EnumWWWAction>(EnumAction.GENERATEFRIENDLYURL, DataTransporter.EnumWWWAction.GENERATEFRIENDLYURL));
      }
      if (exportType.Contains("LAYOUT"))
        requests.Add(new KeyValuePair<EnumAction, DataTransporter.EnumWWWAction>(EnumAction.PRECOMPILETEMPLATE, DataTransporter.EnumWWWAction.PRECOMPILETEMPLATE));

      // Order state changes to announce come as "orderstate_<id>" action parameters.
      if (_UserData.ActionParams != null)
        foreach (object key in _UserData.ActionParams.Keys)
          if (key.ToString().ToLower().StartsWith("orderstate_"))
          {
            requests.Add(new KeyValuePair<EnumAction, DataTransporter.EnumWWWAction>(EnumAction.SENDMAILABOUTORDERSTATECHANGE, DataTransporter.EnumWWWAction.SENDMAILABOUTORDERSTATECHANGE));
            break;
          }

      requests.Add(new KeyValuePair<EnumAction, DataTransporter.EnumWWWAction>(EnumAction.CLEARCACHE, DataTransporter.EnumWWWAction.CLARCACHE));
      return requests;
    }

    protected override void Load()
    {
      _Count = GetRequests().Count;
      base.Load();
    }

    protected override EnumFinishState ProcessAction()
    {
      foreach (KeyValuePair<EnumAction, DataTransporter.EnumWWWAction> request in GetRequests())
      {
        Next(request.Key.ToString(), 1, out _Cancel, EnumFinishState.SUCCESS);
        if (Cancel) return EnumFinishState.CANCELLED;
        _Transfer.SendWWWRequest(request.Value, null);
        RunFinishSubAction(EnumFinishState.SUCCESS);
      }
      return EnumFinishState.SUCCESS;
    }
  }
}
