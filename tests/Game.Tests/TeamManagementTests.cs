/*
 * Drives a new player's card control panel through the lineup swap, player info, equipping,
 * evolving, training and enhancing. Each test checks both what the screen draws and the deck and
 * cards afterward. toPanel starts each test at the panel, and toMarcusGear goes on to the
 * equipment screen for the first starter. The last test skips the screens and sends the preview
 * and training messages to the game itself, passing their input and reading their answer through
 * the static BaseService.apiData.
 */
using System.Collections;
using Xunit;

public class TeamManagementTests
{
	private static string text(string p_key)
	{
		return Localization.getString(p_key);
	}

	/// <summary>A new player with the starter roster, from the navigation bar's Lineup to the card control panel.</summary>
	private static GameSession toPanel()
	{
		// the equipment screen keeps its player in statics, which outlive a session
		EquipmentScreenV2.setPlayerCardData(null, null);
		GameSession s = new GameSession();
		s.login();
		TutorialTests.createTeam(s);
		s.tap(text("TXT_NAV_LINEUP"));
		s.waitFor(text("TXT_BUTTON_EDITTEAM"));
		return s;
	}

	/// <summary>From the card control panel: the equipment screen on Marcus Hill.</summary>
	private static void toMarcusGear(GameSession p_session)
	{
		p_session.tap(text("TXT_BUTTON_EQUIP"));
		p_session.waitFor(text("TXT_BUTTON_CHOOSEPLAYER"));
		p_session.tap(text("TXT_BUTTON_CHOOSEPLAYER"));
		p_session.waitFor("Marcus Hill");
		p_session.tap("Marcus Hill");
		// Waits for a figure the screen draws once Marcus is loaded.
		p_session.waitFor("58");
	}

	private static bool inLineup(GameSession p_session, int p_cardId)
	{
		// Matches by card id over the lineup array; false when no starter has it.
		foreach (Card card in p_session.game.user.deck.lineup)
		{
			if (card.id == p_cardId)
				return true;
		}
		return false;
	}

	[Fact]
	public void AStarterIsSwappedWithTheBenchPlayerOfHisPositionAndTheLineupShowsHim()
	{
		using (GameSession s = toPanel())
		{
			s.tap(text("TXT_NAV_LINEUP"));
			s.waitFor("Marcus Hill");
			Assert.False(s.shows("Kevin Reyes"));
			s.tap("Marcus Hill");
			s.waitFor("Kevin Reyes");
			// Kevin is offered as the bench player for Marcus's position.
			s.tap("Kevin Reyes");
			s.host.wait(5);
			s.tap(text("TXT_BUTTON_CONFIRM"));
			s.waitFor("UIData/Lineup/Court_Background");
			Assert.False(s.shows("Marcus Hill"));
			Assert.True(inLineup(s, 6));
			Assert.False(inLineup(s, 1));
		}
	}

	[Fact]
	public void PlayerInfoListsTheStartersFirstThenTheBenchStrongestFirstAndShowsTheChosenPlayersStatsAndAttributes()
	{
		using (GameSession s = toPanel())
		{
			s.tap(text("TXT_BUTTON_PLAYERINFO"));
			s.waitFor(text("TXT_BUTTON_CHOOSEPLAYER"));
			s.tap(text("TXT_BUTTON_CHOOSEPLAYER"));
			s.waitFor("Sam Okafor");
			// The chooser's own list, read to check the order it offers.
			UISwipeList list = s.game.getUI().findOverScreenByName("ChooseCardPopup").getView("swipelist") as UISwipeList;
			string order = "";
			foreach (Card card in list.data)
				order += card.id + " ";
			// Starters 1 to 5, then the bench from strongest to weakest: Sam 8, Jalen 7, Kevin 6.
			Assert.Equal("1 2 3 4 5 8 7 6 ", order);
			s.tap("Sam Okafor");
			s.waitFor("0/0");
			// the stats request answers before the session ends (the service outlives a session)
			s.host.wait(30);
			Assert.True(s.shows("Sam Okafor"));
			Assert.False(s.shows(text("TXT_BUTTON_CHOOSEPLAYER")));

			// his attributes shown, another player chosen: the panel closes and a swipe shows the new one's
			s.host.drag(115, 280, 115, 130);
			s.waitFor(text("TXT_CARD_DUNK"));
			// 54 is drawn with Sam's attributes; after switching to Marcus it must be gone and 40
			// shown.
			Assert.True(s.shows("54"));
			s.host.tap(115, 210);
			s.waitFor("Marcus Hill");
			s.tap("Marcus Hill");
			s.host.wait(30);
			Assert.False(s.shows(text("TXT_CARD_DUNK")));
			s.host.drag(115, 280, 115, 130);
			s.waitFor(text("TXT_CARD_DUNK"));
			Assert.True(s.shows("40"));
			Assert.False(s.shows("54"));
		}
	}

	[Fact]
	public void EquipAllPutsTheStarterGearOnThePlayerWithItsBonusesAndTakeOffAllReturnsItToTheDeck()
	{
		using (GameSession s = toPanel())
		{
			toMarcusGear(s);
			s.tap(text("TXT_BUTTON_EQUIPALL"));
			// +2 is the bonus the gear adds; the wait of 30 lets the equip answer update the
			// cards.
			s.waitFor("+2");
			s.host.wait(30);
			PlayerCard marcus = s.game.user.deck.lineup[0] as PlayerCard;
			Assert.Equal("Marcus Hill", marcus.name);
			// Head, arms and shoes are cards 12, 10 and 11.
			Assert.Equal(new int[] { 12, 10, 11 }, new int[] { marcus.headCard.id, marcus.armsCard.id, marcus.shoesCard.id });
			// The three worn pieces leave the deck array, which holds 4 cards until they come
			// back, making 7.
			Assert.Equal(4, s.game.user.deck.deck.length);

			s.tap(text("TXT_BUTTON_TAKEOFFALL"));
			s.host.wait(30);
			Assert.False(s.shows("+2"));
			Assert.Null(marcus.headCard);
			Assert.Equal(7, s.game.user.deck.deck.length);
			// A second take-off with nothing worn shows this popup instead.
			s.tap(text("TXT_BUTTON_TAKEOFFALL"));
			s.waitFor(text("TXT_NO_EQUIPMENTS_TO_TAKEOFF"));
		}
	}

	/// <summary>
	/// Matches any drawn text that contains p_text, skipping null texts, so a number inside markup
	/// such as &gt;+3&lt; can be found.
	/// </summary>
	private static bool showsPart(GameSession p_session, string p_text)
	{
		foreach (UnityEngine.GUIDrawn drawn in p_session.host.drawn)
		{
			if (null != drawn.text && drawn.text.Contains(p_text))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Counts the cards whose name equals p_name, since copies share a name.
	/// </summary>
	private static int count(UnityScript.Lang.Array p_cards, string p_name)
	{
		int n = 0;
		foreach (Card card in p_cards)
		{
			if (card.name == p_name)
				n++;
		}
		return n;
	}

	[Fact]
	public void EvolvingAHeadbandWithTheSecondOnePreviewsTheNextGenerationAndCostsWhatTheScreenShows()
	{
		using (GameSession s = toPanel())
		{
			s.tap(text("TXT_BUTTON_EVOLVE"));
			s.waitFor(text("TXT_LABEL_EVOLVEDCARD"));
			s.tap(text("TXT_BUTTON_EVOLVE"));
			s.waitFor(text("TXT_CARD_CHOOSEMAINCARD"));
			s.tap(text("TXT_BUTTON_CONFIRM"));
			s.host.wait(10);
			s.host.tap(185, 275);
			s.waitFor("HEADBAND");
			s.tap("HEADBAND");
			s.waitFor("UIData/Card Pieces/Gear/Card_Green_E2_LG");
			// 500 is the evolve cost, charged below: 5,000 less 500 leaves 4,500.
			Assert.True(s.shows("500"));
			Assert.Equal(2, count(s.game.user.deck.deck, "Headband"));
			// the preview (third card) shows the boosts one up: +3 where the Headbands give +2
			Assert.True(showsPart(s, ">+3<"));

			s.tap(text("TXT_BUTTON_EVOLVE"));
			s.waitFor("4,500");
			// The two headbands become one, of generation 2.
			Assert.Equal(1, count(s.game.user.deck.deck, "Headband"));
			foreach (Card card in s.game.user.deck.deck)
			{
				if (card.name == "Headband")
				{
					Assert.Equal(2, card.generation);
					// Shoot and vision now give 3 each, the +3 the preview showed.
					Assert.Equal(new int[] { 3, 3 }, new int[] { (card as GearCard).shoot, (card as GearCard).vision });
				}
			}
			// The new player's one wish is gone after the evolve.
			Assert.Equal(0, s.game.user.wish);
		}
	}

	[Fact]
	public void TrainingMarcusWithTheWholeBenchChargesTheShownCostAndLevelsHimUpWithTheAnimationsAttributePanel()
	{
		using (GameSession s = toPanel())
		{
			s.tap(text("TXT_BUTTON_TRAIN"));
			s.waitFor(text("TXT_BUTTON_CHOOSEPLAYER"));
			s.tap(text("TXT_BUTTON_TRAIN"));
			s.waitFor(text("TXT_CARD_CHOOSETRIANCARD"));
			s.tap(text("TXT_BUTTON_CONFIRM"));
			s.host.wait(10);
			s.tap(text("TXT_BUTTON_CHOOSEPLAYER"));
			s.waitFor("Marcus Hill");
			s.tap("Marcus Hill");
			s.waitFor("Lv 1");
			s.tap(text("TXT_BUTTON_TRAIN"));
			s.waitFor(text("TXT_CARD_CHOOSEFEEDCARD"));
			s.tap(text("TXT_BUTTON_CONFIRM"));
			s.host.wait(10);
			s.host.tap(680, 150);
			s.waitFor("Kevin Reyes");
			s.tap("Kevin Reyes");
			s.tap("Jalen Ford");
			s.tap("Sam Okafor");
			s.tap(text("TXT_BUTTON_DONE"));
			// the whole bench: three cards of 20 exp, doubled by the wish; 100 coins a card
			s.waitFor("120");
			Assert.True(s.shows("300"));

			s.tap(text("TXT_BUTTON_TRAIN"));
			s.waitFor("Lv 2");
			s.waitFor("4,700");
			// Allows a wait of up to 900 for the level animation to reach the attribute panel.
			s.waitFor(text("TXT_LABEL_PLAYERLEVEL") + ": 2/12", 900);
			PlayerCard marcus = s.game.user.deck.lineup[0] as PlayerCard;
			// Level 2 with the 120 exp of the bench, and shoot 53.
			Assert.Equal(new int[] { 2, 120, 53 }, new int[] { marcus.level, marcus.exp, marcus.shoot });
			Assert.Equal(0, count(s.game.user.deck.deck, "Kevin Reyes") + count(s.game.user.deck.deck, "Jalen Ford") + count(s.game.user.deck.deck, "Sam Okafor"));
		}
	}

	[Fact]
	public void EnhancingMarcusWithAChosenHeadbandSavesItOnHimAndTheEquipmentScreenShowsItsBonus()
	{
		using (GameSession s = toPanel())
		{
			toMarcusGear(s);
			// the head slot opens the enhance screen on the head gear of the deck
			s.host.tap(285, 165);
			s.waitFor("HEADBAND");
			// Save stays disabled until a card is chosen
			s.tap(text("TXT_BUTTON_SAVE"));
			s.host.wait(30);
			// The Save tap without a chosen card left the head slot empty.
			Assert.Null((s.game.user.deck.lineup[0] as PlayerCard).headCard);
			s.tap("HEADBAND");
			s.tap(text("TXT_BUTTON_SAVE"));
			s.waitFor(text("TXT_EQUIP_SAVE_COMPLETED"));
			// Base id 101 is the headband's; one of the two headbands left the deck.
			Assert.Equal(101, (s.game.user.deck.lineup[0] as PlayerCard).headCard.baseId);
			Assert.Equal(1, count(s.game.user.deck.deck, "Headband"));
			s.tap(text("TXT_BUTTON_CONFIRM"));
			s.host.wait(10);
			s.tap(text("TXT_BUTTON_BACK"));
			s.waitFor("+2");
			Assert.True(s.shows(text("TXT_BUTTON_EQUIPALL")));
		}
	}

	[Fact]
	public void UntickingTheWornHeadbandTakesOffThatPieceOnlyAndTheEquipmentScreenShowsTheSlotEmpty()
	{
		using (GameSession s = toPanel())
		{
			toMarcusGear(s);
			s.tap(text("TXT_BUTTON_EQUIPALL"));
			s.waitFor("+2");
			s.host.wait(30);
			s.host.tap(285, 165);
			s.waitFor("HEADBAND");
			// the worn headband comes first, ticked
			s.tap("UIData/Common/Icon_Selected");
			s.host.wait(5);
			Assert.False(s.shows("UIData/Common/Icon_Selected"));
			s.tap(text("TXT_BUTTON_SAVE"));
			s.waitFor(text("TXT_EQUIP_SAVE_COMPLETED"));
			PlayerCard marcus = s.game.user.deck.lineup[0] as PlayerCard;
			Assert.Null(marcus.headCard);
			// Only the head piece came off; arms 10 and shoes 11 stay on.
			Assert.Equal(new int[] { 10, 11 }, new int[] { marcus.armsCard.id, marcus.shoesCard.id });
			// The headband is back in the deck beside the other one.
			Assert.Equal(2, count(s.game.user.deck.deck, "Headband"));
			s.tap(text("TXT_BUTTON_CONFIRM"));
			s.host.wait(10);
			s.tap(text("TXT_BUTTON_BACK"));
			s.waitFor(text("TXT_BUTTON_EQUIPALL"));
			Assert.True(s.shows("UIData/Card/Equipment/Head"));
			// shoot and vision lose the headband's +2; the four bonuses of the other pieces stay
			int bonuses = 0;
			foreach (UnityEngine.GUIDrawn drawn in s.host.drawn)
			{
				// Exact equality, so texts that only contain +2 are not counted.
				if ("+2" == drawn.text)
					bonuses++;
			}
			Assert.Equal(4, bonuses);
		}
	}

	/// <summary>
	/// Polls with wait(1), up to 300 times, until the answer key is set, then returns it as a Card,
	/// or null if it never came.
	/// </summary>
	private static Card waitForApiData(GameSession p_session, string p_key)
	{
		for (int i = 0; i < 300 && null == BaseService.apiData[p_key]; i++)
			p_session.host.wait(1);
		return BaseService.apiData[p_key] as Card;
	}

	[Fact]
	public void ATrainingPreviewChangesNothingAndTheTrainingWithoutAWishGivesWhatItShowed()
	{
		using (GameSession s = toPanel())
		{
			Deck deck = s.game.user.deck;
			Card marcus = deck.lineup[0] as Card;
			Card kevin = null;
			foreach (Card card in deck.deck)
			{
				if (card.name == "Kevin Reyes")
					kevin = card;
			}
			Hashtable feed = new Hashtable();
			feed[kevin] = true;
			// BaseService.apiData is static; clearing it drops keys a previous test left, which
			// would end waitForApiData at once.
			BaseService.apiData.Clear();
			// The inputs of both messages: the card to train, the feed cards as keys mapped to
			// true, and no wish.
			BaseService.apiData["cardOne"] = marcus;
			BaseService.apiData["feedCardMap"] = feed;
			BaseService.apiData["withWish"] = false;
			s.game.handleMessage(0, GameState.PREVIEW_TRIAN);
			PlayerCard preview = waitForApiData(s, "previewTrainedCard") as PlayerCard;
			// Without the wish Kevin's 20 exp is not doubled, so Marcus stays at level 1 with 20
			// exp; the preview spends no coins and keeps Kevin.
			Assert.Equal(new int[] { 1, 20 }, new int[] { preview.level, preview.exp });
			Assert.Equal(5000, s.game.user.wallet.igc);
			Assert.Equal(1, count(deck.deck, "Kevin Reyes"));

			// Reuses the same apiData, so the real training gets the inputs the preview had.
			s.game.handleMessage(0, GameState.TRAIN_CARD);
			PlayerCard trained = waitForApiData(s, "trainedCard") as PlayerCard;
			Assert.Equal(new int[] { preview.level, preview.exp, preview.shoot }, new int[] { trained.level, trained.exp, trained.shoot });
			Assert.Equal(5000 - marcus.trainingCost, s.game.user.wallet.igc);
			// The wish was not spent, and the fed card left the deck.
			Assert.Equal(1, s.game.user.wish);
			Assert.Equal(0, count(deck.deck, "Kevin Reyes"));
		}
	}
}
