/*
 * Transfer states numbered 0 to 9; Active gets 2, and each following member counts up by one.
 */
namespace Quaretix.InShop.Designer.Modules.Exchange
{
    public enum TransferStatus
    {
        NotTransferredYet = 0,
        Stopped = 1,
        Active,
        Error,
        Warning,
        OK,
        Waiting,
        TestingConnection,
        Cancelled,
        Aborted,
    }
}
