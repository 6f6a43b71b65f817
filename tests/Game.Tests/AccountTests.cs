using Xunit;

/// <summary>
/// The strategy screen's account, about and settings tabs: upgrading the guest to a portal
/// account, and switching the sound.
/// </summary>
public class AccountTests
{
	private static GameSession toStrategy()
	{
		GameSession s = LeagueTests.toStadium();
		s.tap(Localization.getString("TXT_NAV_STRATEGY"));
		s.waitFor(Localization.getString("TXT_TAB_ACCOUNT"));
		return s;
	}

	[Fact]
	public void AGuestLogsInThroughThePortalAndTheAccountKeepsTheTeamOnTheNextStart()
	{
		using (GameSession s = toStrategy())
		{
			s.waitFor(Localization.getString("TXT_LABEL_GUEST_UPGRADE"));
			System.Environment.SetEnvironmentVariable("GAME_ACCOUNT", "coach7");
			try
			{
				s.tap(Localization.getString("TXT_BUTTON_ACCOUNTLOGIN"));
				s.waitFor("coach7");
				Assert.False(s.game.user.isGuest);
				Assert.False(s.shows(Localization.getString("TXT_BUTTON_ACCOUNTLOGIN")));
				// A later start on the same device and server logs in with the account to the same team.
				string dataPath = UnityEngine.Application.persistentDataPath;
				UnityEngine.Engine.reset();
				s.host = new GameHost(dataPath);
				s.host.m_frameMilliseconds = 5;
				s.login();
				s.waitFor(Localization.getString("TXT_NAV_LEAGUE"));
				Assert.True(s.shows("Hoopers"));
				Assert.Equal("coach7", s.game.user.socialId);
			}
			finally
			{
				System.Environment.SetEnvironmentVariable("GAME_ACCOUNT", null);
			}
		}
	}

	[Fact]
	public void TheSoundSwitchedOffInTheSettingsStaysOffWhenTheyOpenAgain()
	{
		using (GameSession s = toStrategy())
		{
			try
			{
				s.tap(Localization.getString("TXT_TAB_SETTINGS"));
				s.waitFor(Localization.getString("TXT_LABEL_SOUND"));
				Assert.False(s.shows("UIData/HUD/V2/Switch_Off"));
				s.host.drag(650, 240, 530, 240);
				s.host.wait(10);
				Assert.True(SoundManager.getInstance().soundsMuted);
				s.tap(Localization.getString("TXT_TAB_ABOUT"));
				s.waitFor(Localization.getString("TXT_LABEL_ABOUT"));
				s.tap(Localization.getString("TXT_TAB_SETTINGS"));
				s.waitFor("UIData/HUD/V2/Switch_Off");
			}
			finally
			{
				SoundManager.getInstance().soundsMuted = false;
			}
		}
	}
}
