/*
 * Two-step connection check: first a web service test request, then a listing of the remote root
 * directory. Each step is announced through Next so listeners can follow or cancel it.
 */
using System;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
  public class TestConnectionAction : BaseExchangeAction
  {
    const int MAX_STEPS = 2;

    private DataTransporter _Transfer;
    private UserData _UserData;

    protected override void Load()
    {
      // Set before base.Load so OnInitAction handlers already see the total of two steps.
      _Count = MAX_STEPS;
      base.Load();
    }

    public TestConnectionAction(DataTransporter Transfer, UserData UserData)
    {
      _Transfer = Transfer;
      _UserData = UserData;
    }

    protected override EnumFinishState ProcessAction()
    {
      // The handler's cancel answer is written straight into _Cancel, which the Cancel check below
      // reads.
      Next(EnumAction.TESTWWW.ToString(), 1, out _Cancel, EnumFinishState.UNDEFINED);
      _Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.TESTWEBSERVICE, null);

      if (Cancel) return EnumFinishState.CANCELLED;

      Next(EnumAction.TESTFTP.ToString(), 1, out _Cancel, EnumFinishState.SUCCESS);
      String[] s = _Transfer.ListDirectory("/");

      return EnumFinishState.SUCCESS;
    }
  }
}
