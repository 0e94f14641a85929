using StandIn;
using Xunit;

public class NavigationTests
{
	[Fact]
	public void BootHandsOffToTheShowroomAndKeepsTheListener()
	{
		Game.Boot();

		Assert.Equal("Scene Main", Host.ActiveScene);
		Assert.Null(Game.Find("FirstLoading"));
		Assert.NotNull(Game.Get<GoogleGPGSListener>("GoogleGPGSListener"));
	}
}
