/*
 * Runs a data connector end to end on a temporary copy of the Data folder. It loads and saves a
 * configuration whose relation table lives in its own file, and it runs an import whose program
 * copies the export file into the source folder. The import transforms that file with the XSL
 * extension and writes a protocol with backups of the files it used. The constructor gives each
 * test its own folder and fills in the %DIR% placeholders, and Dispose deletes the folder.
 * RunImport hooks the static LogManager.LogFinish event around ExecuteImport, and the LogManager
 * collection keeps such tests from running at the same time.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;
using Xunit;

namespace InShop.Tests.DataConnectors
{
	/// <summary>
	/// A connector over the library's own process provider: the "accounting program" started from
	/// Binding.Address is /bin/cp, which copies the export file into the source folder, as the
	/// accounting programs write their export files there.
	/// </summary>
	public class FileConnector : DataConnector
	{
		public FileConnector(string configurationPath) : base(configurationPath, null, null) { }

		protected override DataProvider GetDataProvider()
		{
			// The provider gets the connector's relation database, so relations created during the
			// transform end up in the configuration that is saved after the run.
			return new FileProvider(Configuration, GetRelationDatabase());
		}

		/// <summary>
		/// Adds no members: all of its behaviour comes from ProcessDataProvider.
		/// </summary>
		class FileProvider : ProcessDataProvider
		{
			public FileProvider(Configuration configuration, IRelationDatabase relationDatabase) : base(configuration, relationDatabase) { }
		}
	}

	/// <summary>A connector whose mapped entity property is not a Mode.</summary>
	public class BadMapperConnector : FileConnector
	{
		public BadMapperConnector(string configurationPath) : base(configurationPath) { }

		/// <summary>
		/// The mapper attribute ties this property to the ImportProduct entity, but the property is
		/// a string, not a Mode, so ExecuteImport refuses the connector.
		/// </summary>
		[ExchangeEntityMapper("ImportProduct")]
		public string Products { get; set; }
	}

	[Collection("LogManager")]
	public class DataConnectorTests : IDisposable
	{
		/// <summary>
		/// CodeBase is a URI, so it is turned into a local path before the Data folder beside the
		/// assembly is found.
		/// </summary>
		static readonly string DataDir = Path.Combine(Path.GetDirectoryName(new Uri(typeof(DataConnectorTests).Assembly.CodeBase).LocalPath), "Data");
		private readonly string dir = Path.Combine(Path.GetTempPath(), "dctest_" + Guid.NewGuid().ToString("N"));
		private readonly string configPath;

		public DataConnectorTests()
		{
			Directory.CreateDirectory(Path.Combine(dir, "source"));
			Directory.CreateDirectory(Path.Combine(dir, "target"));
			// Each data file is rewritten with %DIR% replaced by this test's folder, so the paths
			// in the configuration point into its source and target folders.
			foreach (string file in Directory.GetFiles(DataDir))
				File.WriteAllText(Path.Combine(dir, Path.GetFileName(file)), File.ReadAllText(file).Replace("%DIR%", dir));
			configPath = Path.Combine(dir, "Test.config.xml");
		}

		public void Dispose()
		{
			// The delete is recursive, so the source and target folders and everything written
			// into them go too.
			Directory.Delete(dir, true);
		}

		LogManagerEventArgs RunImport(DataConnector connector)
		{
			LogManagerEventArgs finished = null;
			// The handler keeps the finish event raised during the import; if it stays null,
			// ExecuteImport returned without finishing its protocol.
			LogManager.LogManagerEventHandler handler = e => finished = e;
			LogManager.LogFinish += handler;
			try
			{
				connector.ExecuteImport();
			}
			finally
			{
				// Unhooked in finally because LogFinish is static: a handler left attached would
				// keep catching the finish events of later tests.
				LogManager.LogFinish -= handler;
			}
			Assert.NotNull(finished);
			return finished;
		}

		[Fact]
		public void ConfigurationLoadsAndSavesWithItsStandalonePart()
		{
			Configuration config = ConfigurationManager.Load(configPath);

			Assert.Equal(configPath, config.Path);
			ExchangeEntity products = config.Channels.Import.GetExchangeEntity("ImportProduct");
			Assert.Equal("products.xsl", ((Quaretix.InShop.DataConnectors.DataTransformLayer.Transform)products.Transfers[0]).Routes[0].StylesheetFile);
			Assert.Equal(2, products.Exchange.Parameters.Count);
			Assert.Equal(Mode.OnlyChange, products.Exchange.Parameters[1].Mode);
			Assert.Equal("CZK", config.PreferenceWraper.ExternalHomeCurrency);
			Assert.IsType<DefaultMapping>(config.PaymentTypesMapping[1]);
			// the relation table comes from its own file
			Assert.Equal("shop-1", config.DefaultRelationDatabase.GetRecordByExternalID("A1", "Products").InShopID);

			// Adds a relation that, after saving, must appear only in the relations file beside
			// the copy.
			config.DefaultRelationDatabase.Insert("shop-2", "B2", "Products");
			config.PreferenceWraper.ExternalHomeCurrency = "EUR";
			string copy = Path.Combine(dir, "target", "Copy.config.xml");
			// Saving to another path also writes the standalone relation part into that folder,
			// under the part's own file name.
			ConfigurationManager.Save(config, copy);

			// the standalone part is written beside the copy and left out of the main file
			Assert.DoesNotContain("B2", File.ReadAllText(copy));
			Assert.Contains("B2", File.ReadAllText(Path.Combine(dir, "target", "Test.relations.xml")));
			Assert.NotNull(config.DefaultRelationDatabase);

			// Loading the copy reads the relation part from target, so B2 can only come from the
			// file that Save wrote.
			Configuration reloaded = ConfigurationManager.Load(copy);
			Assert.Equal("shop-2", reloaded.DefaultRelationDatabase.GetRecordByExternalID("B2", "Products").InShopID);
			Assert.Equal("EUR", reloaded.PreferenceWraper.ExternalHomeCurrency);
			Assert.Equal("Quaretix.InShop.DataConnectors.DataExchangeLayer.DataConnectorXslExtension, Quaretix.InShop.DataConnectors",
				reloaded.Runtime.TransformConfiguration.XslExtensionTypes.Single().Type);
		}

		[Fact]
		public void ConfigurationErrorsNameTheirCause()
		{
			string missing = Path.Combine(dir, "Missing.config.xml");
			// A missing file is wrapped in DataConnectorConfigurationException, and its message
			// contains the full path.
			var ex = Assert.Throws<DataConnectorConfigurationException>(() => ConfigurationManager.Load(missing));
			Assert.Contains(missing, ex.Message);

			// a part marked StandaloneDisable can't be moved to its own file
			File.WriteAllText(configPath, File.ReadAllText(configPath).Replace("PropertyPath=\"DefaultRelationDatabase\"", "PropertyPath=\"StandaloneConfigurations\""));
			var disabled = Assert.Throws<StandaloneDisableException>(() => ConfigurationManager.Load(configPath));
			Assert.Contains("StandaloneConfigurations", disabled.Message);
		}

		[Fact]
		public void ImportRunsTheProgramTransformsWithTheExtensionAndWritesTheProtocol()
		{
			FileConnector connector = new FileConnector(configPath);
			// Only ImportProduct is set, so the customers entity keeps None and is skipped, as
			// checked below.
			connector.ImportProduct = Mode.All;

			LogManagerEventArgs finished = RunImport(connector);

			// the export file was fetched by the program under the path of the entity's mode
			Assert.True(File.Exists(Path.Combine(dir, "source", "products.xml")));
			// No file appears for the other mode, so only the path configured for All was used.
			Assert.False(File.Exists(Path.Combine(dir, "source", "changes.xml")));

			XmlDocument target = new XmlDocument();
			target.Load(Path.Combine(dir, "target", "products.out.xml"));
			Assert.Equal("all", target.DocumentElement.GetAttribute("Mode"));
			Assert.Equal("CZK", target.DocumentElement.GetAttribute("Currency"));
			// A1 already has the relation shop-1 and B2 has none, so between them the two records
			// cover both a lookup and the creation of a new shop id.
			XmlElement first = (XmlElement)target.SelectSingleNode("/EXCHANGE/PRODUCT[@EXTERNALID='A1']");
			XmlElement second = (XmlElement)target.SelectSingleNode("/EXCHANGE/PRODUCT[@EXTERNALID='B2']");
			Assert.Equal("shop-1", first.GetAttribute("ID"));
			Assert.Equal("CASH", first.GetAttribute("PAYMENT"));
			Assert.Equal("TRANSFER", second.GetAttribute("PAYMENT"));
			// The id created for B2 during the transform must appear again in the saved relation
			// table and in a protocol message.
			string newId = second.GetAttribute("ID");
			Assert.False(string.IsNullOrEmpty(newId));
			// the entity left at None was not run
			Assert.False(File.Exists(Path.Combine(dir, "target", "customers.out.xml")));

			// the completed run saved the configuration, with the new relation, into its files
			Configuration saved = ConfigurationManager.Load(configPath);
			Assert.Equal(newId, saved.DefaultRelationDatabase.GetRecordByExternalID("B2", "Products").InShopID);

			// the protocol and the backups of the transform's files
			Assert.Equal(States.Success, finished.CompleteState);
			// LogProtocolPath is the LogProtocol file name inside the run's own log folder.
			Assert.Equal(Path.Combine(finished.LogFolder, LogManager.LogProtocol), finished.LogProtocolPath);
			// The backups are sorted by kind: SourceFiles, StyleSheet, TargetFiles, and
			// Miscellaneously for the configuration.
			Assert.True(File.Exists(Path.Combine(finished.LogFolder, "SourceFiles", "products.xml")));
			Assert.True(File.Exists(Path.Combine(finished.LogFolder, "StyleSheet", "products.xsl")));
			Assert.True(File.Exists(Path.Combine(finished.LogFolder, "TargetFiles", "products.out.xml")));
			Assert.True(File.Exists(Path.Combine(finished.LogFolder, "Miscellaneously", "Test.config.xml")));

			LogProtocol protocol = LogManager.Load(finished.LogProtocolPath);
			Assert.Equal(States.Success, protocol.Header.ResultState);
			Assert.Equal(Quaretix.InShop.DataConnectors.Log.Action.Import, protocol.Header.Action);
			ExchangeEntityInfo info = protocol.Header.ExchangeEntityInfos.Single();
			Assert.Equal("ImportProduct", info.Name);
			Assert.Equal(Mode.All, info.Mode);
			// The transform section logs the new relation with both the external id B2 and the new
			// shop id.
			Assert.Contains(protocol.TransformSection.SelectMany(t => t.Messages), m => m.Text.Contains("B2") && m.Text.Contains(newId));

			// the protocol viewer reads only the header
			Header header = LogProtocol.LoadHeader(finished.LogProtocolPath);
			Assert.Equal(States.Success, header.ResultState);
			Assert.Equal("ImportProduct", header.ExchangeEntityInfos.Single().Name);
		}

		[Fact]
		public void NewExternalIDReplacesTheRelationOfTheShopRecord()
		{
			Configuration config = ConfigurationManager.Load(configPath);
			// The extension works on the loaded configuration's relation database, so its changes
			// can be read back through config below.
			DataConnectorXslExtension extension = new DataConnectorXslExtension(config, config.DefaultRelationDatabase);

			// The call returns the new external id and moves shop-1 from A1 to A9, so A1 no longer
			// resolves to anything.
			Assert.Equal("A9", extension.TranslateInshopIDAsNewExternalID("shop-1", "Products", "A9"));
			Assert.Equal("shop-1", config.DefaultRelationDatabase.GetRecordByExternalID("A9", "Products").InShopID);
			Assert.Null(config.DefaultRelationDatabase.GetRecordByExternalID("A1", "Products"));
		}

		[Fact]
		public void FailedTransformEndsTheProtocolAsFailed()
		{
			// Replaces the export with a single item whose code is empty, which the transform
			// rejects with EmptyIDException.
			File.WriteAllText(Path.Combine(dir, "export.xml"), "<export><item code=\"\" pay=\"HOT\"><name>x</name></item></export>");
			FileConnector connector = new FileConnector(configPath);
			connector.ImportProduct = Mode.All;
			ExecutedFailEventArgs failure = null;
			// ExecuteFailed reports the failing step and its exception, and the protocol is still
			// finished, so RunImport returns normally.
			connector.ExecuteFailed += (s, e) => failure = e;

			LogManagerEventArgs finished = RunImport(connector);

			Assert.Equal(ActionsIdentifier.TransformData, failure.ActionIdentifier);
			// GetBaseException unwraps the chain down to the innermost exception, which is the one
			// raised during the transform.
			Assert.IsType<EmptyIDException>(failure.Exception.GetBaseException());
			LogProtocol protocol = LogManager.Load(finished.LogProtocolPath);
			Assert.Equal(States.Failed, protocol.Header.ResultState);
			// Single demands exactly one error message, the one for the record with the empty
			// code.
			Message error = protocol.TransformSection.SelectMany(t => t.Messages).Single(m => m.Type == MessageType.Error);
			Assert.Equal("Externí identifikátor logického záznamu nemůže být prázdný.", error.Text);
			Assert.True(protocol.HasErrors);
		}

		[Fact]
		public void MapperOnAPropertyOfAnotherTypeIsRefused()
		{
			BadMapperConnector connector = new BadMapperConnector(configPath);

			// The wrong property type is caught when ExecuteImport maps entities, before anything
			// runs, and the message names the property.
			var ex = Assert.Throws<ExchangeEntityMapperException>(() => connector.ExecuteImport());
			Assert.Contains("Products", ex.Message);
		}
	}
}
