/*
 * Contract for a control that runs a data exchange through a connector manager of type TDCManager.
 * A caller supplies the manager, log folder, import/export flags, invoke info, task run ID and
 * designer infrastructure. It then starts the run with StartExchange or halts it with
 * StopExchange. Progress, maximum action count, created actions and completion are reported
 * through its events.
 */
using System;
using static Quaretix.InShop.DataExchange.MainExchanger;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors;
using static Quaretix.InShop.DataExchange.ExchangeClientControl;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Rozhraní pro spouštění
    /// </summary>
    public interface IESExecutorControl<TDCManager> where TDCManager: DataConnectorManager
    {
        TDCManager ConnectorManager { get; set; }
        string LogFolder { get; set; }
        bool Import { get; set; }
        bool Export { get; set; }
        ExchangeInvokeInfo InvokeInfo { get; set; }
        int IDTaskRun { get; set; }
        DesignerInfrastructure Infrastructure { get; set; }

        event CompletedAction ExchangeCompleted;
        event EventHandler<System.ComponentModel.ProgressChangedEventArgs> OnProgressChanged;
        event EventHandler<MaxActionValueSetEventArgs> OnMaxActionValueSet;
        event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;

        void StartExchange(bool silentMode);
        void StopExchange();
    }
}
