/*
 * Runs the business layer and plain SQL against the database that the ShopSchema class fixture
 * provides. It checks login and the session rows it leaves, saving and rereading a currency, and a
 * filtered, ordered and paged currency collection. It also covers per-account settings kept
 * through SQLConfig, the seeded licence restrictions and the UpdateVersionInfo procedure. Every
 * test builds its own core or DBEngine, so only the database is shared between tests. The currency
 * and version tests put their rows back at the end, so later tests see the seeded values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Global;
using Quaretix.InShop.Misc.Exceptions;
using Xunit;

namespace InShop.Tests.Schema
{
	/// <summary>
	/// The programs' jobs on the database the shipped scripts make: login, objects and collections of
	/// the business layer, the Designer's user settings, the licence restrictions.
	/// </summary>
	public class ShopDatabaseTests : IClassFixture<ShopSchema>
	{
		/// <summary>
		/// xUnit creates the fixture once for the class and hands the same instance to every test.
		/// </summary>
		readonly ShopSchema schema;

		public ShopDatabaseTests(ShopSchema schema)
		{
			this.schema = schema;
		}

		/// <summary>
		/// Opens a new DBEngine on the fixture's database for each query and disposes it after, so
		/// reads share no connection with the core under test. Returns the first column of the
		/// first row as object, and callers cast it; COUNT(*) arrives as int.
		/// </summary>
		static object Scalar(string sql, params SqlParameter[] parameters)
		{
			using (DBEngine db = new DBEngine(ShopSchema.ConnectionString(ShopSchema.DatabaseName)))
				return db.ExecuteScalar(CommandType.Text, sql, parameters);
		}

		[Fact]
		public void DemoAdministratorLogsInAndAWrongPasswordIsRefused()
		{
			BusinessCore core = schema.CreateCore();
			Session session = core.Login("admin", "demo");

			// A successful login must return a positive session id and also leave an active
			// Session row for that id, which the SQL check below reads directly.
			Assert.True(session.IDSession > 0);
			Assert.Equal("admin", session.UserAccount.Username);
			Assert.True(Convert.ToBoolean(Scalar("SELECT bitActive FROM [Session] WHERE intIDSession = @session", new SqlParameter("@session", session.IDSession))));
			// The administrator role holds the right to every function.
			Assert.True(core.UserHasRightToFunctionExecute(14));
			Assert.Equal("Server", core.GetNest("Server").TextID);

			// Counting Session rows before and after the two refused logins shows that a refused
			// login writes no session row.
			int sessions = (int)Scalar("SELECT COUNT(*) FROM [Session]");
			Assert.Throws<EInvalidPassword>(() => schema.CreateCore().Login("admin", "wrong"));
			Assert.Throws<EInvalidPassword>(() => schema.CreateCore().Login("GUEST", "demo"));
			Assert.Equal(sessions, (int)Scalar("SELECT COUNT(*) FROM [Session]"));
			// Guest logs in with its own password, so the refusal above came from the
			// administrator's password being given for Guest, not from the Guest account itself.
			Assert.NotNull(schema.CreateCore().Login("Guest", "guest"));
		}

		[Fact]
		public void CurrencyIsChangedSavedAndReadBack()
		{
			BusinessCore core = schema.LoggedInCore();
			Currency czk = core.GetCurrency("CZK");
			Assert.Equal("Kč", czk.Symbol);
			// The seeded default language must be CS and point by id at the same CZK row read
			// above.
			Assert.Equal("CS", core.GetDefaultLanguage().Code);
			Assert.Equal(czk.IDCurrency, core.GetDefaultLanguage().Currency.IDCurrency);

			czk.Symbol = "Kč.";
			czk.Save();

			// The symbol is reread through a second, separately logged-in core, so it must come
			// from the database and not from the first object's memory.
			Currency reread = new Currency(schema.LoggedInCore(), czk.IDCurrency);
			Assert.Equal("Kč.", reread.Symbol);
			Assert.Equal("CZK", reread.Code);
			// Restores the seeded symbol so other tests reading CZK see the original. If an
			// assertion above fails, this restore does not run.
			reread.Symbol = "Kč";
			reread.Save();
		}

		[Fact]
		public void CollectionPageIsFilteredAndOrdered()
		{
			BusinessCore core = schema.LoggedInCore();
			// The three codes are inserted out of order (PGB, PGA, PGC), so the descending
			// ordering below has something to rearrange. Their symbols are the lower-case codes,
			// which the last assertion checks.
			foreach (string newCode in new string[] { "PGB", "PGA", "PGC" })
			{
				Currency currency = core.CreateCurrency();
				currency.Code = newCode;
				currency.Symbol = newCode.ToLower();
				currency.Save();
			}

			// The collection is loaded through a fresh core and the EnabledCurrencies name. Its
			// FilterRoot is cast to FilterBindOperator so that a Code LIKE 'PG%' condition can be
			// added, leaving only the three new rows.
			CurrencyCollection currencies = new CurrencyCollection(schema.LoggedInCore(), "EnabledCurrencies");
			WhereFilterValue code = ((FilterBindOperator)currencies.DynamicSql.FilterRoot).AddFilterValue(core.Config.GetConstraint("Code"));
			code.CompareOperator = EnumCompareOperator.LIKE;
			code.Value = "PG%";
			Ordering byCode = new Ordering(core.Config.GetConstraint("Code"));
			byCode.IsDesc = true;
			currencies.DynamicSql.Ordering.Add(byCode);
			// With 2 items per page, page one holds PGC and PGB, and reading index 2 must bring
			// the second page with PGA. Count still reports all 3 matching rows.
			currencies.PageSize = 2;

			Assert.Equal(3, currencies.Count);
			Assert.Equal("PGC", currencies[0].Code);
			Assert.Equal("PGB", currencies[1].Code);
			// The third item is on the second page.
			Assert.Equal("PGA", currencies[2].Code);
			Assert.Equal("pga", currencies[2].Symbol);
		}

		[Fact]
		public void UserSettingsAreWrittenAndReadBack()
		{
			BusinessCore core = schema.LoggedInCore();
			// A 5000-character value checks that a long layout string comes back from storage
			// whole.
			string longText = new string('x', 5000);
			// In each SQLConfig instance AccountID is set before LoadConfig, which ties the loaded
			// and written values to that account.
			SQLConfig config = new SQLConfig(core.DBEngineMod);
			config.AccountID = core.UserSession.IDAccount;
			config.LoadConfig();
			config.WriteValue("core.Settings", "ActiveLanguage", 7);
			config.WriteValue("core.Settings.Grid", "Layout", longText);
			// ApplyChanges runs before the second instance loads, so the reread sees stored values
			// rather than the first instance's memory.
			config.ApplyChanges();

			SQLConfig reread = new SQLConfig(core.DBEngineMod);
			reread.AccountID = core.UserSession.IDAccount;
			reread.LoadConfig();
			Assert.Equal(7, reread.ReadInteger("core.Settings", "ActiveLanguage"));
			// The section and key were written in mixed case and are read here in lower case, so
			// lookups ignore case.
			Assert.Equal(longText, reread.ReadString("core.settings.grid", "layout"));

			SQLConfig otherAccount = new SQLConfig(core.DBEngineMod);
			// An account id 1000 above the current one finds no ActiveLanguage value, which shows
			// the values are kept per account.
			otherAccount.AccountID = core.UserSession.IDAccount + 1000;
			otherAccount.LoadConfig();
			Assert.False(otherAccount.ValueExists("core.Settings", "ActiveLanguage"));
		}

		[Fact]
		public void SeededRestrictionsHoldAndTheShopStaysInDemoMode()
		{
			using (DBEngine db = new DBEngine(ShopSchema.ConnectionString(ShopSchema.DatabaseName)))
			{
				// Restrictions is used through static members, so its state is cleared before
				// loading from this connection. That way nothing from an earlier load is mixed in.
				Restrictions.CleanRestrictions();
				Restrictions.LoadData(db);
				RestrictionsInfo info = RestrictionChecker.CheckRestrictions(db);

				Assert.True(Restrictions.IsDemo);
				Assert.Equal(4, info.AllRestrictions.Count);
				Assert.Empty(info.InvalidRestrictions);
				// Picks the pricelist_count entry out of the four seeded restrictions. Its current
				// value 1 is within its limit, hence VALID.
				RestrictionChecker.RestrictionValidityInfo priceLists = info.AllRestrictions.Find(r => r.Key == "pricelist_count");
				Assert.Equal(RestrictionChecker.RestrictionValidityState.VALID, priceLists.State);
				Assert.Equal(1, priceLists.CurrentValue); // the seeded default end price list
			}
		}

		[Fact]
		public void NewVersionIsStoredWithoutDataAndTheSameVersionKeepsTheDataFlag()
		{
			// The numbers are boxed as object so that new SqlParameter(name, value) takes the
			// object overload. A literal 0 would convert to SqlDbType and pick the other
			// constructor.
			object major = 1, minor = 0, sub = 0, newMinor = 1;
			using (DBEngine db = new DBEngine(ShopSchema.ConnectionString(ShopSchema.DatabaseName)))
			{
				// The data flag is set first so the test can see whether UpdateVersionInfo clears
				// it.
				db.ExecuteNonQuery(CommandType.Text, "UPDATE App_Version SET bitDataSucces = 1 WHERE strKEY = 'DB'");
				// Storing 1.0.0, which this test treats as the version already held, keeps the
				// flag set.
				db.ExecuteNonQuery(CommandType.StoredProcedure, "UpdateVersionInfo", new SqlParameter("@MajorVersion", major), new SqlParameter("@MinorVersion", minor), new SqlParameter("@SubVersion", sub));
				Assert.True(Convert.ToBoolean(Scalar("SELECT bitDataSucces FROM APP_Version WHERE strKey = 'DB'")));

				// Minor version 1 is passed with no @SubVersion. The row then holds minor 1 and
				// the flag is cleared, because the version changed.
				db.ExecuteNonQuery(CommandType.StoredProcedure, "UpdateVersionInfo", new SqlParameter("@MajorVersion", major), new SqlParameter("@MinorVersion", newMinor));
				Assert.False(Convert.ToBoolean(Scalar("SELECT bitDataSucces FROM APP_Version WHERE strKey = 'DB'")));
				Assert.Equal(1, (int)Scalar("SELECT intMinorVersion FROM APP_Version WHERE strKey = 'DB'"));

				// Puts 1.0.0 back and then sets the flag again, since storing a different version
				// clears it. This returns the row to the state the other tests expect.
				db.ExecuteNonQuery(CommandType.StoredProcedure, "UpdateVersionInfo", new SqlParameter("@MajorVersion", major), new SqlParameter("@MinorVersion", minor), new SqlParameter("@SubVersion", sub));
				db.ExecuteNonQuery(CommandType.Text, "UPDATE App_Version SET bitDataSucces = 1 WHERE strKEY = 'DB'");
			}
		}
	}
}
