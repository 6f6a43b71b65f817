/*
 * Store tests of two kinds. UI runs from the stadium open a store tab, buy, and check the wallet,
 * deck and energy afterward. Direct calls test GetStoreState's filters on StoreItemVo lists built
 * from hashtables. openStore and buy use fixed waits between taps so each screen and server answer
 * can settle before the next step.
 */
using System.Collections;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

public class StoreTests
{
	/// <summary>Opens the store from the navigation bar on the category named by p_tab.</summary>
	private static void openStore(GameSession s, string p_tab)
	{
		s.tap(Localization.getString("TXT_NAV_STORE"));
		s.waitFor(Localization.getString("TXT_STORE_PURCHASE"));
		s.tap(Localization.getString(p_tab));
		// A wait of 60 lets the tab's items load before the caller waits for one of them.
		s.host.wait(60);
	}

	/// <summary>Buys the selected item and confirms the price.</summary>
	private static void buy(GameSession s)
	{
		s.tap(Localization.getString("TXT_STORE_PURCHASE"));
		s.host.wait(10);
		s.tap(Localization.getString("TXT_BUTTON_CONFIRM"));
		// Then a wait of 60 so the purchase answer reaches the wallet.
		s.host.wait(60);
	}

	[Fact]
	public void CoinsBoughtWithDiamondsTakeThePriceAndGiveTheAmount()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			openStore(s, "TXT_STORE_RESOURCES");
			s.waitFor(Localization.getString("TXT_STORE_DESC_116"));
			// The wallet moves by the server's totals less its own, so a local count that was off ends right.
			s.game.user.wallet.addDiamond(-5);
			buy(s);
			s.waitFor("10,000");
			Assert.True(s.shows("30"));
			Assert.Equal(10000, s.game.user.wallet.igc);
			Assert.Equal(30, s.game.user.wallet.diamond);
		}
	}

	[Fact]
	public void ABoughtCardIsRevealedAndJoinsTheDeck()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			int before = s.game.user.deck.deck.length;
			openStore(s, "TXT_STORE_CARDS");
			s.waitFor(Localization.getString("TXT_STORE_DESC_121"));
			buy(s);
			s.waitFor("RATING");
			Array deck = s.game.user.deck.deck;
			// The bought card is the last element of the deck array.
			Card card = deck[deck.length - 1] as Card;
			Assert.True(s.shows(card.name));
			// Formatted with N0 so it compares against the text the screen draws.
			Assert.Equal("2,000", s.game.user.wallet.igc.ToString("N0"));

			// A tap in the middle dismisses the reveal; the wait of 100 lets the card settle into
			// the deck.
			s.host.tap(480, 320);
			s.host.wait(100);
			Assert.False(s.shows("RATING"));
			Assert.Equal(before + 1, s.game.user.deck.deck.length);
			Assert.NotNull(s.game.user.deck.findCardById(card.id));
		}
	}

	[Fact]
	public void ABuyThePlayerCannotAffordShowsTheNotEnoughPopupAndTakesNothing()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			openStore(s, "TXT_STORE_VIP");
			s.waitFor(Localization.getString("TXT_STORE_DESC_128"));
			buy(s);
			s.waitFor(Localization.getString("TXT_ERROR_NODIMONDS"));
			// Nothing was taken: the 50 diamonds and the energy cap of 30 are unchanged.
			Assert.Equal(50, s.game.user.wallet.diamond);
			Assert.Equal(30, s.game.user.maxEnergy);
		}
	}

	[Fact]
	public void AMoneyPurchaseEndsUnpaidAndGivesNothing()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			openStore(s, "TXT_STORE_DIAMONDS");
			s.waitFor(Localization.getString("TXT_STORE_DESC_13"));
			// Only Purchase is tapped; no confirmation follows for a money item.
			s.tap(Localization.getString("TXT_STORE_PURCHASE"));
			s.host.wait(60);
			Assert.False(s.shows(Localization.getString("TXT_LABEL_LOADING")));
			Assert.False(s.shows(Localization.getString("TXT_POPUP_CANNOTBUY")));
			Assert.Equal(50, s.game.user.wallet.diamond);
			Assert.Equal(0, s.game.user.getItemCount(13));
		}
	}

	[Fact]
	public void EnergyBoughtWithDiamondsRefillsItAndCountsTheBuy()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			// A tap at the top bar brings up the buy-energy button.
			s.host.tap(527, 25);
			s.waitFor(Localization.getString("TXT_BUTTON_BUYENERGY"));
			s.tap(Localization.getString("TXT_BUTTON_BUYENERGY"));
			// Energy goes to 60 over a cap of 30, for 10 diamonds (50 to 40), and
			// canPurchaseEnergy reads 2 afterward.
			s.waitFor("60 / 30");
			Assert.Equal(40, s.game.user.wallet.diamond);
			Assert.Equal(2, s.game.user.canPurchaseEnergy);
		}
	}

	[Fact]
	public void AClockResetRefillsSpentEnergy()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			// Two league matches started spend 10 energy; nothing in the game opens the refill popup.
			for (int i = 0; i < 2; i++)
				ServiceLayer.getService().startLeagueMatch(new Hashtable { { "userId", s.game.user.userId } }, new ApiCallback<string>(p_text => { }));
			s.host.wait(30);
			// Set to 20 so the refill has spent energy to restore, back up to 30.
			s.game.user.currEnergy = 20;
			s.game.getUI().showScreenOver(UIScreenFactory.ENERGY_REFILL_POPUP);
			s.waitFor("x2");
			s.tap(Localization.getString("TXT_BUTTON_REFILL"));
			// The count on the popup falls from x2 to x1 as clockResets becomes 1.
			s.waitFor("x1");
			Assert.Equal(30, s.game.user.currEnergy);
			Assert.Equal(1, s.game.user.clockResets);
		}
	}

	/// <summary>
	/// A StoreItemVo read from a hashtable with its id and an unlock option id, 0 when none.
	/// </summary>
	private static StoreItemVo item(int p_id, int p_unlockOptionId = 0)
	{
		StoreItemVo item = new StoreItemVo();
		item.deserialize(new Hashtable { { "storeItemId", p_id }, { "unlockOptionId", p_unlockOptionId } });
		return item;
	}

	[Fact]
	public void AnOfferedItemShowsWithItsOfferUntilItsPurchasesAreUsedUp()
	{
		Array items = new Array(new object[] { item(1), item(2), item(3), item(4) });
		OneTimeOfferVo offer = new OneTimeOfferVo();
		// Item 2 may still be bought once, item 3 has no purchases left, and item 4 has a limit of
		// 0 but is marked unlimited.
		offer.deserialize(new Hashtable { { "otoId", 7 }, { "addedItemList", new ArrayList {
			new Hashtable { { "itemId", 2 }, { "limit", 1 } },
			new Hashtable { { "itemId", 3 }, { "limit", 0 } },
			new Hashtable { { "itemId", 4 }, { "limit", 0 }, { "unlimited", true } } } } });

		Array shown = GetStoreState.filterOTOItems(items, new Array(new object[] { offer }));

		// Item 3 is dropped; item 1, not in the offer, stays with no oto.
		Assert.Equal(3, shown.length);
		Assert.Equal(new[] { 1, 2, 4 }, new[] { (shown[0] as StoreItemVo).storeItemId, (shown[1] as StoreItemVo).storeItemId, (shown[2] as StoreItemVo).storeItemId });
		Assert.Null((shown[0] as StoreItemVo).oto);
		Assert.Same(offer, (shown[1] as StoreItemVo).oto);
		Assert.Same(offer, (shown[2] as StoreItemVo).oto);
	}

	[Fact]
	public void AnUnlockOptionIsBoughtThroughItsLockedItemNotShownOnItsOwn()
	{
		StoreItemVo option = item(9);
		Array items = new Array(new object[] { item(5, 9), option, item(6) });

		Assert.Same(option, GetStoreState.findUnlockOption(items, 9));
		// Filters items in place, removing the option that item 5 points to through its
		// unlockOptionId.
		GetStoreState.filterUnlockOptions(items);

		Assert.Equal(2, items.length);
		Assert.Equal(5, (items[0] as StoreItemVo).storeItemId);
		Assert.Equal(6, (items[1] as StoreItemVo).storeItemId);
		// Once removed, the option can no longer be found.
		Assert.Null(GetStoreState.findUnlockOption(items, 9));
	}
}
