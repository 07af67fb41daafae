/*
 * Sets up the XSL transformation stage for MoneyS5Connector: the constructor registers a
 * MoneyS5XslExtension built from the same configuration, relation database and connector, so that
 * stylesheets run by the base transformator can call into it.
 */
using System;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Relations;

using Quaretix.InShop.DataConnectors.DataTransformLayer;

namespace Quaretix.InShop.MoneyS5Connectors
{
    class MoneyS5DataTransformator : DataConnectorTransformator
    {
        public MoneyS5DataTransformator(Configuration configuration, IRelationDatabase relationDatabase, MoneyS5Connector connector)
            : base(configuration, relationDatabase)
        {
            XslExtensions.Add(new XslExtensionItem(new MoneyS5XslExtension(configuration,relationDatabase,connector)));
        }

        protected override string GetSourceDataFile(string path, string file)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }
}
