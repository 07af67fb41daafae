/*
 * Plugs Pohoda-specific behaviour into the shared DataConnector pipeline. The provider and the
 * transformator are both built from the current Configuration and the same relation database.
 * Three Mode properties marked with ExchangeEntityMapper carry the per-entity modes. Before an
 * import runs, BeforeExecuteImport decides which of two ways product levels travel, based on a
 * stored preference.
 */
using System;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;
using System.Collections.Generic;
using Quaretix.InShop.PohodaConnectors.Utils;

namespace Quaretix.InShop.PohodaConnectors
{
    public sealed class PohodaConnector : DataConnector
    {
        #region Fields

        //Prvky konfigurace 
        //Pozadavek go se vygenerujise musi shodovat označeními v MappingAttribute

        [ExchangeEntityMapper]
        public Mode ListAccountingUnit
        {
            get { return _listAccountingUnit; }
            set { _listAccountingUnit = value; }
        }
        [ExchangeEntityMapper]
        public Mode ImportCodebooks
        {
            get { return _importCodebooks; }
            set { _importCodebooks = value; }
        }
        [ExchangeEntityMapper]
        public Mode Conversion
        {
            get { return _conversion; }
            set { _conversion = value; }
        }
        Mode _listAccountingUnit;
        Mode _conversion;
        Mode _importCodebooks;
        #endregion Fields


        #region Constructors

        public PohodaConnector(String configurationPath, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configurationPath, dataStore, relationDatabase)
        {
            // Only this constructor turns on useOrderPreferenceLastChangeDate; the constructor
            // that takes a Configuration object leaves it unchanged.
            useOrderPreferenceLastChangeDate = true;
        }

        public PohodaConnector(Configuration configuration, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configuration, dataStore, relationDatabase)
        {
        }

        #endregion Constructors

        #region Methods

        protected override DataProvider GetDataProvider()
        {
            // Each call creates a new provider, so provider state is not carried between calls; it
            // shares the relation database returned by GetRelationDatabase.
            return new PohodaDataProvider(Configuration, GetRelationDatabase());
        }

        protected override IRelationDatabase GetRelationDatabase()
        {
            // Both GetDataProvider and GetDataTransformator go through this method, so they use
            // the same relation database instance.
            return relationDatabase;
        }

        protected override DataConnectorTransformator GetDataTransformator()
        {
            return new PohodaDataTransformator(Configuration, GetRelationDatabase());
        }

        protected override void BeforeExecuteImport(IEnumerable<ExchangeEntity> items)
        {
            PohodaPreferenceWraper preferenceWraper = Configuration.GetPreferenceWraper<PohodaPreferenceWraper>();
            foreach (ExchangeEntity item in items)
            {
                // Only one levels path is enabled for ImportProduct: if UseStorageTreeAsLevels is
                // true, the Levels route inside the Product transfer is on and the separate Levels
                // transfer is off, otherwise the reverse. The entity must contain transfers with
                // IDs Product and Levels that are Transform objects, or the cast or the member
                // access throws.
                if (item.Name == "ImportProduct")
                {
                    ((Transform)item.GetTransferByID("Product")).GetRouteByID("Levels").IsEnable = preferenceWraper.UseStorageTreeAsLevels;
                    ((Transform)item.GetTransferByID("Levels")).IsEnable = !preferenceWraper.UseStorageTreeAsLevels;
                }
            }
        }

        #endregion Methods
    }
}
