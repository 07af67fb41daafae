using System;
using System.Collections;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using InShop.Tests.WebShop;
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
		const string DatabaseName = "InShopMicroCoreTests";
		static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(RightsCheckingTests).Assembly.CodeBase).LocalPath);
		// out/tests/MicroCore.Tests/ next to out/UpgradeDB, out/Config and out/bin/config
		static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));

		/// <summary>
		/// The right to an object asked twice, as BusinessCore.CheckRights asks it each time the object is opened:
		/// the second answer, which comes from the cache, is the first one.
		/// </summary>
		[Fact]
		public void AnObjectRightAskedAgainGivesTheSameAnswer()
		{
			string work = Path.Combine(Path.GetTempPath(), DatabaseName);
			DesignerInstall.Run(OutDir, Server, DatabaseName, Path.Combine(work, "install"));
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache", Guid.NewGuid().ToString("N")), null);
			DBEngine dbe = new DBEngine("Data Source=" + Server + ";Initial Catalog=" + DatabaseName
				+ ";User ID=inshop;Password=InShop-Test-1", log, null);
			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(OutDir, "bin", "config"));
			BusinessCore core = new BusinessCore(dbe, log, cache, businessConfig);
			core.Login("admin", "demo");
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
