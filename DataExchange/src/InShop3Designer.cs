/*
 * Launches inshop.exe from the designer folder and reports how it went. RunAndWaitForExit starts
 * the designer and blocks until it exits. The export needs three calls in order.
 * RunAsExportToInShop4_Init sets up a fresh event and a message filter for two registered window
 * messages. RunAsExportToInShop4_Start launches the designer with ExportForInShop4=1 and polls
 * once a second for that event, process exit or a cancel request. RunAsExportToInShop4_Finish
 * removes the filter. HandleMessageFromDesigner stores the outcome in _AsyncResult and sets the
 * event, while the cancel flags are shared between threads under CancelSyncObj.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading;
using System.IO;
using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
{
  public class InShop3Designer
  {
    public enum RunResultEnum
    {
      SUCCESS,
      FILE_NOT_FOUND,
      ACCESS_DENIED,
      DESIGNER_EXITED_UNEXPECTEDLY,
      UNKNOWN_ERROR,
      CANCELLED
    }
    
    
    protected const string DesignerExportSuccededMessageName = "Quaretix_Inshop_Designer_Export_For_InShop4_Finished";
    protected const string DesignerExportErrorMessageName = "Quaretix_Inshop_Designer_Export_For_InShop4_Error";
    
    public event EventHandler<EventArgs> DesignerStarted;
    public event EventHandler<EventArgs> ExportToInShop4Finished;

    private RunResultEnum _AsyncResult;
    private ManualResetEvent _ExportFinished;

    private string _DesignerPath;

    private MessageCatcher _DesignerMessageCatcher;

    /// <summary>
    /// RegisterWindowMessage returns the same id for the same name in every process, so a designer
    /// that registers these names posts messages this class can recognise.
    /// </summary>
    private int DesignerExportSuccededMessage = Win32API.RegisterWindowMessage(DesignerExportSuccededMessageName);
    private int DesignerExportErrorMessage = Win32API.RegisterWindowMessage(DesignerExportErrorMessageName);

    private object CancelSyncObj = new object();

    private Process DesignerProcess;

    /// <summary>
    /// _Cancelling marks a request made through Cancel, and _CancellingHandled is set once
    /// HandleCancelRequest has run. Both are read and written only under CancelSyncObj.
    /// </summary>
    private bool _Cancelling;
    private bool _CancellingHandled;

    private Control _Control;

    public bool Cancelling
    {
      get
      {
        bool HasLock = false;
        // Passing HasLock by ref means Exit is only called if Enter actually took the lock.
        Monitor.Enter(CancelSyncObj, ref HasLock);
        try
        {
          return _Cancelling;
        }
        finally
        {
          if (HasLock) Monitor.Exit(CancelSyncObj);
        }
      }
      set
      {
        bool HasLock = false;
        Monitor.Enter(CancelSyncObj, ref HasLock);
        try
        {
          _Cancelling = value;
        }
        finally
        {
          if (HasLock) Monitor.Exit(CancelSyncObj);
        }
      }
    }

    /// <summary>
    /// Kills the designer if it is still running, then clears the request and marks it handled, so
    /// CancelHandlingRequestWaiting returns false from then on. An exception from the process calls
    /// jumps to the empty catch and leaves both flags unchanged.
    /// </summary>
    protected void HandleCancelRequest()
    {
      try
      {
        if (DesignerProcess.HasExited)
        {
        }
        else
        {
          DesignerProcess.Kill();
        }

        bool HasLock = false;
        Monitor.Enter(CancelSyncObj, ref HasLock);
        try
        {
          _Cancelling = false;
          _CancellingHandled = true;
        }
        finally
        {
          if (HasLock) Monitor.Exit(CancelSyncObj);
        }
      }     
      catch { }
    }

    /// <summary>
    /// True only while a request is set and not yet handled.
    /// </summary>
    protected bool CancelHandlingRequestWaiting()
    {
      bool HasLock = false;
      Monitor.Enter(CancelSyncObj, ref HasLock);
      try
      {        
        if ((_Cancelling) && (!_CancellingHandled))
          return true;
      }
      finally
      {
        if (HasLock) Monitor.Exit(CancelSyncObj);
      }  
      return false;
    }

    /// <summary>
    /// Does nothing while a request is already pending. Otherwise it asks the user to confirm
    /// ending the export and, on Yes, sets a new unhandled request. _Control comes from
    /// RunAsExportToInShop4_Init.
    /// </summary>
    public void Cancel()
    {
        if (!Cancelling)
        {
            if (MessageBox.Show(_Control.FindForm(), "Opravdu si přejete ukončit export dat z inShop3 Designeru ?", "DataExchange", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                bool HasLock = false;
                Monitor.Enter(CancelSyncObj, ref HasLock);
                try
                {
                    _Cancelling = true;
                    _CancellingHandled = false;
                }
                finally
                {
                    if (HasLock) Monitor.Exit(CancelSyncObj);
                }
            }
        }
    }

    public InShop3Designer(string DesignerPath)
    {
      _DesignerPath = DesignerPath;
    }

    /// <summary>
    /// UseShellExecute with ErrorDialog off makes launch failures surface as Win32Exception. Native
    /// code 2 (file not found) maps to FILE_NOT_FOUND and 5 (access denied) to ACCESS_DENIED. After
    /// any exception the out process is null, and a null from Process.Start leaves UNKNOWN_ERROR.
    /// </summary>
    protected RunResultEnum Run(string Arguments, out Process DesignerProcess)
    {
      RunResultEnum Result = RunResultEnum.UNKNOWN_ERROR;
      try
      {
        ProcessStartInfo StartInfo = new ProcessStartInfo();
        StartInfo.FileName = Path.Combine(_DesignerPath, "inshop.exe");
        StartInfo.Arguments = Arguments;
        StartInfo.ErrorDialog = false;
        StartInfo.UseShellExecute = true;

        DesignerProcess = Process.Start(StartInfo);

        if (DesignerProcess != null)
          Result = RunResultEnum.SUCCESS;
      }   
      catch (Win32Exception exc)
      {
        DesignerProcess = null;
        if (exc.NativeErrorCode == 2)
          Result = RunResultEnum.FILE_NOT_FOUND;
        else if (exc.NativeErrorCode == 5)
          Result = RunResultEnum.ACCESS_DENIED;
        else Result = RunResultEnum.UNKNOWN_ERROR;
      }
      catch (Exception)
      {
        DesignerProcess = null;
        Result = RunResultEnum.UNKNOWN_ERROR;
      }

      return Result;
    }

    /// <summary>
    /// Creates a new unsignaled event on each call. The catcher has no invoker, so
    /// Application.AddMessageFilter runs on the calling thread, and that thread's message loop is
    /// the one that sees the designer's messages.
    /// </summary>
    public void RunAsExportToInShop4_Init(Control Control)
    {
      _Control = Control;
      _ExportFinished = new ManualResetEvent(false);
      _DesignerMessageCatcher = new MessageCatcher(null);
      _DesignerMessageCatcher.MessageCatched += new EventHandler<MessageCatcher.MessageCatched_EventArgs>(HandleMessageFromDesigner);
      _DesignerMessageCatcher.StartCatching(DesignerExportSuccededMessage);
      _DesignerMessageCatcher.StartCatching(DesignerExportErrorMessage);            
    }

    /// <summary>
    /// Blocks the caller. For ShopKey "abc" the arguments become "ExportForInShop4=1 ShopKey=abc".
    /// A pending cancel returns CANCELLED before anything is launched.
    /// </summary>
    public RunResultEnum RunAsExportToInShop4_Start(string ShopKey)
    {
      RunResultEnum Result = RunResultEnum.UNKNOWN_ERROR;
      try
      {
        string Args = "ExportForInShop4=1";
        if (!string.IsNullOrEmpty(ShopKey))
        {
          Args = Args + " ShopKey=" + ShopKey;
        }

        if (CancelHandlingRequestWaiting()) return RunResultEnum.CANCELLED;

        RunResultEnum RunResult = this.Run(Args, out DesignerProcess);
                               
        if (RunResult == RunResultEnum.SUCCESS)
        {
          bool wait = false;
          // Each wait lasts at most 1000 ms, so exit and cancel are checked about once a second.
          // For example, an export signalled after 3.5 s is seen on the fourth wait.
          wait = _ExportFinished.WaitOne(1000, false);
          while (!wait && !DesignerProcess.HasExited)
          {
            if (CancelHandlingRequestWaiting())
            {
              this.HandleCancelRequest();
              return RunResultEnum.CANCELLED;
            }
            wait = _ExportFinished.WaitOne(1000, false);
          }

          // True means a designer message set the event. False means the process exited without
          // one.
          if (wait)
          {
            if (_AsyncResult == RunResultEnum.SUCCESS)
              Result = RunResultEnum.SUCCESS;
            else Result = RunResultEnum.UNKNOWN_ERROR;
          }
          else Result = RunResultEnum.DESIGNER_EXITED_UNEXPECTEDLY;
        }
        else Result = RunResult;
      }
      catch { }

      // Any exception above is swallowed and Result stays UNKNOWN_ERROR.
      return Result;
    }

    /// <summary>
    /// Throws a NullReferenceException if Init was not called first, because the catcher is then
    /// null.
    /// </summary>
    public void RunAsExportToInShop4_Finish()
    {
      _DesignerMessageCatcher.StopCatching();      
      _DesignerMessageCatcher = null;
    }

    /// <summary>
    /// Skips the message handshake and waits for exit with no timeout. SUCCESS only means the
    /// process started and ended, because the exit code is never read.
    /// </summary>
    public RunResultEnum RunAndWaitForExit(string Arguments)
    {
      RunResultEnum Result = RunResultEnum.UNKNOWN_ERROR;
      try
      {
        Process DesignerProcess;
        RunResultEnum RunResult = RunResultEnum.UNKNOWN_ERROR;
        RunResult = this.Run(Arguments, out DesignerProcess);
        if (RunResult == RunResultEnum.SUCCESS)
        {
          DesignerProcess.WaitForExit();
          Result = RunResultEnum.SUCCESS;          
        }
        else Result = RunResult;
      }
      catch (Exception)
      {
        Result = RunResultEnum.UNKNOWN_ERROR;
      }
      return Result;
    }

    /// <summary>
    /// Called from PreFilterMessage on the thread that pumps messages. Any caught message other
    /// than the success id counts as an error, and setting the event releases the loop in Start.
    /// </summary>
    protected void HandleMessageFromDesigner(object Sender, MessageCatcher.MessageCatched_EventArgs Args)
    {
      if (Args.CatchedMessage.Msg == DesignerExportSuccededMessage)
        _AsyncResult = RunResultEnum.SUCCESS;
      else if (Args.CatchedMessage.Msg == DesignerExportErrorMessage)
        _AsyncResult = RunResultEnum.UNKNOWN_ERROR;
      else _AsyncResult = RunResultEnum.UNKNOWN_ERROR;
      _ExportFinished.Set();
    }
  }
}
