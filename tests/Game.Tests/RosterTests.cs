using System.Collections;
using Xunit;

public class RosterTests
{
	private static string text(string p_key)
	{
		return Localization.getString(p_key);
	}

	/// <summary>A new player with the starter roster, from the navigation bar's Lineup to the card control panel.</summary>
	private static GameSession toPanel()
	{
		GameSession s = new GameSession();
		s.login();
		TutorialTests.createTeam(s);
		s.tap(text("TXT_NAV_LINEUP"));
		s.waitFor(text("TXT_BUTTON_EDITTEAM"));
		return s;
	}

	[Fact]
	public void SellingABenchPlayerPaysHisSaleValueAndTheDeckShrinks()
	{
		using (GameSession s = toPanel())
		{
			s.tap(text("TXT_BUTTON_SELL"));
			s.waitFor("Kevin Reyes");
			Assert.True(s.shows(text("TXT_LABEL_DESKSPACE") + "6/40"));
			s.tap("Kevin Reyes");
			// rating 48 at the first tier and generation: 48 x 2
			s.waitFor("96");
			s.tap(text("TXT_BUTTON_SELL"));
			s.waitFor(text("TXT_LABEL_SELLSUCCESS"));
			s.waitFor("5,096");
			Assert.True(s.shows(text("TXT_LABEL_DESKSPACE") + "5/40"));
			Assert.False(s.shows("Kevin Reyes"));
		}
	}
}
