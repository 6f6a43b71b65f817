using System;
using System.Collections;

/// <summary>
/// An item of the store. currencyType: 1 coins, 2 real money, 3 diamonds. An item with
/// unlockLevel above the user's level is locked; unlockOptionId names the item that buys the
/// unlock. buyLimit is how many times a user may buy it (0 for no limit). oto is the one-time
/// offer the item is sold in, oneFree marks a buy-one-get-one item while its activity runs.
/// </summary>
[Serializable]
public class StoreItemVo
{
	private int m_storeItemId;
	private int m_cost;
	private int m_orgCost;
	private int m_currencyType;
	private int m_unlockLevel;
	private int m_unlockOptionId;
	private int m_buyLimit;
	private bool m_oneFree;
	private object m_oto;

	public StoreItemVo()
	{
	}

	public virtual void deserialize(Hashtable p_vo)
	{
		m_storeItemId = Card.readInt(p_vo, "storeItemId", m_storeItemId);
		m_cost = Card.readInt(p_vo, "cost", m_cost);
		m_orgCost = Card.readInt(p_vo, "orgCost", m_orgCost);
		m_currencyType = Card.readInt(p_vo, "currencyType", m_currencyType);
		m_unlockLevel = Card.readInt(p_vo, "unlockLevel", m_unlockLevel);
		m_unlockOptionId = Card.readInt(p_vo, "unlockOptionId", m_unlockOptionId);
		m_buyLimit = Card.readInt(p_vo, "buyLimit", m_buyLimit);
	}

	public virtual int storeItemId
	{
		get { return m_storeItemId; }
		set { m_storeItemId = value; }
	}

	public virtual int cost
	{
		get { return m_cost; }
	}

	/// <summary>
	/// The price before the one-time offer.
	/// </summary>
	public virtual int orgCost
	{
		get { return m_orgCost; }
	}

	public virtual int currencyType
	{
		get { return m_currencyType; }
	}

	public virtual int unlockLevel
	{
		get { return m_unlockLevel; }
	}

	public virtual int unlockOptionId
	{
		get { return m_unlockOptionId; }
	}

	public virtual int buyLimit
	{
		get { return m_buyLimit; }
	}

	public virtual bool oneFree
	{
		get { return m_oneFree; }
		set { m_oneFree = value; }
	}

	public virtual object oto
	{
		get { return m_oto; }
		set { m_oto = value; }
	}
}
