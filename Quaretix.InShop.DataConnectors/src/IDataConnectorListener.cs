/*
 * Callbacks for the beginning, completion and failure of a connector execution, each with its own
 * event arguments.
 */
namespace Quaretix.InShop.DataConnectors
{
    public interface IDataConnectorListener
    {
        void ExecuteBeginHandler(object sender, ExecutedBeginEventArgs e);
        void ExecuteCompletedHandler(object sender, ExecutedCompletedEventArgs e);
        void ExecuteFailedHandler(object sender, ExecutedFailEventArgs e);
    }
}
