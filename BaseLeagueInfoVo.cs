using System;
using System.Collections;

/// <summary>
/// A league as the server sends it (leagueInfoVo). leagueStatus follows LeagueStatus (1 locked to
/// 4 being played), leagueType is LEAGUE_SEASON or LEAGUE_PLAYOFF; homeMatch and leagueRound
/// describe the league's next match.
/// </summary>
[Serializable]
public class BaseLeagueInfoVo
{
	public const int LEAGUE_SEASON = 1;
	public const int LEAGUE_PLAYOFF = 2;

	/// <summary>
	/// The team rating each league asks for, by league id.
	/// </summary>
	[NonSerialized]
	public static int[] LEAGUERATING = new int[] { 0, 40, 45, 50, 55, 60, 65, 70, 74, 78, 82, 86, 90 };

	private int m_leagueId;
	private int m_leagueLevel;
	private string m_leagueName;
	private int m_leagueStatus;
	private int m_leagueType;
	private int m_bestPassRecord;
	private bool m_homeMatch;
	private int m_leagueRound;

	public BaseLeagueInfoVo()
	{
		m_leagueName = string.Empty;
	}

	public virtual void assignVo(Hashtable p_vo)
	{
		m_leagueId = Card.readInt(p_vo, "leagueId", m_leagueId);
		m_leagueLevel = Card.readInt(p_vo, "leagueLevel", m_leagueLevel);
		if (null != p_vo["leagueName"])
			m_leagueName = p_vo["leagueName"].ToString();
		m_leagueStatus = Card.readInt(p_vo, "leagueStatus", m_leagueStatus);
		m_leagueType = Card.readInt(p_vo, "leagueType", m_leagueType);
		m_bestPassRecord = Card.readInt(p_vo, "bestPassRecord", m_bestPassRecord);
		if (null != p_vo["homeMatch"])
			m_homeMatch = Convert.ToBoolean(p_vo["homeMatch"]);
		m_leagueRound = Card.readInt(p_vo, "leagueRound", m_leagueRound);
	}

	public virtual int leagueId
	{
		get { return m_leagueId; }
	}

	public virtual int leagueLevel
	{
		get { return m_leagueLevel; }
	}

	public virtual string leagueName
	{
		get { return m_leagueName; }
	}

	public virtual int leagueStatus
	{
		get { return m_leagueStatus; }
	}

	public virtual int leagueType
	{
		get { return m_leagueType; }
	}

	/// <summary>
	/// The best round the user reached in this league.
	/// </summary>
	public virtual int bestPassRecord
	{
		get { return m_bestPassRecord; }
	}

	public virtual bool homeMatch
	{
		get { return m_homeMatch; }
	}

	public virtual int leagueRound
	{
		get { return m_leagueRound; }
	}
}
