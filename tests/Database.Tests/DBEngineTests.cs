/*
 * Builds a scratch database with one Item table and two procedures, then checks the database
 * engine's calls against it: non-queries, scalars, readers, datasets, stored procedures with
 * output and return values, transactions and server errors. The fixture's constructor runs once
 * before the class's tests and rebuilds the table each time, so rows from earlier runs are gone.
 * Within a run every test tags its rows with a fresh unique name and only queries rows with that
 * name, so the tests don't read each other's data. Each test opens its own engine and disposes it
 * at the end.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.DatabaseLayer;
using Xunit;

namespace InShop.Tests.Database
{
	/// <summary>
	/// The test database with its table and procedures, made once for the class on the SQL Server
	/// stand-in that .ci/run starts (address from INSHOP_SQLSERVER, default 127.0.0.1,14330).
	/// </summary>
	public class ShopDatabase
	{
		/// <summary>
		/// The database is created only if missing and then reused; the constructor rebuilds only
		/// its objects.
		/// </summary>
		public const string DatabaseName = "InShopDatabaseTests";
		/// <summary>
		/// Read once per process; the environment variable wins over the built-in default.
		/// </summary>
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";

		/// <summary>
		/// The password parameter lets a test force a refused login by passing a wrong one; every
		/// other call uses the default.
		/// </summary>
		public static string ConnectionString(string database, string password = "InShop-Test-1")
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=" + password;
		}

		public ShopDatabase()
		{
			// Connects to master because the test database may not exist yet. The existence check
			// takes the name as a parameter, but CREATE DATABASE needs it as text because
			// identifiers can't be parameters.
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NULL CREATE DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));

			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
			{
				// Drops both procedures and the table, then recreates the table, so each class run
				// starts with an empty Item table whose identity starts again at 1. strName is
				// required, numPrice may be NULL, and the server fills datCreated and bitActive.
				db.ExecuteNonQuery(CommandType.Text,
					"IF OBJECT_ID(N'[dbo].[Item_Insert]') IS NOT NULL DROP PROCEDURE [dbo].[Item_Insert]\n" +
					"IF OBJECT_ID(N'[dbo].[Item_CountByName]') IS NOT NULL DROP PROCEDURE [dbo].[Item_CountByName]\n" +
					"IF OBJECT_ID(N'[dbo].[Item]') IS NOT NULL DROP TABLE [dbo].[Item]\n" +
					"CREATE TABLE [dbo].[Item] (\n" +
					"	[intIDItem] [int] IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Item] PRIMARY KEY,\n" +
					"	[strName] [nvarchar](100) NOT NULL,\n" +
					"	[numPrice] [money] NULL,\n" +
					"	[datCreated] [datetime] NOT NULL CONSTRAINT [DF_Item_datCreated] DEFAULT (getdate()),\n" +
					"	[bitActive] [bit] NOT NULL DEFAULT ((1))\n" +
					")");
				// CREATE PROCEDURE must open its own batch, so each procedure gets a separate call
				// after the table script. Item_Insert puts the new row's SCOPE_IDENTITY into its
				// output parameter and always returns 0.
				db.ExecuteNonQuery(CommandType.Text,
					"CREATE PROCEDURE [dbo].[Item_Insert]\n" +
					"	@strName nvarchar(100),\n" +
					"	@numPrice money,\n" +
					"	@intIDItem int OUTPUT\n" +
					"AS\n" +
					"BEGIN\n" +
					"	SET NOCOUNT ON\n" +
					"	INSERT INTO [Item] (strName, numPrice) VALUES (@strName, @numPrice)\n" +
					"	SET @intIDItem = SCOPE_IDENTITY()\n" +
					"	RETURN 0\n" +
					"END");
				// Returns the number of rows with the given name as a single value, for the test
				// that passes plain values.
				db.ExecuteNonQuery(CommandType.Text,
					"CREATE PROCEDURE [dbo].[Item_CountByName] @strName nvarchar(100) AS SELECT COUNT(*) FROM [Item] WHERE strName = @strName");
			}
		}
	}

	/// <summary>
	/// DBEngine as the programs use it: one engine per connection string, commands with SqlParameters,
	/// stored procedures by name, one transaction at a time.
	/// </summary>
	public class DBEngineTests : IClassFixture<ShopDatabase>
	{
		/// <summary>
		/// Each call builds a new engine on the test database; the caller disposes it.
		/// </summary>
		static DBEngine Engine()
		{
			return new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName));
		}

		/// <summary>
		/// Format "N" gives 32 hex digits without dashes, so the name stays well inside strName's
		/// 100 characters.
		/// </summary>
		static string UniqueName()
		{
			return "Item " + Guid.NewGuid().ToString("N");
		}

		/// <summary>
		/// Runs on the caller's engine, so inside an open transaction it sees that transaction's
		/// uncommitted rows, as the rollback test expects.
		/// </summary>
		static int Count(DBEngine db, string name)
		{
			return (int)db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM [Item] WHERE strName = @strName", new SqlParameter("@strName", name));
		}

		[Fact]
		public void NonQueryAndScalarTakeParameters()
		{
			string name = UniqueName();
			using (DBEngine db = Engine())
			{
				// ExecuteNonQuery returns the number of affected rows, so one inserted row gives
				// 1.
				int inserted = db.ExecuteNonQuery(CommandType.Text, "INSERT INTO [Item] (strName, numPrice) VALUES (@strName, @numPrice)",
					new SqlParameter("@strName", name), new SqlParameter("@numPrice", 12.5m));

				Assert.Equal(1, inserted);
				// money comes back as decimal, so 12.5m must round-trip exactly; the count of name
				// + "x" shows that the WHERE really filters on the parameter.
				Assert.Equal(12.5m, (decimal)db.ExecuteScalar(CommandType.Text, "SELECT numPrice FROM [Item] WHERE strName = @strName", new SqlParameter("@strName", name)));
				Assert.Equal(0, Count(db, name + "x"));
			}
		}

		[Fact]
		public void ReaderGivesTypedRowsInOrder()
		{
			string name = UniqueName();
			using (DBEngine db = Engine())
			{
				db.ExecuteNonQuery(CommandType.Text, "INSERT INTO [Item] (strName, numPrice, bitActive) VALUES (@strName, 30, 0), (@strName, NULL, 1), (@strName, 20, 1)",
					new SqlParameter("@strName", name));

				// Ordering by ISNULL(numPrice, 0) descending yields 30, then 20, then the NULL row
				// counted as 0, which is the order the reads below expect.
				using (SqlDataReader reader = db.ExecuteReader(CommandType.Text,
					"SELECT intIDItem, strName, numPrice, datCreated, bitActive FROM [Item] WITH (NOLOCK) WHERE strName = @strName ORDER BY ISNULL(numPrice, 0) DESC",
					new SqlParameter("@strName", name)))
				{
					Assert.True(reader.Read());
					Assert.Equal(30m, reader.GetDecimal(2));
					Assert.False(reader.GetBoolean(4));
					Assert.Equal(name, reader.GetString(1));
					Assert.True(reader.GetInt32(0) > 0);
					// datCreated comes from the server's default, so this only checks that it lies
					// within five minutes of the test machine's clock.
					Assert.True((DateTime.Now - reader.GetDateTime(3)).TotalMinutes < 5);
					Assert.True(reader.Read());
					Assert.Equal(20m, reader.GetDecimal(2));
					Assert.True(reader.Read());
					Assert.True(reader.IsDBNull(2));
					// A fourth Read returns false because exactly three rows carry the name.
					Assert.False(reader.Read());
				}
			}
		}

		[Fact]
		public void DatasetHoldsTheRowsWithTheirColumnTypes()
		{
			string name = UniqueName();
			using (DBEngine db = Engine())
			{
				db.ExecuteNonQuery(CommandType.Text, "INSERT INTO [Item] (strName, numPrice) VALUES (@strName, 5), (@strName, 15), (@strName, 25)", new SqlParameter("@strName", name));

				// Of the prices 5, 15 and 25, the filter numPrice > 5 leaves 15 and 25; TOP 2
				// ordered by price keeps both, in that order.
				DataSet ds = db.ExecuteDataset(CommandType.Text, "SELECT TOP 2 intIDItem, strName, numPrice, datCreated FROM [Item] WHERE strName = @strName AND numPrice > @numPrice ORDER BY numPrice",
					new SqlParameter("@strName", name), new SqlParameter("@numPrice", 5m));

				DataTable table = ds.Tables[0];
				Assert.Equal(2, table.Rows.Count);
				Assert.Equal(15m, table.Rows[0]["numPrice"]);
				Assert.Equal(25m, table.Rows[1]["numPrice"]);
				// The column types come from the result set: int, nvarchar and datetime map to
				// int, string and DateTime.
				Assert.Equal(typeof(int), table.Columns["intIDItem"].DataType);
				Assert.Equal(typeof(string), table.Columns["strName"].DataType);
				Assert.Equal(typeof(DateTime), table.Columns["datCreated"].DataType);
			}
		}

		[Fact]
		public void StoredProcedureReturnsItsOutputParameter()
		{
			string name = UniqueName();
			using (DBEngine db = Engine())
			{
				SqlParameter id = new SqlParameter("@intIDItem", SqlDbType.Int) { Direction = ParameterDirection.Output };
				SqlParameter returnValue = new SqlParameter("@RETURN_VALUE", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue };

				db.ExecuteNonQuery(CommandType.StoredProcedure, "Item_Insert", new SqlParameter("@strName", name), new SqlParameter("@numPrice", 9.9m), id, returnValue);

				// RETURN 0 lands in the return-value parameter. The output id must equal the
				// identity of the single row with this name.
				Assert.Equal(0, returnValue.Value);
				Assert.Equal(db.ExecuteScalar(CommandType.Text, "SELECT intIDItem FROM [Item] WHERE strName = @strName", new SqlParameter("@strName", name)), id.Value);
			}
		}

		[Fact]
		public void StoredProcedureWithPlainValuesGetsItsParametersFromTheServer()
		{
			string name = UniqueName();
			using (DBEngine db = Engine())
			{
				db.ExecuteNonQuery(CommandType.Text, "INSERT INTO [Item] (strName) VALUES (@strName), (@strName)", new SqlParameter("@strName", name));

				// Passes the bare name, not a SqlParameter. The engine is expected to fetch the
				// procedure's parameter list from the server and bind the value to @strName, which
				// counts the two rows just inserted.
				Assert.Equal(2, db.ExecuteScalar("Item_CountByName", name));
			}
		}

		[Fact]
		public void RolledBackTransactionLeavesNoRowAndTheEngineReconnects()
		{
			string name = UniqueName();
			using (DBEngine db = Engine())
			{
				// BeginTransaction returns true when it starts one; the following commands on this
				// engine run inside it.
				Assert.True(db.BeginTransaction());
				db.ExecuteNonQuery(CommandType.Text, "INSERT INTO [Item] (strName) VALUES (@strName)", new SqlParameter("@strName", name));
				Assert.Equal(1, Count(db, name));

				// After a rollback the engine is expected to have dropped its connection and to
				// open a new one for the next command, which then finds no row. A second rollback
				// has no transaction left and returns false.
				Assert.True(db.RollbackTransaction());

				Assert.False(db.IsTransactionActive);
				Assert.Null(db.SqlConnection);
				Assert.Equal(0, Count(db, name));
				Assert.False(db.RollbackTransaction());
			}
		}

		[Fact]
		public void CommittedTransactionKeepsItsRows()
		{
			string name = UniqueName();
			using (DBEngine db = Engine())
			{
				Assert.True(db.BeginTransaction());
				SqlParameter id = new SqlParameter("@intIDItem", SqlDbType.Int) { Direction = ParameterDirection.Output };
				// DBNull.Value sends SQL NULL for the nullable price; leaving out the return-value
				// parameter shows that it is optional.
				db.ExecuteNonQuery(CommandType.StoredProcedure, "Item_Insert", new SqlParameter("@strName", name), new SqlParameter("@numPrice", DBNull.Value), id);
				Assert.True(db.CommitTransaction());
				Assert.False(db.CommitTransaction());
			}
			// A separate engine reads through its own connection, so it finds the row only if the
			// commit reached the server.
			using (DBEngine other = Engine())
				Assert.Equal(1, Count(other, name));
		}

		[Fact]
		public void DatasetInsideTransactionReadsItsUncommittedRows()
		{
			string name = UniqueName();
			using (DBEngine db = Engine())
			{
				Assert.True(db.BeginTransaction());
				db.ExecuteNonQuery(CommandType.Text, "INSERT INTO [Item] (strName) VALUES (@strName)", new SqlParameter("@strName", name));

				// The dataset runs on the transaction's connection and sees the uncommitted
				// insert; the rollback afterwards removes it.
				DataSet items = db.ExecuteDataset(CommandType.Text, "SELECT strName FROM [Item] WHERE strName = @strName", new SqlParameter("@strName", name));

				Assert.Equal(name, items.Tables[0].Rows[0]["strName"]);
				Assert.True(db.RollbackTransaction());
			}
		}

		[Fact]
		public void ServerErrorArrivesAsSqlExceptionAndTheConnectionStays()
		{
			using (DBEngine db = Engine())
			{
				// strName is NOT NULL with no default, so the server refuses this insert, and the
				// engine must pass the SqlException through with the server's error number.
				SqlException missingValue = Assert.Throws<SqlException>(() => db.ExecuteNonQuery(CommandType.Text, "INSERT INTO [Item] (numPrice) VALUES (1)"));
				Assert.Equal(515, missingValue.Number);
				// the engine keeps its connection after a failed command
				Assert.Equal(ConnectionState.Open, db.SqlConnection.State);
				// Shows that the kept connection still runs commands.
				Assert.Equal(0, Count(db, UniqueName()));
			}
		}

		[Fact]
		public void RefusedLoginCarriesTheConnectionString()
		{
			string connectionString = ShopDatabase.ConnectionString(ShopDatabase.DatabaseName, "wrong password");
			using (DBEngine db = new DBEngine(connectionString))
			{
				// The wrong password fails at login, before the command runs. The engine is
				// expected to add its connection string to the exception's Data under
				// "ConnectionString".
				SqlException e = Assert.Throws<SqlException>(() => db.ExecuteNonQuery(CommandType.Text, "SELECT 1"));
				Assert.Equal(18456, e.Number);
				Assert.Equal(connectionString, e.Data["ConnectionString"]);
			}
		}
	}
}
