using System;

namespace Quaretix.InShop.DataConnectors.Log
{
  /// <summary>
  /// Event data that tells listeners which action ran and where its log folder and log file are.
  /// </summary>
  public class LogManagerEventArgs : EventArgs
  {
    private string _logFolder;
    private string _logProtocolPath;
    private Action _action;

    /// <summary>
    /// Null until a completion state is known, so handlers should test HasValue.
    /// </summary>
    private States? completeState;
    public States? CompleteState
    {
      get { return this.completeState; }
      set { this.completeState = value; }
    }
    /// <summary>
    /// GetActions
    /// </summary>
    public Action Action
    {
      get { return this._action; }
      set { this._action = value; }
    }

    /// <summary>
    /// Folder, to which records about work of connector are written.
    /// </summary>
    public string LogFolder
    {
      get { return this._logFolder; }
      set { this._logFolder = value; }
    }

    /// <summary>
    /// Path to log file.
    /// </summary>
    public string LogProtocolPath
    {
      get { return this._logProtocolPath; }
      set { this._logProtocolPath = value; }
    }

    public LogManagerEventArgs()
      : base()
    {

    }
  }
}
