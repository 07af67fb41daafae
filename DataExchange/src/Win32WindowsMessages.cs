/*
 * MessageCatcher is an application message filter that watches a set of message ids and raises
 * MessageCatched for each match, consuming the message. StartCatching adds an id and installs the
 * filter on first use. StopCatching clears every id and removes the filter. With an invoker
 * control, installing and removing run through Invoke on that control's thread, otherwise on the
 * calling thread. Win32API exposes two user32 functions through P/Invoke.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;

namespace Quaretix.InShop.DataExchange
{
  public class MessageCatcher : IMessageFilter
  {
    public class MessageCatched_EventArgs : EventArgs
    {
      protected Message _CatchedMessage;

      public MessageCatched_EventArgs(Message CatchedMessage)
      {
        _CatchedMessage = CatchedMessage;
      }

      public Message CatchedMessage
      {
        get
        {
          return _CatchedMessage;
        }
      }
    }

    protected List<int> _MessagesToCatch;
    protected object _LockObject;
    protected bool _Registered;
    protected Control _Invoker;

    public event EventHandler<MessageCatched_EventArgs> MessageCatched;

    public MessageCatcher(Control Invoker)
    {
      _Invoker = Invoker;
      _LockObject = new object();
      _MessagesToCatch = new List<int>();
    }

    public void StartCatching(int MessageToCatch)
    {
      bool HasLock = false;
      Monitor.Enter(_LockObject , ref HasLock);

      try
      {
        _MessagesToCatch.Add(MessageToCatch);
        // Later calls only add the id. A repeated id can sit in the list twice without effect,
        // since matching uses Contains.
        if (!_Registered)
        {
          if (_Invoker == null) RegisterMessageFilter();
          else _Invoker.Invoke(new MethodInvoker(RegisterMessageFilter));
          _Registered = true;
        }
      }
      finally
      {
        if (HasLock) Monitor.Exit(_LockObject);
      }      
    }

    public void StopCatching()
    {
      bool Unregister = false;
      bool HasLock = false;
      Monitor.Enter(_LockObject , ref HasLock);

      try
      {
        if (_Registered)
        {
          Unregister = true;
          _Registered = false;
        }
        // Cleared even when the filter was not registered, so a later StartCatching starts from an
        // empty list.
        _MessagesToCatch.Clear();
      }
      finally
      {
        if (HasLock) Monitor.Exit(_LockObject);
      }

      // Removal happens after the lock is released, so an Invoke onto the UI thread never waits
      // while holding _LockObject, which PreFilterMessage on that thread also takes.
      if (Unregister)
      {
        if (_Invoker == null) UnregisterMessageFilter();
        else _Invoker.Invoke(new MethodInvoker(UnregisterMessageFilter));
      }
    }

    public bool PreFilterMessage(ref Message Message)
    {
      bool Catched = false;
      bool HasLock = false;
      Monitor.Enter(_LockObject , ref HasLock);

      try
      {
        // The lock guards the list against StartCatching or StopCatching running on another
        // thread.
        if (_MessagesToCatch.Contains(Message.Msg))
          Catched = true;
      }
      finally
      {
        if (HasLock) Monitor.Exit(_LockObject);
      }

      if (Catched)
      {
        if (MessageCatched != null)
        {
          MessageCatched(this, new MessageCatched_EventArgs(Message));          
        }
        // The handler runs outside the lock, and returning true stops the message from being
        // dispatched any further.
        return true;
      }
      else
        return false;
    }

    protected void RegisterMessageFilter()
    {
      Application.AddMessageFilter(this);
    }

    protected void UnregisterMessageFilter()
    {
      Application.RemoveMessageFilter(this);
    }
  }

  public class Win32API
  {
    [DllImport("user32.dll", EntryPoint = "RegisterWindowMessage")]
    public static extern int RegisterWindowMessage(string msgString);

    [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
    public static extern bool SetForegroundWindow(IntPtr hWnd);
  }

}
