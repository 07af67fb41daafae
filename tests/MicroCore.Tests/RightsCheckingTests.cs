using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Xunit;

namespace InShop.Tests.MicroCore
{
	/// <summary>
	/// The rights checks the business core makes through MicroCore, after the administrator's login, over the shop
	/// database as the Designer's first login installs it (DesignerInstall) on the SQL Server stand-in.
	/// </summary>
	[Collection("DesignerInstall")]
	public class RightsCheckingTests
	{
		readonly InstalledShop _Shop;

		public RightsCheckingTests(InstalledShop shop)
		{
			_Shop = shop;
		}

		/// <summary>
		/// The right to an object asked twice, as BusinessCore.CheckRights asks it each time the object is opened:
		/// the second answer, which comes from the cache, is the first one.
		/// </summary>
		[Fact]
		public void AnObjectRightAskedAgainGivesTheSameAnswer()
		{
			BusinessCore core = _Shop.Core;
			int account = core.UserSession.IDAccount;
			int accountObject = core.UserSession.UserAccount.IDISObject;

			bool first = false, second = false;
			Assert.Equal(RESULT_STATE.FINISHED,
				core.MicroCore.Users.Rights.RightsChecking.CheckRightsFunctionExecuteToISObject(account, 16, accountObject, ref first));
			Assert.Equal(RESULT_STATE.FINISHED,
				core.MicroCore.Users.Rights.RightsChecking.CheckRightsFunctionExecuteToISObject(account, 16, accountObject, ref second));

			Assert.True(first);
			Assert.True(second);
		}
	}
}
