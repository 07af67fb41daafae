using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Levels;
using Xunit;

namespace InShop.Tests.BusinessLayer
{
	/// <summary>
	/// A level's own address, for a level restored from cached attributes.
	/// </summary>
	public class LevelTests
	{
		private readonly BusinessCore _Core = CoreFixture.NewCore();

		private Level Cached(int id)
		{
			LevelAttributes a = new LevelAttributes();
			a.IDLevel = id;
			return new Level(_Core, new ObjectAttributes(a));
		}

		// Without a friendly URL manager the address is the shop's level page of this level.
		[Fact]
		public void UrlWithoutFriendlyAddressOpensTheLevelPage()
		{
			_Core.DomainForSEO = "shop.example";
			Assert.Equal("http://shop.example/scripts/shop.aspx?action=dochangelevel&level=7", Cached(7).Url);
		}
	}
}
