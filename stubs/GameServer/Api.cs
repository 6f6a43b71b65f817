// Stand-in for the game's HTTP server: the answer to each path the game's services call, worked
// out from the request and the player's state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer;

using Vo = Dictionary<string, object>;

public partial class Api
{
	// the status codes of ServiceLayer that this server answers with
	public const int SUCCESS = 0;
	public const int ERROR = -1;
	public const int NO_COINS = 101;
	public const int LACK_DIAMOND = 102;
	public const int NO_ENERGY = 103;
	public const int CARD_USED = 104;
	public const int NO_BUY_ENERGY_TIME = 107;
	public const int REVISION_ERROR = 108;
	public const int NO_ENOUGH_CARD_SPACE = 109;
	public const int VIP_LEVEL_NOT_ENOUGH = 110;
	public const int NO_MYSTERIOUS_CARD = 111;
	public const int IN_OTHER_LEAGUE = 112;
	public const int CAN_NOT_JOIN = 113;
	public const int RATING_ENOUGH = 114;
	public const int DIAMOND_ENOUGH = 115;
	// codes only one screen reads
	public const int SCOUT_NO_DIAMOND = 10001;
	public const int SCOUT_NO_COIN = 10002;
	public const int GIFT_CODE_NOT_EXIST = 8100;
	public const int GIFT_CODE_USED = 8101;
	public const int TEAM_NO_DIAMOND = 10001;
	public const int TEAM_EDIT_VIP = 3;
	public const int TEAM_EDIT_DIAMONDS = 500;

	private State m_state;
	private string m_baseUrl;
	private Dictionary<string, Func<Request, object>> m_paths;

	public Api(State p_state, string p_baseUrl)
	{
		m_state = p_state;
		m_baseUrl = p_baseUrl;
		m_paths = new Dictionary<string, Func<Request, object>>();
		// account
		on("/v2/gameserver", serverList);
		on("/v2/server-time", serverTime);
		on("/v2/login", login);
		on("/upgrade", upgradeAccount);
		on("/gameportal/user/login", portalLogin);
		on("/gameportal/api/getuserdetail", portalUserInfo);
		on("/v2/static-data", staticData);
		on("/v2/promotion/get", promotion);
		on("/v2/task", events);
		on("/fte/update", fteUpdate);
		on("/v2/personalInfo", personalInfo);
		// team
		on("/checkTeamName", checkTeamName);
		on("/v2/updateTeam", updateTeam);
		// energy and boosts
		on("/user/energy/add", addEnergy);
		on("/v2/buyEnergy", buyEnergy);
		on("/v2/user/energy/refresh", refreshEnergy);
		on("/v2/useBoosts", useBoosts);
		// store
		on("/v2/getStoreItemList", storeItems);
		on("/buyItem/check", checkBuyItem);
		on("/v2/buyItem", buyItem);
		// cards
		on("/v2/card/getUserCards", getCards);
		on("/v2/card/setLineup", setLineup);
		on("/v2/card/sell", sellCards);
		on("/v2/card/evolveCard", evolveCard);
		on("/v2/card/previewEvolveCard", previewEvolve);
		on("/v2/card/equipGearCard", equipGear);
		on("/v2/card/takeOffGearCard", takeOffGear);
		on("/v2/player/training", trainPlayer);
		on("/v2/card/previewTraining", previewTraining);
		on("/v2/player/stats", playerStats);
		on("/v2/card/mysteriousCards", mysteriousCards);
		on("/v2/card/openMysteriousCard", openMysteriousCard);
		// assistant, messages, gifts
		on("/v2/assistant", assistant);
		on("/v2/obtainReward", obtainReward);
		on("/v2/scoutSearch", scoutSearch);
		on("/v2/scoutSign", scoutSign);
		on("/v2/scoutDrop", scoutDrop);
		on("/v2/doSharingTask", shareTask);
		on("/giftcode/receive", giftCode);
		on("/v2/giftpack/receive", pickGift);
		on("/v2/messageList", messageList);
		on("/v2/messageDetail", messageDetail);
		// leagues, matches, pvp, rankings
		onLeagues();
	}

	private void on(string p_path, Func<Request, object> p_answer)
	{
		m_paths[p_path] = p_answer;
	}

	/// <summary>
	/// The answer for a path, or null when the path is not one the game calls. A trailing slash
	/// does not matter, since GameServerPath writes some paths with one.
	/// </summary>
	public object answer(string p_path, Request p_request)
	{
		string path = p_path.Length > 1 ? p_path.TrimEnd('/') : p_path;
		Func<Request, object> answer;
		if (!m_paths.TryGetValue(path, out answer))
			return null;
		if (m_state.hasUser)
			m_state.recoverEnergy();
		return answer(p_request);
	}

	private static Vo reply(int p_status, object p_response)
	{
		Vo json = new Vo();
		json["statusCode"] = p_status;
		json["response"] = p_response;
		if (ERROR == p_status)
			json["additionalInfo"] = p_response;
		return new Vo { { "jsonResponse", json } };
	}

	private static Vo ok(object p_response) { return reply(SUCCESS, p_response); }

	private static Vo fail(int p_status) { return reply(p_status, null); }

	private static Vo error(string p_info) { return reply(ERROR, p_info); }

	/// <summary>
	/// A call that needs the player, made before any login.
	/// </summary>
	private Vo noUser() { return error("not logged in"); }

	// ---- vos: the JSON of the state, with the field names the game reads ----

	private Vo cardVo(Card p_card)
	{
		Vo vo = new Vo();
		vo["id"] = p_card.id;
		vo["cardType"] = p_card.cardType;
		vo["cardState"] = p_card.cardState;
		vo["baseId"] = p_card.baseId;
		vo["name"] = p_card.name;
		vo["tier"] = p_card.tier;
		vo["generation"] = p_card.generation;
		vo["icon"] = p_card.icon;
		vo["createDate"] = p_card.createDate;
		vo["evolveCost"] = p_card.evolveCost;
		vo["trainingCost"] = p_card.trainingCost;
		vo["trainingExp"] = p_card.trainingExp;
		vo["value"] = p_card.value;
		vo["subtype"] = p_card.subtype;
		if (p_card.isPlayer)
		{
			vo["level"] = p_card.level;
			vo["maxLevel"] = p_card.maxLevel;
			vo["exp"] = p_card.exp;
			vo["rating"] = p_card.rating;
			for (int i = 0; i < 7; i++)
				vo[Card.ATTRS[i]] = p_card.attrs[i];
			vo["headCardVo"] = gearVo(p_card.headCard);
			vo["armsCardVo"] = gearVo(p_card.armsCard);
			vo["shoesCardVo"] = gearVo(p_card.shoesCard);
		}
		else
		{
			vo["modelId"] = p_card.baseId;
			vo["playerCardId"] = p_card.playerCardId;
			for (int i = 0; i < 7; i++)
				vo[Card.GEAR_ATTRS[i]] = p_card.boosts[i];
		}
		return vo;
	}

	private Vo gearVo(int p_id)
	{
		Card gear = 0 == p_id ? null : m_state.findCard(p_id);
		return null == gear ? null : cardVo(gear);
	}

	private List<object> cardVos(IEnumerable<Card> p_cards)
	{
		List<object> vos = new List<object>();
		foreach (Card card in p_cards)
			vos.Add(cardVo(card));
		return vos;
	}

	/// <summary>
	/// The cards dealt by one call, split as the game reads them.
	/// </summary>
	private void putCards(Vo p_vo, List<Card> p_cards)
	{
		p_vo["playerCardVos"] = cardVos(p_cards.FindAll(c => c.isPlayer));
		p_vo["gearCardVos"] = cardVos(p_cards.FindAll(c => !c.isPlayer));
	}

	/// <summary>
	/// The energy values: nextRecoverEnergy is what one bought refill gives, nextEnergyPrice its
	/// diamonds, canPurchaseEnergy the refills left today.
	/// </summary>
	private Vo energyVo()
	{
		State s = m_state;
		Vo vo = new Vo();
		vo["currEnergy"] = s.energy;
		vo["maxEnergy"] = s.maxEnergy;
		vo["nextRecoverEnergy"] = s.maxEnergy;
		vo["nextEnergyPrice"] = State.ENERGY_PRICE;
		vo["canPurchaseEnergy"] = Math.Max(0, s.energyBuysLeft);
		return vo;
	}

	private Vo teamVo()
	{
		State s = m_state;
		Vo vo = new Vo();
		vo["teamName"] = s.teamName;
		vo["logoId"] = s.logoId;
		vo["primaryColor"] = s.primaryColor;
		vo["secondaryColor"] = s.secondaryColor;
		vo["jerseyId"] = s.jerseyId;
		vo["level"] = s.teamLevel;
		vo["rating"] = s.lineupRating;
		vo["win"] = s.matchesWon;
		vo["loss"] = s.matchesPlayed - s.matchesWon;
		return vo;
	}

	/// <summary>
	/// The login answer: the account, team, wallet, energy, boosts, cards (the deck takes them by
	/// cardState; gear worn by a player comes inside it) and the tutorial steps left.
	/// </summary>
	private Vo userVo()
	{
		State s = m_state;
		Vo vo = new Vo();
		vo["userId"] = s.userId;
		vo["accessToken"] = s.accessToken;
		vo["revision"] = s.revision;
		vo["isFirstLogin"] = null == s.teamName;
		vo["teamVo"] = null == s.teamName ? null : teamVo();
		vo["exp"] = s.teamExp;
		vo["coin"] = s.coins;
		vo["diamond"] = s.diamonds;
		vo["maxCoins"] = State.MAX_COINS;
		foreach (KeyValuePair<string, object> energy in energyVo())
			vo[energy.Key] = energy.Value;
		vo["energySpend"] = MATCH_ENERGY;
		vo["remainBoosts"] = s.boosts;
		vo["remainClocks"] = s.clockResets;
		vo["deckSize"] = s.deckSpace;
		vo["maxStorage"] = State.MAX_STORAGE;
		vo["vipLv"] = s.vipLevel;
		vo["wish"] = s.wish;
		vo["pvpGroup"] = s.pvpGroup;
		vo["fans"] = new Vo { { "currFans", s.fans }, { "maxFans", State.MAX_FANS } };
		vo["fte"] = string.Join(",", s.fte);
		vo["oneTimeOfferVos"] = new List<object>();
		Vo items = new Vo();
		foreach (KeyValuePair<int, int> item in s.itemCounts)
			items[item.Key.ToString()] = item.Value;
		vo["itemList"] = items;
		vo["currentLeagueInfoVo"] = leagueInfoVo(s.leagueId);
		putCards(vo, s.cards.FindAll(c => c.cardState != 0));
		return vo;
	}

	// ---- account ----

	private object serverList(Request p_request)
	{
		Vo server = new Vo();
		server["serverId"] = 1;
		server["serverName"] = "Local";
		server["status"] = 1;
		server["description"] = "open";
		server["serverURL"] = m_baseUrl;
		server["serverSubURL"] = string.Empty;
		server["noticeURL"] = string.Empty;
		server["payment"] = 1;	//money purchases go to the channel's pay page, which never pays
		List<object> urls = new List<object>();
		urls.Add(new Vo { { "urlName", "GP_API" }, { "urlPath", m_baseUrl + "/gameportal" } });
		urls.Add(new Vo { { "urlName", "GP_APPKEY" }, { "urlPath", "local" } });
		Vo response = new Vo();
		response["gameServerList"] = new List<object> { server };
		response["urlSettingList"] = urls;
		return ok(response);
	}

	private object serverTime(Request p_request)
	{
		return ok(new Vo { { "serverTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() } });
	}

	/// <summary>
	/// The device's account (facebookId) names the player: a new one starts as a new guest, the
	/// same one gets its player back.
	/// </summary>
	private object login(Request p_request)
	{
		string facebookId = p_request.text("facebookId");
		if (null == facebookId)
			return error("no account");
		if (!m_state.hasUser || m_state.facebookId != facebookId)
		{
			m_state = new State();
			m_state.newGuest(facebookId, p_request.text("facebookName") ?? "Guest");
		}
		m_state.isGuest = p_request.flag("isGuest");
		return ok(userVo());
	}

	/// <summary>
	/// Turns the guest into a portal account.
	/// </summary>
	private object upgradeAccount(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		// the portal account the guest becomes; the answer says whether the upgrade was made, as
		// the account screen reads it
		bool upgraded = null != p_request.text("normalAccountId");
		if (upgraded)
		{
			m_state.isGuest = false;
			m_state.facebookId = p_request.text("normalAccountId");
			if (null != p_request.text("normalAccountName"))
				m_state.userName = p_request.text("normalAccountName");
		}
		return ok(upgraded);
	}

	/// <summary>
	/// The portal's login: any name and password is let in, under an id made from the name.
	/// </summary>
	private object portalLogin(Request p_request)
	{
		string name = p_request.text("name") ?? "player";
		return new Vo { { "userId", "gp-" + name }, { "token", Guid.NewGuid().ToString("N") } };
	}

	private object portalUserInfo(Request p_request)
	{
		string userId = p_request.text("userId") ?? string.Empty;
		string name = userId.StartsWith("gp-") ? userId.Substring(3) : userId;
		return new Vo { { "userId", userId }, { "username", name }, { "avatar", string.Empty } };
	}

	/// <summary>
	/// The tables the client prices and levels cards with.
	/// </summary>
	private object staticData(Request p_request)
	{
		Vo response = new Vo();
		List<object> playerExp = new List<object>();
		List<object> teamExp = new List<object>();
		for (int level = 1; level <= State.MAX_LEVEL; level++)
		{
			playerExp.Add(new Vo { { "totalReqExp", State.playerExpOf(level) }, { "requiredExp", State.playerExpOf(level) - State.playerExpOf(Math.Max(1, level - 1)) } });
			teamExp.Add(new Vo { { "totalXp", State.teamExpOf(level) }, { "requiredXp", State.teamExpOf(level) - State.teamExpOf(Math.Max(1, level - 1)) } });
		}
		response["experienceTableOfPlayer"] = playerExp;
		response["experienceTableOfTeam"] = teamExp;
		List<object> enhanceCosts = new List<object>();
		for (int grade = 1; grade <= 24; grade++)
		{
			Vo row = new Vo();
			for (int tier = 1; tier <= 6; tier++)
				for (int generation = 1; generation <= 4; generation++)
					row["tier" + tier + "Stage" + generation + "Cost"] = 100 * grade + 50 * ((tier - 1) * 4 + generation);
			enhanceCosts.Add(row);
		}
		response["enhanceCostList"] = enhanceCosts;
		Vo sellPlayer = new Vo();
		Vo sellGear = new Vo();
		for (int tier = 1; tier <= 6; tier++)
		{
			Vo playerRow = new Vo();
			Vo gearRow = new Vo();
			for (int generation = 1; generation <= 4; generation++)
			{
				playerRow[generation.ToString()] = sellPlayerRate(tier, generation).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
				gearRow[generation.ToString()] = sellGearValue(tier, generation).ToString();
			}
			sellPlayer[tier.ToString()] = playerRow;
			sellGear[tier.ToString()] = gearRow;
		}
		response["mapSellPlayerCardVal"] = sellPlayer;
		response["mapSellGearCardVal"] = sellGear;
		response["energyRecover"] = State.CLOCK_ENERGY;
		return ok(response);
	}

	/// <summary>
	/// A player card sells for its rating times this rate, a gear card for a fixed value.
	/// </summary>
	private static double sellPlayerRate(int p_tier, int p_generation) { return 2.0 * ((p_tier - 1) * 4 + p_generation); }

	private static int sellGearValue(int p_tier, int p_generation) { return 50 * ((p_tier - 1) * 4 + p_generation); }

	private int sellValue(Card p_card)
	{
		if (p_card.isPlayer)
			return (int)Math.Floor(sellPlayerRate(p_card.tier, p_card.generation) * p_card.rating);
		return sellGearValue(p_card.tier, p_card.generation);
	}

	/// <summary>
	/// What is new since the client last looked: messages after the one it names ("messageId"),
	/// PVP reports, task rewards to collect. The revision it sends must be the server's.
	/// </summary>
	private object promotion(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		if (p_request.number("revision", s.revision) != s.revision)
			return fail(REVISION_ERROR);
		int seen = p_request.number("messageId", 0);
		Vo response = new Vo();
		response["tickers"] = new List<object> { "Welcome to the league, " + (s.teamName ?? "coach") + "!" };
		response["messageId"] = s.messages.Count == 0 ? 0 : s.messages.Max(m => m.messageId);
		response["newMessage"] = s.messages.Exists(m => m.messageId > seen);
		response["newOffense"] = s.reports.Exists(r => r.pvp);
		response["newDefense"] = false;
		response["newAchievement"] = Array.Exists(TASKS, t => t.achievement && taskStatus(t) == 2);
		response["newActivity"] = Array.Exists(TASKS, t => !t.achievement && taskStatus(t) == 2);
		return ok(response);
	}

	/// <summary>
	/// The operation events running now: the energy sale while the player may still buy energy.
	/// </summary>
	private object events(Request p_request)
	{
		List<object> list = new List<object>();
		if (m_state.hasUser && m_state.energyBuysLeft > 0)
		{
			DateTimeOffset day = new DateTimeOffset(DateTime.UtcNow.Date, TimeSpan.Zero);
			list.Add(new Vo { { "id", 1 }, { "type", 1 }, { "startTime", day.ToUnixTimeMilliseconds() }, { "endTime", day.AddDays(1).ToUnixTimeMilliseconds() - 1 } });
		}
		return ok(list);
	}

	private object fteUpdate(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		foreach (int id in p_request.numbers("progressId"))
			m_state.fte.Remove(id);
		return ok(string.Join(",", m_state.fte));
	}

	// ---- team ----

	/// <summary>
	/// A name is free unless another team already has it: on this one-player server the other teams
	/// are the league's own (NPC_TEAMS), matched without regard to letter case.
	/// </summary>
	private static bool nameFree(string p_name)
	{
		return p_name.Length > 0 && p_name.Length <= 16 && !Array.Exists(NPC_TEAMS, t => string.Equals(t, p_name, StringComparison.OrdinalIgnoreCase));
	}

	private object checkTeamName(Request p_request)
	{
		return ok(nameFree((p_request.text("teamName") ?? string.Empty).Trim()));
	}

	/// <summary>
	/// Creating the team is free; changing it later needs VIP level TEAM_EDIT_VIP and costs
	/// TEAM_EDIT_DIAMONDS (status TEAM_NO_DIAMOND when short, as CreateTeamScreen.onFinish reads).
	/// </summary>
	private object updateTeam(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		string name = (p_request.text("teamName") ?? string.Empty).Trim();
		if (!nameFree(name))
			return ok(false);
		if (null != m_state.teamName)
		{
			if (m_state.vipLevel < TEAM_EDIT_VIP)
				return fail(VIP_LEVEL_NOT_ENOUGH);
			if (m_state.diamonds < TEAM_EDIT_DIAMONDS)
				return fail(TEAM_NO_DIAMOND);
			m_state.diamonds -= TEAM_EDIT_DIAMONDS;
		}
		m_state.teamName = name;
		m_state.logoId = p_request.number("logoId", m_state.logoId);
		m_state.primaryColor = p_request.number("primaryColor", m_state.primaryColor);
		m_state.secondaryColor = p_request.number("secondaryColor", m_state.secondaryColor);
		m_state.jerseyId = p_request.number("jerseyId", m_state.jerseyId);
		return ok(true);
	}

	// ---- energy and boosts ----

	/// <summary>
	/// Spends a clock reset for CLOCK_ENERGY energy, up to the maximum. The answer is the new
	/// energy total.
	/// </summary>
	private object addEnergy(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		if (s.clockResets <= 0)
			return error("no clock resets");
		if (s.energy + State.CLOCK_ENERGY > s.maxEnergy)
			return error("energy would pass the maximum");
		s.clockResets--;
		s.energy += State.CLOCK_ENERGY;
		return ok(s.energy);
	}

	/// <summary>
	/// A refill of maxEnergy for diamonds, a few times a day (more with VIP).
	/// </summary>
	private object buyEnergy(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		if (s.energyBuysLeft <= 0)
			return fail(NO_BUY_ENERGY_TIME);
		if (s.diamonds < State.ENERGY_PRICE)
			return fail(LACK_DIAMOND);
		s.diamonds -= State.ENERGY_PRICE;
		s.energy += s.maxEnergy;
		s.energyBuysToday++;
		Vo response = new Vo();
		response["diamond"] = s.diamonds;
		response["remEnergy"] = s.energy;
		response["nextRecoverEnergy"] = s.maxEnergy;
		response["nextEnergyPrice"] = State.ENERGY_PRICE;
		response["canPurchaseEnergy"] = Math.Max(0, s.energyBuysLeft);
		return ok(response);
	}

	private object refreshEnergy(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		return ok(energyVo());
	}

	private object useBoosts(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		int count = p_request.number("boosts", 1);
		if (count > m_state.boosts)
			return error("no boosts left");
		m_state.boosts -= count;
		return ok(new Vo { { "remainBoosts", m_state.boosts } });
	}

	// ---- store ----

	private Vo storeItemVo(StoreItem p_item)
	{
		Vo vo = new Vo();
		vo["storeItemId"] = p_item.storeItemId;
		vo["cost"] = p_item.cost;
		vo["orgCost"] = p_item.cost;
		vo["currencyType"] = p_item.currencyType;
		vo["unlockLevel"] = p_item.unlockLevel;
		vo["unlockOptionId"] = 0;
		vo["buyLimit"] = 0;
		vo["image"] = p_item.image;
		return vo;
	}

	private object storeItems(Request p_request)
	{
		int category = p_request.number("category", 10);
		List<object> items = new List<object>();
		foreach (StoreItem item in State.STORE)
			if (item.category == category)
				items.Add(storeItemVo(item));
		return ok(new Vo { { "storeItemVos", items } });
	}

	private static StoreItem findItem(int p_id)
	{
		return Array.Find(State.STORE, i => i.storeItemId == p_id);
	}

	/// <summary>
	/// Whether the player may buy the item now: status 1 yes, 0 no, with info saying why not
	/// (3 level too low).
	/// </summary>
	private object checkBuyItem(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		StoreItem item = findItem(p_request.number("storeItemId"));
		if (null == item)
			return error("no such item");
		bool canBuy = m_state.vipLevel >= item.unlockLevel;
		return ok(new Vo { { "checkBuyItemVo", new Vo { { "status", canBuy ? 1 : 0 }, { "info", canBuy ? 0 : 3 } } } });
	}

	/// <summary>
	/// "client" buys are paid here in coins or diamonds; "server" buys are paid through a store
	/// and need the store's proof, which this stand-in never has, so they are refused.
	/// </summary>
	private object buyItem(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		StoreItem item = findItem(p_request.number("storeItemId"));
		if (null == item)
			return error("no such item");
		if (2 == item.currencyType || "server" == p_request.text("type"))
			return error("no payment");
		if (s.vipLevel < item.unlockLevel)
			return fail(VIP_LEVEL_NOT_ENOUGH);
		if (1 == item.currencyType && s.coins < item.cost)
			return fail(NO_COINS);
		if (3 == item.currencyType && s.diamonds < item.cost)
			return fail(LACK_DIAMOND);
		if (item.playerCards + item.gearCards > 0 && s.deckCount + item.playerCards + item.gearCards > s.deckSpace)
			return fail(NO_ENOUGH_CARD_SPACE);

		if (1 == item.currencyType) s.coins -= item.cost; else s.diamonds -= item.cost;
		s.itemCounts[item.storeItemId] = (s.itemCounts.ContainsKey(item.storeItemId) ? s.itemCounts[item.storeItemId] : 0) + 1;
		s.diamonds += item.diamonds;
		s.coins += item.coins;
		s.boosts += item.boosts;
		s.deckSpace += item.deckSpace;
		s.maxEnergy += item.energyMax;
		s.energy += item.energy;
		List<Card> dealt = new List<Card>();
		for (int i = 0; i < item.playerCards; i++)
			dealt.Add(s.dealCard(true, item.minTier));
		for (int i = 0; i < item.gearCards; i++)
			dealt.Add(s.dealCard(false, item.minTier));

		Vo response = new Vo();
		response["diamond"] = s.diamonds;
		response["coin"] = s.coins;
		response["remainBoosts"] = s.boosts;
		response["remainClocks"] = s.clockResets;
		response["totalDeckSpace"] = item.deckSpace;	//the game adds this to its deck size
		response["totalEnergy"] = s.energy;
		if (item.energyMax > 0)
			response["addEnergyMax"] = item.energyMax;
		putCards(response, dealt);
		return ok(response);
	}
}
