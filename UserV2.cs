using System;
using System.Collections;

/// <summary>
/// The user as the game holds it (Game.user): the User data plus what the second version of the
/// login answer adds: VIP level, honor, fans, blessings (wish), keys, renamings, the tutorial
/// progress (fte), the assistant and the PvP state (group, opponents, revenge match).
/// </summary>
[Serializable]
public class UserV2 : User
{
	private int m_vipLv;
	private int m_honor;
	private int m_pvpGroup;
	private Fans m_fans;
	private int m_wish;
	private int m_goldKey;
	private int m_silverKey;
	private int m_renaming;
	private string m_fte;
	private int m_revision;
	private Assistant m_assistant;
	private MyGroup m_myGroup;
	private Hashtable m_personalInfo;
	private Hashtable m_lvlUpRewards;
	private BaseTeamVo2 m_nextOpponent;
	private bool m_isPvpOpponent;
	private string m_revengeMatchId;
	private string m_startMatchState;

	public UserV2()
	{
		m_fans = new Fans();
		m_fte = string.Empty;
		m_assistant = new Assistant();
		m_nextOpponent = new BaseTeamVo2();
	}

	public override void assignVo(Hashtable p_vo)
	{
		base.assignVo(p_vo);
		m_vipLv = Card.readInt(p_vo, "vipLv", 0);
		m_honor = Card.readInt(p_vo, "honor", 0);
		m_pvpGroup = Card.readInt(p_vo, "pvpGroup", 0);
		m_fans = new Fans();
		if (null != p_vo["fans"])
			m_fans.assignVo(p_vo["fans"] as Hashtable);
		m_wish = Card.readInt(p_vo, "wish", 0);
		m_goldKey = Card.readInt(p_vo, "goldKey", 0);
		m_silverKey = Card.readInt(p_vo, "silverKey", 0);
		m_renaming = Card.readInt(p_vo, "renaming", 0);
		m_fte = null != p_vo["fte"] ? p_vo["fte"].ToString() : string.Empty;
		m_revision = Card.readInt(p_vo, "revision", 0);
	}

	/// <summary>
	/// The big PvP group (1 to 4) of pvpGroup; each holds three of the twelve groups.
	/// </summary>
	public virtual int getPvpGroup()
	{
		return (m_pvpGroup - 1) / 3 + 1;
	}

	/// <summary>
	/// The place of pvpGroup within its big group, 1 to 3 (shown as III, II, I).
	/// </summary>
	public virtual int getPvpGroupLvl()
	{
		return (m_pvpGroup - 1) % 3 + 1;
	}

	/// <summary>
	/// Marks whether nextOpponent is met in PvP (true) or in a league (false).
	/// </summary>
	public virtual void usePvpOpponent(bool p_pvp)
	{
		m_isPvpOpponent = p_pvp;
	}

	public virtual bool isPvpOpponent
	{
		get { return m_isPvpOpponent; }
	}

	/// <summary>
	/// The team of the user's next match, from the league or PvP answer.
	/// </summary>
	public virtual BaseTeamVo2 nextOpponent
	{
		get { return m_nextOpponent; }
		set { m_nextOpponent = value; }
	}

	/// <summary>
	/// The PvP match being revenged, or null.
	/// </summary>
	public virtual string revengeMatchId
	{
		get { return m_revengeMatchId; }
		set { m_revengeMatchId = value; }
	}

	public virtual int vipLv
	{
		get { return m_vipLv; }
	}

	public virtual int honor
	{
		get { return m_honor; }
		set { m_honor = value; }
	}

	/// <summary>
	/// The PvP group, 1 to 12, or 0 before the user joins PvP.
	/// </summary>
	public virtual int pvpGroup
	{
		get { return m_pvpGroup; }
		set { m_pvpGroup = value; }
	}

	public virtual Fans fans
	{
		get { return m_fans; }
	}

	/// <summary>
	/// Blessings: each doubles the experience of one training or helps one evolution.
	/// </summary>
	public virtual int wish
	{
		get { return m_wish; }
		set { m_wish = value; }
	}

	public virtual int goldKey
	{
		get { return m_goldKey; }
		set { m_goldKey = value; }
	}

	public virtual int silverKey
	{
		get { return m_silverKey; }
		set { m_silverKey = value; }
	}

	/// <summary>
	/// Team renamings the user may still make for free.
	/// </summary>
	public virtual int renaming
	{
		get { return m_renaming; }
	}

	/// <summary>
	/// The ids of the tutorial steps done.
	/// </summary>
	public virtual string fte
	{
		get { return m_fte; }
	}

	/// <summary>
	/// The data revision the server gave at login; sent back with each promotion request.
	/// </summary>
	public virtual int revision
	{
		get { return m_revision; }
	}

	public virtual Assistant assistant
	{
		get { return m_assistant; }
	}

	public virtual MyGroup myGroup
	{
		get { return m_myGroup; }
		set { m_myGroup = value; }
	}

	/// <summary>
	/// The personal info answer of the player being looked at (playerInfoVo).
	/// </summary>
	public virtual Hashtable personalInfo
	{
		get { return m_personalInfo; }
		set { m_personalInfo = value; }
	}

	public virtual Hashtable lvlUpRewards
	{
		get { return m_lvlUpRewards; }
		set { m_lvlUpRewards = value; }
	}

	/// <summary>
	/// The state to go back to once a match is over.
	/// </summary>
	public virtual string startMatchState
	{
		get { return m_startMatchState; }
		set { m_startMatchState = value; }
	}
}
