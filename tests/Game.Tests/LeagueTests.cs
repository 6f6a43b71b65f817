using System.Collections.Generic;
using System.Net.Http;
using Xunit;

/// <summary>
/// The league jobs as a player does them from the stadium: the world map, a league's info, the
/// standings, the season screen, joining a league, the gold cup; and the rules they rest on.
/// </summary>
public class LeagueTests : System.IDisposable
{
	/// <summary>
	/// A league started from its popup leaves its id for the world map to reopen, a static the
	/// next game in this process would find.
	/// </summary>
	public void Dispose()
	{
		WorldMapScreen.s_selectLeagueId = 0;
	}

	/// <summary>
	/// A new guest who has created the team "Hoopers" and stands in the stadium. The tutorial's
	/// steps are dropped (a player who has done it), so they do not cover the screens.
	/// </summary>
	public static GameSession toStadium()
	{
		GameSession session = new GameSession();
		session.login();
		session.waitFor(Localization.getString("TXT_TITLE_CREATETEAM"));
		session.host.tap(230, 185);
		session.host.wait(5);
		session.host.text("Hoopers");
		session.host.wait(10);
		session.host.tap(840, 598);
		session.host.wait(100);
		session.host.tap(480, 420);
		session.game.tutorial.initialize(null);
		session.game.tutorial.guideComplete();
		session.waitFor(Localization.getString("TXT_NAV_LEAGUE"));
		session.host.wait(60);
		return session;
	}

	[Fact]
	public void TheLeagueButtonOpensTheWorldMapWhoseLeagueShowsItsInfoAndStandings()
	{
		using (GameSession s = toStadium())
		{
			s.tap(Localization.getString("TXT_NAV_LEAGUE"));
			s.waitFor("Street League");
			Assert.True(s.shows("City League"));
			s.tap("Street League");
			s.waitFor(Localization.getString("TXT_BUTTON_PROGRESS"));
			Assert.True(s.shows("200"));
			s.tap(Localization.getString("TXT_BUTTON_PROGRESS"));
			s.waitFor("Desert Foxes");
			Assert.True(s.shows("Hoopers"));
		}
	}

	/// <summary>
	/// Tells the server that the player won the next p_matches league matches (the match itself is
	/// not part of these jobs): 10 end the season, 12 win the playoff's final too.
	/// </summary>
	public static void winMatches(int p_matches)
	{
		using (HttpClient client = new HttpClient())
		{
			string url = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") + GameServerPath.END_LEAGUE_MATCH_V2;
			for (int i = 0; i < p_matches; i++)
			{
				FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "matchState", "{\"userTeamScore\":80,\"npcTeamScore\":60}" } });
				client.PostAsync(url, form).Result.EnsureSuccessStatusCode();
			}
		}
	}

	[Fact]
	public void AfterTheSeasonTheStandingsButtonShowsThePlayoffBracket()
	{
		using (GameSession s = toStadium())
		{
			winMatches(10);
			s.tap(Localization.getString("TXT_NAV_LEAGUE"));
			s.waitFor("Street League");
			s.tap("Street League");
			s.waitFor(Localization.getString("TXT_BUTTON_PROGRESS"));
			s.tap(Localization.getString("TXT_BUTTON_PROGRESS"));
			s.waitFor("Hoopers");
			Assert.True(s.shows("?"));
			Assert.False(s.shows(Localization.getString("TXT_LABEL_WINLOSE")));
		}
	}

	[Fact]
	public void StartOpensTheSeasonScreenAgainstTheNextOpponentAndComparesBothLineups()
	{
		using (GameSession s = toStadium())
		{
			s.tap(Localization.getString("TXT_NAV_LEAGUE"));
			s.waitFor("Street League");
			s.tap("Street League");
			s.waitFor(Localization.getString("TXT_BUTTON_START"));
			s.tap(Localization.getString("TXT_BUTTON_START"));
			s.waitFor("DESERT FOXES");
			s.tap(Localization.getString("TXT_BUTTON_COMPARE"));
			s.waitFor("Desert Foxes");
			Assert.True(s.shows("Marcus Hill"));
		}
	}

	[Fact]
	public void APassedLeagueOpensTheNextOneWhichJoiningMakesTheSeasonsLeague()
	{
		using (GameSession s = toStadium())
		{
			winMatches(12);
			s.tap(Localization.getString("TXT_NAV_LEAGUE"));
			s.waitFor("City League");
			s.tap("City League");
			s.waitFor(Localization.getString("TXT_BUTTON_JOIN"));
			s.tap(Localization.getString("TXT_BUTTON_JOIN"));
			s.waitFor("RIVER RAMS");
			Assert.True(s.shows("City League"));
			Assert.Equal(45, s.game.user.wallet.diamond);
		}
	}

	[Fact]
	public void JoiningAnotherLeagueWhileASeasonIsUnderWayIsRefusedWithItsMessage()
	{
		using (GameSession s = toStadium())
		{
			winMatches(12);
			winMatches(1);
			s.tap(Localization.getString("TXT_NAV_LEAGUE"));
			s.waitFor("City League");
			s.tap("City League");
			s.waitFor(Localization.getString("TXT_BUTTON_JOIN"));
			s.tap(Localization.getString("TXT_BUTTON_JOIN"));
			s.waitFor(Localization.getString("TXT_LABEL_LEAGUEFAILD1"));
			Assert.Equal(50, s.game.user.wallet.diamond);
			Assert.Equal(1, s.game.user.currentLeague.leagueId);
		}
	}
}
