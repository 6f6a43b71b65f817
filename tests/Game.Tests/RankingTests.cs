using System.Collections;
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

	/// <summary>
	/// Groups come three to a tier: the sub level counts down III, II, I within the tier and the
	/// icon is the tier's, for the player's group, the next one and those passed alike.
	/// </summary>
	[Theory]
	[InlineData(1, "III", "UIData/PVP/group1")]
	[InlineData(3, "I", "UIData/PVP/group1")]
	[InlineData(4, "III", "UIData/PVP/group2")]
	[InlineData(11, "II", "UIData/PVP/group4")]
	public void AGroupShowsItsTiersIconAndItsSubLevel(int p_group, string p_level, string p_icon)
	{
		Hashtable group = new Hashtable { { "pvpGroup", (double)p_group }, { "name", "Group " + p_group }, { "from", 0.0 }, { "to", 9.0 }, { "coins", 150.0 }, { "fans", 20.0 } };
		MyGroupWidget mine = new MyGroupWidget(group, 2, 5);
		Assert.Equal(p_level, (mine.getView("myGroupLvLbl") as UILabel).text);
		Assert.Equal(p_icon, (mine.getView("myGroupIcon") as UIImage).texture.name);
		AroundGroupWidget around = new AroundGroupWidget(group, new UnityScript.Lang.Array(new object[] { group }));
		Assert.Equal(p_level, (around.getView("nextGroupLvLbl") as UILabel).text);
		Assert.Equal(p_level, (around.getView("groupLvLbl") as UILabel).text);
		Assert.Equal(p_icon, (around.getView("groupIcon") as UIImage).texture.name);
	}
}
