using Xunit;

/// <summary>
/// The jobs of the stadium: the notice over it, and its profile bar's personal info (level badge)
/// and gold cup (honor button).
/// </summary>
public class ProfileTests
{
	[Fact]
	public void TheLevelBadgeOpensThePersonalInfoWithTheTeamTheLineupAndItsAchievementsDraggedIntoView()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			s.host.tap(40, 38);
			s.waitFor(Localization.getString("TXT_LABEL_ACHIEVEMENTS"));
			Assert.True(s.shows("Hoopers"));
			Assert.True(s.shows("Marcus Hill"));
			Assert.True(s.shows("First Win"));
			Assert.True(s.shows("0/10"));
			// the third achievement is below the screen until the pane is dragged up
			Assert.False(s.shows("Collector"));
			s.host.drag(480, 500, 480, 200);
			s.host.wait(2);
			Assert.True(s.shows("Collector"));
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

	[Fact]
	public void TheFirstStadiumOpensTheNoticeInTheWebViewWhoseCloseClosesItAndNoLaterOneDoes()
	{
		NoticeScreen.s_isFirstShow = true;
		WebViewCore.jo = null;
		using (GameSession s = LeagueTests.toStadium())
		{
			Assert.NotNull(WebViewCore.jo);
			Assert.False(s.shows(Localization.getString("TXT_TITLE_NOTICE")));
			WebViewCore.jo = null;
			s.tap(Localization.getString("TXT_NAV_RANKING"));
			s.waitFor(Localization.getString("TXT_TAB_MYGROUP"));
			s.tap(Localization.getString("TXT_BUTTON_BACK"));
			s.waitFor(Localization.getString("TXT_NAV_RANKING"));
			s.host.wait(30);
			Assert.Null(WebViewCore.jo);
		}
	}
}
