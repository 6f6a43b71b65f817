using System;
using System.Collections;

/// <summary>
/// A store item of a one-time offer and the purchases of it left (limit), unless unlimited.
/// </summary>
[Serializable]
public class OtoAddedItemVo
{
	private int m_itemId;
	private int m_limit;
	private bool m_unlimited;

	public OtoAddedItemVo()
	{
	}

	public virtual void deserialize(Hashtable p_vo)
	{
		m_itemId = Card.readInt(p_vo, "itemId", m_itemId);
		m_limit = Card.readInt(p_vo, "limit", m_limit);
		if (null != p_vo["unlimited"])
			m_unlimited = Convert.ToBoolean(p_vo["unlimited"]);
	}

	public virtual int itemId
	{
		get { return m_itemId; }
	}

	public virtual int limit
	{
		get { return m_limit; }
		set { m_limit = value; }
	}

	public virtual bool unlimited
	{
		get { return m_unlimited; }
	}
}
