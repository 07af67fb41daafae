using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Remoting;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Misc.Configuration;

namespace Quaretix.InShop.Modules.Scheduler.Service
{
    /// <summary>
    /// The service's remoting object (a singleton at SchedulerClient.config's url): the workers raise their changes
    /// through it, the clients (Designer, monitor) subscribe to its events and read the workers' form data.
    /// </summary>
    public class SchedulerServiceServer : MarshalByRefObject, ISchedulerServiceServer
    {
        private SchedulerService _service;

        public event EventHandler<TaskChangedEventArgs> TaskStatusChanged;
        public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;
        public event EventHandler<FormDataEventArgs> FormUpdateGUI;
        public event EventHandler FormTabsReset;

        public SchedulerServiceServer(SchedulerService service)
        {
            _service = service;
        }

        /// <summary>
        /// No lease: the object lives as long as the service.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// The current form data of every warehouse, in the order of the workers.
        /// </summary>
        public List<FormDataEventArgs> DownloadAllPages()
        {
            List<FormDataEventArgs> pages = new List<FormDataEventArgs>();
            foreach (SchedulerThreadWorker worker in _service.Workers)
                pages.Add(worker._FormData);
            return pages;
        }

        public void RaiseStateChanged(TaskChangedEventArgs args)
        {
            raise(TaskStatusChanged, args);
        }

        public void RaiseProgressChanged(TaskProgressChangedEventArgs args)
        {
            raise(TaskProgressChanged, args);
        }

        public void RaiseFormUpdate(FormDataEventArgs args)
        {
            raise(FormUpdateGUI, args);
        }

        public void RaiseTabsReset()
        {
            raise(FormTabsReset, EventArgs.Empty);
        }

        /// <summary>
        /// Cancels the task when it is the one running for that warehouse.
        /// </summary>
        public void CancelTask(int IDScheduledTask, WarehouseInfo warehouseInfo)
        {
            foreach (SchedulerThreadWorker worker in _service.Workers)
            {
                ScheduledTask running = worker.CurrentScheduledTask;
                if (worker.TaskInfrastructure.Warehouse.Equals(warehouseInfo) && running != null && running.IDScheduledTask == IDScheduledTask)
                    worker.StopTask();
            }
        }

        /// <summary>
        /// Each subscriber is called on its own; one that cannot be reached (a client gone away) is unsubscribed.
        /// </summary>
        private void raise<T>(EventHandler<T> handlers, T args)
        {
            if (handlers == null)
                return;
            foreach (EventHandler<T> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(this, args);
                }
                catch (Exception ex)
                {
                    if (isClientGone(ex))
                        unsubscribe(handler);
                    _service.log("Callback to a client failed: " + ex.Message);
                }
            }
        }

        private void raise(EventHandler handlers, EventArgs args)
        {
            if (handlers == null)
                return;
            foreach (EventHandler handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(this, args);
                }
                catch (Exception ex)
                {
                    if (isClientGone(ex))
                        FormTabsReset -= handler;
                    _service.log("Callback to a client failed: " + ex.Message);
                }
            }
        }

        private static bool isClientGone(Exception ex)
        {
            return ex is RemotingException || ex is SocketException || ex is IOException;
        }

        private void unsubscribe<T>(EventHandler<T> handler)
        {
            TaskStatusChanged -= handler as EventHandler<TaskChangedEventArgs>;
            TaskProgressChanged -= handler as EventHandler<TaskProgressChangedEventArgs>;
            FormUpdateGUI -= handler as EventHandler<FormDataEventArgs>;
        }
    }
}
