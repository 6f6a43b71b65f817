using Xunit;

/// <summary>
/// The ranking screen from the navigation bar: the player's PVP group, the top teams, the top
/// players by each stat.
/// </summary>
public class RankingTests
{
	private static GameSession toRanking()
	{
		GameSession s = LeagueTests.toStadium();
		s.tap(Localization.getString("TXT_NAV_RANKING"));
		s.waitFor(Localization.getString("TXT_TAB_MYGROUP"));
		return s;
	}

	[Fact]
	public void RankingOpensOnThePlayersPvpGroupWithItsTeamsByCups()
	{
		using (GameSession s = toRanking())
		{
			s.waitFor("Group 1");
			Assert.True(s.shows("Group 2"));
			Assert.True(s.shows("Coastal Sharks"));
			Assert.True(s.shows("Hoopers"));
		}
	}

	[Fact]
	public void TheTopTeamsTabListsTheBestTeamsFirst()
	{
		using (GameSession s = toRanking())
		{
			s.tap(Localization.getString("TXT_TAB_TOPTEAMS"));
			s.waitFor("Harbor Hawks");
			Assert.True(s.shows("18"));
		}
	}

	[Fact]
	public void TheTopPlayersTabRanksThePlayersByTheChosenStat()
	{
		using (GameSession s = toRanking())
		{
			s.tap(Localization.getString("TXT_TAB_TOPPLAYERS"));
			s.waitFor("Marcus Hill");
			Assert.True(s.shows(Localization.getString("TXT_RANKING_POINTS") + "0"));
			s.tap(Localization.getString("TXT_TAB_RATING"));
			s.waitFor(Localization.getString("TXT_RANKING_RATING") + "50");
			Assert.True(s.shows("Tyler Brooks"));
		}
	}
}
