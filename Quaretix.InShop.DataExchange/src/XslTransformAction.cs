/*
 * Runs the XSL transformations configured in the user data as one exchange action, with one
 * progress step per transformation. Load sets the step count and builds Table, which describes
 * each transformation with a new Guid. ProcessAction passes the directories to an
 * XslTransformWorker. The worker's before and after events are turned into this action's Next and
 * RunFinishSubAction calls, and its messages and any abort error are copied back into the action.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.DataExchange
{
    internal class XslTransformAction : BaseExchangeAction
    {
        List<MainExchanger.ObjectTable> _Table;
        public List<MainExchanger.ObjectTable> Table
        {
            get
            {
                // Reading Table before loading runs the whole Load, including base.Load, not only
                // the table creation.
                if (_Table == null)
                    Load();
                return _Table;
            }
        }

        private UserData _UserData = null;
        ExchangeConfig _ExchCfg = null;

        public XslTransformAction(UserData UserData)
        {
            _UserData = UserData;
        }
        protected override void Load()
        {
            // One progress step per configured transformation, matching the before and after event
            // pairs the worker raises.
            _Count = _UserData.XslTransformations.Count;

            if (_Table == null)
                _Table = createObjectTable();

            base.Load();
        }
        
        private List<MainExchanger.ObjectTable> createObjectTable()
        {
            List<MainExchanger.ObjectTable> array = new List<MainExchanger.ObjectTable>(_Count);
            MainExchanger.ObjectTable objectTable;

            foreach (var settings in _UserData.XslTransformations)
            {
                objectTable = new MainExchanger.ObjectTable();
                objectTable.ConfigName = settings.Name;
                objectTable.Description = settings.Description;
                // A new Guid is assigned each time the table is built, so the identifiers are not
                // stable across loads.
                objectTable.guid = Guid.NewGuid();

                array.Add(objectTable);
            }

            return array;
        }

        protected override EnumFinishState ProcessAction()
        {
            XslTransformWorker worker = new XslTransformWorker();
            try
            {
                worker.BeforeTransformation += new BeforeTransformationDelegate(Worker_BeforeTransformation);
                worker.AfterTransformation += new AfterTransformationDelegate(Worker_AfterTransformation);


                worker.AllowLongPathNames = _UserData.AllowLongPathNames;
                worker.XslInputDir = _UserData.XslInputDir;
                worker.XslTransformationTemplatesDir = _UserData.XslTransformationTemplatesDir;
                worker.XslOutputDir = _UserData.XslOutputDir;

                EnumFinishState state = worker.ProcessTransformations(_UserData.XslTransformations);
                // The worker's error is copied only on ABORT; other states leave Error unchanged.
                if (state == EnumFinishState.ABORT)
                    Error = worker.Error;

                foreach (var item in worker.Messages)
                    Notes.Add(item);

                return state;
            }
            finally
            {
                // Removing with new delegate instances works because delegates compare equal when
                // they share the same target and method; this detaches the handlers even when
                // processing throws.
                worker.BeforeTransformation -= new BeforeTransformationDelegate(Worker_BeforeTransformation);
                worker.AfterTransformation -= new AfterTransformationDelegate(Worker_AfterTransformation);
            }
        }

        private void Worker_BeforeTransformation(object sender, BeforeTransformationEventArgs args)
        {
            // The worker's cancel flag is passed by reference, so a cancel requested through Next
            // reaches the worker through args.Cancel.
            Next(args.TransformationName, 50, out args.Cancel, EnumFinishState.SUCCESS);
        }
        private void Worker_AfterTransformation(object sender, AfterTransformationEventArgs args)
        {
            RunFinishSubAction(args.State);
        }
    }
}
