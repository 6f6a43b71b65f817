using System;
using System.Collections;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The user's game data: team, cards (deck), wallet, experience and level, energy, boosts and
/// clock resets, the store's one-time offers and purchase records, the running activities and the
/// league being played. Filled from the login answer by assignVo.
/// </summary>
[Serializable]
public class User : BaseUser
{
	private BaseTeamVo2 m_teamVo;
	private Deck m_deck;
	private Wallet m_wallet;
	private int m_exp;
	private int m_addedExp;
	private int m_maxLevel;
	private int m_currEnergy;
	private int m_maxEnergy;
	private int m_recoverEnergy;
	private int m_energyPrice;
	private int m_canPurchaseEnergy;
	private int m_energySpend;
	private int m_boosts;
	private int m_clockResets;
	private int m_storageCount;
	private int m_maxStorage;
	private Array m_OTO;
	private Hashtable m_itemList;
	private ArrayList m_activityList;
	private BaseLeagueInfoVo m_currentLeague;
	private BaseLeagueInfoVo m_currentLeagueInfo;
	private DateTime m_nextGame;
	private Hashtable m_boxRewards;
	private Hashtable m_welcomeRewards;
	private bool m_isFirstLogin;
	private bool m_createTeamWhenFirstLogin;

	public User()
	{
		m_teamVo = new BaseTeamVo2();
		m_deck = new Deck(this);
		m_wallet = new Wallet();
		m_OTO = new Array();
		m_itemList = new Hashtable();
		m_activityList = new ArrayList();
		m_currentLeagueInfo = new BaseLeagueInfoVo();
		m_nextGame = DateTime.Now;
	}

	/// <summary>
	/// Fills the user from the login answer. The cards (playerCardVos, gearCardVos) go to a new deck,
	/// each to the lineup, the deck or the storage by its cardState.
	/// </summary>
	public override void assignVo(Hashtable p_vo)
	{
		base.assignVo(p_vo);
		m_teamVo = new BaseTeamVo2();
		if (null != p_vo["teamVo"])
			m_teamVo.assignVo(p_vo["teamVo"] as Hashtable);
		m_exp = Card.readInt(p_vo, "exp", 0);
		m_addedExp = 0;
		m_wallet = new Wallet();
		m_wallet.assignVo(p_vo);
		syncEnergy(p_vo);
		m_energySpend = Card.readInt(p_vo, "energySpend", m_energySpend);
		parseBoosts(p_vo);
		parseClockResets(p_vo);
		m_maxStorage = Card.readInt(p_vo, "maxStorage", m_maxStorage);
		m_deck = new Deck(this);
		m_deck.size = Card.readInt(p_vo, "deckSize", 0);
		m_deck.assignVo(p_vo, 0);
		m_OTO = new Array();
		ArrayList otos = p_vo["oneTimeOfferVos"] as ArrayList;
		for (int i = 0; null != otos && i < otos.Count; i++)
		{
			OneTimeOfferVo oto = new OneTimeOfferVo();
			oto.deserialize(otos[i] as Hashtable);
			m_OTO.push(oto);
		}
		m_itemList = new Hashtable();
		Hashtable itemList = p_vo["itemList"] as Hashtable;
		if (null != itemList)
		{
			foreach (DictionaryEntry entry in itemList)
				m_itemList[int.Parse(entry.Key.ToString())] = Convert.ToInt32(entry.Value);
		}
		if (null != p_vo["currentLeagueInfoVo"])
			m_currentLeagueInfo.assignVo(p_vo["currentLeagueInfoVo"] as Hashtable);
		if (null != p_vo["nextGameTime"])
			m_nextGame = DateConverter.instance().convertToDateTime(Convert.ToInt64(p_vo["nextGameTime"]));
		m_boxRewards = p_vo["boxRewards"] as Hashtable;
		m_welcomeRewards = p_vo["welcomeRewards"] as Hashtable;
		if (null != p_vo["isFirstLogin"])
			m_isFirstLogin = Convert.ToBoolean(p_vo["isFirstLogin"]);
	}

	/// <summary>
	/// Takes from the static data the number of levels (experienceTableOfTeam).
	/// </summary>
	public virtual void parseStatic(Hashtable p_hash)
	{
		ArrayList teamTable = p_hash["experienceTableOfTeam"] as ArrayList;
		if (null != teamTable)
			m_maxLevel = teamTable.Count;
	}

	/// <summary>
	/// Reads the energy values an answer holds: currEnergy, maxEnergy, the energy a purchase gives
	/// (nextRecoverEnergy), its price in diamonds (nextEnergyPrice) and the purchases left today
	/// (canPurchaseEnergy).
	/// </summary>
	public virtual void syncEnergy(Hashtable p_energyMap)
	{
		m_currEnergy = Card.readInt(p_energyMap, "currEnergy", m_currEnergy);
		m_maxEnergy = Card.readInt(p_energyMap, "maxEnergy", m_maxEnergy);
		m_recoverEnergy = Card.readInt(p_energyMap, "nextRecoverEnergy", m_recoverEnergy);
		m_energyPrice = Card.readInt(p_energyMap, "nextEnergyPrice", m_energyPrice);
		m_canPurchaseEnergy = Card.readInt(p_energyMap, "canPurchaseEnergy", m_canPurchaseEnergy);
	}

	/// <summary>
	/// Asks the server for the user's energy, which recovers over time, and syncs it.
	/// </summary>
	public virtual void refreshEnergy()
	{
		Hashtable request = new Hashtable();
		request["userId"] = userId;
		ServiceLayer.getService().refreshEnergy(request, new ServiceCallback(onRefreshEnergy));
	}

	private void onRefreshEnergy(string p_string)
	{
		Hashtable json = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = json["jsonResponse"] as Hashtable;
		if (ServiceLayer.SERVER_SUCCESS == UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString()))
			syncEnergy(jsonResponse["response"] as Hashtable);
	}

	public virtual void setCurrEnergy(int p_energy)
	{
		m_currEnergy = p_energy;
	}

	public virtual void setMaxEnergy(int p_energy)
	{
		m_maxEnergy = p_energy;
	}

	/// <summary>
	/// Takes the boosts left (remainBoosts) from an answer.
	/// </summary>
	public virtual void parseBoosts(Hashtable p_hash)
	{
		m_boosts = Card.readInt(p_hash, "remainBoosts", m_boosts);
	}

	/// <summary>
	/// Takes the clock resets left (remainClocks) from an answer.
	/// </summary>
	public virtual void parseClockResets(Hashtable p_hash)
	{
		m_clockResets = Card.readInt(p_hash, "remainClocks", m_clockResets);
	}

	/// <summary>
	/// Holds experience won until sumExp, like the wallet's coins.
	/// </summary>
	public virtual void addExp(int p_exp)
	{
		m_addedExp += p_exp;
	}

	/// <summary>
	/// Moves the held experience into exp and raises the level while exp reaches the next level's
	/// total of the team experience table, up to the table's last level.
	/// </summary>
	public virtual void sumExp()
	{
		m_exp += m_addedExp;
		m_addedExp = 0;
		while (level < m_maxLevel && m_exp >= CardConstants.instance().getUserTotalExpToLevel(level + 1))
			m_teamVo.level = level + 1;
	}

	/// <summary>
	/// The team rating is the lineup's rating.
	/// </summary>
	public virtual void refreshRating()
	{
		m_teamVo.rating = m_deck.lineupRating;
	}

	/// <summary>
	/// Counts one more purchase of the store item.
	/// </summary>
	public virtual void incrementItemList(int p_itemId)
	{
		m_itemList[p_itemId] = getItemCount(p_itemId) + 1;
	}

	public virtual int getItemCount(int p_itemId)
	{
		return null == m_itemList[p_itemId] ? 0 : (int)m_itemList[p_itemId];
	}

	/// <summary>
	/// Removes from p_items (StoreItemVos) the items bought as often as their buyLimit allows.
	/// </summary>
	public virtual void filterItemRecord(Array p_items)
	{
		for (int i = p_items.length - 1; i >= 0; i--)
		{
			StoreItemVo item = p_items[i] as StoreItemVo;
			if (item.buyLimit > 0 && getItemCount(item.storeItemId) >= item.buyLimit)
				p_items.RemoveAt(i);
		}
	}

	/// <summary>
	/// True while an activity of the type (OperationEventType) is running.
	/// </summary>
	public virtual bool isInActivity(int p_type)
	{
		for (int i = 0; i < m_activityList.Count; i++)
		{
			OperationEventVo vo = m_activityList[i] as OperationEventVo;
			if (vo.type == p_type && vo.isRunning())
				return true;
		}
		return false;
	}

	/// <summary>
	/// True when the user has just been created, so a team is still to be made.
	/// </summary>
	public virtual bool isFirstLogin()
	{
		return m_isFirstLogin;
	}

	public virtual BaseTeamVo2 teamVo
	{
		get { return m_teamVo; }
	}

	public virtual Deck deck
	{
		get { return m_deck; }
	}

	/// <summary>
	/// The cards of the deck, without lineup and storage.
	/// </summary>
	public virtual Array deckCards
	{
		get { return m_deck.deck; }
	}

	public virtual Array lineup
	{
		get { return m_deck.lineup; }
	}

	public virtual Wallet wallet
	{
		get { return m_wallet; }
	}

	public virtual int level
	{
		get { return m_teamVo.level; }
	}

	public virtual int exp
	{
		get { return m_exp; }
	}

	public virtual int addedExp
	{
		get { return m_addedExp; }
	}

	/// <summary>
	/// The highest level, the length of the team experience table.
	/// </summary>
	public virtual int maxLevel
	{
		get { return m_maxLevel; }
	}

	public virtual int currEnergy
	{
		get { return m_currEnergy; }
		set { m_currEnergy = value; }
	}

	public virtual int maxEnergy
	{
		get { return m_maxEnergy; }
	}

	public virtual int recoverEnergy
	{
		get { return m_recoverEnergy; }
		set { m_recoverEnergy = value; }
	}

	public virtual int energyPrice
	{
		get { return m_energyPrice; }
		set { m_energyPrice = value; }
	}

	public virtual int canPurchaseEnergy
	{
		get { return m_canPurchaseEnergy; }
		set { m_canPurchaseEnergy = value; }
	}

	/// <summary>
	/// The energy a league match costs.
	/// </summary>
	public virtual int energySpend
	{
		get { return m_energySpend; }
	}

	public virtual int boosts
	{
		get { return m_boosts; }
		set { m_boosts = value; }
	}

	public virtual int clockResets
	{
		get { return m_clockResets; }
		set { m_clockResets = value; }
	}

	public virtual int storageCount
	{
		get { return m_storageCount; }
		set { m_storageCount = value; }
	}

	public virtual int maxStorage
	{
		get { return m_maxStorage; }
	}

	/// <summary>
	/// The user's one-time offers (OneTimeOfferVos).
	/// </summary>
	public virtual Array OTO
	{
		get { return m_OTO; }
	}

	/// <summary>
	/// The running operation events (OperationEventVos).
	/// </summary>
	public virtual ArrayList activityList
	{
		get { return m_activityList; }
		set { m_activityList = value; }
	}

	/// <summary>
	/// The league the user is playing, as the world map found it.
	/// </summary>
	public virtual BaseLeagueInfoVo currentLeague
	{
		get { return m_currentLeague; }
		set { m_currentLeague = value; }
	}

	/// <summary>
	/// The league of the next match, with its round and whether the user plays at home.
	/// </summary>
	public virtual BaseLeagueInfoVo currentLeagueInfo
	{
		get { return m_currentLeagueInfo; }
		set { m_currentLeagueInfo = value; }
	}

	/// <summary>
	/// When the next league game can be played.
	/// </summary>
	public virtual DateTime nextGame
	{
		get { return m_nextGame; }
		set { m_nextGame = value; }
	}

	public virtual Hashtable boxRewards
	{
		get { return m_boxRewards; }
		set { m_boxRewards = value; }
	}

	public virtual Hashtable welcomeRewards
	{
		get { return m_welcomeRewards; }
		set { m_welcomeRewards = value; }
	}

	/// <summary>
	/// Set once the first login has gone through team creation.
	/// </summary>
	public virtual bool createTeamWhenFirstLogin
	{
		get { return m_createTeamWhenFirstLogin; }
		set { m_createTeamWhenFirstLogin = value; }
	}
}
