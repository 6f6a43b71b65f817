using System;
using System.Collections;

/// <summary>
/// A player's summed match stats of one kind (type 1 league, 2 PvP, 3 all matches); TYPES gives
/// the suffix of the labels each kind fills.
/// </summary>
[Serializable]
public class PlayerStatsVo
{
	[NonSerialized]
	public static string[] TYPES = new string[] { string.Empty, "League", "PVP", "Total" };

	private int m_type;
	private int m_games;
	private int m_pts;
	private int m_assist;
	private int m_oRebound;
	private int m_dRebound;
	private int m_steal;
	private int m_block;
	private int m_twopm;
	private int m_twopa;
	private int m_threepm;
	private int m_threepa;

	public PlayerStatsVo()
	{
	}

	/// <summary>
	/// Sets every count to 0; the type stays.
	/// </summary>
	public virtual void reset()
	{
		m_games = 0;
		m_pts = 0;
		m_assist = 0;
		m_oRebound = 0;
		m_dRebound = 0;
		m_steal = 0;
		m_block = 0;
		m_twopm = 0;
		m_twopa = 0;
		m_threepm = 0;
		m_threepa = 0;
	}

	/// <summary>
	/// Reads one entry of the player stats answer, named as the match reports name the counts.
	/// </summary>
	public virtual void deserialize(Hashtable p_vo)
	{
		m_type = Card.readInt(p_vo, "type", m_type);
		m_games = Card.readInt(p_vo, "games", 0);
		m_pts = Card.readInt(p_vo, "points", 0);
		m_assist = Card.readInt(p_vo, "assists", 0);
		m_oRebound = Card.readInt(p_vo, "offRebounds", 0);
		m_dRebound = Card.readInt(p_vo, "defRebounds", 0);
		m_steal = Card.readInt(p_vo, "steals", 0);
		m_block = Card.readInt(p_vo, "blocks", 0);
		m_twopm = Card.readInt(p_vo, "shoot2pSucceeded", 0);
		m_twopa = Card.readInt(p_vo, "shoot2pAttempted", 0);
		m_threepm = Card.readInt(p_vo, "shoot3pSucceeded", 0);
		m_threepa = Card.readInt(p_vo, "shoot3pAttempted", 0);
	}

	public virtual int type
	{
		get { return m_type; }
		set { m_type = value; }
	}

	public virtual int games
	{
		get { return m_games; }
		set { m_games = value; }
	}

	public virtual int pts
	{
		get { return m_pts; }
	}

	public virtual int assist
	{
		get { return m_assist; }
	}

	public virtual int oRebound
	{
		get { return m_oRebound; }
	}

	public virtual int dRebound
	{
		get { return m_dRebound; }
	}

	public virtual int steal
	{
		get { return m_steal; }
	}

	public virtual int block
	{
		get { return m_block; }
	}

	public virtual int twopm
	{
		get { return m_twopm; }
	}

	public virtual int twopa
	{
		get { return m_twopa; }
	}

	public virtual int threepm
	{
		get { return m_threepm; }
	}

	public virtual int threepa
	{
		get { return m_threepa; }
	}
}
