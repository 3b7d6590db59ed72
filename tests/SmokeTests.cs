using UnityEngine;
using Xunit;

public class SmokeTests {
	[Fact]
	public void ShowScheduledEarnsAdsOverASeason() {
		Player player = Play.Host(1);
		Show show = Play.Buy();
		Play.Do("drag " + Play.NameOf(show) + " " + Play.Unit(40));
		Play.Wait(1f);
		Assert.Single(player.showsOnSchedule);
		Play.Wait(Play.season);
		Assert.NotEmpty(player.stats.incomePerSeason);
		Assert.Equal("", Play.Errors());
	}
}
