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
			int cards = s.game.user.deck.deck.length;
			Assert.True(s.shows(text("TXT_LABEL_DESKSPACE") + cards + "/40"));
			s.tap("Kevin Reyes");
			// rating 48 at the first tier and generation: 48 x 2
			s.waitFor("96");
			s.tap(text("TXT_BUTTON_SELL"));
			s.waitFor(text("TXT_LABEL_SELLSUCCESS"));
			s.waitFor("5,096");
			Assert.True(s.shows(text("TXT_LABEL_DESKSPACE") + (cards - 1) + "/40"));
			Assert.False(s.shows("Kevin Reyes"));
		}
	}

	[Fact]
	public void AWishedAppraisalOpensTheMysteryCardIntoACardAndWithNoneLeftTheCodesPopupSaysSo()
	{
		using (GameSession s = toPanel())
		{
			s.tap(text("TXT_BUTTON_APPRAISE"));
			s.waitFor(text("TXT_LABEL_USEWISH"));
			int cards = s.game.user.deck.deck.length;
			s.tap(text("TXT_BUTTON_APPRAISE"));
			// 2,000 coins an appraisal; a wish makes the reward a card of the second tier or better
			s.waitFor("3,000");
			s.waitFor("x1");
			Assert.Equal(cards + 1, s.game.user.deck.deck.length);
			Assert.True((s.game.user.deck.deck[cards] as Card).tier >= 2);
			Assert.False(s.shows(text("TXT_BUTTON_APPRAISE")));

			s.host.tap(480, 500);
			s.waitFor(text("TXT_BUTTON_APPRAISE"));
			s.tap(text("TXT_BUTTON_APPRAISE"));
			s.waitFor(text("TXT_NO_MYSTERIOUS_CARD"));
		}
	}

	[Fact]
	public void TheProfileBarsFansButtonShowsTheServersFansSummaryBesideThePlayersOwn()
	{
		using (GameSession s = new GameSession())
		{
			s.login();
			TutorialTests.createTeam(s);
			s.tap("UIData/HUD/V2/Fans");
			s.waitFor("UIData/Common/Btn_Return");
			UIContainer screen = s.game.getUI().findScreenByName("FansInfoScreen");
			// no PVP match yet: no fans won; the new player's one wish
			Assert.Equal("0", (screen.getView("winFansLabel") as UILabel).text);
			Assert.Equal("1", (screen.getView("selfBlessingLabel") as UILabel).text);
			Assert.Equal("1", (screen.getView("yourBlessLabel") as UILabel).text);
			Assert.True(s.shows("1"));
		}
	}
}
