using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;

namespace Quaretix.InShop.DataExchange
{
   /// <summary>
   /// Base class for every list of processing objects
   /// </summary>
   /// <typeparam name="ItemType">Type of the items in the list. ItemType must derive from ProcessingEntity class.</typeparam>
   public class ProcessingEntitiesList<ItemType> : ProcessingObject, IEnumerable<ItemType>, IEnumerable
      where ItemType : ProcessingEntity
   {
      /// <summary>
      /// The underlying items list
      /// </summary>
      protected List<ProcessingEntity> _Entities;
      public List<ProcessingEntity> Entities
      {
         get
         {
            return this._Entities;
         }
      }

      /// <summary>
      /// Represents overall results of the exchange for all entities which were managed by current instance
      /// </summary>
      protected ExchangeStatusItemsResults _ExchangeStatusResults = new ExchangeStatusItemsResults();

      /// <summary>
      /// Reference to the current ProcessingObject instance which is being run
      /// </summary>
      protected ItemType _CurrentEntity;

      /// <summary>
      /// Creates instance of the list.
      /// </summary>
      public ProcessingEntitiesList()
         : base()
      {
         this._Entities = new List<ProcessingEntity>();
      }

      /// <summary>
      /// Adds a new processing entity to the list
      /// </summary>
      /// <param name="Entity">ProcessingEntity</param>
      public void AddEntity(ProcessingEntity Entity)
      {
         this._Entities.Add(Entity);
      }

      /// <summary>
      /// Returns unique ID for new entity which could be assigned during the entity creation
      /// </summary>
      /// <returns>Unique ID for new entity</returns>
      public int GetNewID()
      {
         // The ID equals the count at the time of the call, so it is only unique if the entity is
         // added before the next call. Calling it twice without adding returns the same value.
         return _Entities.Count;
      }

      #region Cancelation

      /// <summary>
      /// Overridden to set the request to pass not only to currently processed item but also to all items which are waiting to be processed.
      /// </summary>
      protected override void SetCancelRequest()
      {
         // The base request is set first, so that Cancelling is already true when the waiting
         // entities are checked in Perform.
         base.SetCancelRequest();
         this.HandleCancelRequest();
      }

      /// <summary>
      /// Called when cancel of the processing was requested.
      /// </summary>
      protected override void HandleCancelRequest()
      {
         //Let's try to wait for current entitie to begin to run
         for (int i = 0; i < 20; i++)
         {
            // This waits at most 20 x 200 ms, about 4 seconds, for the first entity to start
            // running. It stops waiting early once one has started.
            if (this._CurrentEntity != null)
               break;
            else
               Thread.Sleep(200);
         }
         //Lets issue the cancel request for current entity if any.
         //The _CurrentItem may be null if the cancel request 
         //comes at the very beginning of the processing even before 
         //the first entity starts to run.
         if (this._CurrentEntity != null)
         {
            // Only the running entity is cancelled here. The entities still waiting are skipped by
            // the Cancelling check in Perform.
            this._CurrentEntity.Cancel();
            //report current progress value to the UI
            base.HandleCancelRequest();
         }
      }

      #endregion

      #region Run

      /// <summary>
      /// Called by overriden base.Run()
      /// </summary>
      /// <returns>See base.Run()</returns>
      protected override EntityProcessingResult Perform()
      {
         EntityProcessingResult _result;
         // If a cancel arrives before the run starts, no entity is run and the progress is still
         // reported.
         if (this.Cancelling)
         {
            base.HandleCancelRequest();
            return EntityProcessingResult.CANCELED;
         }
         else
         {
            if (this._Entities.Count > 0)
            {
               // The result starts as SUCCESS. ProcessSingleEntity can only move it to WARNING,
               // CANCELED or ERROR, and a WARNING carries on to the next entity.
               _result = EntityProcessingResult.SUCCESS;
               foreach (var _entity_all in this._Entities)
               {
                  ItemType _entity = (ItemType)_entity_all;
                  //if we were cancelled during the last step
                  //then abort the processing
                  if (this.Cancelling)
                  {
                     _result = EntityProcessingResult.CANCELED;
                     base.HandleCancelRequest();
                     break;
                  }

                  // Result is passed by ref, so an ERROR or CANCELED from one entity stops the
                  // loop right after it.
                  ProcessSingleEntity(_entity, ref _result);
                  //If result of the entity processing is 
                  //not an error or cancel then continue to the next item 
                  //in the list
                  if (    _result == EntityProcessingResult.ERROR
                       || _result == EntityProcessingResult.CANCELED)
                     break;
               }

            }
            else
               _result = EntityProcessingResult.NO_ENTITIES_TO_RUN;
            return _result;
         }
      }

      #endregion

      #region Results

      /// <summary>
      /// Overrides base.EvaluateResult() to evaluate results from exchange status for individual entities
      /// </summary>
      protected override void EvaluateResults()
      {
         //Evaluate individual entities' parts of the summary result
         foreach (ProcessingEntity _entity_all in this._Entities)
         {
            // The results are folded per category. One ERROR from any entity wins, and SUCCESS
            // only replaces DONT_KNOW.
            ComputeExchangeStatus(ref this._ExchangeStatusResults.StoreDownload, _entity_all.ExchangeStatusResults.StoreDownload);
            ComputeExchangeStatus(ref this._ExchangeStatusResults.StoreUpload, _entity_all.ExchangeStatusResults.StoreUpload);
            ComputeExchangeStatus(ref this._ExchangeStatusResults.CustomersDownload, _entity_all.ExchangeStatusResults.CustomersDownload);
            ComputeExchangeStatus(ref this._ExchangeStatusResults.CustomersUpload, _entity_all.ExchangeStatusResults.CustomersUpload);
            ComputeExchangeStatus(ref this._ExchangeStatusResults.OrdersDownload, _entity_all.ExchangeStatusResults.OrdersDownload);
            ComputeExchangeStatus(ref this._ExchangeStatusResults.OrdersUpload, _entity_all.ExchangeStatusResults.OrdersUpload);
         }
         //Let's take a little hack for the orders
         //always when the customers are successful and orders not
         if (this._ExchangeStatusResults.OrdersDownload == ExchangeStatusItemResult.SUCCESS)
         {
            // A successful order download is downgraded to the customer download result whenever
            // that result is not SUCCESS. For example, SUCCESS with ERROR gives ERROR, and SUCCESS
            // with DONT_KNOW gives DONT_KNOW.
            if (this._ExchangeStatusResults.CustomersDownload != ExchangeStatusItemResult.SUCCESS)
               this._ExchangeStatusResults.OrdersDownload = this._ExchangeStatusResults.CustomersDownload;
         }
      }

      /// <summary>
      /// Evaluates exchange status from entity status and combines it to the current.
      /// </summary>
      /// <param name="CurrentValue">Reference to the actual exchange status value.</param>
      /// <param name="NewValue">The new value to be processed.</param>
      /// <remarks>
      /// Evaluates the statuses from the incoming object and combines it with current values in the ExchangeStatus in order to get the total result.
      /// </remarks>
      private void ComputeExchangeStatus(ref ExchangeStatusItemResult CurrentValue, ExchangeStatusItemResult NewValue)
      {
         // ERROR is sticky, SUCCESS never overwrites ERROR, and DONT_KNOW leaves the value
         // unchanged. The order of the inputs therefore never changes the outcome.
         switch (NewValue)
         {
            case ExchangeStatusItemResult.SUCCESS:
               if (CurrentValue == ExchangeStatusItemResult.NOT_AFFECTED)
                  CurrentValue = ExchangeStatusItemResult.SUCCESS;
               break;
            case ExchangeStatusItemResult.ERROR:
               CurrentValue = ExchangeStatusItemResult.ERROR;
               break;
            case ExchangeStatusItemResult.NOT_AFFECTED:
               break;
         }
      }

      /// <summary>
      /// Returns the actual results for the whole list of entities which were processed.
      /// </summary>
      public ExchangeStatusItemsResults ExchangeStatusResults
      {
         get
         {
            return this._ExchangeStatusResults;
         }
      }

      #endregion


      #region Run Item(s)

      /// <summary>
      /// Processes a single entity in the list
      /// </summary>
      /// <param name="Entity">Processed entity.</param>
      /// <param name="Result">Here the result of the processing is returned.</param>
      protected void ProcessSingleEntity(ItemType Entity, ref EntityProcessingResult Result)
      {
         // Entities are only run while the result so far is SUCCESS or WARNING. Any other incoming
         // result makes this a no-op.
         switch (Result)
         {
            case EntityProcessingResult.SUCCESS:
            case EntityProcessingResult.WARNING:
               Entity.Started += new EventHandler(Entity_Started);
               Entity.Finished += new EventHandler(Entity_Finished);
               Entity.Progress += new EventHandler<ProcessingProgress_EventArgs>(Entity_Progress);
               // _CurrentEntity is set before Run so that HandleCancelRequest and the Started and
               // Finished events can see the running entity.
               this._CurrentEntity = Entity;
               var _result = Entity.Run();
               // The handlers are detached after the run so that a later run of the same entity
               // does not report to this list twice.
               Entity.Progress -= new EventHandler<ProcessingProgress_EventArgs>(Entity_Progress);
               Entity.Finished -= new EventHandler(Entity_Finished);
               Entity.Started -= new EventHandler(Entity_Started);
               switch (_result)
               {
                  case EntityProcessingResult.SUCCESS:
                     break;
                  case EntityProcessingResult.CANCELED:
                     Result = EntityProcessingResult.CANCELED;
                     break;
                  // A WARNING downgrades the result but does not stop the loop. A SUCCESS keeps
                  // whatever result came in, which may already be WARNING.
                  case EntityProcessingResult.WARNING:
                     Result = EntityProcessingResult.WARNING;
                     break;
                  // Any result other than SUCCESS, CANCELED or WARNING is treated as ERROR.
                  default:
                     Result = EntityProcessingResult.ERROR;
                     break;
               }
               break;
         }
      }

      #endregion Run Item(s)

      #region Events

      /// <summary>
      /// Occurs when an item from the list is started
      /// </summary>
      public event EventHandler<EntityEvent_EventArgs<ItemType>> EntityStarted;
      /// <summary>
      /// Occurs when an item from the list is finished
      /// </summary>
      public event EventHandler<EntityEvent_EventArgs<ItemType>> EntityFinished;

      /// <summary>
      /// Called every time an item from the list is updating its progress.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void Entity_Progress(object sender, ProcessingProgress_EventArgs e)
      {
         // Progress is recomputed over all entities, not only the one that sent the event.
         this.UpdateProgress(RecalculateProgress());
      }

      private void Entity_Started(object sender, EventArgs e)
      {
         this.FireEntityStarted();
      }

      private void Entity_Finished(object sender, EventArgs e)
      {
         this.FireEntityFinished();
      }

      protected void FireEntityStarted()
      {
         if (this.EntityStarted != null)
            EntityStarted(this, new EntityEvent_EventArgs<ItemType>(this._CurrentEntity));
      }

      protected void FireEntityFinished()
      {
         if (this.EntityFinished != null)
            EntityFinished(this, new EntityEvent_EventArgs<ItemType>(this._CurrentEntity));
      }

      #endregion

      #region IEnumerable Members

      public IEnumerator<ItemType> GetEnumerator()
      {
         foreach (var _entity in _Entities)
            yield return (ItemType)_entity;
      }

      #endregion

      #region IEnumerable Members

      IEnumerator IEnumerable.GetEnumerator()
      {
         return this.GetEnumerator();
      }
      #endregion


      /// <summary>
      /// Computes the overall progress from the progresses of all items in the list
      /// </summary>
      protected virtual int RecalculateProgress()
      {
         if (this._Entities != null)
         {
            if (this._Entities.Count == 0)
               return 100;
            else
            {
               double _progress_sum = 0;
               double _processors_cnt = 0;
               foreach (var _entity_all in this._Entities)
               {
                  ItemType _entity = (ItemType)_entity_all;
                  _progress_sum = _progress_sum + _entity.ProgressValue;
                  _processors_cnt++;
               }
               // This is the plain average of the entity progress values. For example, 3 entities
               // at 100, 50 and 0 give 50. The result is truncated, not rounded.
               return (int)(_progress_sum / _processors_cnt);
            }
         }
         else
         {
            return 100;
         }
      }
   }
}
