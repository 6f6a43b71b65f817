/*
 * Exercises a new player's card control panel: selling, appraising with a wish, the fans screen
 * and the wallet cap on a sale. It then checks the deck's sort orders and deck updates directly on
 * a User built from card hashtables.
 */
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
			// The deck-space label counts deck.deck against a cap of 40.
			int cards = s.game.user.deck.deck.length;
			Assert.True(s.shows(text("TXT_LABEL_DESKSPACE") + cards + "/40"));
			// the roster as the sell screen browses it: weakest first, the players ahead of the gear
			UnityScript.Lang.Array shown = (s.game.getUI().findScreenByName("SellCardScreenV2").getView("swipelist") as UISwipeList).data;
			Assert.Equal(new object[] { "Kevin Reyes", "Jalen Ford", "Sam Okafor" }, new object[] { (shown[0] as Card).name, (shown[1] as Card).name, (shown[2] as Card).name });
			Assert.Equal(3, (shown[3] as Card).type);
			s.tap("Kevin Reyes");
			// rating 48 at the first tier and generation: 48 x 2
			s.waitFor("96");
			s.tap(text("TXT_BUTTON_SELL"));
			s.waitFor(text("TXT_LABEL_SELLSUCCESS"));
			// The 96 from the sale on top of the starting 5,000.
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
			// Counted before the reveal so the new card can be found at index cards, the end of
			// the deck.
			int cards = s.game.user.deck.deck.length;
			s.tap(text("TXT_BUTTON_APPRAISE"));
			// 2,000 coins an appraisal; a wish makes the reward a card of the second tier or better
			s.waitFor("3,000");
			s.waitFor("x1");
			Assert.Equal(cards + 1, s.game.user.deck.deck.length);
			Assert.True((s.game.user.deck.deck[cards] as Card).tier >= 2);
			Assert.False(s.shows(text("TXT_BUTTON_APPRAISE")));

			// A tap in the screen's middle dismisses the revealed card and returns to the appraise
			// screen.
			s.host.tap(480, 500);
			s.waitFor(text("TXT_BUTTON_APPRAISE"));
			// the only wish is spent: the blessing is no longer ticked
			Assert.False(s.shows("UIData/Common/Icon_Check"));
			s.tap(text("TXT_BUTTON_APPRAISE"));
			// With the only mystery card opened, a second appraisal gets this popup instead.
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

	[Fact]
	public void ACardSellsForItsTierAndGenerationsRateAndACardPastTheWalletsCapIsTakenBackWithTheCodesPopup()
	{
		using (GameSession s = toPanel())
		{
			CardConstants values = CardConstants.instance();
			PlayerCard marcus = s.game.user.deck.lineup[0] as PlayerCard;
			Assert.Equal(marcus.rating * 2, values.getSellValue(marcus));
			Card gear = s.game.user.deck.getType(3)[0] as Card;
			Assert.Equal(50, values.getSellValue(gear));
			// a tier past the server's tables
			Assert.Equal(0, values.getSellValue(Deck.instantiateCard(card(0, 3, 2, 7, 101, 0))));

			Wallet wallet = s.game.user.wallet;
			// Fills the wallet to 60 under maxCoins, so Kevin's sale value of 96 would pass the
			// cap.
			wallet.addIGC(wallet.maxCoins - wallet.igc - 60);
			wallet.sumIGC();
			s.tap(text("TXT_BUTTON_SELL"));
			s.waitFor("Kevin Reyes");
			s.tap("Kevin Reyes");
			s.waitFor(text("TXT_POPUP_MAXGOLD"));
			// After the popup the screen's money count is back to 0: the sale's coins are not
			// kept.
			Assert.Equal("0", (s.game.getUI().findScreenByName("SellCardScreenV2").getView("moneyCount") as UILabel).text);
		}
	}

	/// <summary>
	/// Builds the hashtable a card VO is read from; generation is always 1.
	/// </summary>
	private static Hashtable card(int p_id, int p_type, int p_state, int p_tier, int p_base, long p_date)
	{
		return new Hashtable { { "id", p_id }, { "cardType", p_type }, { "cardState", p_state }, { "tier", p_tier }, { "generation", 1 }, { "baseId", p_base }, { "createDate", p_date } };
	}

	/// <summary>
	/// Joins the ids in array order, each followed by a space, so a whole order compares as one
	/// string.
	/// </summary>
	private static string ids(UnityScript.Lang.Array p_cards)
	{
		string ids = "";
		foreach (Card card in p_cards)
			ids += card.id + " ";
		return ids;
	}

	[Fact]
	public void TheDeckSortsByTierGenerationAndKindWithThePlayersFirstAndADeckAnswerReplacesOnlyTheDeck()
	{
		User user = new User();
		// Card 1 has state 1 and the others state 2; card 5 is the only gear, type 3.
		user.assignVo(new Hashtable {
			{ "playerCardVos", new ArrayList { card(1, 4, 1, 1, 1, 10), card(2, 4, 2, 2, 5, 30), card(3, 4, 2, 1, 3, 20), card(4, 4, 2, 1, 3, 40) } },
			{ "gearCardVos", new ArrayList { card(5, 3, 2, 2, 101, 50) } } });
		Deck deck = user.deck;
		// Only the state-2 cards are in the deck; card 1 goes to the lineup, as checked below.
		Assert.Equal("2 3 4 5 ", ids(deck.deck));
		// Weakest: tier 1 before tier 2, players before the gear card; cards 3 and 4 tie on tier.
		Assert.Equal("3 4 2 5 ", ids(deck.sortDeck(deck.deck, (int)DeckSortType.Weakest)));
		// Strongest puts card 2 of tier 2 first, then 4 before 3, and the gear last.
		Assert.Equal("2 4 3 5 ", ids(deck.sortDeck(deck.deck, (int)DeckSortType.Strongest)));
		// Newest orders by createDate from 50 down to 20; Concat with an empty array passes a
		// separate Array holding the same cards.
		Assert.Equal("5 4 2 3 ", ids(deck.sortDeck(deck.deck.Concat(new UnityScript.Lang.Array()), (int)DeckSortType.Newest)));
		// the two copies of base 3 can evolve each other
		Assert.Equal("3 4 2 5 ", ids(deck.sortDeck(deck.deck.Concat(new UnityScript.Lang.Array()), (int)DeckSortType.Evolvable)));

		// The answer holds only card 2: deck.deck becomes just that card while the lineup keeps
		// card 1.
		deck.assignVo(new Hashtable { { "playerCardVos", new ArrayList { card(2, 4, 2, 2, 5, 30) } }, { "gearCardVos", new ArrayList() } }, 2);
		Assert.Equal("2 ", ids(deck.deck));
		Assert.Equal("1 ", ids(deck.lineup));
		deck.addCard(card(6, 3, 0, 1, 102, 60));
		Assert.Equal("2 6 ", ids(deck.deck));
	}
}
