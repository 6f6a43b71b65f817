/*
 * Drives the PVP screen from the stadium. A search charges the 100 shown on the screen and picks
 * an opponent, keeping the search charges again, and a wallet below the fee gets the no-coins
 * popup instead of a search.
 */
using Xunit;

/// <summary>
/// PVP up to the match: the search screen, the search for an opponent, the start screen and the
/// comparison of both teams; and what a search needs.
/// </summary>
public class PvpTests
{
	[Fact]
	public void ASearchFromThePvpScreenShowsAnOpponentChargesTheFeeAndComparesTheTeams()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			s.tap(Localization.getString("TXT_NAV_LEAGUE"));
			s.waitFor(Localization.getString("TXT_BUTTON_PVP"));
			s.tap(Localization.getString("TXT_BUTTON_PVP"));
			s.waitFor(Localization.getString("TXT_BUTTON_SEARCH"));
			Assert.True(s.shows("100"));
			s.tap(Localization.getString("TXT_BUTTON_SEARCH"));
			s.waitFor(Localization.getString("TXT_KEEP_SEARCH"));
			string opponent = s.game.user.nextOpponent.teamName;
			Assert.True(s.shows(opponent.ToUpper()));
			// The first search took the 100 shown on the screen, leaving 4,900.
			Assert.Equal(4900, s.game.user.wallet.igc);

			s.tap(Localization.getString("TXT_KEEP_SEARCH"));
			// The second charge lands some time after the tap, so this checks after each wait(1),
			// at most 600 times, until the wallet reads 4,800.
			for (int i = 0; i < 600 && s.game.user.wallet.igc != 4800; i++)
				s.host.wait(1);
			Assert.Equal(4800, s.game.user.wallet.igc);
			s.waitFor(Localization.getString("TXT_KEEP_SEARCH"));
			// Read again after the second search so the comparison is checked against the current
			// opponent.
			opponent = s.game.user.nextOpponent.teamName;
			s.tap(Localization.getString("TXT_BUTTON_COMPARE"));
			s.waitFor(opponent);
			Assert.True(s.shows("Marcus Hill"));
		}
	}

	[Fact]
	public void ASearchTheCoinsDoNotCoverOpensTheNoCoinsPopupAndSearchesNothing()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			s.tap(Localization.getString("TXT_NAV_LEAGUE"));
			s.waitFor(Localization.getString("TXT_BUTTON_PVP"));
			s.tap(Localization.getString("TXT_BUTTON_PVP"));
			s.waitFor(Localization.getString("TXT_BUTTON_SEARCH"));
			// Lowers the balance by 4,950 to 50, under the 100 a search costs.
			s.game.user.wallet.addIGC(-4950);
			s.game.user.wallet.sumIGC();
			s.tap(Localization.getString("TXT_BUTTON_SEARCH"));
			s.waitFor(Localization.getString("TXT_TITLE_ERRORNOCOINS"));
			Assert.True(s.shows(Localization.getString("TXT_ERROR_NOCOINS")));
			s.host.wait(60);
			Assert.Equal(50, s.game.user.wallet.igc);
			Assert.False(s.shows(Localization.getString("TXT_KEEP_SEARCH")));
		}
	}
}
