using System;
using System.Collections.Generic;

/// <summary>
/// One side of a match: the team data (vo), its five court players made from the lineup cards,
/// the score and box score, the offensive and defensive plays, how aggressive the computer plays
/// it (1 to 5), and the choice the human made at the last decision (activeChoice).
/// </summary>
[System.Serializable]
public class Team
{
	public const int PHASE_SETUP = 0;
	public const int PHASE_DECIDE = 1;
	public const int PHASE_ACTION = 2;

	/// <summary>
	/// Offensive spots of the plays in the order of the play list (pick and roll, isolation, fast
	/// break, post up), as pairs (feet out from the attacked basket, feet across) for PG, SG, SF,
	/// PF and C; further plays start over.
	/// </summary>
	[System.NonSerialized]
	private static double[][] FORMATIONS = new double[][]
	{
		new double[] { 24, 0, 19, -16, 19, 16, 9, -11, 6, 7 },
		new double[] { 25, 0, 21, -20, 21, 20, 14, -17, 8, 0 },
		new double[] { 26, 0, 22, -22, 22, 22, 30, -8, 32, 8 },
		new double[] { 23, -6, 20, 14, 12, -18, 6, 10, 5, -5 },
	};

	/// <summary>
	/// Feet a defender leaves between himself and his man, for the defensive plays in list order
	/// (man to man, the two zones that sag off, the full court press).
	/// </summary>
	[System.NonSerialized]
	private static double[] DEFENSE_GAPS = new double[] { 3.5, 6.0, 5.0, 2.5 };

	private Match m_match;
	private bool m_isHuman;
	private BaseTeamVo2 m_vo;
	private List<Player> m_players;
	private TeamStateMachine m_controller;
	private PlayerStatistics m_statistics;
	private ActiveChoice m_activeChoice;
	private int m_score;
	private int m_aggressiveness;
	private string m_offensivePlayName;
	private string m_defensivePlayName;
	private int m_offenseFormation;
	private int m_defenseFormation;
	private Player m_receiver;

	/// <summary>Last player to complete a pass this possession; credited with the assist.</summary>
	public Player lastPasser;
	/// <summary>The player who goes after a loose ball; null when none is.</summary>
	public Player chaser;
	/// <summary>Set when the team wins the ball back in play, until its first decision.</summary>
	public bool fastBreak;
	/// <summary>Set when the team held the ball at its last decision.</summary>
	public bool held;
	// the possession in progress (TeamAttack)
	public int phase;
	public double phaseTicks;
	public double decisionDelay;

	public Team(Match p_match, bool p_isHuman)
	{
		m_match = p_match;
		m_isHuman = p_isHuman;
		m_players = new List<Player>();
		m_controller = new TeamStateMachine(this);
		m_statistics = new PlayerStatistics();
		m_activeChoice = new ActiveChoice();
		m_activeChoice.used = true;
		m_aggressiveness = 3;
		m_offensivePlayName = string.Empty;
		m_defensivePlayName = string.Empty;
	}

	/// <summary>
	/// Takes the team data and makes a court player of each of the first five cards, ordered by
	/// court position. Null data leaves the team without players.
	/// </summary>
	public virtual void setup(BaseTeamVo2 p_vo, UnityScript.Lang.Array p_cards)
	{
		m_controller.changeState(null);
		m_vo = p_vo;
		m_players.Clear();
		if (null != p_cards)
		{
			for (int i = 0; i < p_cards.length && m_players.Count < 5; i++)
			{
				PlayerCard card = p_cards[i] as PlayerCard;
				if (null != card)
				{
					// Card positions 1 (PG) to 5 (C) become court positions 0 to 4.
					PlayerVo vo = new PlayerVo(card);
					int position = vo.teamPosition >= 1 && vo.teamPosition <= 5 ? vo.teamPosition - 1 : m_players.Count;
					m_players.Add(new Player(this, vo, position));
				}
			}
			// PG first to C last, so a court position is also an index (PlayerPositions).
			m_players.Sort(delegate(Player a, Player b) { return a.position.CompareTo(b.position); });
		}
		updatePlay();
	}

	public virtual Match match
	{
		get { return m_match; }
	}

	public virtual bool isHuman
	{
		get { return m_isHuman; }
	}

	public virtual BaseTeamVo2 vo
	{
		get { return m_vo; }
	}

	public virtual List<Player> courtPlayers
	{
		get { return m_players; }
	}

	public virtual TeamStateMachine controller
	{
		get { return m_controller; }
	}

	public virtual PlayerStatistics statistics
	{
		get { return m_statistics; }
	}

	public virtual ActiveChoice activeChoice
	{
		get { return m_activeChoice; }
	}

	public virtual int score
	{
		get { return m_score; }
		set { m_score = value; }
	}

	/// <summary>
	/// 1 careful to 5 bold; the footer slider sets it for the human team.
	/// </summary>
	public virtual int aggressiveness
	{
		get { return m_aggressiveness; }
		set { m_aggressiveness = value < 1 ? 1 : (value > 5 ? 5 : value); }
	}

	public virtual string offensivePlayName
	{
		get { return m_offensivePlayName; }
		set { m_offensivePlayName = value; }
	}

	public virtual string defensivePlayName
	{
		get { return m_defensivePlayName; }
		set { m_defensivePlayName = value; }
	}

	/// <summary>
	/// The player a pass tag was last pressed on.
	/// </summary>
	public virtual Player receiver
	{
		get { return m_receiver; }
		set { m_receiver = value; }
	}

	public virtual Team opponent
	{
		get { return m_match.humanTeam == this ? m_match.aiTeam : m_match.humanTeam; }
	}

	public virtual bool isHome
	{
		get { return m_match.homeTeam == this; }
	}

	public virtual bool onOffense()
	{
		return m_controller.state == TeamAttack.instance();
	}

	/// <summary>
	/// The play in use: the offensive one while attacking, else the defensive one.
	/// </summary>
	public virtual string currentPlay()
	{
		string name = onOffense() ? m_offensivePlayName : m_defensivePlayName;
		return null == name ? "null" : name;
	}

	/// <summary>
	/// Looks up the plays named by the team data's tactic ids and takes their names and
	/// formations; an unknown id keeps the first play of the list.
	/// </summary>
	public virtual void updatePlay()
	{
		if (null == m_vo)
		{
			return;
		}
		UnityScript.Lang.Array offense = GameSettings.instance().getOffensivePlays();
		UnityScript.Lang.Array defense = GameSettings.instance().getDefensivePlays();
		m_offenseFormation = findPlay(offense, m_vo.tacticOffenseId);
		m_defenseFormation = findPlay(defense, m_vo.tacticDefenseId);
		if (m_offenseFormation >= 0)
		{
			m_offensivePlayName = (offense[m_offenseFormation] as Play).name;
		}
		if (m_defenseFormation >= 0)
		{
			m_defensivePlayName = (defense[m_defenseFormation] as Play).name;
		}
	}

	private static int findPlay(UnityScript.Lang.Array p_plays, int p_id)
	{
		if (null == p_plays || 0 == p_plays.length)
		{
			return -1;
		}
		for (int i = 0; i < p_plays.length; i++)
		{
			Play play = p_plays[i] as Play;
			if (null != play && play.id == p_id)
			{
				return i;
			}
		}
		return 0;
	}

	public virtual void resetStats(int p_score)
	{
		m_score = p_score;
		m_statistics.reset();
		for (int i = 0; i < m_players.Count; i++)
		{
			m_players[i].statistics.reset();
		}
		lastPasser = null;
		chaser = null;
		held = false;
		fastBreak = false;
	}

	public virtual void update(double p_alpha)
	{
		m_controller.update(p_alpha);
		chaser = null;
		Ball ball = m_match.ball;
		if (ball.isLoose() && (onOffense() || m_controller.state == TeamDefend.instance()))
		{
			chaser = nearestTo(ball.position2D);
		}
		for (int i = 0; i < m_players.Count; i++)
		{
			m_players[i].update(p_alpha);
		}
	}

	public virtual void setPlayersState(PlayerState p_state)
	{
		for (int i = 0; i < m_players.Count; i++)
		{
			m_players[i].controller.changeState(p_state);
		}
	}

	/// <summary>
	/// Starts a new lead-up to a decision, which opens p_delay ticks on at the earliest.
	/// </summary>
	public virtual void newPhase(double p_delay)
	{
		phase = PHASE_SETUP;
		phaseTicks = 0;
		decisionDelay = p_delay;
	}

	public virtual void hold()
	{
		held = true;
		newPhase(45);
	}

	/// <summary>
	/// The nearest visible court player, or null with none.
	/// </summary>
	public virtual Player nearestTo(Vector2D p_point)
	{
		Player best = null;
		double bestDist = double.MaxValue;
		for (int i = 0; i < m_players.Count; i++)
		{
			Player p = m_players[i];
			if (!p.visible)
			{
				continue;
			}
			double d = p.position2D.distanceSquaredTo(p_point);
			if (d < bestDist)
			{
				bestDist = d;
				best = p;
			}
		}
		return best;
	}

	/// <summary>
	/// The opponent in the same court position (else in the same lineup slot): the man p_player
	/// guards, and who guards him.
	/// </summary>
	public virtual Player getMan(Player p_player)
	{
		List<Player> others = opponent.courtPlayers;
		for (int i = 0; i < others.Count; i++)
		{
			if (others[i].position == p_player.position)
			{
				return others[i].visible ? others[i] : null;
			}
		}
		int index = m_players.IndexOf(p_player);
		if (index < 0 || index >= others.Count || !others[index].visible)
		{
			return null;
		}
		return others[index];
	}

	/// <summary>
	/// 1 when the team attacks the basket at +x, -1 for -x; the teams change ends after each
	/// period.
	/// </summary>
	public virtual int attackDirection()
	{
		int dir = isHome ? 1 : -1;
		return m_match.period % 2 == 1 ? dir : -dir;
	}

	public virtual void getOffenseSlot(Player p_player, Vector2D p_out)
	{
		int dir = attackDirection();
		double[] formation = FORMATIONS[Math.Max(0, m_offenseFormation) % FORMATIONS.Length];
		int index = p_player.position % 5;
		double along = formation[index * 2];
		double across = formation[index * 2 + 1];
		p_out.set(dir * (Match.BASKET_X - along), across * dir);
	}

	public virtual void getDefenseSlot(Player p_player, Vector2D p_out)
	{
		double basketX = -attackDirection() * Match.BASKET_X;
		Player man = getMan(p_player);
		if (null == man)
		{
			p_out.set(basketX * 0.8, 0);
			return;
		}
		double gap = DEFENSE_GAPS[Math.Max(0, m_defenseFormation) % DEFENSE_GAPS.Length];
		if (man.hasBall())
		{
			gap *= 0.8;
		}
		double dx = basketX - man.position2D.x;
		double dy = -man.position2D.y;
		double dist = Math.Sqrt(dx * dx + dy * dy);
		if (dist < 0.001)
		{
			p_out.copy(man.position2D);
			return;
		}
		gap = Math.Min(gap, dist * 0.5);
		p_out.set(man.position2D.x + dx / dist * gap, man.position2D.y + dy / dist * gap);
	}

	/// <summary>
	/// A spot in front of the team's bench, past the sideline; the drill shooter goes where the
	/// drill sends him.
	/// </summary>
	public virtual void getIdleSlot(Player p_player, Vector2D p_out)
	{
		if (m_match.drillShooter == p_player)
		{
			p_out.copy(m_match.drillTarget);
			return;
		}
		int side = isHome ? -1 : 1;
		int index = Math.Max(0, m_players.IndexOf(p_player));
		p_out.set(side * (4 + index * 3.5), -Match.COURT_HALF_WIDTH - 3);
	}
}
