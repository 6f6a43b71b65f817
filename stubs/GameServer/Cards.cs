// Stand-in for the game's HTTP server: the calls on the player's cards.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer;

using Vo = Dictionary<string, object>;

public partial class Api
{
	public const int APPRAISE_PRICE = 2000;	//coins to open a mysterious card, as the client charges

	/// <summary>
	/// The cards of a set of states: type 1 lineup, 2 deck, 3 (or 0) storage, 4 lineup and deck,
	/// 5 deck and storage.
	/// </summary>
	private object getCards(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		int type = p_request.number("type", 4);
		int[] states = type == 1 ? new[] { 1 } : type == 2 ? new[] { 2 } : type == 4 ? new[] { 1, 2 } : type == 5 ? new[] { 2, 3 } : new[] { 3 };
		Vo response = new Vo();
		putCards(response, m_state.cards.FindAll(c => Array.IndexOf(states, c.cardState) >= 0));
		return ok(response);
	}

	/// <summary>
	/// Puts the player card "on" into the lineup in place of "off", which takes on's place. The
	/// answer maps the id of each card that moved to its new state.
	/// </summary>
	private object setLineup(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		Card on = m_state.findCard(p_request.number("on"));
		Card off = m_state.findCard(p_request.number("off"));
		if (null == on || null == off || !on.isPlayer || 1 != off.cardState || 1 == on.cardState)
			return fail(CARD_USED);
		int onState = on.cardState;
		on.cardState = 1;
		off.cardState = onState;
		return ok(new Vo { { on.id.ToString(), on.cardState }, { off.id.ToString(), off.cardState } });
	}

	/// <summary>
	/// Sells deck cards ("cardIds", comma-separated) for the coins the static tables give; the
	/// answer holds the coins earned.
	/// </summary>
	private object sellCards(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		List<Card> sold = new List<Card>();
		foreach (int id in p_request.numbers("cardIds"))
		{
			Card card = m_state.findCard(id);
			if (null == card || 1 == card.cardState || 0 == card.cardState)
				return fail(CARD_USED);
			sold.Add(card);
		}
		int earned = 0;
		foreach (Card card in sold)
		{
			earned += sellValue(card);
			dropCard(card);
		}
		m_state.coins += earned;
		return ok(new Vo { { "coins", earned } });
	}

	/// <summary>
	/// Takes a card out of the player's cards; the gear a player card wears goes back to the deck.
	/// </summary>
	private void dropCard(Card p_card)
	{
		foreach (int gearId in new[] { p_card.headCard, p_card.armsCard, p_card.shoesCard })
		{
			Card gear = 0 == gearId ? null : m_state.findCard(gearId);
			if (null != gear)
			{
				gear.cardState = 2;
				gear.playerCardId = 0;
			}
		}
		m_state.cards.Remove(p_card);
	}

	/// <summary>
	/// Whether cardTwo may evolve cardOne: the same kind and generation, a player at its top level
	/// and below generation 4, a gear card below generation 3, cardTwo not in the lineup.
	/// </summary>
	private int evolveCheck(Card p_one, Card p_two)
	{
		if (null == p_one || null == p_two || p_one == p_two || 1 == p_two.cardState || 0 == p_two.cardState)
			return CARD_USED;
		if (p_one.baseId != p_two.baseId || p_one.generation != p_two.generation)
			return ERROR;
		if (p_one.isPlayer && (p_one.generation >= 4 || p_one.level < p_one.maxLevel))
			return ERROR;
		if (!p_one.isPlayer && p_one.generation >= 3)
			return ERROR;
		return SUCCESS;
	}

	private object evolveCard(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		Card one = s.findCard(p_request.number("cardOneId"));
		Card two = s.findCard(p_request.number("cardTwoId"));
		int check = evolveCheck(one, two);
		if (SUCCESS != check)
			return ERROR == check ? error("cards cannot evolve") : fail(check);
		int cost = one.evolveCost;
		if (s.coins < cost)
			return fail(NO_COINS);
		bool blessing = p_request.flag("isBlessing") && s.wish > 0;
		s.coins -= cost;
		if (blessing)
			s.wish--;
		// 4 in 5 succeed; a blessing makes it sure. cardTwo is used up either way.
		bool success = blessing || s.random.Next(5) != 0;
		if (success)
			evolve(one);
		dropCard(two);
		Vo response = new Vo();
		response["cost"] = cost;
		response["blessing"] = s.wish;
		response["evolveResult"] = success ? 1 : 0;
		response[one.isPlayer ? "playerCardVo" : "gearCardVo"] = cardVo(one);
		return ok(response);
	}

	/// <summary>
	/// One generation up: every value grows by 3 for a player, by 1 for gear.
	/// </summary>
	private static void evolve(Card p_card)
	{
		p_card.generation++;
		for (int i = 0; i < 7; i++)
		{
			if (p_card.isPlayer)
				p_card.attrs[i] += 3;
			else if (p_card.boosts[i] > 0)
				p_card.boosts[i] += 1;
		}
	}

	/// <summary>
	/// What evolving would give, without doing it.
	/// </summary>
	private object previewEvolve(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		Card one = m_state.findCard(p_request.number("cardOneId"));
		Card two = m_state.findCard(p_request.number("cardTwoId"));
		int check = evolveCheck(one, two);
		if (SUCCESS != check)
			return ERROR == check ? error("cards cannot evolve") : fail(check);
		Card preview = one.copy();
		evolve(preview);
		Vo response = new Vo();
		response["cost"] = one.evolveCost;
		response[one.isPlayer ? "playerCardVo" : "gearCardVo"] = cardVo(preview);
		return ok(response);
	}

	/// <summary>
	/// Puts gear cards ("gearCardIds") on a player card, each in the slot of its kind; gear
	/// already in that slot goes back to the deck.
	/// </summary>
	private object equipGear(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		Card player = m_state.findCard(p_request.number("playerCardId"));
		if (null == player || !player.isPlayer)
			return fail(CARD_USED);
		List<Card> gears = new List<Card>();
		foreach (int id in p_request.numbers("gearCardIds"))
		{
			Card gear = m_state.findCard(id);
			if (null == gear || gear.isPlayer || 2 != gear.cardState)
				return fail(CARD_USED);
			gears.Add(gear);
		}
		List<Card> returned = new List<Card>();
		foreach (Card gear in gears)
		{
			int old = slot(player, gear.subtype);
			Card oldGear = 0 == old ? null : m_state.findCard(old);
			if (null != oldGear)
			{
				oldGear.cardState = 2;
				oldGear.playerCardId = 0;
				returned.Add(oldGear);
			}
			setSlot(player, gear.subtype, gear.id);
			gear.cardState = 0;
			gear.playerCardId = player.id;
		}
		Vo response = new Vo();
		response["playerCardVo"] = cardVo(player);
		response["gearCardVos"] = cardVos(returned);
		return ok(response);
	}

	/// <summary>
	/// Takes gear cards ("gearCardIds") off a player card and back into the deck.
	/// </summary>
	private object takeOffGear(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		Card player = m_state.findCard(p_request.number("playerCardId"));
		if (null == player || !player.isPlayer)
			return fail(CARD_USED);
		List<Card> taken = new List<Card>();
		foreach (int id in p_request.numbers("gearCardIds"))
		{
			Card gear = m_state.findCard(id);
			if (null == gear || gear.playerCardId != player.id)
				return fail(CARD_USED);
			setSlot(player, gear.subtype, 0);
			gear.cardState = 2;
			gear.playerCardId = 0;
			taken.Add(gear);
		}
		if (m_state.deckCount > m_state.deckSpace)
		{
			foreach (Card gear in taken)
			{
				setSlot(player, gear.subtype, gear.id);
				gear.cardState = 0;
				gear.playerCardId = player.id;
			}
			return fail(NO_ENOUGH_CARD_SPACE);
		}
		Vo response = new Vo();
		response["playerCardVo"] = cardVo(player);
		response["gearCardVos"] = cardVos(taken);
		return ok(response);
	}

	private static int slot(Card p_player, int p_subtype)
	{
		return 1 == p_subtype ? p_player.headCard : 2 == p_subtype ? p_player.armsCard : p_player.shoesCard;
	}

	private static void setSlot(Card p_player, int p_subtype, int p_id)
	{
		if (1 == p_subtype) p_player.headCard = p_id;
		else if (2 == p_subtype) p_player.armsCard = p_id;
		else p_player.shoesCard = p_id;
	}

	/// <summary>
	/// Feeding cards ("feedCardIds") to a player card ("cardId"): each gives its trainingExp (twice
	/// as much with a blessing), and each level gained adds one to every attribute. Costs the
	/// trained card's trainingCost per card fed.
	/// </summary>
	private int train(Card p_player, List<Card> p_feed, bool p_blessing, out int p_cost, out int p_exp)
	{
		p_cost = 0;
		p_exp = 0;
		foreach (Card feed in p_feed)
		{
			p_exp += feed.trainingExp * (p_blessing ? 2 : 1);
			p_cost += p_player.trainingCost;
		}
		p_player.exp += p_exp;
		int levels = 0;
		while (p_player.level < p_player.maxLevel && p_player.exp >= State.playerExpOf(p_player.level + 1))
		{
			p_player.level++;
			levels++;
			for (int i = 0; i < 7; i++)
				p_player.attrs[i]++;
		}
		if (p_player.level >= p_player.maxLevel)
			p_player.exp = State.playerExpOf(p_player.maxLevel);
		return levels;
	}

	private int trainCheck(Card p_player, List<Card> p_feed, Request p_request)
	{
		if (null == p_player || !p_player.isPlayer)
			return CARD_USED;
		foreach (int id in p_request.numbers("feedCardIds"))
		{
			Card feed = m_state.findCard(id);
			if (null == feed || feed == p_player || 1 == feed.cardState || 0 == feed.cardState)
				return CARD_USED;
			p_feed.Add(feed);
		}
		return p_feed.Count == 0 ? ERROR : SUCCESS;
	}

	private object trainPlayer(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		Card player = s.findCard(p_request.number("cardId"));
		List<Card> feed = new List<Card>();
		int check = trainCheck(player, feed, p_request);
		if (SUCCESS != check)
			return ERROR == check ? error("nothing to train with") : fail(check);
		bool blessing = p_request.flag("isBlessing") && s.wish > 0;
		int cost, exp;
		train(player.copy(), feed, blessing, out cost, out exp);
		if (s.coins < cost)
			return fail(NO_COINS);
		s.coins -= cost;
		if (blessing)
			s.wish--;
		int levels = train(player, feed, blessing, out cost, out exp);
		foreach (Card card in feed)
			dropCard(card);
		Vo response = new Vo();
		response["cost"] = cost;
		response["blessing"] = s.wish;
		response["addExp"] = exp;
		response["addLevel"] = levels;
		response["playerCardVo"] = cardVo(player);
		return ok(response);
	}

	private object previewTraining(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		Card player = m_state.findCard(p_request.number("cardId"));
		List<Card> feed = new List<Card>();
		int check = trainCheck(player, feed, p_request);
		if (SUCCESS != check)
			return ERROR == check ? error("nothing to train with") : fail(check);
		int cost, exp;
		Card preview = player.copy();
		int levels = train(preview, feed, p_request.flag("isBlessing") && m_state.wish > 0, out cost, out exp);
		Vo response = new Vo();
		response["cost"] = cost;
		response["addExp"] = exp;
		response["addLevel"] = levels;
		response["playerCardVo"] = cardVo(preview);
		return ok(response);
	}

	/// <summary>
	/// A player card's counted match stats: type 1 league matches, 2 PVP, 3 all.
	/// </summary>
	private object playerStats(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		Card player = m_state.findCard(p_request.number("userCardId"));
		if (null == player)
			return fail(CARD_USED);
		Stats league = statsOf(m_state.leagueStats, player.id);
		Stats pvp = statsOf(m_state.pvpStats, player.id);
		List<object> list = new List<object>();
		for (int type = 1; type <= 3; type++)
		{
			Vo vo = new Vo();
			vo["type"] = type;
			foreach (string name in Stats.NAMES)
				vo[name] = (1 == type ? 0 : pvp.get(name)) + (2 == type ? 0 : league.get(name));
			list.Add(vo);
		}
		return ok(list);
	}

	private object mysteriousCards(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		return ok(new Vo { { "totalMysteriousCards", m_state.mysteriousCards }, { "blessing", m_state.wish } });
	}

	/// <summary>
	/// Opens one mysterious card for APPRAISE_PRICE coins: coins, diamonds, boosts or a card. A
	/// blessing ("isBlessing") makes it a card of tier 2 or better.
	/// </summary>
	private object openMysteriousCard(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		if (s.mysteriousCards <= 0)
			return fail(NO_MYSTERIOUS_CARD);
		if (s.coins < APPRAISE_PRICE)
			return fail(NO_COINS);
		bool blessing = p_request.flag("isBlessing") && s.wish > 0;
		s.coins -= APPRAISE_PRICE;
		s.mysteriousCards--;
		if (blessing)
			s.wish--;
		Vo response = new Vo();
		int roll = blessing ? 3 + s.random.Next(2) : s.random.Next(5);
		if (0 == roll)
		{
			int coins = 1000 + 500 * s.random.Next(5);
			s.coins += coins;
			response["coins"] = coins;
		}
		else if (1 == roll)
		{
			int diamonds = 5 + 5 * s.random.Next(3);
			s.diamonds += diamonds;
			response["diamonds"] = diamonds;
		}
		else if (2 == roll)
		{
			int boosts = 1 + s.random.Next(3);
			s.boosts += boosts;
			response["boots"] = boosts;	//the key the appraise screen reads
		}
		else
		{
			Card card = s.dealCard(3 == roll, blessing ? 2 : 1);
			response[card.isPlayer ? "playerCardVo" : "gearCardVo"] = cardVo(card);
		}
		response["totalMysteriousCards"] = s.mysteriousCards;
		return ok(response);
	}
}
