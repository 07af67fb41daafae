/*
 * Connects a Windows Forms designer to a local scheduler Windows service over .NET Remoting and
 * relays that service's task events to the GUI. Init creates a WinForms timer. While no proxy is
 * held, each tick tries to find the service and get a remote proxy. Once a proxy exists, each tick
 * re-checks the service and drops the proxy if the check fails. Subscribing to any public event
 * attaches the remote events through EventWrapper objects, whose handlers keep only events for the
 * current warehouse. Status changes reach ServiceStatusUpdated only when they differ from the last
 * reported one. Start and stop run an elevated helper process.
 */
using System;
using System.Threading;
using System.ServiceProcess;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Principal;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
  /// <summary>
  /// Derives from MarshalByRefObject so the remote service can call back into this process through
  /// a proxy to it. The service subscribes RaiseEvent, which forwards to the local OnEvent
  /// subscribers. TaskServiceController itself is not marshal-by-reference, so it is never handed
  /// to the service directly.
  /// </summary>
  public class EventWrapper : MarshalByRefObject{
    public event EventHandler OnEvent;

    public void RaiseEvent(object source, EventArgs args)
    {
      if (OnEvent != null)
        OnEvent(source, args);
    }
    public override object InitializeLifetimeService()
    {
      // return null to suppress the timeout mechanism on remote
      // object implementation
      return null;
    }
  }

  public class TaskServiceController: ITaskServiceController
  {
    /// <summary>
    /// Set after a start request that was not rejected and cleared by StopService; while it is set
    /// and no proxy is held, the timer polls every second instead of every 10 seconds.
    /// </summary>
    bool _wasStart = false;
    /// <summary>
    /// Remote proxy to the service; null means not connected, and the timer tick uses this to
    /// choose between connecting and re-checking.
    /// </summary>
    ISchedulerServiceServer _service = null;
    //EventWrapper, udalosti prenasane z async callbackov
    EventWrapper _serviceEventWrapper;
    EventWrapper _taskProgressEventWrapper;
    System.Windows.Forms.Timer serviceTimer;
    DesignerInfrastructure _Infrastructure;
    ServiceStatusEnum _status;

    /// <summary>
    /// Loads the remoting setup from SchedulerClient.config next to the executable; a failure is
    /// stored in LastError instead of thrown, so construction itself does not fail on a bad or
    /// missing file.
    /// </summary>
    public TaskServiceController()
    {
      string configFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "SchedulerClient.config");
      try
      {
        RemotingConfiguration.Configure(configFile, false);
      }
      catch( Exception e )
      {
        _lastError = e;
      }
    }

    /// <summary>
    /// Detaches remote events, then unregisters only the first registered channel; all exceptions
    /// are swallowed.
    /// </summary>
    ~TaskServiceController()
    {
      try
      {
        detachServiceEvents();

        if (ChannelServices.RegisteredChannels != null && ChannelServices.RegisteredChannels.Length > 0
          && ChannelServices.RegisteredChannels[0] != null)
          ChannelServices.UnregisterChannel(ChannelServices.RegisteredChannels[0]);
      }
      catch
      {
      }
    }

    private Exception _lastError = null;
    public Exception LastError
    {
      get { return _lastError; }
    }

    ///udalost informujuca o zmene stavu services
    public event EventHandler<ServiceStatusEventArgs> ServiceStatusUpdated
    {
      // Adding a handler also attaches the remote events if they are not yet attached; removing
      // one never detaches them.
      add
      {
        _ServiceStatusUpdated += value;
        ensureEventsAttached();
      }
      remove
      {
        _ServiceStatusUpdated -= value;
      }
    }

    private event EventHandler<ServiceStatusEventArgs> _ServiceStatusUpdated;
    /// <summary>
    /// udalosti button listu ide z 2 zdrojov
    ///    1 - udalost prebehnutia tasku vo worker threade, 
    ///    2 - udalost doleziata zo service threadu, ked sa zmeni stav v DB
    /// </summary>
    public event EventHandler<TaskChangedEventArgs> TaskStatusChanged
    {
      add
      {
        _TaskStatusChanged += value;
        ensureEventsAttached();
      }
      remove
      {
        _TaskStatusChanged -= value;
      }
    }

    private event EventHandler<TaskChangedEventArgs> _TaskStatusChanged;

    public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged
    {
      add
      {
        _TaskProgressChanged += value;
        ensureEventsAttached();
      }
      remove
      {
        _TaskProgressChanged -= value;
      }
    }
    private event EventHandler<TaskProgressChangedEventArgs> _TaskProgressChanged;

    ///iniciaizuje remoting, timer pre kontrolu stavu, v main thread
    public void Init(DesignerInfrastructure infrastructure)
    {
      _Infrastructure = infrastructure;

      //vytvorenie remoting channelu na ktory sa dalej da chytit service objekt
      initServiceRemoting();

      //init and start timer
      serviceTimer = new System.Windows.Forms.Timer();
      serviceTimer.Tick += new EventHandler(serviceTimer_Tick);
      // A proxy from the first connect attempt means the 10-second checks are enough; otherwise
      // the timer retries every second.
      if (_service != null)
        serviceTimer.Interval = 10000;
      else
        serviceTimer.Interval = 1000;

      serviceTimer.Enabled = true;
    }

    public ServiceStatusEnum ServiceStatus { get { return _status; } }
    ///attach eventy pre scheduler service - (dodatocne wrappovane) callbacky 
    ///gui controller pre button list reaguje na prichod callbackov z samostatnych async threadoch ulozenych v scheduler service
    /// 
    private void ensureEventsAttached()
    {
      // attachServiceEvents does nothing while _service is null, so eventsAttached stays false and
      // attachment is retried after a later successful connect.
      if (!eventsAttached)
        attachServiceEvents();
    }

    /// <summary>
    /// Stops the timer while the checks run and turns it back on at the end with the interval for
    /// the next poll.
    /// </summary>
    private void serviceTimer_Tick(object sender, EventArgs e)
    {
      (sender as System.Windows.Forms.Timer).Enabled = false;
      if (_service == null)
      {
        if (initServiceRemoting())
          ensureEventsAttached();
      }
      else
      {
        // checkServiceRemoting fetches a fresh proxy each time; on failure the old subscriptions
        // are removed and eventsAttached is cleared, so the next tick reconnects and reattaches.
        if (!checkServiceRemoting())
        {
          if (_service != null)
          {
            detachServiceEvents();
          }
          _service = null;
          eventsAttached = false;
        }
      }
      // Example: after StartService sets _wasStart, ticks come every second until a proxy is
      // obtained, then every 10 seconds; without a pending start, a missing service is polled
      // every 10 seconds.
      if (_wasStart && _service == null)
        serviceTimer.Interval = 1000;
      else
        (sender as System.Windows.Forms.Timer).Interval = 10000;
      (sender as System.Windows.Forms.Timer).Enabled = true;
    }

    /// <summary>
    /// detachnem sa od object objektu v pripade ze bol uz povodny objekt vymazany
    /// </summary>
    private void detachServiceEvents()
    {
      // Removes the local wrapper handlers and the remote subscriptions, then clears _service. If
      // a remote call throws, the error goes to LastError and _service is left as it was.
      if (_service != null)
      {
        try
        {
          _serviceEventWrapper.OnEvent -= new EventHandler( _service_TaskStatusChanged );
          _taskProgressEventWrapper.OnEvent -= new EventHandler(_service_TaskProgressChanged);
          _service.TaskStatusChanged -= new EventHandler<TaskChangedEventArgs>(_serviceEventWrapper.RaiseEvent);
          _service.TaskProgressChanged -= new EventHandler<TaskProgressChangedEventArgs>(_taskProgressEventWrapper.RaiseEvent);
          _service = null;
        }
        catch( Exception e )
        {
          _lastError = e;
        }
      }
    }

    /// <summary>
    /// Drops repeats, so two STOPPED results in a row notify subscribers once.
    /// </summary>
    private void  RaiseServiceStatusEvent(ServiceStatusEnum status)
    {
      if (status == _status)
        return;
      _status = status;
      if (_ServiceStatusUpdated != null)
      {
        _ServiceStatusUpdated(this, new ServiceStatusEventArgs(status));
      }
    }

    /// <summary>
    /// Matches the exact, case-sensitive service name against every installed service.
    /// </summary>
    private bool TestServiceExist( string serviceName )
    {
      ServiceController[] aServicesInfo = ServiceController.GetServices();
      foreach ( ServiceController serviceInfo in aServicesInfo )
      {
        if (serviceInfo.ServiceName == serviceName)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Returns true only when the service is running and a proxy was obtained. In the catch, the
    /// two flags show how far the steps got. An error before the service was found reports
    /// NOTFOUND. After that, an error before it was seen running reports STOPPED. Otherwise it
    /// reports RUNNINGNOTCONNECTED.
    /// </summary>
    private bool initServiceRemoting()
    {
      bool serviceOK = false;
      bool serviceStarted = false;
      try
      {
        if (!TestServiceExist("InShopScheduler"))
        {
          RaiseServiceStatusEvent(ServiceStatusEnum.NOTFOUND);
          return false;
        }
        ServiceController service = new ServiceController("InShopScheduler");
        if (service == null)
        {
          RaiseServiceStatusEvent(ServiceStatusEnum.NOTFOUND);
          return false;
        }

        serviceOK = true;

        if (service.Status == ServiceControllerStatus.Running)
        {
          serviceStarted = true;
          // Fixed localhost TCP port 2233 and object URI; they must match what the service
          // registers. Creating the proxy does not contact the server, so connection failures
          // usually show up on the first remote call, such as the subscriptions in
          // attachServiceEvents.
          _service = Activator.GetObject(
             typeof(ISchedulerServiceServer),
             "tcp://localhost:2233/InshopSchedulerService.rem") as ISchedulerServiceServer;
          if (_service != null)
          {
            RaiseServiceStatusEvent(ServiceStatusEnum.RUNNING);
          }
          return _service != null;
        }
        else
        {
          RaiseServiceStatusEvent(ServiceStatusEnum.STOPPED);
          return false;
        }
      }
      catch (Exception e)
      {
        _lastError = e;
        if (!serviceOK)
          RaiseServiceStatusEvent(ServiceStatusEnum.NOTFOUND); 
        else if (!serviceStarted)
          RaiseServiceStatusEvent(ServiceStatusEnum.STOPPED);
        else
        {
          RaiseServiceStatusEvent(ServiceStatusEnum.RUNNINGNOTCONNECTED);
        }
        _service = null;
        return false;
      }
    }

    private bool eventsAttached = false;
    /// <summary>
    /// Removes the controller's handlers from any earlier wrappers, creates new wrappers and chains
    /// service event to wrapper RaiseEvent to controller handler. If any remote subscription
    /// throws, the proxy is dropped so the timer reconnects.
    /// </summary>
    private void attachServiceEvents()
    {
      if (_service != null)
      {
        try
        {
          if (_serviceEventWrapper != null)
            _serviceEventWrapper.OnEvent -= new EventHandler(_service_TaskStatusChanged);
        }
        catch
        {
        }
        try
        {
          if (_taskProgressEventWrapper != null)
            _taskProgressEventWrapper.OnEvent -= new EventHandler(_service_TaskProgressChanged);
        }
        catch
        {
        }
        try
        {
          _serviceEventWrapper = new EventWrapper();
          _taskProgressEventWrapper = new EventWrapper();
          _service.TaskStatusChanged += new EventHandler<TaskChangedEventArgs>(_serviceEventWrapper.RaiseEvent);
          _serviceEventWrapper.OnEvent += new EventHandler(_service_TaskStatusChanged);
          _service.TaskProgressChanged += new EventHandler<TaskProgressChangedEventArgs>(_taskProgressEventWrapper.RaiseEvent);
          _taskProgressEventWrapper.OnEvent += new EventHandler(_service_TaskProgressChanged);

          eventsAttached = true;
        }
        catch (Exception e)
        {
          _service = null;
          _lastError = e;
          RaiseServiceStatusEvent(ServiceStatusEnum.RUNNINGNOTCONNECTED); 
        }
      }
    }


    /// <summary>
    /// otestovanie pripojenia na server objekt
    /// </summary>
    private bool checkServiceRemoting()
    {
      try
      {
        ServiceController service = new ServiceController("InShopScheduler");
        if (service == null)
        {
          RaiseServiceStatusEvent(ServiceStatusEnum.NOTFOUND);
          return false;
        }
        if (service.Status == ServiceControllerStatus.Running)
        {
          _service = Activator.GetObject(
            typeof(ISchedulerServiceServer),
            "tcp://localhost:2233/InshopSchedulerService.rem") as ISchedulerServiceServer;
          if (_service != null)
          {
              return true;
          }
          else
          {
            RaiseServiceStatusEvent(ServiceStatusEnum.STOPPED);
            return false;
          }
        }
        else
        {
          RaiseServiceStatusEvent(ServiceStatusEnum.STOPPED);
          return false;
        }

      }
      catch (Exception)
      {
        //viem momentalne len otestovat, ci servicov manager rozpoznal existenciu manazeru
        RaiseServiceStatusEvent(ServiceStatusEnum.NOTFOUND);
        _service = null;
        return false;
      }
    }

    /// <summary>
    /// vyvolanie privilegovaneho startu/stop serviceu
    /// </summary>
    private void sService(bool start)
    {
      System.Diagnostics.Process p = new System.Diagnostics.Process();
      p.StartInfo.FileName = "InshopSchedulerMonitor.exe";
      p.StartInfo.Arguments = start ? "start InShopScheduler" : "stop InShopScheduler";
      p.StartInfo.Verb = "runas";
      //timer nech nad tym opat checkne stav
      serviceTimer.Enabled = true;
      p.Start();
      p.WaitForExit();
      // The listed negative exit codes return early, leaving _wasStart and the polling interval
      // unchanged.
      if (p.ExitCode < 0)
      {
        switch (p.ExitCode)
        {
          case -1:  //uz je spustena
            return;
          case -2:// nenalezena service
            RaiseServiceStatusEvent(ServiceStatusEnum.NOTFOUND);
            return;
          case -3:  // uz je zastaven service
            return;
          case -4:  //service je zablokovana, nemozno ju stoponut, uz je davno stopnuta ale ceka na unload z niecoho
            return;
        }
      }
      if (start)
        _wasStart = true;
      serviceTimer.Interval = 1000;
    }

    /// <summary>
    /// Nastartuje service
    /// </summary>
    public void StartService()
    {
      sService(true);
    }

    /// <summary>
    /// Zastavi service;
    /// </summary>
    public void StopService()
    {
      sService(false);
      // Cleared after the stop so a disconnected service falls back to 10-second polling.
      _wasStart = false;
    }

    /// <summary>
    /// Does nothing when not connected; sends the current warehouse info together with the task id.
    /// </summary>
    public void CancelTask(int IDScheduledTask)
    {
      if( _service != null )
        _service.CancelTask(IDScheduledTask, _Infrastructure.WarehouseInfo);
    }

    private void _service_TaskStatusChanged(object sender, EventArgs e)
    {
      TaskChangedEventArgs args = e as TaskChangedEventArgs;
      // Only events for the current warehouse index are forwarded. The task is then loaded through
      // the business core to decide which modules to refresh.
      if( args.Warehouse.WarehouseIndex == _Infrastructure.WarehouseIndex ){
        if( _TaskStatusChanged != null ){
          _TaskStatusChanged(sender, args);
        }
        
        Quaretix.InShop.Modules.Scheduler.ScheduledTask scheduledTask = new ScheduledTask(_Infrastructure.BusinessCore, args.IDScheduledTask);
        RefreshModules(scheduledTask);
     }
    }

    /// <summary>
    /// Only a refreshorders task (compared case-insensitively) that is not executing, with Num1
    /// equal to 1 or Int32.MinValue, refreshes the first two modules. The last module is refreshed
    /// for every forwarded status change.
    /// </summary>
    private void RefreshModules(ScheduledTask scheduledTask)
    {
      if( scheduledTask.TaskIdent.ToLower() == "refreshorders"
          && scheduledTask.TaskState != TaskStateEnum.EXECUTING 
      ){
        if( scheduledTask.TaskBase.Num1 == 1 || scheduledTask.TaskBase.Num1 == Int32.MinValue)
        {
          _Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9"), false, "Refresh"); // OrderBank
          _Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("7B5C485D-35E2-437b-96D9-74874800D58E"), false, "Refresh"); // OrderAnalysis
        }
      }

      _Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("1D518A66-CD77-405d-97EE-C0621487B444"), false, "Refresh"); //OrderPublisher      
    }

    private void _service_TaskProgressChanged(object sender, EventArgs e)
    {
      TaskProgressChangedEventArgs args = e as TaskProgressChangedEventArgs;
      // Progress is filtered by WarehouseInfo.Equals, whereas status changes compare
      // WarehouseIndex.
      if (_TaskProgressChanged != null && args.Warehouse.Equals( _Infrastructure.WarehouseInfo ) )
        _TaskProgressChanged(sender, args);
    }
  }
}
