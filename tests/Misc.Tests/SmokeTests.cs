using Xunit;
namespace InShop.Tests.Misc
{
	public class SmokeTests
	{
		[Fact]
		public void Runs() { Assert.Equal("objectLogObject", Quaretix.InShop.Misc.GlobalConstants.APPLICATION_STRING_LOG_OBJECT); }
	}
}
