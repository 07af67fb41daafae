/*
 * Contract of the remote scheduler object: clients subscribe to task status, progress and form
 * events, the Raise methods fire them, DownloadAllPages returns form data, and CancelTask cancels
 * a task for a warehouse.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Misc.Configuration;

namespace Quaretix.InShop.Modules.Scheduler
{
  public interface ISchedulerServiceServer
  {
    event EventHandler<TaskChangedEventArgs> TaskStatusChanged;
    event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;
    event EventHandler<FormDataEventArgs> FormUpdateGUI;
    event EventHandler FormTabsReset;
    List<FormDataEventArgs> DownloadAllPages();

    void RaiseStateChanged(TaskChangedEventArgs args);
    void RaiseProgressChanged(TaskProgressChangedEventArgs args);

    void RaiseFormUpdate(FormDataEventArgs args);

    void RaiseTabsReset();

    void CancelTask(int IDScheduledTask, WarehouseInfo warehouseInfo);

  }
}
