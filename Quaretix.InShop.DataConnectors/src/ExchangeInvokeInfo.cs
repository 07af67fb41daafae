/*
 * Records how an exchange was started: the parameterless constructor marks it MANUAL with zero IDs
 * and a null Description, and the other marks it SCHEDULED with the given task, run and
 * description.
 */
namespace Quaretix.InShop.DataConnectors
{
    public class ExchangeInvokeInfo
    {
        public EnumExchangeInvokeType InvokeType;
        public int IDScheduledTask;
        public int IDRun;
        public string Description;

        public ExchangeInvokeInfo()
        {
            InvokeType = EnumExchangeInvokeType.MANUAL;
        }
        public ExchangeInvokeInfo(int IDScheduledTask, int IDRun, string Description)
        {
            this.InvokeType = EnumExchangeInvokeType.SCHEDULED;
            this.IDScheduledTask = IDScheduledTask;
            this.IDRun = IDRun;
            this.Description = Description;
        }
    }
}
