/*
 * Logs in a new guest, checks the create-team screen with 5,000 coins, and checks that a second
 * Escape on the quit prompt sets host.quit.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void ANewGuestLogsInAndLandsOnTheCreateTeamScreenAndEscapeTwiceQuits()
	{
		using (GameSession session = new GameSession())
		{
			session.login();
			session.waitFor(Localization.getString("TXT_TITLE_CREATETEAM"));
			Assert.True(session.shows("5,000"));

			session.host.key(KeyCode.Escape);
			session.waitFor(Localization.getString("TXT_LABEL_QUITSURE"));
			session.host.key(KeyCode.Escape);
			Assert.True(session.host.quit);
		}
	}
}
