// Stand-in for the game's HTTP server: leagues, league and PVP matches, rankings and reports.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer;

using Vo = Dictionary<string, object>;

public partial class Api
{
	public const int MATCH_ENERGY = 5;	//energy a league match takes
	public const int PVP_ENERGY = 2;	//energy a PVP match takes, as PVPScreenStart shows and checks
	public const int LEAGUE_TEAMS = 6;	//the player and five teams of the league's own
	public const int SEASON_ROUNDS = 2 * (LEAGUE_TEAMS - 1);	//each other team twice
	public const int PLAYOFF_ROUNDS = 2;	//semi-final and final

	public static string[] NPC_TEAMS = {
		"Harbor Hawks", "Mill City Miners", "Desert Foxes", "River Rams", "Summit Bears",
		"Coastal Sharks", "Iron Owls", "Prairie Bison", "Lakeside Lynx", "Northern Stags",
	};

	private static string[] LEAGUE_NAMES = { "Street League", "City League", "State League", "National League", "Pro League", "Elite League", "World League" };

	private void onLeagues()
	{
		on("/v2/leagueMap", leagueMap);
		on("/v2/leagueInfo", leagueInfo);
		on("/v2/startLeague", startLeague);
		on("/v2/leagueProgress", leagueProgress);
		on("/v2/playoffProgress", playoffProgress);
		on("/v2/league-match", leagueNpcInfo);
		on("/v2/league-match/start", startLeagueMatch);
		on("/v2/league-match/end", endLeagueMatch);
		on("/v2/pvp/search", pvpSearch);
		on("/v2/pvp/start", startPvp);
		on("/v2/pvp/end", endPvp);
		on("/v2/pvpSeasonSummary", fansInfo);
		on("/v2/battleReport", battleReports);
		on("/v2/groupTeamRanking", myGroup);
		on("/v2/topTeamRanking", topTeams);
		on("/v2/topPlayerRanking", topPlayers);
	}

	private static Stats statsOf(Dictionary<int, Stats> p_stats, int p_cardId)
	{
		Stats stats;
		if (!p_stats.TryGetValue(p_cardId, out stats))
			p_stats[p_cardId] = stats = new Stats();
		return stats;
	}

	// ---- the leagues ----

	/// <summary>
	/// Rating a lineup needs to join league p_id.
	/// </summary>
	private static int leagueRating(int p_id) { return 40 + 5 * (p_id - 1); }

	private static int leagueDiamonds(int p_id) { return 1 == p_id ? 0 : 5 * (p_id - 1); }

	private bool passed(int p_id) { return m_state.bestRecord.ContainsKey(p_id) && m_state.bestRecord[p_id] > 0; }

	/// <summary>
	/// 1 locked (the league before it is not passed), 2 open to join, 3 passed, 4 being played.
	/// </summary>
	private int leagueStatus(int p_id)
	{
		if (m_state.leagueId == p_id)
			return 4;
		if (passed(p_id))
			return 3;
		return 1 == p_id || passed(p_id - 1) ? 2 : 1;
	}

	private bool inPlayoff { get { return m_state.leagueRound >= SEASON_ROUNDS; } }

	private Vo leagueInfoVo(int p_id)
	{
		Vo vo = new Vo();
		vo["leagueId"] = p_id;
		vo["leagueName"] = LEAGUE_NAMES[p_id - 1];
		vo["leagueLevel"] = p_id;
		vo["leagueStatus"] = leagueStatus(p_id);
		vo["leagueType"] = m_state.leagueId == p_id && inPlayoff ? 2 : 1;
		vo["bestPassRecord"] = m_state.bestRecord.ContainsKey(p_id) ? m_state.bestRecord[p_id] : 0;
		vo["matchCoins"] = 200 * p_id;
		vo["matchExp"] = 20 * p_id;
		vo["leagueRound"] = m_state.leagueId == p_id ? Math.Max(0, m_state.leagueRound - SEASON_ROUNDS) : 0;
		vo["homeMatch"] = m_state.leagueRound % 2 == 0;
		vo["leagueTotalRound"] = PLAYOFF_ROUNDS;
		return vo;
	}

	/// <summary>
	/// The card the league gives for passing it: a player card of the league's tier.
	/// </summary>
	private Vo passRewardCardVo(int p_id)
	{
		CardBase reward = State.PLAYERS[(p_id - 1) % State.PLAYERS.Length];
		Vo vo = new Vo { { "baseId", reward.baseId }, { "cardType", 4 }, { "name", reward.name }, { "icon", reward.icon }, { "subtype", reward.subtype } };
		vo["tier"] = Math.Min(6, 1 + p_id / 2);
		vo["generation"] = 1;
		Card card = new Card { cardType = 4, tier = (int)vo["tier"], generation = 1 };
		for (int i = 0; i < 7; i++)
			card.attrs[i] = reward.values[i] + (card.grade - 1) * 3;
		vo["rating"] = card.rating;
		return vo;
	}

	private object leagueMap(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		List<object> list = new List<object>();
		for (int id = 1; id <= LEAGUE_NAMES.Length; id++)
			list.Add(leagueInfoVo(id));
		return ok(list);
	}

	private object leagueInfo(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		int id = p_request.number("leagueId");
		if (id < 1 || id > LEAGUE_NAMES.Length)
			return error("no such league");
		Vo response = new Vo();
		response["leagueInfoVo"] = leagueInfoVo(id);
		Vo condition = new Vo();
		condition["passLeagueName"] = 1 == id ? string.Empty : LEAGUE_NAMES[id - 2];
		condition["rating"] = leagueRating(id);
		condition["diamond"] = leagueDiamonds(id);
		response["openConditionVo"] = condition;
		response["passRewardVo"] = new Vo { { "rewardCardVo", passRewardCardVo(id) }, { "coins", 1000 * id } };
		response["matchRewardCardVo"] = new Vo { { "cardType", 3 }, { "baseId", State.GEARS[0].baseId }, { "name", State.GEARS[0].name }, { "icon", State.GEARS[0].icon }, { "tier", Math.Min(6, id) }, { "generation", 1 } };
		return ok(response);
	}

	/// <summary>
	/// Joins a league: it must be open, the lineup rated high enough, the diamonds there, and the
	/// season of the player's league not under way.
	/// </summary>
	private object startLeague(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		int id = p_request.number("leagueId");
		if (id < 1 || id > LEAGUE_NAMES.Length)
			return error("no such league");
		if (id != s.leagueId && s.leagueRound > 0)
			return fail(IN_OTHER_LEAGUE);
		if (id != s.leagueId)
		{
			if (1 == leagueStatus(id))
				return fail(CAN_NOT_JOIN);
			if (s.lineupRating < leagueRating(id))
				return fail(RATING_ENOUGH);
			if (s.diamonds < leagueDiamonds(id))
				return fail(DIAMOND_ENOUGH);
			s.diamonds -= leagueDiamonds(id);
			s.newSeason(id);
		}
		return ok(new Vo { { "diamond", s.diamonds }, { "leagueInfoVo", leagueInfoVo(id) } });
	}

	/// <summary>
	/// The league's own teams: NPC_TEAMS from the league's place on, team 0 is the player's.
	/// </summary>
	private string teamName(int p_team) { return 0 == p_team ? m_state.teamName : NPC_TEAMS[(m_state.leagueId + p_team) % NPC_TEAMS.Length]; }

	private int teamLogo(int p_team) { return 0 == p_team ? m_state.logoId : 1 + (m_state.leagueId + p_team) % 20; }

	private int teamId(int p_team) { return 0 == p_team ? 0 : 100 * m_state.leagueId + p_team; }

	/// <summary>
	/// Teams ranked by wins, then by fewer losses.
	/// </summary>
	private List<int> ranking()
	{
		List<int> teams = Enumerable.Range(0, LEAGUE_TEAMS).ToList();
		teams.Sort((a, b) => m_state.wins[a] != m_state.wins[b] ? m_state.wins[b] - m_state.wins[a] : m_state.losses[a] != m_state.losses[b] ? m_state.losses[a] - m_state.losses[b] : a - b);
		return teams;
	}

	private int stars { get { return Math.Min(3, m_state.wins[0] / 3); } }

	private object leagueProgress(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		int id = p_request.number("leagueId", m_state.leagueId);
		if (id != m_state.leagueId)
			return fail(CAN_NOT_JOIN);
		List<int> ranked = ranking();
		List<object> teams = new List<object>();
		for (int team = 0; team < LEAGUE_TEAMS; team++)
		{
			Vo vo = new Vo();
			vo["teamId"] = teamId(team);
			vo["teamName"] = teamName(team);
			vo["logoId"] = teamLogo(team);
			vo["win"] = m_state.wins[team];
			vo["lose"] = m_state.losses[team];
			vo["star"] = Math.Min(3, m_state.wins[team] / 3);
			vo["vsTimes"] = m_state.played[team];
			vo["rank"] = ranked.IndexOf(team) + 1;
			teams.Add(vo);
		}
		return ok(new Vo { { "leagueInfoVo", leagueInfoVo(id) }, { "leagueTeamVos", teams }, { "star", stars } });
	}

	private object playoffProgress(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		int id = p_request.number("leagueId", m_state.leagueId);
		if (id != m_state.leagueId)
			return fail(CAN_NOT_JOIN);
		List<object> games = new List<object>();
		foreach (int[] game in m_state.playoffGames)
		{
			Vo vo = new Vo();
			vo["homeTeamId"] = teamId(game[0]);
			vo["homeTeamName"] = teamName(game[0]);
			vo["homeTeamLogoId"] = teamLogo(game[0]);
			vo["homeTeamScore"] = game[2];
			vo["awayTeamId"] = teamId(game[1]);
			vo["awayTeamName"] = teamName(game[1]);
			vo["awayTeamLogoId"] = teamLogo(game[1]);
			vo["awayTeamScore"] = game[3];
			games.Add(vo);
		}
		return ok(new Vo { { "leagueInfoVo", leagueInfoVo(id) }, { "playoffStandingsVos", games }, { "star", stars } });
	}

	/// <summary>
	/// The playoff bracket of the top four: 1st against 4th and 2nd against 3rd, then the final of
	/// the winners. Each game is home, away, home score, away score; 0:0 is not played yet.
	/// </summary>
	private void startPlayoff()
	{
		List<int> seeds = ranking();
		m_state.playoffGames.Clear();
		m_state.playoffGames.Add(new[] { seeds[0], seeds[3], 0, 0 });
		m_state.playoffGames.Add(new[] { seeds[1], seeds[2], 0, 0 });
	}

	/// <summary>
	/// The player's playoff game not yet played.
	/// </summary>
	private int[] playerGame()
	{
		return m_state.playoffGames.Last(g => (0 == g[0] || 0 == g[1]) && 0 == g[2] && 0 == g[3]);
	}

	/// <summary>
	/// Puts the score of the player's playoff game in the bracket. After the semi-finals the other
	/// one is played out here, and a player who won meets its winner in the final.
	/// </summary>
	private void playoffResult(int p_score, int p_opponentScore)
	{
		List<int[]> games = m_state.playoffGames;
		int[] game = playerGame();
		bool home = 0 == game[0];
		game[2] = home ? p_score : p_opponentScore;
		game[3] = home ? p_opponentScore : p_score;
		if (games.Count != 2)
			return;
		int[] other = games.Find(g => g != game);
		other[2] = 70 + m_state.random.Next(30);
		other[3] = other[2] + (m_state.random.Next(2) == 0 ? 1 : -1) * (1 + m_state.random.Next(12));
		if (p_score > p_opponentScore)
			games.Add(new[] { 0, other[2] > other[3] ? other[0] : other[1], 0, 0 });
	}

	/// <summary>
	/// The team the player meets next: in the season the one played least so far, in the
	/// playoff the other team of the player's bracket game.
	/// </summary>
	private int nextOpponent()
	{
		if (inPlayoff)
		{
			int[] game = playerGame();
			return 0 == game[0] ? game[1] : game[0];
		}
		int next = 1;
		for (int team = 2; team < LEAGUE_TEAMS; team++)
			if (m_state.played[team] < m_state.played[next])
				next = team;
		return next;
	}

	/// <summary>
	/// A team of the league or PVP group: five players, one for each position, stronger in higher
	/// leagues and groups (p_strength), the later teams a little weaker.
	/// </summary>
	private Vo npcTeamVo(int p_team, int p_strength)
	{
		List<object> players = new List<object>();
		int strength = p_strength;
		int tier = Math.Min(6, 1 + (strength - 1) / 2);
		for (int position = 1; position <= 5; position++)
		{
			CardBase basis = State.PLAYERS[(position - 1 + 5 * (p_team % 2)) % State.PLAYERS.Length];
			Card card = new Card { id = -(p_team * 10 + position), cardType = 4, cardState = 1, baseId = basis.baseId, name = basis.name, tier = tier, generation = 1 + p_team % 4, icon = basis.icon, subtype = basis.subtype };
			card.level = 1 + 2 * strength;
			for (int i = 0; i < 7; i++)
				card.attrs[i] = basis.values[i] + (card.grade - 1) * 3 + strength * 2 - p_team;
			players.Add(cardVo(card));
		}
		Vo vo = new Vo();
		vo["teamId"] = teamId(p_team);
		vo["userId"] = teamId(p_team);
		vo["teamName"] = teamName(p_team);
		vo["logoId"] = teamLogo(p_team);
		vo["jerseyId"] = 1 + p_team % 4;
		vo["primaryColor"] = p_team % 8;
		vo["secondaryColor"] = (p_team + 3) % 8;
		vo["level"] = strength * 2;
		vo["rating"] = (int)players.Average(p => (int)((Vo)p)["rating"]);
		vo["players"] = players;
		return vo;
	}

	private object leagueNpcInfo(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		Vo response = leagueInfoVo(m_state.leagueId);
		response["leagueTeam"] = npcTeamVo(nextOpponent(), m_state.leagueId);
		return ok(response);
	}

	/// <summary>
	/// Starting a match takes its energy; the answer names the opponent.
	/// </summary>
	private object startLeagueMatch(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		if (s.energy < MATCH_ENERGY)
			return fail(NO_ENERGY);
		if (s.energy >= s.maxEnergy)
			s.energyTime = DateTime.UtcNow;
		s.energy -= MATCH_ENERGY;
		s.matchId++;
		s.opponentId = nextOpponent();
		Vo response = leagueInfoVo(s.leagueId);
		response["matchId"] = s.matchId;
		response["remEnergy"] = s.energy;
		response["skillCD"] = s.skillCD;
		response["leagueTeam"] = npcTeamVo(s.opponentId, s.leagueId);
		return ok(response);
	}

	/// <summary>
	/// The "matchState" field: a JSON object the client encodes into one form field.
	/// </summary>
	private static JsonElement matchState(Request p_request)
	{
		string text = p_request.text("matchState");
		return null == text ? default(JsonElement) : JsonDocument.Parse(text).RootElement;
	}

	private static int intOf(JsonElement p_object, string p_name)
	{
		JsonElement value;
		if (p_object.ValueKind != JsonValueKind.Object || !p_object.TryGetProperty(p_name, out value))
			return 0;
		if (value.ValueKind == JsonValueKind.Number)
			return value.GetInt32();
		int number;
		return value.ValueKind == JsonValueKind.String && int.TryParse(value.GetString(), out number) ? number : 0;
	}

	/// <summary>
	/// Keeps the cooldowns the match ended with ("skillCD"), for the start of the next one.
	/// </summary>
	private void keepCooldowns(JsonElement p_match)
	{
		JsonElement cooldowns;
		if (p_match.ValueKind != JsonValueKind.Object || !p_match.TryGetProperty("skillCD", out cooldowns) || cooldowns.ValueKind != JsonValueKind.Object)
			return;
		m_state.skillCD.Clear();
		foreach (JsonProperty cooldown in cooldowns.EnumerateObject())
			m_state.skillCD[cooldown.Name] = intOf(cooldowns, cooldown.Name);
	}

	/// <summary>
	/// Adds the stats the client counted for each of the player's cards; points are made from the
	/// twos and threes.
	/// </summary>
	private void countStats(Dictionary<int, Stats> p_stats, JsonElement p_list)
	{
		if (p_list.ValueKind != JsonValueKind.Array)
			return;
		foreach (JsonElement entry in p_list.EnumerateArray())
		{
			Stats stats = statsOf(p_stats, intOf(entry, "userCardId"));
			stats.add("games", 1);
			foreach (string name in Stats.NAMES)
				if (name != "games" && name != "points")
					stats.add(name, intOf(entry, name));
			stats.add("points", 2 * intOf(entry, "shoot2pSucceeded") + 3 * intOf(entry, "shoot3pSucceeded"));
		}
	}

	/// <summary>
	/// Adds team exp; at each new level the team gets coins. Returns the level-up reward, or null.
	/// </summary>
	private Vo addTeamExp(int p_exp)
	{
		State s = m_state;
		s.teamExp += p_exp;
		Vo reward = null;
		while (s.teamLevel < State.MAX_LEVEL && s.teamExp >= State.teamExpOf(s.teamLevel + 1))
		{
			s.teamLevel++;
			int coins = 500 * s.teamLevel;
			s.coins += coins;
			s.energy = Math.Max(s.energy, s.maxEnergy);
			reward = new Vo { { "level", s.teamLevel }, { "coins", coins } };
		}
		return reward;
	}

	/// <summary>
	/// The result the client played out: scores, each card's stats, and whether the player quit.
	/// Winning pays the league's coins and exp, sometimes a card or a mysterious card; the other
	/// teams' games of the round are played out here. The season ends after SEASON_ROUNDS, the top
	/// four go to the playoff, and winning the final passes the league.
	/// </summary>
	private object endLeagueMatch(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		JsonElement match = matchState(p_request);
		int score = intOf(match, "userTeamScore");
		int opponentScore = intOf(match, "npcTeamScore");
		bool quit = match.ValueKind == JsonValueKind.Object && match.TryGetProperty("quit", out JsonElement q) && q.ValueKind == JsonValueKind.True;
		bool won = !quit && score > opponentScore;
		JsonElement list;
		if (match.ValueKind == JsonValueKind.Object && match.TryGetProperty("playerMatchStatsVos", out list))
			countStats(s.leagueStats, list);
		keepCooldowns(match);

		int league = s.leagueId;
		int opponent = s.opponentId == 0 ? nextOpponent() : s.opponentId;
		s.opponentId = 0;
		s.matchesPlayed++;
		if (won) s.matchesWon++;

		Vo reward = new Vo();
		int coins = won ? 200 * league : 50 * league;
		int exp = won ? 20 * league : 5 * league;
		s.coins += coins;
		reward["coins"] = coins;
		reward["exp"] = exp;
		bool mysterious = won && s.random.Next(4) == 0;
		if (mysterious)
			s.mysteriousCards++;
		reward["mysteriousCard"] = mysterious;
		if (won && s.random.Next(3) == 0 && s.deckCount < s.deckSpace)
		{
			Card card = s.dealCard(s.random.Next(2) == 0, Math.Min(6, 1 + (league - 1) / 2));
			reward[card.isPlayer ? "playerCard" : "gearCard"] = cardVo(card);
		}

		Vo response = new Vo();
		// as the reward screen reads it: 0 the season goes on, 2 into the playoff, 3 out after
		// the season, 5 out in the playoff, 6 the league won
		int matchStatus = 0;
		if (!inPlayoff)
		{
			s.played[opponent]++;
			if (won) { s.wins[0]++; s.losses[opponent]++; } else { s.losses[0]++; s.wins[opponent]++; }
			playRound(opponent);
			s.leagueRound++;
			if (s.leagueRound >= SEASON_ROUNDS)
			{
				matchStatus = ranking().IndexOf(0) < 4 ? 2 : 3;
				if (2 == matchStatus)
					startPlayoff();
			}
		}
		else
		{
			playoffResult(score, opponentScore);
			s.leagueRound++;
			if (!won)
				matchStatus = 5;
			else if (s.leagueRound >= SEASON_ROUNDS + PLAYOFF_ROUNDS)
				matchStatus = 6;
		}
		if (6 == matchStatus)
		{
			int previous = s.bestRecord.ContainsKey(league) ? s.bestRecord[league] : 0;
			s.bestRecord[league] = Math.Max(previous, s.wins[0]);
			int champCoins = 1000 * league;
			s.coins += champCoins;
			Card card = s.addCard(State.PLAYERS[(league - 1) % State.PLAYERS.Length], Math.Min(6, 1 + league / 2), 1, 2);
			response["championReward"] = new Vo { { "coins", champCoins }, { "playerCard", cardVo(card) } };
		}
		response["star"] = stars;
		if (3 == matchStatus || 5 == matchStatus || 6 == matchStatus)
			s.newSeason(league);

		response["matchStatus"] = matchStatus;
		response["matchReward"] = reward;
		response["levelUpReward"] = addTeamExp(exp);
		m_state.reports.Insert(0, new Report { matchId = s.matchId, opponentName = teamName(opponent), opponentLogo = teamLogo(opponent), opponentLevel = league * 2, score = score, opponentScore = opponentScore, coins = coins });
		return ok(response);
	}

	/// <summary>
	/// The other teams' games of the round, decided by a coin toss.
	/// </summary>
	private void playRound(int p_busy)
	{
		List<int> free = Enumerable.Range(1, LEAGUE_TEAMS - 1).Where(t => t != p_busy).ToList();
		for (int i = 0; i + 1 < free.Count; i += 2)
		{
			int winner = m_state.random.Next(2) == 0 ? free[i] : free[i + 1];
			int loser = winner == free[i] ? free[i + 1] : free[i];
			m_state.wins[winner]++;
			m_state.losses[loser]++;
		}
	}

	// ---- pvp ----

	public static int[] SEARCH_EXPENSE = { 100, 180, 200, 280, 300, 320, 380, 400, 420, 480, 500, 520 };	//coins a PVP search costs in each group, as PVPScreen shows
	public const int GROUPS = 12;

	/// <summary>
	/// A PVP opponent: a team of the player's group, at random, or the one of a match to avenge
	/// ("matchId"). A search costs the SEARCH_EXPENSE of the player's group.
	/// </summary>
	private object pvpSearch(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		Report revenge = s.reports.Find(r => r.pvp && r.matchId == p_request.number("matchId", -1));
		int cost = null == revenge ? SEARCH_EXPENSE[s.pvpGroup - 1] : 0;
		if (s.coins < cost)
			return fail(NO_COINS);
		s.coins -= cost;
		int opponent = null != revenge ? revenge.opponentId % 100 : 1 + s.random.Next(LEAGUE_TEAMS - 1);
		s.opponentId = opponent;
		Vo team = npcTeamVo(opponent, s.pvpGroup);
		Vo response = new Vo();
		response["teamVo"] = team;
		response["opponentId"] = team["userId"];
		response["cost"] = cost;
		response["fans"] = 10 * opponent;
		response["cups"] = 1;
		response["coins"] = 150 * s.pvpGroup;
		return ok(response);
	}

	private object startPvp(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		if (s.energy < PVP_ENERGY)
			return fail(NO_ENERGY);
		if (s.energy >= s.maxEnergy)
			s.energyTime = DateTime.UtcNow;
		s.energy -= PVP_ENERGY;
		s.matchId++;
		return ok(new Vo { { "matchId", s.matchId }, { "remEnergy", s.energy }, { "skillCD", s.skillCD } });
	}

	/// <summary>
	/// A won PVP match brings coins, fans and a cup; enough cups move the player up a group.
	/// </summary>
	private object endPvp(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		JsonElement match = matchState(p_request);
		int score = intOf(match, "offenseScore");
		int opponentScore = intOf(match, "defenseScore");
		bool won = score > opponentScore;
		JsonElement list;
		if (match.ValueKind == JsonValueKind.Object && match.TryGetProperty("offensePlayerStatsVos", out list))
			countStats(s.pvpStats, list);
		keepCooldowns(match);
		s.matchesPlayed++;
		if (won) s.matchesWon++;
		int coins = won ? 150 * s.pvpGroup : 30 * s.pvpGroup;
		int bonusCoins = won && intOf(match, "revengeMatchId") != 0 ? coins / 2 : 0;
		int fans = won ? 10 * s.opponentId : 2;	//what pvpSearch promised for a win
		int cups = won ? 1 : 0;
		int exp = won ? 15 : 5;
		s.coins += coins + bonusCoins;
		s.fans += fans;
		s.cups += cups;
		s.pvpGroup = Math.Min(GROUPS, 1 + s.cups / 10);
		Vo response = new Vo();
		response["star"] = won ? 1 : 0;
		response["coins"] = coins;
		response["bonusCoins"] = bonusCoins;
		response["fans"] = fans;
		response["bonusFans"] = 0;
		response["exp"] = exp;
		response["cups"] = cups;
		response["pvpGroup"] = s.pvpGroup;
		response["levelUpReward"] = addTeamExp(exp);
		int opponent = s.opponentId == 0 ? 1 : s.opponentId;
		m_state.reports.Insert(0, new Report { matchId = s.matchId, pvp = true, opponentId = teamId(opponent), opponentName = teamName(opponent), opponentLogo = teamLogo(opponent), opponentLevel = s.teamLevel, score = score, opponentScore = opponentScore, coins = coins + bonusCoins, fans = fans, cups = cups });
		return ok(response);
	}

	private object fansInfo(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		int newFans = m_state.reports.Where(r => r.pvp).Take(5).Sum(r => r.fans);
		return ok(new Vo { { "totalFans", m_state.fans }, { "newFans", newFans }, { "newBlessing", m_state.wish } });
	}

	/// <summary>
	/// The PVP matches played: type 0 those the player started, 1 those others started against
	/// the player (none, as there is one player).
	/// </summary>
	private object battleReports(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		List<object> list = new List<object>();
		if (0 == p_request.number("type"))
		{
			foreach (Report report in m_state.reports.Where(r => r.pvp))
			{
				Vo vo = new Vo();
				vo["matchId"] = report.matchId;
				vo["isWin"] = report.score > report.opponentScore ? 1 : 0;
				vo["offenseScore"] = report.score;
				vo["defenseScore"] = report.opponentScore;
				vo["defenseUserId"] = report.opponentId;
				vo["opponentTeamName"] = report.opponentName;
				vo["opponentLogoId"] = report.opponentLogo;
				vo["opponentTeamLevel"] = report.opponentLevel;
				vo["coins"] = report.coins;
				vo["cups"] = report.cups;
				vo["fans"] = report.fans;
				vo["canRevenge"] = 0;
				list.Add(vo);
			}
		}
		return ok(list);
	}

	private Vo groupVo(int p_group)
	{
		return new Vo { { "pvpGroup", p_group }, { "name", "Group " + p_group }, { "from", (p_group - 1) * 10 }, { "to", p_group * 10 - 1 }, { "coins", 150 * p_group }, { "fans", 20 } };
	}

	/// <summary>
	/// The teams of the player's PVP group and of the whole game, by cups: the player's and the
	/// league's own.
	/// </summary>
	private List<Vo> teamRows(int p_count)
	{
		State s = m_state;
		List<Vo> teams = new List<Vo>();
		teams.Add(new Vo { { "teamName", s.teamName }, { "teamLogo", s.logoId }, { "teamLevel", s.teamLevel }, { "cups", s.cups }, { "offenseWin", s.reports.Count(r => r.pvp && r.score > r.opponentScore) }, { "defenseWin", 0 } });
		for (int i = 0; i < p_count; i++)
			teams.Add(new Vo { { "teamName", NPC_TEAMS[(i + s.pvpGroup) % NPC_TEAMS.Length] }, { "teamLogo", 1 + i }, { "teamLevel", 1 + i }, { "cups", (s.pvpGroup - 1) * 10 + 2 * i }, { "offenseWin", 3 * i }, { "defenseWin", 2 * i } });
		teams.Sort((a, b) => (int)b["cups"] - (int)a["cups"]);
		for (int i = 0; i < teams.Count; i++)
			teams[i]["rankOrder"] = i + 1;
		return teams;
	}

	/// <summary>
	/// The player's PVP group: its range of cups and pay, the next and passed groups, the days left
	/// in the week, and its teams ranked by cups.
	/// </summary>
	private object myGroup(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		DateTime now = DateTime.UtcNow;
		TimeSpan left = now.Date.AddDays(7 - (int)now.DayOfWeek) - now;
		Vo response = new Vo();
		response["pvpGroup"] = s.pvpGroup;
		response["expiredDays"] = left.Days;
		response["expiredHours"] = left.Hours;
		response["curGroup"] = groupVo(s.pvpGroup);
		response["nextGroup"] = s.pvpGroup < GROUPS ? groupVo(s.pvpGroup + 1) : null;
		List<object> passed = new List<object>();
		for (int group = 1; group < s.pvpGroup; group++)
			passed.Add(groupVo(group));
		response["passedGroups"] = passed;
		response["rankings"] = teamRows(5).Cast<object>().ToList();
		return ok(response);
	}

	private object topTeams(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		return ok(teamRows(NPC_TEAMS.Length).Cast<object>().ToList());
	}

	/// <summary>
	/// The player's cards ranked by one counted stat ("attrType", as PlayerAttrConst: 1 points, 2
	/// rebounds, 3 assists, 4 steals, 5 blocks, 6 threes made, 0 rating).
	/// </summary>
	private object topPlayers(Request p_request)
	{
		if (!m_state.hasUser)
			return noUser();
		int type = p_request.number("attrType", 1);
		State s = m_state;
		string[] names = type == 2 ? new[] { "offRebounds", "defRebounds" } : type == 3 ? new[] { "assists" } : type == 4 ? new[] { "steals" } : type == 5 ? new[] { "blocks" } : type == 6 ? new[] { "shoot3pSucceeded" } : new[] { "points" };
		List<Vo> players = new List<Vo>();
		foreach (Card card in s.cards.Where(c => c.isPlayer))
		{
			Stats league = statsOf(s.leagueStats, card.id);
			Stats pvp = statsOf(s.pvpStats, card.id);
			Func<string, int> sum = n => league.get(n) + pvp.get(n);
			Vo row = new Vo();
			row["playerName"] = card.name;
			row["teamName"] = s.teamName;
			row["teamLogo"] = s.logoId;
			row["teamLevel"] = s.teamLevel;
			row["rating"] = card.rating;
			row["points"] = sum("points");
			row["rebounds"] = sum("offRebounds") + sum("defRebounds");
			row["assists"] = sum("assists");
			row["steals"] = sum("steals");
			row["blocks"] = sum("blocks");
			row["value"] = type == 0 ? card.rating : names.Sum(sum);
			int shots = sum("shoot2pAttempted") + sum("shoot3pAttempted");
			row["rate"] = shots == 0 ? 0 : Math.Round(100.0 * (sum("shoot2pSucceeded") + sum("shoot3pSucceeded")) / shots, 1);	//field goals made, in percent
			row["success3p"] = sum("shoot3pSucceeded");
			row["rate3p"] = sum("shoot3pAttempted") == 0 ? 0 : Math.Round(100.0 * sum("shoot3pSucceeded") / sum("shoot3pAttempted"), 1);
			players.Add(row);
		}
		players.Sort((a, b) => (int)b["value"] - (int)a["value"]);
		for (int i = 0; i < players.Count; i++)
			players[i]["rankOrder"] = i + 1;
		return ok(players.Cast<object>().ToList());
	}

	private object personalInfo(Request p_request)
	{
		State s = m_state;
		if (!s.hasUser)
			return noUser();
		Vo info = new Vo();
		info["teamName"] = s.teamName;
		info["cupNum"] = s.cups;
		info["offensiveVictory"] = m_state.reports.Count(r => r.pvp && r.score > r.opponentScore);
		info["deffensiveVictory"] = 0;
		info["recentSupport"] = 0;
		info["recentForHelp"] = 0;
		List<object> achievements = new List<object>();
		foreach (Task task in TASKS)
			if (task.achievement)
				achievements.Add(taskVo(task));
		return ok(new Vo { { "playerInfoVo", info }, { "achievementVos", achievements } });
	}
}
