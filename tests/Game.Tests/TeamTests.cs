/*
 * Drives a game session through screen taps and typed text to check team creation. A new guest
 * names the team, picks a logo, colours and jersey, and saves; the team can then be reopened for
 * editing from the lineup panel. An empty name or a taken name leaves the team uncreated.
 */
using Xunit;

public class TeamTests
{
	private static string text(string p_key)
	{
		return Localization.getString(p_key);
	}

	/// <summary>
	/// Taps the name field at a fixed screen point and then types. The waits give the field frames
	/// to focus and take the text, so the caller must already be on a screen with that field.
	/// </summary>
	private static void typeName(GameSession p_session, string p_name)
	{
		p_session.host.tap(230, 185);
		p_session.host.wait(5);
		p_session.host.text(p_name);
		p_session.host.wait(10);
	}

	[Fact]
	public void ANewGuestCreatesTheTeamWithNameLogoAndColoursThenOpensItAgainFromTheLineupPanel()
	{
		using (GameSession s = new GameSession())
		{
			s.login();
			s.waitFor(text("TXT_TITLE_CREATETEAM"));
			typeName(s, "Hoopers");
			s.tap("UIData/Logo/a36");
			s.waitFor(text("TXT_TITLE_CHOOSELOGO"));
			s.tap("UIData/Logo/a24");
			s.host.wait(10);
			s.host.tap(165, 510);
			// past the home list's edge: a slot hidden there takes no tap
			s.host.tap(420, 510);
			s.host.tap(705, 510);
			// a swipe back to the first jersey, which is stored as 0
			s.host.drag(520, 270, 660, 270);
			s.tap(text("TXT_BUTTON_SAVE"));
			s.waitFor(text("TXT_CREATE_TEAM_SUCCESS"));
			s.tap(text("TXT_BUTTON_CONFIRM"));
			s.waitFor(text("TXT_NAV_LINEUP"));
			Assert.True(s.shows("Hoopers"));
			BaseTeamVo team = s.game.user.teamVo;
			// The logo id comes from the a24 pick, not the a36 tap that opened the chooser. The
			// jersey is 0 after the swipe back to the first one.
			Assert.Equal(new int[] { 24, 3, 4, 0 }, new int[] { team.logoId, team.primaryColorId, team.secondaryColorId, team.jerseyId });

			s.tap(text("TXT_NAV_LINEUP"));
			s.waitFor(text("TXT_BUTTON_EDITTEAM"));
			s.tap(text("TXT_BUTTON_EDITTEAM"));
			s.waitFor(text("TXT_LABEL_EDITTEAM_PROMPT"));
			Assert.Equal(0, EditUser.getInstance().jerseyId);
			typeName(s, "Ballers");
			s.tap(text("TXT_BUTTON_SAVE"));
			s.waitFor(text("TXT_UPDATETEAM_MSG_VIPLEVEL"));
		}
	}

	[Fact]
	public void AnEmptyNameAsksForOneAndATakenNameIsRefusedAndNeitherCreatesTheTeam()
	{
		using (GameSession s = new GameSession())
		{
			s.login();
			s.waitFor(text("TXT_TITLE_CREATETEAM"));
			s.tap(text("TXT_BUTTON_SAVE"));
			s.waitFor(text("TXT_ERROR_NEEDTEAMNAME"));
			s.tap(text("TXT_BUTTON_CONFIRM"));
			// a league team's name, in other letter case, is taken
			typeName(s, "harbor HAWKS");
			s.tap(text("TXT_BUTTON_SAVE"));
			s.waitFor(text("TXT_ERROR_TEAMNAMEFORBIDDEN"));
			Assert.Equal(string.Empty, s.game.user.teamVo.teamName);
			Assert.True(s.game.user.isFirstLogin());
		}
	}
}
