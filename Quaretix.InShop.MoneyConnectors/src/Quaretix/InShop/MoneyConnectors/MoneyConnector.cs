/*
 * Wires Money-specific provider and transformator objects into the DataConnector base, building
 * both from the shared Configuration and the same relation database. Before an import it tries to
 * clear the import source file location and then backs up a file named by the import binding's
 * metadata. Before an export it only backs up the export binding's file.
 */
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.Utils;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Log;

namespace Quaretix.InShop.MoneyConnectors
{
  public sealed class MoneyConnector : DataConnector
  {
    private Mode _conversion;

    public MoneyConnector(string configurationPath, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
      : base(configurationPath, dataStore, relationDatabase)
    { }

    public MoneyConnector(Configuration configuration, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
      : base(configuration, dataStore, relationDatabase)
    { }

    [ExchangeEntityMapper]
    public Mode Conversion
    {
      get { return _conversion; }
      set { _conversion = value; }
    }

    protected override DataProvider GetDataProvider()
    {
      return new MoneyDataProvider(Configuration, GetRelationDatabase());
    }

    /// <summary>
    /// Returns the inherited relationDatabase field, so the provider and transformator built above
    /// both receive this one instance.
    /// </summary>
    protected override IRelationDatabase GetRelationDatabase()
    {
      return relationDatabase;
    }

    protected override DataConnectorTransformator GetDataTransformator()
    {
      return new MoneyDataTransformator(Configuration, GetRelationDatabase());
    }

    protected override void BeforeExecuteImport(IEnumerable<ExchangeEntity> items)
    {
      // Clearing runs before the backup here; the export hook below performs only the backup.
      Configuration.Channels.Import.Locations.SourceFileLocation.TryClear();
      LogManager.BackupFile(BackupFolder.Miscellaneously, Configuration.Channels.Import.Binding.GetMetadata(MetadataTypes.Uknow).Value);
    }

    protected override void BeforeExecuteExport(IEnumerable<ExchangeEntity> items)
    {
      LogManager.BackupFile(BackupFolder.Miscellaneously, Configuration.Channels.Export.Binding.GetMetadata(MetadataTypes.Uknow).Value);
    }
  }
}
