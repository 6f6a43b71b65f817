using System;
using System.Collections;

/// <summary>
/// The user's coins (igc) and diamonds. Coins won are first held in addedIGC, so a screen can count
/// up from the old balance; sumIGC moves them into igc. Diamonds change at once.
/// </summary>
[Serializable]
public class Wallet
{
	private int m_igc;
	private int m_addedIGC;
	private int m_diamond;
	private int m_maxCoins;

	public Wallet()
	{
	}

	/// <summary>
	/// Reads coin, diamond and maxCoins from the login answer.
	/// </summary>
	public virtual void assignVo(Hashtable p_vo)
	{
		m_igc = Card.readInt(p_vo, "coin", m_igc);
		m_diamond = Card.readInt(p_vo, "diamond", m_diamond);
		m_maxCoins = Card.readInt(p_vo, "maxCoins", m_maxCoins);
		m_addedIGC = 0;
	}

	/// <summary>
	/// Holds p_amount (negative to pay) until sumIGC.
	/// </summary>
	public virtual void addIGC(int p_amount)
	{
		m_addedIGC += p_amount;
	}

	public virtual void sumIGC()
	{
		m_igc += m_addedIGC;
		m_addedIGC = 0;
	}

	public virtual void addDiamond(int p_amount)
	{
		m_diamond += p_amount;
	}

	public virtual int igc
	{
		get { return m_igc; }
	}

	public virtual int addedIGC
	{
		get { return m_addedIGC; }
	}

	public virtual int diamond
	{
		get { return m_diamond; }
		set { m_diamond = value; }
	}

	/// <summary>
	/// The most coins the wallet may hold.
	/// </summary>
	public virtual int maxCoins
	{
		get { return m_maxCoins; }
	}
}
