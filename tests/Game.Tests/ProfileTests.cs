using Xunit;

/// <summary>
/// The jobs of the stadium's profile bar: the personal info (level badge) and the gold cup
/// (honor button).
/// </summary>
public class ProfileTests
{
	[Fact]
	public void TheLevelBadgeOpensThePersonalInfoWithTheTeamTheLineupAndItsAchievements()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			s.host.tap(40, 38);
			s.waitFor(Localization.getString("TXT_LABEL_ACHIEVEMENTS"));
			Assert.True(s.shows("Hoopers"));
			Assert.True(s.shows("Marcus Hill"));
			Assert.True(s.shows("First Win"));
			Assert.True(s.shows("0/10"));
		}
	}

	[Fact]
	public void TheHonorButtonOpensTheGoldCupScreen()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			s.host.tap(360, 65);
			s.waitFor(Localization.getString("TXT_TITLE_GOLDCUP"));
			Assert.True(s.shows(Localization.getString("TXT_LABEL_GOLDCUP_DESC")));
		}
	}
}
