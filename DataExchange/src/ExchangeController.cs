using System;
using System.Threading;
using System.Windows.Forms;

using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.DataExchange
{
  /// <summary>
  /// <title>Řadič</title>
  /// <description>
  /// Řadič importu a exportu (bez gui). Asynchronní spouštění, dynamické vyvolávání událostí, ošetřuje výjimky a chybové stavy 
  /// </description>
  /// </summary>
  /// <remarks>Nyní event: ActionListCreated - nedispatchujeme, slouží pouze (a jen) k nastavení vnějšími objekty (dialogy)</remarks>
  public class ExchangeController 
  {
    #region ... Public Events ...

    /// <summary>
    /// Nastala výjimka
    /// </summary>
    public event EventHandler<Exception_EventArgs>                            Exception;

    /// <summary>
    /// Seznam akcí vytvořen
    /// </summary>
    public event EventHandler<ExchangeManager.ActionListCreated_EventArgs>    ActionListCreated;

    /// <summary>
    /// Začal export
    /// </summary>
    public event EventHandler                                                 ExchangeStarted;

    /// <summary>
    /// Konec exportu 
    /// </summary>
    public event EventHandler                                                 ExchangeFinished;

    /// <summary>
    /// Událost se vyvolá pokaždé když je spuštěna akce (krok nebo podkrok)
    /// </summary>
    public event EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>>     ActionStarted;

    /// <summary>
    /// Událost se vyvolá pokaždé když je skončena akce (krok nebo podkrok)
    /// </summary>
    public event EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>>     ActionFinished;

    /// <summary>
    /// Událost se vyvolá některými akcemi jako update.
    /// </summary>
    /// <see cref="ExecutorRunParams"/>
    public event EventHandler<ProcessingProgress_EventArgs>                   Progress;
    #endregion

    #region ... Private Fields ...
    /// <summary>
    /// Import/export manager 
    /// </summary>
    private ExchangeManager                       _ExchangeManager;

    /// <summary>
    /// Vlastní vlákno API objektů 
    /// </summary>
    private Thread                                ExecutingThread;

    /// <summary>
    /// Objekt objekt, nad kterým se vyvolávají události - ten předáme v konstruktoru, protože si nechceme alokovat nový objekt
    /// (je jedno který) - jediný rozumný je control - dle MSDN je metoda Invoke thread safe, takže pokud voláme s nullovým
    /// handlem, nemělo by se co stát.  
    /// </summary>
    private Control                               _Invoker;

    /// <summary>
    /// Výsledek operace vyvolané v _vedlejším_ vlákně. Stav EntityProcessingResult.NA implicitně, pokud je něco spuštěno, vždy 
    /// je některý jiný než toto.
    /// </summary>
    private EntityProcessingResult                _Result;

    /// <summary>
    /// Parametry zpracování [jednotlivé executory 'kopírují' konkrétní]
    /// </summary>
    private ExchangeParams                        _Params;

    /// <summary>
    /// Probíhá zpracování? 
    /// </summary>
    private bool                                  _Running;

    /// <summary>
    /// Nastala nezachycena vyjimka 
    /// </summary>
    private bool                                  _ExceptionOccured;
    #endregion

    #region ... Constructors ...

    /// <summary>
    /// Konstruktor
    /// </summary>
    public ExchangeController(ExchangeParams Params, DataExchangeSettings Settings, ExchangeFileNames FileNames,
      ExecutorsManager ExecutorsManager, Control Invoker)
    {
      //uložení objektu pro invokování + parametrů 
      _Invoker = Invoker;
      _Params = Params;

      //vytvoření a uložení exchange manageru + registrace událostí
      _ExchangeManager = new ExchangeManager(Params, Settings, FileNames, ExecutorsManager); 
      _ExchangeManager.Exception += new EventHandler<Exception_EventArgs>(Handle_Exception);
      _ExchangeManager.ActionListCreated += new EventHandler<ExchangeManager.ActionListCreated_EventArgs>(HandleActionListCreated);
      _ExchangeManager.Started += new EventHandler(HandleExchangeStarted);
      _ExchangeManager.Finished += new EventHandler(HandleExchangeFinished);
      _ExchangeManager.ActionStarted += new EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>>(Handle_ActionStarted);
      _ExchangeManager.ActionFinished += new EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>>(Handle_ActionFinished);
      _ExchangeManager.Progress += new EventHandler<ProcessingProgress_EventArgs>(Handle_Progress);

      //hodnoty počátečních parametrů
      _Result = EntityProcessingResult.NA; //výsledek dosud nebyl zjištěn
    }
    #endregion

    /// <summary>
    /// Vytvoří a spustí vedlejší vlákno které provede import/export 
    /// </summary>
    public void RunAsynchronously()
    {
      // This starts only once: a manager that is already running or finished is not started again.
      // If a cancel arrived before start, nothing runs.
      if (_ExchangeManager.State == ProcessingState.NOT_STARTED)
      {
        if (!Cancelling)
        {
          // _Running is set before the thread starts, so a Cancel that arrives meanwhile sees
          // Running as true and forwards the cancel.
          _Running = true; //before it really starts
          ExecutingThread = new Thread(_ExchangeManager.RunWithoutResult);
          ExecutingThread.Start();

          //počkáme, až manager skutečně běží, a pokud byl mezitím požadován cancel, předáme ho
          _ExchangeManager.RunningSignal.WaitOne();
          if (Cancelling)
            _ExchangeManager.Cancel(); //za běhu! 
        }
      }
    }

    /// <summary>
    /// Zastaví import/export
    /// </summary>
    public void Cancel()
    {
      // The lock makes the cancel request happen once. Later calls do nothing, even if the first
      // call came before the run started.
      lock (CancelSyncObj)
      {
        if (!_Cancelling)
        {
          _Cancelling = true; //pouzije se pokud import ještě nezačal
          // When the process is not running yet, only the flag is stored. RunAsynchronously then
          // either skips the start or forwards the cancel.
          if (Running)
            _ExchangeManager.Cancel(); //za běhu! 
        }
      }
    } 

    /// <summary>
    /// Objekt pro thread safe operace nad Cancellingem 
    /// </summary>
    private object CancelSyncObj = new object();

    /// <summary>
    /// Internal variable: používá se v RunAsyncWorker (aby mohl probublat) 
    /// </summary>
    private bool _Cancelling = false;

    /// <summary>
    /// Stop procesu
    /// </summary>
    public bool Cancelling
    {
      get
      {
        lock (CancelSyncObj)
        {
          return _Cancelling;
        }
      }
      set
      {
        lock (CancelSyncObj)
        {
          _Cancelling = value;
        }
      }
    }

    /// <summary>
    /// Thread safe objekt pro <see cref="Running"/>
    /// </summary>
    private object RunningSyncObj = new object();

    /// <summary>
    /// Běží? (thread safe) 
    /// </summary>
    public bool Running
    {
      get
      {
        lock (RunningSyncObj)
        {
          return _Running;
        }
      }
      set
      {
        lock (RunningSyncObj)
        {
          _Running = value;
        }
      }
    }

    /// <summary>
    /// Vyhodností
    /// </summary>
    public EntityProcessingResult Result
    {
      get { return _Result; }
    }

    /// <summary>
    /// Parametry zpracování
    /// </summary>
    public ExchangeParams Params
    {
      get { return _Params; }
    }

    /// <summary>
    /// Jméno souboru protokolu
    /// </summary>
    public string ProtocolFileName
    {
      get { return _ExchangeManager.ProtocolFileName; }
    }

    #region ... Bublání eventů ...

    /// <summary>
    /// Posílá seznam akcí protistraně v GUI vláknu (invoke) [nedispatchuje se, pouze ho protistrana používá sama] 
    /// </summary>
    protected void HandleActionListCreated(object Sender, ExchangeManager.ActionListCreated_EventArgs Args)
    {
      ForwardEventInvoked(ActionListCreated, Sender, Args);
    }

    /// <summary>
    /// Posíla informaci o progress
    /// </summary>
    private void Handle_Progress(object Sender, ProcessingProgress_EventArgs Args)
    {
      ForwardEventInvoked(Progress, Sender, Args);
    }

    /// <summary>
    /// Začala exportní sekce (v GUI vláknu) 
    /// </summary>
    protected void HandleExchangeStarted(object Sender, EventArgs Args)
    {
      ForwardEventInvoked(ExchangeStarted, Sender, Args);
    }

    /// <summary>
    /// Konec exportu 
    /// </summary>
    protected void HandleExchangeFinished(object Sender, EventArgs Args)
    {
      // This runs on the worker thread and sets _Running directly, bypassing the Running lock.
      _Running = false;
      // An exception reported earlier forces ERROR, whatever result the manager reports.
      if (_ExceptionOccured)
      {
        _Result = EntityProcessingResult.ERROR;
      }
      else
      {
        _Result = _ExchangeManager.Result;
      }
      ForwardEventInvoked(ExchangeFinished, Sender, Args);
    }

    /// <summary>
    /// Probublání začátku akcí importu/exportu (v GUI vláknu) 
    /// </summary>
    private void Handle_ActionStarted(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
    {
      ForwardEventInvoked(ActionStarted, sender, e);
    }

    /// <summary>
    /// Konec akce: může se jednat o krok, nebo o import/export (v GUI vláknu) 
    /// </summary>
    private void Handle_ActionFinished(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
    {
      ForwardEventInvoked(ActionFinished, sender, e);
    }

    /// <summary>
    /// Vlastní handler exceptionu:
    /// </summary>
    private void Handle_Exception(object sender, Exception_EventArgs e)
    {
      // The flag keeps ERROR in place when Finished fires later.
      _ExceptionOccured = true;
      _Result = EntityProcessingResult.ERROR;
      _Running = false;
      ForwardEventInvoked(Exception, sender, e);
    }

    /// <summary>
    /// Dynamicky vyvolá event v GUI threadu
    /// </summary>
    /// <param name="Handler">Událost k vyvolání</param>
    /// <param name="Sender">Odesilatel události: default pro volání</param>
    /// <param name="Args">Argumenty: default pro volání</param>
    protected void ForwardEventInvoked(Delegate Handler, object Sender, EventArgs Args)
    {
      if (Handler != null)
      {
        try
        {
          // Without an invoker, handlers run on the thread that raised the event, which can be the
          // worker thread.
          if (_Invoker == null) //aniž by control byl požadován 
          {
            Handler.DynamicInvoke(Sender, Args);
          }
          else //control požadován
          {
            // Invoke blocks the worker until the interface thread has run the handler.
            if (_Invoker.InvokeRequired) //jsme v jiném threadu - voláme přes invoke
            {
              _Invoker.Invoke(Handler, new object[] { Sender, Args });
            }
            else //jsme ve správném threadu - voláme přímo 
            {
              Handler.DynamicInvoke(Sender, Args);
            }
          }
        }
        catch (Exception)
        {
          //chyby vyvolání handlerů se ignorují
        }

      }

    }
    #endregion
  }
}
