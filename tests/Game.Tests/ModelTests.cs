/*
 * Checks the user model: a real login filling a new guest, then the deck and a player card built
 * from hand-made value tables with no session. card() builds the minimal table, with baseId copied
 * from id. The deck test walks cards across states 1, 2 and 3, which the first test ties to lineup
 * and deck and the second also to storage, and it clears the static BaseService.apiData
 * afterwards.
 */
using System.Collections;
using Xunit;

public class ModelTests
{
	[Fact]
	public void ANewGuestIsFilledFromTheLoginAnswer()
	{
		using (GameSession session = new GameSession())
		{
			session.login();
			User user = session.game.user;

			Assert.Equal(5, user.lineup.length);
			foreach (Card card in user.lineup)
			{
				Assert.Equal(1, card.cardState);
			}
			Assert.NotEmpty(user.deckCards);
			foreach (Card card in user.deckCards)
			{
				Assert.Equal(2, card.cardState);
			}
			Assert.Contains(user.deckCards.ToArray(), c => c is UserGearCard);
			Assert.Equal(5000, user.wallet.igc);
			Assert.Equal(50, user.wallet.diamond);
			Assert.True(user.currEnergy > 0 && user.currEnergy <= user.maxEnergy);
		}
	}

	private static Hashtable card(int p_id, int p_type, int p_state)
	{
		return new Hashtable { { "id", p_id }, { "cardType", p_type }, { "cardState", p_state }, { "baseId", p_id } };
	}

	[Fact]
	public void TheDeckMovesCardsBetweenLineupDeckAndStorageAndDropsRecycledOnes()
	{
		User user = new User();
		// Card 1 starts in the lineup, cards 2 and 4 in the deck, and cards 3 and 5 in storage.
		user.assignVo(new Hashtable {
			{ "playerCardVos", new ArrayList { card(1, 4, 1), card(2, 4, 2), card(3, 4, 3) } },
			{ "gearCardVos", new ArrayList { card(4, 3, 2), card(5, 3, 3) } } });
		Deck deck = user.deck;
		Assert.Equal(new object[] { 1 }, ids(deck.lineup));
		Assert.Equal(new object[] { 2, 4 }, ids(deck.deck));
		Assert.Equal(2, user.storageCount);

		// Card 1 goes to the deck and card 2 to the lineup; card 4 stays where it is, and id 99,
		// which no card has, is ignored. The moved card 1 is added after 4.
		deck.refreshCardStates(new Hashtable { { "1", 2 }, { "2", 1 }, { "4", 2 }, { "99", 1 } });
		Assert.Equal(new object[] { 2 }, ids(deck.lineup));
		Assert.Equal(new object[] { 4, 1 }, ids(deck.deck));
		Assert.Equal(2, deck.findCardById(1).cardState);

		// Of the listed ids, only 5 moves to the deck: 77 belongs to no card, and 3 stays in
		// storage.
		BaseService.apiData["cardsFromStorageToDeck"] = new UnityScript.Lang.Array(new object[] { 5, 77, 3 });
		try
		{
			Assert.False(deck.moveStorageCards());
		}
		finally
		{
			// apiData is static, so finally clears it even when the assert fails.
			BaseService.apiData.Clear();
		}
		Assert.Equal(new object[] { 4, 1, 5 }, ids(deck.deck));
		Assert.Equal(new object[] { 3 }, ids(deck.storage));
		Assert.Equal(1, user.storageCount);

		// Cards are removed both by id and by card object, one from storage and one from the deck.
		deck.removeCard(3);
		deck.removeCard(deck.findCardById(4));
		Assert.Empty(deck.storage);
		Assert.Equal(0, user.storageCount);
		Assert.Equal(new object[] { 1, 5 }, ids(deck.deck));
	}

	private static object[] ids(UnityScript.Lang.Array p_cards)
	{
		object[] ids = new object[p_cards.length];
		for (int i = 0; i < ids.Length; i++)
		{
			ids[i] = (p_cards[i] as Card).id;
		}
		return ids;
	}

	[Fact]
	public void APlayersTotalsAreItsSkillsPlusTheGearItWears()
	{
		Hashtable vo = card(1, 4, 1);
		vo["shoot"] = 50;
		vo["pass"] = 30;
		vo["awareness"] = 40;
		vo["speed"] = 20;
		vo["headCardVo"] = new Hashtable { { "cardType", 3 }, { "subtype", 1 }, { "shoot", 3 }, { "vision", 2 } };
		vo["armsCardVo"] = new Hashtable { { "cardType", 3 }, { "subtype", 2 }, { "shoot", 1 }, { "pass", 4 } };
		PlayerCard player = Deck.instantiateCard(vo) as PlayerCard;

		// Shoot is 50 + 3 + 1 = 54, pass 30 + 4 = 34, and awareness 40 + 2, taken from the head
		// gear's vision. Speed gets no gear, and getSkill returns the base value without it.
		Assert.Equal(54, player.totalShoot);
		Assert.Equal(34, player.totalPass);
		Assert.Equal(42, player.totalAwareness);
		Assert.Equal(20, player.totalSpeed);
		Assert.Equal(50, player.getSkill((int)PlayerSkill.Shoot));
		Assert.Null(player.shoesCard);
	}
}
