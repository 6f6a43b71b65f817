// Stand-in for the game's HTTP server: the assistant (tasks, VIP, scouting), gifts and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer;

using Vo = Dictionary<string, object>;

public partial class Api
{
	public const int SCOUT_COIN_COST = 1000;
	public const int SCOUT_DIAMOND_COST = 10;
	public const int SIGN_COIN_COST = 2000;
	public const int DROP_DIAMOND_COST = 0;
	public const int SCOUT_SECONDS = 600;	//how long a scouted player waits to be signed

	/// <summary>
	/// A task the player works towards; progress counts something in the state.
	/// </summary>
	private class Task
	{
		public int taskId;
		public bool achievement;	//achievement tab, else activity tab
		public string name;
		public string description;
		public Func<State, int> progress;
		public int required;
		public int coin, diamond, energy;
	}

	private static Task[] TASKS = {
		new Task { taskId = 1, achievement = true, name = "First Win", description = "Win a match.", progress = s => s.matchesWon, required = 1, diamond = 10 },
		new Task { taskId = 2, achievement = true, name = "Veteran", description = "Play 10 matches.", progress = s => s.matchesPlayed, required = 10, diamond = 20 },
		new Task { taskId = 3, achievement = true, name = "Collector", description = "Own 15 cards.", progress = s => s.cards.Count, required = 15, diamond = 15 },
		new Task { taskId = 11, achievement = false, name = "Daily Match", description = "Play a match today.", progress = s => s.matchesPlayed > 0 ? 1 : 0, required = 1, coin = 500, energy = 5 },
		new Task { taskId = 12, achievement = false, name = "Spread the Word", description = "Share the game.", progress = s => s.shares, required = 1, coin = 300 },
	};

	/// <summary>
	/// 1 under way, 2 done and its reward waiting, 3 reward taken.
	/// </summary>
	private int taskStatus(Task p_task)
	{
		if (m_state.rewardsTaken.Contains(p_task.taskId))
			return 3;
		return p_task.progress(m_state) >= p_task.required ? 2 : 1;
	}

	private Vo taskVo(Task p_task)
	{
		Vo vo = new Vo();
		vo["taskId"] = p_task.taskId;
		vo[p_task.achievement ? "achievementName" : "activityName"] = p_task.name;
		vo["description"] = p_task.description;
		vo["times"] = Math.Min(p_task.required, p_task.progress(m_state));
		vo["requiredTimes"] = p_task.required;
		vo["status"] = taskStatus(p_task);
		vo["showProcess"] = 1;
		if (p_task.achievement)
			vo["level"] = 1;
		else
			vo["expireDate"] = "-2";
		Vo reward = new Vo();
		if (p_task.coin > 0) reward["coin"] = p_task.coin;
		if (p_task.diamond > 0) reward["diamond"] = p_task.diamond;
		if (p_task.energy > 0) reward["energy"] = p_task.energy;
		reward["playerCardTier"] = 0;
		vo["rewardVo"] = reward;
		return vo;
	}

	private Vo searchCostVo()
	{
		Vo vo = new Vo();
		vo["coinSearchNum"] = m_state.scoutSearches;
		vo["diamondSearchNum"] = -1;	//searching for diamonds has no limit
		if (m_state.scoutSearches > 0)
			vo["coinNeed"] = SCOUT_COIN_COST;
		else
			vo["diamondNeed"] = SCOUT_DIAMOND_COST;
		return vo;
	}

	/// <summary>
	/// The scouting on offer: the players found, what signing or dropping costs, and when the offer
	/// was made and runs out (milliseconds since 1970). An offer past its time is gone.
	/// </summary>
	private Vo searchVo()
	{
		State s = m_state;
		if (null != s.scoutCards && DateTime.UtcNow > s.scoutTime.AddSeconds(SCOUT_SECONDS))
			s.scoutCards = null;
		Vo vo = new Vo();
		vo["taskId"] = s.scoutTaskId;
		List<object> players = new List<object>();
		if (null != s.scoutCards)
			foreach (Card card in s.scoutCards)
				players.Add(new Vo { { "playerVo", cardVo(card) }, { "isSelected", players.Count == 0 ? 1 : 0 } });	//the first is the one offered, shown on the card the player swipes
		vo["playerVos"] = players;
		vo["searchCostVo"] = searchCostVo();
		Vo sign = new Vo();
		sign["signCoin"] = SIGN_COIN_COST;
		sign["dropDiamond"] = DROP_DIAMOND_COST;
		DateTimeOffset made = new DateTimeOffset(s.scoutTime, TimeSpan.Zero);
		sign["updateTimestamp"] = made.ToUnixTimeMilliseconds();
		sign["nextUpdateTimestamp"] = made.AddSeconds(SCOUT_SECONDS).ToUnixTimeMilliseconds();
		vo["signCostVo"] = sign;
		return vo;
	}

	private object assistant(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		List<object> achievements = new List<object>();
		List<object> activities = new List<object>();
		foreach (Task task in TASKS)
			(task.achievement ? achievements : activities).Add(taskVo(task));
		activities.Add(new Vo { { "taskId", 0 }, { "activityName", "Gift Code" }, { "description", string.Empty }, { "type", 4 }, { "rewardVo", new Vo() } });
		Vo response = new Vo();
		response["achievementVos"] = achievements;
		response["activityVos"] = activities;
		response["vipVo"] = new Vo { { "vipLv", m_state.vipLevel }, { "experience", 0 }, { "requiredExperience", 100 } };
		Vo search = searchVo();
		response["scoutsSearchVo"] = new Vo { { "searchCostVo", search["searchCostVo"] } };
		response["searchVo"] = null == m_state.scoutCards ? null : search;
		response["newAchievement"] = Array.Exists(TASKS, t => t.achievement && taskStatus(t) == 2);
		response["newActivity"] = Array.Exists(TASKS, t => !t.achievement && taskStatus(t) == 2);
		return ok(response);
	}

	/// <summary>
	/// The reward of a finished task. The answer holds what was added, not the totals.
	/// </summary>
	private object obtainReward(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		Task task = Array.Find(TASKS, t => t.taskId == p_request.number("taskId"));
		if (null == task || taskStatus(task) != 2)
			return error("no reward to take");
		s.rewardsTaken.Add(task.taskId);
		s.coins += task.coin;
		s.diamonds += task.diamond;
		s.energy += task.energy;
		Vo response = new Vo();
		if (task.coin > 0) response["coin"] = task.coin;
		if (task.diamond > 0) response["diamond"] = task.diamond;
		if (task.energy > 0) response["energy"] = task.energy;
		return ok(response);
	}

	/// <summary>
	/// Finds a player to sign: for coins while the day's coin searches last, then for diamonds.
	/// </summary>
	private object scoutSearch(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		if (s.scoutSearches > 0)
		{
			if (s.coins < SCOUT_COIN_COST)
				return fail(SCOUT_NO_COIN);
			s.coins -= SCOUT_COIN_COST;
			s.scoutSearches--;
		}
		else
		{
			if (s.diamonds < SCOUT_DIAMOND_COST)
				return fail(SCOUT_NO_DIAMOND);
			s.diamonds -= SCOUT_DIAMOND_COST;
		}
		Card found = s.dealCard(true, 1);
		s.cards.Remove(found);	//not the player's until signed
		s.scoutCards = new List<Card> { found };
		s.scoutTime = DateTime.UtcNow;
		s.scoutTaskId++;
		return ok(searchVo());
	}

	/// <summary>
	/// Signs the scouted player. The answer's status is 1 done, 2 not enough coins.
	/// </summary>
	private object scoutSign(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		searchVo();
		if (null == s.scoutCards || p_request.number("taskId") != s.scoutTaskId)
			return error("nothing to sign");
		if (s.coins < SIGN_COIN_COST)
			return ok(new Vo { { "status", 2 } });
		s.coins -= SIGN_COIN_COST;
		Card card = s.scoutCards[0];
		card.cardState = 2;
		s.cards.Add(card);
		s.scoutCards = null;
		return ok(new Vo { { "status", 1 }, { "scoutCostVo", new Vo { { "remCoin", s.coins }, { "remDiamond", s.diamonds } } } });
	}

	private object scoutDrop(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		searchVo();
		if (null == s.scoutCards || p_request.number("taskId") != s.scoutTaskId)
			return error("nothing to drop");
		if (s.diamonds < DROP_DIAMOND_COST)
			return ok(new Vo { { "status", 3 } });
		s.diamonds -= DROP_DIAMOND_COST;
		s.scoutCards = null;
		return ok(new Vo { { "status", 1 }, { "scoutCostVo", new Vo { { "remCoin", s.coins }, { "remDiamond", s.diamonds } } } });
	}

	private object shareTask(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		m_state.shares++;
		return ok(new Vo { { "shares", m_state.shares } });
	}

	/// <summary>
	/// Gift codes: "WELCOME" gives diamonds once; any other code does not exist.
	/// </summary>
	private object giftCode(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		string code = (p_request.text("codeString") ?? string.Empty).Trim().ToUpperInvariant();
		if (code != "WELCOME")
			return fail(GIFT_CODE_NOT_EXIST);
		if (s.usedGiftCodes.Contains(code))
			return fail(GIFT_CODE_USED);
		s.usedGiftCodes.Add(code);
		s.messages.Add(new Message { messageId = s.messages.Count + 1, title = "Gift code " + code, summary = "Your gift", content = "Your gift code is redeemed.", sender = "Commissioner", sendDate = DateTime.UtcNow.ToString("yyyy-MM-dd"), giftRecordId = s.messages.Count + 1, diamonds = 20 });
		return ok("success");
	}

	/// <summary>
	/// Takes the gift of a message. Coins, diamonds and boosts come as new totals, deck space as
	/// the amount added.
	/// </summary>
	private object pickGift(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		Message message = s.messages.Find(m => m.giftRecordId != 0 && m.giftRecordId == p_request.number("giftRecordId"));
		if (null == message || message.received)
			return error("no such gift");
		message.received = true;
		s.coins += message.coins;
		s.diamonds += message.diamonds;
		Vo response = new Vo();
		response["coin"] = s.coins;
		response["diamond"] = s.diamonds;
		response["remainBoosts"] = s.boosts;
		response["totalDeckSpace"] = 0;
		putCards(response, new List<Card>());
		return ok(response);
	}

	private object messageList(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		List<object> list = new List<object>();
		foreach (Message message in m_state.messages)
		{
			Vo vo = new Vo();
			vo["messageId"] = message.messageId.ToString();	//the detail popup sends it back as it came, and a form takes text, not a number
			vo["title"] = message.title;
			vo["summary"] = message.summary ?? message.content;
			vo["sendDate"] = message.sendDate;
			vo["giftRecordId"] = 0 == message.giftRecordId ? 0 : message.received ? -1 : message.giftRecordId;
			list.Add(vo);
		}
		return ok(list);
	}

	private object messageDetail(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		Message message = m_state.messages.Find(m => m.messageId == p_request.number("messageId"));
		if (null == message)
			return error("no such message");
		return ok(new Vo { { "content", message.content }, { "sender", message.sender } });
	}
}
