/*
 * Drives LoyaltyConnector against the loyalty service the LoyaltyFixture provides.
 * AccountPointsTests takes a connector from the fixture and checks deposits, refusals, suspension
 * and the setting of points on fresh accounts. OrderTabConnectorTests writes a config.xml into the
 * Config folder and checks that the parameterless constructor signs in from it. Every connector
 * call takes an array of accounts and returns one result per account, read here by index. Both
 * classes belong to the Loyalty collection, so xUnit gives them the same fixture instance and runs
 * their tests one after another.
 */
using System;
using System.IO;
using System.Linq;
using Quaretix.InShop.BusinessLayer.Loyalty;
using Quaretix.InShop.Designer.Modules.Loyalty;
using Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService;
using Xunit;

namespace InShop.Tests.Loyalty
{
	/// <summary>
	/// The Accounts module's loyalty jobs: the connector built from the Designer's settings, signed
	/// in to the shop's loyalty service, moving the points of the selected accounts.
	/// </summary>
	[Collection("Loyalty")]
	public class AccountPointsTests
	{
		readonly LoyaltyFixture fixture;

		/// <summary>
		/// xUnit passes in the Loyalty collection's fixture instance.
		/// </summary>
		public AccountPointsTests(LoyaltyFixture fixture)
		{
			this.fixture = fixture;
		}

		static string NewAccount()
		{
			// A new GUID on each call, so every test starts from an account with no points and no
			// history, even when the service keeps data between runs.
			return Guid.NewGuid().ToString();
		}

		[Fact]
		public void Deposits_are_credited_to_each_account_and_read_back()
		{
			LoyaltyConnector connector = fixture.Connector();
			string first = NewAccount(), second = NewAccount();

			// Each call returns one result per account, in the order the accounts were given.
			LoyaltyAccountRequestResult[] credited = connector.makeTransactions(new[] { first, second }, 100, "Bonus");
			LoyaltyAccountRequestResult[] taken = connector.makeTransactions(new[] { first }, -30, "Correction");

			Assert.True(connector.Connected);
			Assert.All(credited, r => Assert.True(r.Result, r.Error));
			// PointsValue is the balance after the call: 100 for each new account, then 70 once 30
			// is taken from the first.
			Assert.Equal(new double[] { 100, 100 }, credited.Select(r => r.PointsValue));
			Assert.True(taken[0].Result, taken[0].Error);
			Assert.Equal(70, taken[0].PointsValue);
			basicTransactionInfo[] transactions = taken[0].transactions;
			// The result carries the account's history, oldest first: the bonus, then the
			// correction.
			Assert.Equal(new[] { "Bonus", "Correction" }, transactions.Select(t => t.Description));
			Assert.All(transactions, t => Assert.Equal(EnumPointsTransactionState.COMMITTED, t.State));
			// The correction moved the balance from 100 to 70.
			Assert.Equal(100, transactions[1].AccountPointsSumBeforeCommit);
			Assert.Equal(70, transactions[1].AccountPointsSumAfterCommit);
		}

		[Fact]
		public void A_change_below_zero_is_refused_and_the_points_stay()
		{
			LoyaltyConnector connector = fixture.Connector();
			string account = NewAccount();
			connector.makeTransactions(new[] { account }, 20, "Bonus");

			// Taking 50 from 20 would leave -30, so the change is refused.
			LoyaltyAccountRequestResult refused = connector.makeTransactions(new[] { account }, -50, "Too much")[0];
			// Setting the points to -1 is refused too; false asks not to cancel waiting points.
			LoyaltyAccountRequestResult setNegative = connector.setValues(new[] { account }, -1, false, "Negative")[0];

			Assert.False(refused.Result);
			Assert.Contains("GOING_TO_DEBET", refused.Error);
			Assert.Equal(20, refused.PointsValue);
			// The refused change still appears in the history, marked NOT_VALID.
			Assert.Equal(EnumPointsTransactionState.NOT_VALID, refused.transactions.Single(t => t.Description == "Too much").State);
			Assert.False(setNegative.Result);
			Assert.Equal(20, setNegative.PointsValue);
		}

		[Fact]
		public void A_suspended_account_takes_no_points_until_resumed()
		{
			LoyaltyConnector connector = fixture.Connector();
			string account = NewAccount();

			LoyaltyRequestResult suspended = connector.suspendAccounts(new[] { account }, "Suspended")[0];
			// A second suspend fails, as does the second resume below.
			LoyaltyRequestResult suspendedAgain = connector.suspendAccounts(new[] { account }, "Suspended")[0];
			LoyaltyAccountRequestResult whileSuspended = connector.makeTransactions(new[] { account }, 10, "Bonus")[0];
			LoyaltyRequestResult resumed = connector.resumeAccounts(new[] { account }, "Resumed")[0];
			LoyaltyRequestResult resumedAgain = connector.resumeAccounts(new[] { account }, "Resumed")[0];
			LoyaltyAccountRequestResult afterResume = connector.makeTransactions(new[] { account }, 10, "Bonus")[0];

			Assert.True(suspended.Result, suspended.Error);
			Assert.False(suspendedAgain.Result);
			Assert.False(whileSuspended.Result);
			Assert.Contains("NO_UPDATENABLE", whileSuspended.Error);
			Assert.True(resumed.Result, resumed.Error);
			Assert.False(resumedAgain.Result);
			Assert.True(afterResume.Result, afterResume.Error);
			// Only the deposit made after resuming counts, so the balance is 10, not 20.
			Assert.Equal(10, afterResume.PointsValue);
		}

		[Fact]
		public void Setting_the_points_cancels_waiting_points_only_when_asked()
		{
			LoyaltyConnector connector = fixture.Connector();
			string account = NewAccount();
			// Places an order for the account, which leaves it with a waiting ORDER_BONUS
			// transaction.
			fixture.PlaceOrder(1, account, 40, 0);

			// With false the waiting bonus stays PREPARED; with true it becomes CANCELED. Either
			// way the balance becomes the set value.
			LoyaltyAccountRequestResult kept = connector.setValues(new[] { account }, 10, false, "Set")[0];
			LoyaltyAccountRequestResult cancelled = connector.setValues(new[] { account }, 25, true, "Set again")[0];

			Assert.True(kept.Result, kept.Error);
			Assert.Equal(10, kept.PointsValue);
			Assert.Equal(EnumPointsTransactionState.PREPARED, kept.transactions.Single(t => t.Type == EnumPointsTransactionType.ORDER_BONUS).State);
			Assert.True(cancelled.Result, cancelled.Error);
			Assert.Equal(25, cancelled.PointsValue);
			Assert.Equal(EnumPointsTransactionState.CANCELED, cancelled.transactions.Single(t => t.Type == EnumPointsTransactionType.ORDER_BONUS).State);
		}

		[Fact]
		public void Without_a_valid_login_every_call_is_refused()
		{
			// The same domain and user as the fixture's connector, but with a wrong password.
			LoyaltyConnector connector = new LoyaltyConnector(fixture.Settings.GetShopDomain(0), LoyaltyFixture.User, "wrong");

			LoyaltyAccountRequestResult result = connector.makeTransactions(new[] { NewAccount() }, 10, "Bonus")[0];

			Assert.False(connector.Connected);
			Assert.False(result.Result);
			// A refused call reports 0 points rather than the account's balance.
			Assert.Equal(0, result.PointsValue);
		}
	}

	/// <summary>
	/// The order edit tab's connector: built with no arguments before the tab has the Designer's
	/// infrastructure, it signs in to the shop of the selected warehouse from the Designer's
	/// config.xml (Config\config.xml above the program's folder).
	/// </summary>
	[Collection("Loyalty")]
	public class OrderTabConnectorTests : IDisposable
	{
		readonly LoyaltyFixture fixture;
		readonly string configDir = LoyaltyFixture.Folder("../Config");

		public OrderTabConnectorTests(LoyaltyFixture fixture)
		{
			this.fixture = fixture;
			Directory.CreateDirectory(configDir);
		}

		public void Dispose()
		{
			// xUnit calls Dispose after each test, so the next test starts without the file;
			// File.Delete does nothing when the file is missing.
			File.Delete(Path.Combine(configDir, "config.xml"));
		}

		[Fact]
		public void Signs_in_to_the_shop_of_the_selected_warehouse()
		{
			// The file uses the fixture's port and valid credentials, and it must be written
			// before the connector is constructed, which is when the connector reads it.
			File.WriteAllText(Path.Combine(configDir, "config.xml"), LoyaltyFixture.ShopSettings(2, fixture.Port, LoyaltyFixture.User, LoyaltyFixture.Password));

			LoyaltyConnector connector = new LoyaltyConnector();

			Assert.True(connector.Connected);
			Assert.True(connector.makeTransactions(new[] { Guid.NewGuid().ToString() }, 5, "Bonus")[0].Result);
		}

		[Fact]
		public void An_unreachable_shop_leaves_it_not_connected()
		{
			// The port comes from FreePort rather than from the fixture, so no service answers and
			// Connected stays false.
			File.WriteAllText(Path.Combine(configDir, "config.xml"), LoyaltyFixture.ShopSettings(0, LoyaltyFixture.FreePort(), LoyaltyFixture.User, LoyaltyFixture.Password));

			LoyaltyConnector connector = new LoyaltyConnector();

			Assert.False(connector.Connected);
		}
	}
}
