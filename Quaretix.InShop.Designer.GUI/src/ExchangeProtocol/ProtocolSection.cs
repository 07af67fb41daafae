/*
 * Represents one protocol run parsed from an XML node: start time, manager version, exchange
 * settings, proxy URIs and the ACTION children. Each child becomes a ProtocolAction constructed
 * with this section and given the current LanguageManager. Actions with errors are kept in a
 * dictionary keyed by upper-cased name through AddActionWithErrors. After all actions are loaded,
 * each item of _errorItems is attached to the action whose name matches. The summary properties
 * walk the actions in document order and report whether any failed, has error items, was cancelled
 * or holds a first exception.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol {
  internal class ProtocolSection {
    public DateTime StartTime;
    public DateTime lastTime;
    public string ManagerVersion;
    public string Method;
    public string ExchangeType;
    public string Mode;
    public string WWWAddress;
    public string FTPAddress;
    public List<ProtocolAction> actions;
    internal List<ErrorItem> _errorItems;
    private ProtocolItem _firstFailedAction;
    private ProtocolItem _firstActionWithErrorItems;
    /// <summary>
    /// Keys are upper-cased names, so an item whose Action is "Products" finds the action
    /// registered as "products".
    /// </summary>
    private Dictionary<string, ProtocolItem> _actionsWithErrors = new Dictionary<string, ProtocolItem>();
    private Languages.LanguageManager _languageManager;
    /// <summary>
    /// Must be set before load, because each action receives the manager when it is created.
    /// </summary>
    public Languages.LanguageManager LanguageManager { get => _languageManager; set => _languageManager = value; }

    public ProtocolSection() {
    }

    public void load(XmlNode node) {
      string s = Functions.getNodeValue(node, "@Run");
      // If the text does not parse, StartTime is left at DateTime.MinValue, and lastTime is then
      // counted from it.
      if(DateTime.TryParse(s, out this.StartTime))
        this.StartTime = DateTime.Parse(s);
      this.ManagerVersion = Functions.getNodeValue(node, "@Manager_Version");
      this.Method = Functions.getNodeValue(node, "SETTINGS/METHOD");
      this.ExchangeType = Functions.getNodeValue(node, "SETTINGS/TYPE");
      this.Mode = Functions.getNodeValue(node, "SETTINGS/MODE");
      this.WWWAddress = Functions.getNodeValue(node, "PROXY/CURRENT-PROXY/WWW-Proxy/@Uri");
      this.FTPAddress = Functions.getNodeValue(node, "PROXY/CURRENT-PROXY/FTP-Proxy/@Uri");

      actions = new List<ProtocolAction>();
      // Selects only direct children named ACTION.
      XmlNodeList nodes = node.SelectNodes("ACTION");
      ProtocolAction action;
      foreach(XmlNode n in nodes) {
        action = null;
        if(n.Name == "ACTION") {
          action = new ProtocolAction(this);
          action.LanguageManager = LanguageManager;
          action.load(n);
          actions.Add(action);
        }
      }
      // Runs after every action is loaded, so all registrations made while loading are in the
      // dictionary; items whose action is not registered stay unattached.
      ProtocolItem aw;
      if(_errorItems != null) {
        foreach(ErrorItem e in _errorItems) {
          aw = getActionForError(e);
          if(aw != null) {
            if(aw.errorItems == null) aw.errorItems = new List<ErrorItem>();
            aw.errorItems.Add(e);
          }
        }
      }

    }

    /// <summary>
    /// Returns null when the item's upper-cased Action has no registered action.
    /// </summary>
    private ProtocolItem getActionForError(ErrorItem item) {
      if(_actionsWithErrors != null && _actionsWithErrors.ContainsKey(item.Action.ToUpper())) { 
        return _actionsWithErrors[item.Action.ToUpper()];
      }
      return null;
    }

    public bool WasError {
      get {
        return getWasError();
      }
    }

    public int ErrorneousItemsCount {
      get {
        if(_errorItems != null)
          return _errorItems.Count;
        else
          return 0;
      }
    }

    public List<ErrorItem> ErrorneousItems {
      get {
        return _errorItems;
      }
    }

    private bool getWasError() {
      foreach(ProtocolAction act in actions) {
        if(act.WasError) {
          return true;
        }
      }
      return false;
    }

    public bool WithErrorItems {
      get {
        return getWithErrorItems();
      }
    }

    /// <summary>
    /// The section's own non-empty list counts first; otherwise any action having error items makes
    /// this true.
    /// </summary>
    private bool getWithErrorItems() {
      if(_errorItems != null && _errorItems.Count>0)
        return true;
      else
      {
        foreach(ProtocolAction act in actions) {
          if(act.WithErrorItems) return true;
        }
        return false;
      }
    }

    /// <summary>
    /// Returns the first non-null list in action order; lists of later actions are not merged.
    /// </summary>
    private List<ErrorItem> getErrorItems() {
      foreach(ProtocolAction act in actions) {
        if(act.allErrorItems != null) {
          return act.allErrorItems;
        }
      }
      return null;
    }

    /// <summary>
    /// A second action with the same upper-cased name throws instead of replacing the first.
    /// </summary>
    internal void AddActionWithErrors(ProtocolAction protocolAction) {
      if(!_actionsWithErrors.ContainsKey(protocolAction.Name.ToUpper()))
        _actionsWithErrors.Add(protocolAction.Name.ToUpper(), protocolAction);
      else {  // nemelo by se nikdy stat - "Add without check"
        throw new Exception("Duplicita akce s chybami.");
      }
    }
    
    public string FirstFailedActionName {
      get {
        if(_firstFailedAction != null)
          return _firstFailedAction.Name;
        else
          return null;
      }
    }

    public string FirstActionWithErrorItemsName {
      get {
        if(_firstActionWithErrorItems != null)
          return _firstActionWithErrorItems.Name;
        else
          return null;
      }
    }

    public ProtocolException firstException {
      get {
        return getFirstException();
      }
    }

    private ProtocolException getFirstException() {
      ProtocolException pex;
      foreach(ProtocolAction act in actions) {
        pex = act.getFirstException();
        if(pex != null)
          return pex;
      }
      return null;
    }

    /// <summary>
    /// Keeps only the first action passed in; later calls do not change it.
    /// </summary>
    internal void registerErrorneous(ProtocolAction protocolAction) {
      if(_firstFailedAction == null) _firstFailedAction = protocolAction;
    }

    /// <summary>
    /// For example, a start of 10:00:00 plus 00:05:30 gives lastTime 10:05:30.
    /// </summary>
    internal void setLastTime(TimeSpan timeSpan) {
      lastTime = StartTime + timeSpan;
    }

    public bool Cancelled {
      get {
        return getCancelled();
      }
    }

    /// <summary>
    /// True as soon as any action has the CANCELLED result.
    /// </summary>
    private bool getCancelled() {
      foreach(ProtocolAction act in actions) {
        if(act.Result == ProtocolItem.ResultEnum.CANCELLED)
          return true;
      }
      return false;
    }

  }
}
