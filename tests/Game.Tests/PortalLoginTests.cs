/*
 * Sets GAME_ACCOUNT, signs in through the account login page, and checks the greeting and that the
 * logged-in user carries that social id and is no guest.
 */
using Xunit;

public class PortalLoginTests
{
	[Fact]
	public void TheAccountLoginPageSignsInTheAccountTheHostNamesAndTheGameLogsInWithIt()
	{
		System.Environment.SetEnvironmentVariable("GAME_ACCOUNT", "alice");
		try
		{
			using (GameSession session = new GameSession())
			{
				session.waitFor(Localization.getString("TXT_BUTTON_ACCOUNTLOGIN"));
				session.tap(Localization.getString("TXT_BUTTON_ACCOUNTLOGIN"));
				session.waitFor(Localization.getString("TXT_LABEL_WELCOMEBACK") + "alice");

				session.login();
				session.waitFor(Localization.getString("TXT_TITLE_CREATETEAM"));
				Assert.Equal("alice", session.game.user.socialId);
				Assert.False(session.game.user.isGuest);
			}
		}
		finally
		{
			// Cleared in finally so later sessions in the same process start with no account set.
			System.Environment.SetEnvironmentVariable("GAME_ACCOUNT", null);
		}
	}
}
