using System;
using System.Collections;
using Array = UnityScript.Lang.Array;

/// <summary>
/// A team with its owner and its players: an opponent, or a team of the match. players holds
/// PlayerCards made from the "players" card hashtables.
/// </summary>
[Serializable]
public class BaseTeamVo2 : BaseTeamVo
{
	private string m_userId;
	private Array m_players;

	public BaseTeamVo2()
	{
		m_players = new Array();
	}

	public override void assignVo(Hashtable p_vo)
	{
		base.assignVo(p_vo);
		if (null != p_vo["userId"])
			m_userId = p_vo["userId"].ToString();
		ArrayList players = p_vo["players"] as ArrayList;
		if (null != players)
		{
			m_players = new Array();
			for (int i = 0; i < players.Count; i++)
			{
				PlayerCard card = new PlayerCard();
				card.assignVo(players[i] as Hashtable);
				m_players.push(card);
			}
		}
	}

	public virtual string userId
	{
		get { return m_userId; }
		set { m_userId = value; }
	}

	public virtual Array players
	{
		get { return m_players; }
		set { m_players = value; }
	}
}
