/*
 * Round-trips ConfigManager settings through a saved file and checks how missing sections and
 * values read. It also checks that section and value names match regardless of case, and that
 * WarehouseInfo keeps its equality after binary serialization. Each test instance gets its own
 * temporary folder, made in the constructor and deleted with its contents in Dispose, so files
 * saved by different tests never meet.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Quaretix.InShop.Misc.Configuration;
using Xunit;

namespace InShop.Tests.Config
{
	public class ConfigManagerTests : IDisposable
	{
		/// <summary>
		/// The "N" format gives the GUID as 32 hex digits without dashes, so the folder name is
		/// unique per test instance.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "cfgtest_" + Guid.NewGuid().ToString("N"));

		public ConfigManagerTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		[Fact]
		public void WrittenConfig_SavedAndLoaded_GivesValuesSectionsAndEncryptedValueBack()
		{
			string file = Path.Combine(dir, "config.xml");
			ConfigManager cfg = new ConfigManager();
			cfg.WriteValue("Shop.Directories", "Modules", "Modules");
			cfg.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "CS", "Server=%SQLSERVER%;Pwd=%PWD%");
			cfg.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "PWD", "tajne heslo", true);
			cfg.SaveConfig(file);

			Assert.DoesNotContain("tajne heslo", File.ReadAllText(file));

			ConfigManager loaded = new ConfigManager();
			loaded.LoadConfig(file);
			Assert.Equal("Modules", loaded.ReadValue("Shop.Directories", "Modules"));
			Assert.Equal("tajne heslo", loaded.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "PWD"));
			Assert.True(loaded.SectionExists("Shop.DatabaseLayer.ConnectionString.0"));
			Assert.True(loaded.ValueExists("Shop.DatabaseLayer.ConnectionString.0", "CS"));
			Assert.False(loaded.SectionExists("Shop.Connection.0"));

			// ReadValues returns every value of one section keyed by its name, with the encrypted
			// one already given back as plain text.
			Hashtable values = loaded.ReadValues("Shop.DatabaseLayer.ConnectionString.0");
			Assert.Equal(2, values.Count);
			Assert.Equal("tajne heslo", values["PWD"]);
			Assert.Equal("Server=%SQLSERVER%;Pwd=%PWD%", values["CS"]);
		}

		[Fact]
		public void MissingValues_ReadAsNull_OrEmptyForOptionalSettings_AndShopDomainComesFromConnectionSection()
		{
			ConfigManager cfg = new ConfigManager();
			cfg.WriteValue("Shop.Connection.1", "WWWAddress", "www.example.test", true);

			// A section or value never written reads as null, and ReadValues on an absent section
			// gives null rather than an empty table.
			Assert.Null(cfg.ReadValue("Shop.Cache", "MemoryCacheCapacity"));
			Assert.Null(cfg.ReadValue("Shop.Connection.1", "FtpUser"));
			Assert.Null(cfg.ReadValues("Shop.Cache"));
			// Built with true, the manager answers an unwritten setting with an empty string
			// instead of null.
			Assert.Equal(string.Empty, new ConfigManager(true).ReadValue("Shop.Application", "DefaultCurrency"));

			// GetShopDomain(n) reads WWWAddress from Shop.Connection.n, so index 0, having no such
			// section, gives an empty string.
			Assert.Equal("www.example.test", cfg.GetShopDomain(1));
			Assert.Equal(string.Empty, cfg.GetShopDomain(0));
		}

		[Fact]
		public void DeletedSectionAndRewrittenValue_AreSavedThatWay()
		{
			string file = Path.Combine(dir, "config.xml");
			ConfigManager cfg = new ConfigManager();
			cfg.WriteValue("Shop.DatabaseLayer.ConnectionString.1", "UID", "sa", true);
			cfg.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "UID", "admin", true);
			// Section and value names match without regard to case, so this plain write replaces
			// the encrypted UID of section 0 rather than adding a second entry.
			cfg.WriteValue("shop.databaselayer.connectionstring.0", "uid", "user");
			cfg.DeleteSection("Shop.DatabaseLayer.ConnectionString.1");
			cfg.SaveConfig(file);

			ConfigManager loaded = new ConfigManager();
			loaded.LoadConfig(file);
			Assert.False(loaded.SectionExists("Shop.DatabaseLayer.ConnectionString.1"));
			Assert.Equal("user", loaded.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "UID"));
			// Written without the encryption flag, the value is stored readable and quoted in the
			// file.
			Assert.Contains("\"user\"", File.ReadAllText(file));
		}

		[Fact]
		public void WarehouseInfo_SentAcrossSerialization_EqualsSameWarehouseOnly()
		{
			WarehouseInfo current = new WarehouseInfo(2, "SERVER\\SQL", "InShop", "Obchod");
			WarehouseInfo received;
			using (MemoryStream ms = new MemoryStream())
			{
				new BinaryFormatter().Serialize(ms, current);
				ms.Position = 0;
				// A fresh formatter deserializes the stream, so the equality checked below rests
				// on the serialized fields and not on reference identity.
				received = (WarehouseInfo)new BinaryFormatter().Deserialize(ms);
			}

			Assert.True(received.Equals(current));
			Assert.Equal(current.GetHashCode(), received.GetHashCode());
			// Changing only the first or only the third constructor argument is enough to break
			// equality.
			Assert.False(new WarehouseInfo(3, "SERVER\\SQL", "InShop", "Obchod").Equals(current));
			Assert.False(new WarehouseInfo(2, "SERVER\\SQL", "Jina", "Obchod").Equals(current));
		}
	}
}
