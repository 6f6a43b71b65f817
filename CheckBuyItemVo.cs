using System;
using System.Collections;

/// <summary>
/// The server's answer on whether an item may be bought: status as in CheckBuyItemStatus (1 can
/// buy), info the reason as in CheckBuyItemInfo.
/// </summary>
[Serializable]
public class CheckBuyItemVo
{
	private int m_status;
	private int m_info;

	public CheckBuyItemVo()
	{
	}

	public virtual void deserialize(Hashtable p_vo)
	{
		m_status = Card.readInt(p_vo, "status", m_status);
		m_info = Card.readInt(p_vo, "info", m_info);
	}

	public virtual int status
	{
		get { return m_status; }
	}

	public virtual int info
	{
		get { return m_info; }
	}
}
