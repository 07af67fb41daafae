/*
 * Provides a process data provider in which no data moves: Select and Update each raise their
 * completion event at once with States.Success, both result analysers return Success, and
 * CheckFiles accepts any method and any file list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.MoneyS5Connectors
{
    class MoneyS5DataProvider : ProcessDataProvider
    {
        public MoneyS5DataProvider(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
        }

        public override void Select(Channel channel)
        {
            States state = States.Success;

            // The channel is not read, and the event always carries Success.
            OnSelectCompleted(new EventArgs<States>(state));
        }

        public override void Update(Channel channel)
        {
            States state = States.Success;

            // The channel is not read here either, so an update never reports a failure state.
            OnUpdateCompleted(new EventArgs<States>(state));
        }

        protected override States AnalyzeSelectResult(Channel channel)
        {
            return States.Success;
        }

        protected override States AnalyzeUpdateResult(Channel channel)
        {
            States state = States.Success;
            
            return state;
        }

        /// <summary>
        /// Returns true without looking at the method or the files.
        /// </summary>
        protected override bool CheckFiles(ProcessDataProvider.CheckFilesMethod method, IEnumerable<string> files)
        {
            return true;
        }

    }
}
