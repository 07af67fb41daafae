/*
 * Receives connector and transform events and forwards them to LogManager, using the
 * configuration, data store and invoke info fixed at construction. The beginning of an import or
 * export starts a log. Transforms back up their source, stylesheet and target files, and XSLT
 * messages are logged. Completion and failure events write a fixed message for some action kinds
 * and then finish the log, with the event's state on completion and with Failed on any failure.
 */
using System;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Log.File;

namespace Quaretix.InShop.DataConnectors.Log
{
  internal class LogManagerListener : IDataConnectorListener, ITransformListener
  {
    private Configuration actualConfiguration = null;
    private DataStoreInfo _dataStore = null;
    private ExchangeInvokeInfo _invokeInfo = null;

    internal LogManagerListener(Configuration configuration, DataStoreInfo dataStore, ExchangeInvokeInfo invokeInfo)
    {
      this.actualConfiguration = configuration;
      this._dataStore = dataStore;
      this._invokeInfo = invokeInfo;
    }

    public void ExecuteBeginHandler(object sender, ExecutedBeginEventArgs e)
    {
      // Only Import and Export begin events start a log. The last argument is true for every begin
      // event except the first.
      if (e.ActionIdentifier == ActionsIdentifier.Import)
        LogManager.Start(Action.Import, this.actualConfiguration, e.ExchangeEntites, this._dataStore, this._invokeInfo, e.IsFirst ? false : true);
      else if (e.ActionIdentifier == ActionsIdentifier.Export)
      {
        LogManager.Start(Action.Export, this.actualConfiguration, e.ExchangeEntites, this._dataStore, this._invokeInfo, e.IsFirst ? false : true);
      }
    }

    public void BeforeTransformHandler(object sender, TransformEventArgs e)
    {
      LogManager.Transform(e.SourceDataFile, e.StyleSheetFile, e.TargetDataFile);

      // The source file is always backed up. When JustCopy is set, a message is logged instead of
      // backing up the stylesheet.
      LogManager.BackupFile(BackupFolder.SourceFiles, e.SourceDataFile);
      if (e.JustCopy)
        LogManager.TransformMessage(String.Format("Zdrojový soubor {0} nemá být transformován, ale pouze zkopírován jako {1}.", e.SourceDataFile, e.TargetDataFile));
      else
        LogManager.BackupFile(BackupFolder.StyleSheet, e.StyleSheetFile);
    }
    public void AfterTransformHandler(object sender, TransformEventArgs e)
    {
      // A target file marked for discarding is not backed up.
      if (!e.DiscardTargetDataFile)
        LogManager.BackupFile(BackupFolder.TargetFiles, e.TargetDataFile);
    }
    public void XsltMessageEncounteredHandler(object sender, System.Xml.Xsl.XsltMessageEncounteredEventArgs e)
    {
      // Null or empty XSLT messages are skipped, and the others are trimmed before logging.
      if (!String.IsNullOrEmpty(e.Message))
        LogManager.TransformMessage(e.Message.Trim());
    }

    public void ExecuteCompletedHandler(object sender, ExecutedCompletedEventArgs e)
    {
      switch (e.ActionIdentifier)
      {
        case ActionsIdentifier.DataProviderSelectData:
          LogManager.DataProviderMessage(MessageType.Info, "Výběr dat dokončen.");
          break;
        case ActionsIdentifier.DataProviderUpdateData:
          LogManager.DataProviderMessage(MessageType.Info, "Aktualizace dat dokončena.");
          break;
        // Export and Import messages are written only when the sender is a continuous data access
        // provider and the execution is completed.
        case ActionsIdentifier.Export:
          //The only downloading from the external system can invoked from controller.Export
          if (sender is IContinuousDataAccessProvider && e.IsExecuteCompleted)
            LogManager.DataProviderMessage(MessageType.Info, "Odeslání dat do ES dokončeno.");
          break;
        case ActionsIdentifier.Import:
          //The only uploading to the external system can invoked from controller.Import
          if (sender is IContinuousDataAccessProvider && e.IsExecuteCompleted)
            LogManager.DataProviderMessage(MessageType.Info, "Import dat z ES dokončen.");
          break;
      }
      // The log is finished only when the event reports the execution as completed, whatever the
      // action kind.
      if (e.IsExecuteCompleted) LogManager.Finish(e.State, e.ExchangeEntites);
    }

    public void ExecuteFailedHandler(object sender, ExecutedFailEventArgs e)
    {
      string l_message;
      switch (e.ActionIdentifier)
      {
        case ActionsIdentifier.TransformData:
          // The message of the base exception is logged, so a wrapped error shows its innermost
          // cause.
          LogManager.TransformMessage(MessageType.Error, e.Exception.GetBaseException().Message, e.Exception);
          break;
        case ActionsIdentifier.DataProviderSelectData:
          l_message = "Výběr dat selhal: ";
          if (e.Exception != null)
            l_message += " " + e.Exception.Message;
          LogManager.DataProviderMessage(MessageType.Error, l_message, e.Exception);
          break;
        case ActionsIdentifier.DataProviderUpdateData:
          l_message = "Aktualizace dat selhala";
          if (e.Exception != null)
            l_message += ": " + e.Exception.Message;
          LogManager.DataProviderMessage(MessageType.Error, l_message, e.Exception);
          break;
      }
      // Every failure finishes the log as Failed, including action kinds that the switch does not
      // handle.
      LogManager.Finish(States.Failed, e.ExchangeEntites);
    }
  }
}
