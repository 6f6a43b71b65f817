// Stand-in for the game's HTTP server: the one player's state it keeps in memory, and the card
// and store catalogues it deals from.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer;

/// <summary>
/// One card the player owns. cardType 4 is a player, 3 a gear card; cardState 1 lineup, 2 deck,
/// 3 storage, 0 equipped on a player.
/// </summary>
public class Card
{
	public int id;
	public int cardType;
	public int cardState;
	public int baseId;
	public string name;
	public int tier;
	public int generation;
	public string icon;
	public int subtype;	//players: position 1 PG .. 5 C; gear: slot 1 head, 2 arms, 3 shoes
	// player cards
	public int level = 1;
	public int exp;	//total, as the exp tables count
	public int[] attrs = new int[7];	//shoot, dunk, pass, defense, rebound, awareness, speed
	public int headCard, armsCard, shoesCard;	//ids of the gear equipped, 0 for none
	// gear cards
	public int[] boosts = new int[7];	//same order as attrs
	public int playerCardId;	//the player wearing it, 0 for none
	public long createDate = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

	public static string[] ATTRS = { "shoot", "dunk", "pass", "defense", "rebound", "awareness", "speed" };
	public static string[] GEAR_ATTRS = { "shoot", "dunk", "pass", "defense", "rebound", "vision", "speed" };

	public bool isPlayer { get { return cardType == 4; } }

	/// <summary>
	/// The rank of the card across tiers and generations: 1 for tier 1 generation 1, 24 for tier
	/// 6 generation 4.
	/// </summary>
	public int grade { get { return (tier - 1) * 4 + generation; } }

	public int maxLevel { get { return 10 + grade * 2; } }

	public int rating
	{
		get
		{
			if (!isPlayer)
				return 0;
			int sum = 0;
			for (int i = 0; i < 7; i++)
				sum += attrs[i];
			return sum / 7;
		}
	}

	/// <summary>
	/// Coins it costs to evolve this card with a second copy.
	/// </summary>
	public int evolveCost { get { return 500 * grade; } }

	/// <summary>
	/// Coins paid for each card fed to this one in training.
	/// </summary>
	public int trainingCost { get { return 100 * grade; } }

	/// <summary>
	/// Exp this card gives when it is fed to another.
	/// </summary>
	public int trainingExp { get { return 20 * grade; } }

	/// <summary>
	/// What the card is worth: its rating for a player, its boosts for gear, scaled by grade.
	/// </summary>
	public int value { get { return isPlayer ? rating * grade : boosts.Sum() * grade; } }

	public Card copy()
	{
		Card copy = (Card)MemberwiseClone();
		copy.attrs = (int[])attrs.Clone();
		copy.boosts = (int[])boosts.Clone();
		return copy;
	}
}

/// <summary>
/// What a new card of one kind starts as.
/// </summary>
public class CardBase
{
	public int baseId;
	public int cardType;
	public string name;
	public int subtype;	//players: position 1 PG .. 5 C; gear: slot 1 head, 2 arms, 3 shoes
	public string icon;
	public int[] values;	//players: attrs; gear: boosts

	public CardBase(int p_baseId, int p_cardType, string p_name, int p_kind, string p_icon, params int[] p_values)
	{
		baseId = p_baseId;
		cardType = p_cardType;
		name = p_name;
		subtype = p_kind;
		icon = p_icon;
		values = p_values;
	}
}

/// <summary>
/// A thing the store sells. currencyType 1 coins, 2 real money, 3 diamonds.
/// </summary>
public class StoreItem
{
	public int storeItemId;
	public int category;
	public int currencyType;
	public int cost;
	public int unlockLevel;
	public string image;
	public int diamonds, coins, boosts, energy, deckSpace, energyMax;
	public int playerCards, gearCards, minTier;	//cards dealt, of at least this tier
}

/// <summary>
/// A player card's counted match stats, under the names the match reports use.
/// </summary>
public class Stats
{
	public static string[] NAMES = { "games", "points", "assists", "offRebounds", "defRebounds", "steals", "blocks", "shoot2pSucceeded", "shoot2pAttempted", "shoot3pSucceeded", "shoot3pAttempted" };

	private Dictionary<string, int> m_counts = new Dictionary<string, int>();

	public int get(string p_name)
	{
		int count;
		return m_counts.TryGetValue(p_name, out count) ? count : 0;
	}

	public void add(string p_name, int p_count)
	{
		m_counts[p_name] = get(p_name) + p_count;
	}
}

/// <summary>
/// One match the player played, as the battle reports list it.
/// </summary>
public class Report
{
	public int matchId;
	public bool pvp;
	public string opponentName;
	public int opponentLogo, opponentLevel, opponentId;
	public int score, opponentScore;
	public int coins, fans, cups;
}

public class Message
{
	public int messageId;
	public string title;
	public string content;
	public string sender;
	public string sendDate;
	public string summary;
	public int giftRecordId;	//0 when the message carries no gift
	public int coins, diamonds;
	public bool received;
}

public class State
{
	public const int START_COINS = 5000;
	public const int START_DIAMONDS = 50;
	public const int START_ENERGY = 30;
	public const int START_BOOSTS = 3;
	public const int START_DECK_SPACE = 40;
	public const int RECOVER_MINUTES = 6;	//one energy point back every this many minutes
	public const int ENERGY_PRICE = 10;	//diamonds for a bought refill
	public const int ENERGY_BUYS_A_DAY = 3;
	public const int CLOCK_ENERGY = 10;	//energy a clock reset gives
	public const int START_CLOCKS = 2;
	public const int MAX_FANS = 1000;
	public const int MAX_COINS = 1000000;	//the wallet's cap: a sale that would pass it is refused by the client
	public const int MAX_STORAGE = 100;
	public static int[] TUTORIAL = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 19, 20, 21, 22 };

	public static CardBase[] PLAYERS = {
		new CardBase(1, 4, "Marcus Hill", 1, "1", 52, 40, 58, 45, 38, 55, 60),
		new CardBase(2, 4, "Dion Carter", 2, "2", 60, 46, 48, 44, 40, 50, 56),
		new CardBase(3, 4, "Tyler Brooks", 3, "3", 54, 52, 47, 50, 47, 48, 52),
		new CardBase(4, 4, "Andre Wallace", 4, "4", 45, 56, 42, 54, 57, 44, 46),
		new CardBase(5, 4, "Victor Osei", 5, "5", 38, 60, 36, 58, 62, 40, 40),
		new CardBase(6, 4, "Kevin Reyes", 1, "6", 50, 38, 60, 42, 36, 57, 58),
		new CardBase(7, 4, "Jalen Ford", 2, "7", 58, 48, 46, 46, 41, 47, 55),
		new CardBase(8, 4, "Sam Okafor", 3, "8", 52, 54, 45, 52, 48, 46, 50),
		new CardBase(9, 4, "Luis Moreno", 4, "9", 44, 55, 40, 56, 58, 42, 44),
		new CardBase(10, 4, "Grant Miller", 5, "10", 36, 62, 35, 60, 63, 38, 38),
	};

	public static CardBase[] GEARS = {
		new CardBase(101, 3, "Headband", 1, "Head_1", 2, 0, 0, 0, 0, 2, 0),
		new CardBase(102, 3, "Wristband", 2, "Arm_1", 0, 2, 2, 0, 0, 0, 0),
		new CardBase(103, 3, "Court Shoes", 3, "Feet_1", 0, 0, 0, 2, 0, 0, 2),
		new CardBase(104, 3, "Goggles", 1, "Head_2", 0, 0, 2, 0, 2, 0, 0),
		new CardBase(105, 3, "Elbow Pad", 2, "Arm_2", 0, 0, 0, 2, 2, 0, 0),
		new CardBase(106, 3, "High Tops", 3, "Feet_2", 0, 2, 0, 0, 2, 0, 0),
	};

	public static StoreItem[] STORE = {
		new StoreItem { storeItemId = 13, category = 10, currencyType = 2, cost = 6, image = "Store/V2/shop_icon_diamond", diamonds = 60 },
		new StoreItem { storeItemId = 14, category = 10, currencyType = 2, cost = 25, image = "Store/V2/shop_icon_diamond", diamonds = 260 },
		new StoreItem { storeItemId = 15, category = 10, currencyType = 2, cost = 128, image = "Store/V2/shop_icon_diamond", diamonds = 1380 },
		new StoreItem { storeItemId = 116, category = 11, currencyType = 3, cost = 20, image = "Store/V2/shop_icon_coin", coins = 5000 },
		new StoreItem { storeItemId = 117, category = 11, currencyType = 1, cost = 1500, image = "Store/Store_Icon_Boost_Medium", boosts = 5 },
		new StoreItem { storeItemId = 118, category = 11, currencyType = 3, cost = 30, image = "Store/Store_Icon_Boosts", deckSpace = 10 },
		new StoreItem { storeItemId = 27, category = 11, currencyType = 2, cost = 6, image = "Store/Store_Icon_Boosts", energyMax = 1 },
		new StoreItem { storeItemId = 121, category = 12, currencyType = 1, cost = 3000, image = "Store/Store_Icon_Cards", playerCards = 1, minTier = 1 },
		new StoreItem { storeItemId = 122, category = 12, currencyType = 1, cost = 2000, image = "Store/Store_Icon_Cards", gearCards = 1, minTier = 1 },
		new StoreItem { storeItemId = 123, category = 12, currencyType = 3, cost = 40, image = "Store/Store_Icon_Cards", playerCards = 3, minTier = 2 },
		new StoreItem { storeItemId = 128, category = 13, currencyType = 3, cost = 100, unlockLevel = 1, image = "Store/Store_Icon_Boosts", energyMax = 5 },
	};

	public Random random = new Random();

	// account and team
	public int userId;
	public string facebookId;
	public string userName;
	public bool isGuest;
	public string accessToken;
	public string teamName;
	public int logoId, primaryColor, secondaryColor, jerseyId;
	public int teamLevel = 1;
	public int teamExp;	//total, as the exp tables count
	public int revision = 1;
	public List<int> fte = new List<int>(TUTORIAL);	//tutorial steps not done yet

	// wallet and resources
	public int coins, diamonds, boosts, clockResets, deckSpace, vipLevel;
	public Dictionary<int, int> itemCounts = new Dictionary<int, int>();	//store item id -> times bought
	public int energy, maxEnergy;
	public DateTime energyTime;	//when the last energy point came back
	public int energyBuysToday;
	public DateTime energyBuyDay;
	public int wish;	//blessings left for evolving and appraising
	public int mysteriousCards;

	// cards
	public List<Card> cards = new List<Card>();
	public int nextCardId = 1;

	// assistant, messages, gifts
	public List<Message> messages = new List<Message>();
	public List<string> usedGiftCodes = new List<string>();
	public int scoutTaskId;
	public List<Card> scoutCards;	//the cards of the search on offer, null when none
	public DateTime scoutTime;	//when the search on offer was made
	public int scoutSearches = 3;
	public HashSet<int> rewardsTaken = new HashSet<int>();
	public int shares;
	public int matchesPlayed, matchesWon;

	// leagues and pvp
	public int leagueId;	//the league being played; a new player starts in league 1
	public int leagueRound;
	public Dictionary<int, int> bestRecord = new Dictionary<int, int>();	//league id -> wins in its best run
	public int fans, cups, pvpGroup = 1;
	public int matchId;
	public int opponentId;
	public Dictionary<string, int> skillCD = new Dictionary<string, int>();	//the cooldowns left at the end of the last match
	public int[] wins = new int[Api.LEAGUE_TEAMS];	//standings of the league's season, index 0 the player
	public int[] losses = new int[Api.LEAGUE_TEAMS];
	public int[] played = new int[Api.LEAGUE_TEAMS];	//games the player played against each team
	public List<int[]> playoffGames = new List<int[]>();	//home, away, home score, away score
	public Dictionary<int, Stats> leagueStats = new Dictionary<int, Stats>();	//card id -> its counted league match stats
	public Dictionary<int, Stats> pvpStats = new Dictionary<int, Stats>();	//card id -> its counted PVP match stats
	public List<Report> reports = new List<Report>();	//the matches played, newest first

	public bool hasUser { get { return 0 != userId; } }

	/// <summary>
	/// A new guest: a starting lineup of five, three more players and four gear cards on the
	/// bench (two of them Headbands, a pair to evolve), and the starting coins, diamonds, boosts
	/// and energy.
	/// </summary>
	public void newGuest(string p_facebookId, string p_name)
	{
		userId = 1000 + random.Next(9000);
		facebookId = p_facebookId;
		userName = p_name;
		isGuest = true;
		accessToken = Guid.NewGuid().ToString("N");
		coins = START_COINS;
		diamonds = START_DIAMONDS;
		boosts = START_BOOSTS;
		clockResets = START_CLOCKS;
		deckSpace = START_DECK_SPACE;
		energy = maxEnergy = START_ENERGY;
		energyTime = DateTime.UtcNow;
		wish = 1;
		mysteriousCards = 1;
		newSeason(1);
		for (int i = 0; i < 5; i++)
			addCard(PLAYERS[i], 1, 1, 1);
		for (int i = 5; i < 8; i++)
			addCard(PLAYERS[i], 1, 1, 2);
		for (int i = 0; i < 3; i++)
			addCard(GEARS[i], 1, 1, 2);
		addCard(GEARS[0], 1, 1, 2);
		messages.Add(new Message { messageId = 1, title = "Welcome", summary = "A gift to start with", content = "Welcome to the league, coach. Here is a gift to start with.", sender = "Commissioner", sendDate = DateTime.UtcNow.ToString("yyyy-MM-dd"), giftRecordId = 1, coins = 1000, diamonds = 10 });
	}

	/// <summary>
	/// A new season of league p_league: no games played yet.
	/// </summary>
	public void newSeason(int p_league)
	{
		leagueId = p_league;
		leagueRound = 0;
		wins = new int[Api.LEAGUE_TEAMS];
		losses = new int[Api.LEAGUE_TEAMS];
		played = new int[Api.LEAGUE_TEAMS];
		playoffGames.Clear();
	}

	public Card addCard(CardBase p_base, int p_tier, int p_generation, int p_state)
	{
		Card card = new Card();
		card.id = nextCardId++;
		card.cardType = p_base.cardType;
		card.cardState = p_state;
		card.baseId = p_base.baseId;
		card.name = p_base.name;
		card.tier = p_tier;
		card.generation = p_generation;
		card.icon = p_base.icon;
		card.subtype = p_base.subtype;
		int bonus = (card.grade - 1) * 3;
		for (int i = 0; i < 7; i++)
		{
			if (card.isPlayer)
				card.attrs[i] = p_base.values[i] + bonus;
			else
				card.boosts[i] = p_base.values[i] == 0 ? 0 : p_base.values[i] + card.grade - 1;
		}
		cards.Add(card);
		return card;
	}

	/// <summary>
	/// A random new card for the deck, of tier p_minTier up to two above it.
	/// </summary>
	public Card dealCard(bool p_player, int p_minTier)
	{
		CardBase[] bases = p_player ? PLAYERS : GEARS;
		int tier = Math.Min(6, p_minTier + (random.Next(10) < 7 ? 0 : random.Next(1, 3)));
		return addCard(bases[random.Next(bases.Length)], tier, 1, 2);
	}

	public Card findCard(int p_id)
	{
		return cards.Find(c => c.id == p_id);
	}

	public int deckCount { get { return cards.Count(c => c.cardState == 2); } }

	public int lineupRating
	{
		get
		{
			List<Card> lineup = cards.FindAll(c => c.cardState == 1);
			return lineup.Count == 0 ? 0 : (int)lineup.Average(c => c.rating);
		}
	}

	/// <summary>
	/// Brings back the energy points due since energyTime.
	/// </summary>
	public void recoverEnergy()
	{
		DateTime now = DateTime.UtcNow;
		if (energy >= maxEnergy)
		{
			energyTime = now;
			return;
		}
		int points = (int)((now - energyTime).TotalMinutes / RECOVER_MINUTES);
		if (points <= 0)
			return;
		energy = Math.Min(maxEnergy, energy + points);
		energyTime = energyTime.AddMinutes(points * RECOVER_MINUTES);
	}

	public int energyBuysLeft
	{
		get
		{
			if (energyBuyDay != DateTime.UtcNow.Date)
			{
				energyBuyDay = DateTime.UtcNow.Date;
				energyBuysToday = 0;
			}
			return ENERGY_BUYS_A_DAY + vipLevel - energyBuysToday;
		}
	}

	public const int MAX_LEVEL = 60;	//levels of the exp tables

	/// <summary>
	/// Total exp the team has at the start of level p_level: 100 more for each level than the
	/// one before (0, 100, 300, 600, ...).
	/// </summary>
	public static int teamExpOf(int p_level) { return 50 * p_level * (p_level - 1); }

	/// <summary>
	/// Total exp a player card has at the start of level p_level (0, 50, 150, 300, ...).
	/// </summary>
	public static int playerExpOf(int p_level) { return 25 * p_level * (p_level - 1); }
}
