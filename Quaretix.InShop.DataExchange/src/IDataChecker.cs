/*
 * Contract driven by DataCheckAction: configuration sets Name and IsEnable, CheckData runs the
 * check, and FailedReason is read after a false result.
 */
namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Rozhrani pro kontrolu dat
    /// </summary>
    public interface IDataChecker
    {
        string Name { get; set; }

        bool IsEnable { get; set; }

        string FailedReason { get; }

        bool CheckData(bool isContextCheck);

        void MarkLocalDataAsCheck();
    }
}
