using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match model: the human and the computer team, the ball, the game clock and periods, the
/// decision window (time bar) with its boosts, the match flow (MatchStateMachine), and the flags
/// and data the screens around a match share (PVP, tournament, difficulty, training drill, the
/// server's end-of-match data). Game makes one at start and re-initialises it for every match.
/// </summary>
[System.Serializable]
public class Match : ScriptableObject
{
	// court, in feet from the centre; x runs along the court
	public const double COURT_HALF_LENGTH = 47;
	public const double COURT_HALF_WIDTH = 25;
	public const double BASKET_X = 41.75;
	public const double THREE_POINT_RADIUS = 23.75;

	public const int TRAINING_NONE = 0;
	public const int TRAINING_2PSHOOT = 1;
	public const int TRAINING_3PSHOOT = 2;
	public const int TRAINING_DRIVE = 3;

	/// <summary>Real milliseconds a decision stays open.</summary>
	[System.NonSerialized]
	public static double DECISION_MS = 4000;
	/// <summary>Real milliseconds the tags stay up after the user acted.</summary>
	[System.NonSerialized]
	public static double INACTIVITY_MS = 300;
	[System.NonSerialized]
	public static int MAX_BOOSTS_PER_DECISION = 3;
	/// <summary>Possessions a swipe move rests once used.</summary>
	[System.NonSerialized]
	public static int SKILL_COOLDOWN = 3;
	[System.NonSerialized]
	public static int DRILL_BALLS = 10;
	/// <summary>Ticks from the whistle to the tip-off.</summary>
	[System.NonSerialized]
	public static double TIP_OFF_TICKS = 60;

	private Game m_game;
	private MatchStateMachine m_stateMachine;
	private Team m_humanTeam;
	private Team m_aiTeam;
	private bool m_humanIsHome;
	private Ball m_ball;
	private Clock m_gameClock;
	private TimeBar m_timeBar;
	private int m_period;
	private bool m_inGame;
	private bool m_screenShown;

	private Boo.Lang.ICallable m_halftimeCallback;
	private Boo.Lang.ICallable m_gameOverCallback;
	private Boo.Lang.ICallable m_overtimeCallback;

	private bool m_isPvp;
	private bool m_isTournament;
	private bool m_isPControl;
	private MatchDifficult m_difficult;
	private Hashtable m_endMatchVo;
	private Hashtable m_leagueInfoVo;
	private int m_mvpUserCardId;

	private bool m_decisionOpen;
	private Team m_decisionOffense;
	private int m_boostNum;
	private double m_boostPercentage;
	private int m_boostsThisDecision;
	private bool m_inactivityRunning;
	private double m_inactivityMS;
	private Hashtable m_cooldowns;

	private System.Collections.Generic.List<ActionFeedbackModel> m_feedbacks;
	private System.Collections.Generic.List<ActionFeedbackModel> m_newFeedbacks;

	private int m_trainingType;
	private System.Collections.Generic.List<DrillCircle> m_circles;
	private Player m_drillShooter;
	private Vector2D m_drillTarget;
	private Vector2D m_drillHome;
	private DrillCircle m_drillCircle;
	private bool m_drillShooting;
	private bool m_drillMade;
	private int m_drillBalls;
	private double m_drillBonus;

	public Match()
	{
	}

	/// <summary>
	/// Makes the parts that live as long as the game; the machine starts idle.
	/// </summary>
	public virtual void construct(Game p_game)
	{
		m_game = p_game;
		m_ball = new Ball(this);
		m_humanTeam = new Team(this, true);
		m_aiTeam = new Team(this, false);
		m_humanIsHome = true;
		m_gameClock = new Clock();
		m_timeBar = new TimeBar(DECISION_MS);
		m_period = 1;
		m_difficult = MatchDifficult.Normal;
		m_cooldowns = new Hashtable();
		m_feedbacks = new System.Collections.Generic.List<ActionFeedbackModel>();
		m_newFeedbacks = new System.Collections.Generic.List<ActionFeedbackModel>();
		m_circles = new System.Collections.Generic.List<DrillCircle>();
		m_drillTarget = new Vector2D();
		m_drillHome = new Vector2D();
		m_stateMachine = new MatchStateMachine(this);
	}

	/// <summary>
	/// Builds both teams from the user's current data: the human team from the team and lineup,
	/// the computer team from the next opponent. A league match is at home when the league says
	/// so; PVP and drills are always at home.
	/// </summary>
	public virtual void init()
	{
		UserV2 user = m_game.user;
		m_decisionOpen = false;
		m_inactivityRunning = false;
		m_timeBar.fill();
		m_feedbacks.Clear();
		m_newFeedbacks.Clear();
		m_ball.rest(Vector2D.ZERO);
		if (null == user)
		{
			return;
		}
		m_humanIsHome = m_isPvp || null == user.currentLeagueInfo || user.currentLeagueInfo.homeMatch;
		m_humanTeam.setup(user.teamVo, user.lineup);
		BaseTeamVo2 opponent = user.nextOpponent;
		m_aiTeam.setup(opponent, null == opponent ? null : opponent.players);
		m_stateMachine.changeState(Initialize.instance());
	}

	/// <summary>
	/// Leaves play: both teams stand in front of their benches and the clock is stopped.
	/// </summary>
	public virtual void beginIdle()
	{
		m_inGame = false;
		m_trainingType = TRAINING_NONE;
		m_drillShooter = null;
		m_stateMachine.changeState(Initialize.instance());
	}

	/// <summary>
	/// Puts every player where he is heading at once, without walking there.
	/// </summary>
	public virtual void instantMove()
	{
		placeTeam(m_humanTeam);
		placeTeam(m_aiTeam);
	}

	private void placeTeam(Team p_team)
	{
		List<Player> players = p_team.courtPlayers;
		for (int i = 0; i < players.Count; i++)
		{
			Player p = players[i];
			p.controller.update(0);
			p.placeAt(p.target);
		}
	}

	public virtual void beginMatch()
	{
		beginMatch(0, 0, 1);
	}

	/// <summary>
	/// Starts a match at the given score and period (1 and 2 are the halves, 3 on overtime).
	/// </summary>
	public virtual void beginMatch(int p_home, int p_away, int p_period)
	{
		m_trainingType = TRAINING_NONE;
		m_drillShooter = null;
		m_circles.Clear();
		homeTeam.resetStats(p_home);
		awayTeam.resetStats(p_away);
		showAllPlayers();
		m_period = p_period < 1 ? 1 : p_period;
		setPeriodClock();
		m_endMatchVo = null;
		m_mvpUserCardId = 0;
		m_screenShown = false;
		m_inGame = true;
		m_stateMachine.handleMessage(new GameMessage(MatchMessage.MATCH_BEGIN));
	}

	/// <summary>
	/// Starts a shooting drill of the given type for the human team: one shooter, circles to shoot
	/// from, DRILL_BALLS balls.
	/// </summary>
	public virtual void beginTraining(int p_type)
	{
		m_trainingType = p_type;
		m_inGame = false;
		m_humanIsHome = true;
		m_period = 1;
		m_humanTeam.resetStats(0);
		m_aiTeam.resetStats(0);
		for (int i = 0; i < m_aiTeam.courtPlayers.Count; i++)
		{
			m_aiTeam.courtPlayers[i].visible = false;
		}
		m_drillShooter = m_humanTeam.courtPlayers.Count > 0 ? m_humanTeam.courtPlayers[0] : null;
		m_drillBalls = DRILL_BALLS;
		m_drillBonus = 0;
		m_drillCircle = null;
		m_drillShooting = false;
		m_drillHome.set(BASKET_X - 22, 0);
		m_drillTarget.copy(m_drillHome);
		m_circles.Clear();
		double radius = TRAINING_3PSHOOT == p_type ? 24 : (TRAINING_DRIVE == p_type ? 22 : 15);
		int count = TRAINING_DRIVE == p_type ? 3 : 5;
		for (int i = 0; i < count; i++)
		{
			double angle = (-70 + 140.0 * i / (count - 1)) * Math.PI / 180.0;
			m_circles.Add(new DrillCircle(this, new Vector2D((float)(BASKET_X - Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius))));
		}
		m_stateMachine.handleMessage(new GameMessage(MatchMessage.TRAINING_SIDELINE));
	}

	private void showAllPlayers()
	{
		for (int i = 0; i < m_aiTeam.courtPlayers.Count; i++)
		{
			m_aiTeam.courtPlayers[i].visible = true;
		}
		for (int i = 0; i < m_humanTeam.courtPlayers.Count; i++)
		{
			m_humanTeam.courtPlayers[i].visible = true;
		}
	}

	/// <summary>
	/// One simulation step: p_alpha ticks of play (one tick is 32 ms at normal speed), p_ms of game
	/// clock time (slowed down like the play during a decision) and p_realMS of real time.
	/// </summary>
	public virtual void update(double p_alpha, double p_ms, double p_realMS)
	{
		if (null == m_stateMachine)
		{
			return;
		}
		m_gameClock.update(p_ms);
		m_stateMachine.update(p_alpha);
		m_humanTeam.update(p_alpha);
		m_aiTeam.update(p_alpha);
		m_ball.update(p_alpha);
		for (int i = m_feedbacks.Count - 1; i >= 0; i--)
		{
			if (i < m_feedbacks.Count)
			{
				m_feedbacks[i].update(p_alpha);
			}
		}
		if (m_decisionOpen)
		{
			for (int i = 0; i < m_humanTeam.courtPlayers.Count; i++)
			{
				m_humanTeam.courtPlayers[i].refreshButtonRates();
			}
			if (m_timeBar.fillPercent() >= 1f)
			{
				ResultResolver.instance().resolveTimeout(this);
			}
		}
		if (m_inactivityRunning)
		{
			m_inactivityMS += p_realMS;
			if (m_inactivityMS >= INACTIVITY_MS)
			{
				m_inactivityRunning = false;
				hideHumanButtons();
				m_timeBar.fill();
			}
		}
	}

	// ---- flow ----

	public virtual void registerHalftimeCallback(Boo.Lang.ICallable p_callback)
	{
		m_halftimeCallback = p_callback;
	}

	public virtual void registerGameOverCallback(Boo.Lang.ICallable p_callback)
	{
		m_gameOverCallback = p_callback;
	}

	public virtual void registerOvertimeCallback(Boo.Lang.ICallable p_callback)
	{
		m_overtimeCallback = p_callback;
	}

	/// <summary>
	/// Halftime, or the break before an overtime: tells the game to show its window.
	/// </summary>
	public virtual void onBreak()
	{
		m_screenShown = true;
		Boo.Lang.ICallable callback = 1 == m_period ? m_halftimeCallback : m_overtimeCallback;
		if (null != callback)
		{
			callback.Call(new object[0]);
		}
	}

	public virtual void onGameOver()
	{
		m_inGame = false;
		m_screenShown = true;
		if (null != m_gameOverCallback)
		{
			m_gameOverCallback.Call(new object[0]);
		}
	}

	/// <summary>
	/// The half-time or overtime window was closed: the next period starts.
	/// </summary>
	public virtual void resumeMatch()
	{
		m_stateMachine.handleMessage(new GameMessage(MatchMessage.RESUME));
	}

	/// <summary>
	/// The window over the match is gone, so the next tip-off may go ahead.
	/// </summary>
	public virtual void matchScreenExited()
	{
		m_screenShown = false;
	}

	public virtual bool screenShown
	{
		get { return m_screenShown; }
	}

	public virtual void nextPeriod()
	{
		m_period++;
		setPeriodClock();
	}

	/// <summary>
	/// A half lasts one real minute for twelve game minutes; an overtime 25 seconds for five.
	/// </summary>
	private void setPeriodClock()
	{
		if (m_period <= 2)
		{
			m_gameClock.setTime(1, 0, 12, 0);
		}
		else
		{
			m_gameClock.setTime(0, 25, 5, 0);
		}
	}

	public virtual bool isTied()
	{
		return m_humanTeam.score == m_aiTeam.score;
	}

	/// <summary>
	/// True while a period is being played.
	/// </summary>
	public virtual bool isInPlay()
	{
		MatchState state = m_stateMachine.state;
		return state == FirstPeriod.instance() || state == SecondPeriod.instance();
	}

	/// <summary>
	/// True from the start of a match until it is over.
	/// </summary>
	public virtual bool isInGame()
	{
		return m_inGame;
	}

	/// <summary>
	/// Both teams stand still on their halves, the ball at centre court, for the tip-off.
	/// </summary>
	public virtual void setupTipOff()
	{
		cancelDecision();
		lineUpForTip(m_humanTeam);
		lineUpForTip(m_aiTeam);
		m_ball.rest(Vector2D.ZERO);
	}

	private void lineUpForTip(Team p_team)
	{
		p_team.controller.changeState(null);
		int dir = p_team.attackDirection();
		List<Player> players = p_team.courtPlayers;
		for (int i = 0; i < players.Count; i++)
		{
			players[i].controller.changeState(null);
			// The centre jumps at the circle, the others spread on their own half.
			int pos = players[i].position;
			double x = 4 == pos ? -dir * 2 : -dir * (8 + pos * 2);
			double y = 4 == pos ? 0 : (pos - 1.5) * 9;
			players[i].placeAt(new Vector2D((float)x, (float)y));
		}
	}

	/// <summary>
	/// The jump ball: the centre with the better rebound rating (plus luck) wins it for the first
	/// player of his lineup.
	/// </summary>
	public virtual void tipOff()
	{
		Team winner = jumpStrength(m_humanTeam) >= jumpStrength(m_aiTeam) ? m_humanTeam : m_aiTeam;
		if (0 == winner.courtPlayers.Count)
		{
			winner = winner.opponent;
		}
		if (0 == winner.courtPlayers.Count)
		{
			return;
		}
		m_ball.give(winner.courtPlayers[0]);
		changePossession(winner);
	}

	private double jumpStrength(Team p_team)
	{
		List<Player> players = p_team.courtPlayers;
		if (0 == players.Count)
		{
			return -1;
		}
		Player jumper = players[players.Count - 1];
		for (int i = 0; i < players.Count; i++)
		{
			if (4 == players[i].position)
			{
				jumper = players[i];
			}
		}
		return jumper.rebound + UnityEngine.Random.value * 40;
	}

	/// <summary>
	/// Every player in front of his bench; used while no period is being played.
	/// </summary>
	public virtual void huddleTeams()
	{
		m_humanTeam.controller.changeState(TeamHuddle.instance());
		m_aiTeam.controller.changeState(TeamHuddle.instance());
	}

	// ---- possession ----

	public virtual void changePossession(Team p_offense)
	{
		cancelDecision();
		p_offense.controller.changeState(TeamAttack.instance());
		p_offense.opponent.controller.changeState(TeamDefend.instance());
		if (p_offense.isHuman)
		{
			tickCooldowns();
		}
	}

	/// <summary>
	/// A player got the ball: his team keeps attacking, or it takes over. Out of play nothing
	/// follows.
	/// </summary>
	public virtual void onBallWon(Player p_player)
	{
		if (isSingleTraining())
		{
			applyDrillResult();
			return;
		}
		if (!isInPlay())
		{
			return;
		}
		Team team = p_player.team;
		if (team.onOffense())
		{
			team.held = false;
			team.newPhase(12);
			return;
		}
		changePossession(team);
	}

	/// <summary>
	/// After a basket the other team's point guard takes the ball out under the basket it defends.
	/// </summary>
	public virtual void inbound(Team p_team)
	{
		if (0 == p_team.courtPlayers.Count)
		{
			m_ball.rest(m_ball.position2D);
			return;
		}
		Player inbounder = p_team.courtPlayers[0];
		int dir = p_team.attackDirection();
		inbounder.placeAt(new Vector2D((float)(-dir * (BASKET_X + 3)), 4f));
		m_ball.give(inbounder);
		changePossession(p_team);
		p_team.fastBreak = false;
	}

	/// <summary>
	/// A player who can reach the loose ball (reach grows with the rebound rating), the nearest
	/// first. In a drill the ball comes back to the shooter once it is down.
	/// </summary>
	public virtual Player findBallTaker()
	{
		if (isSingleTraining())
		{
			return m_ball.height <= 1 ? m_drillShooter : null;
		}
		if (!isInPlay())
		{
			return null;
		}
		Player best = null;
		double bestDist = double.MaxValue;
		findTaker(m_humanTeam, ref best, ref bestDist);
		findTaker(m_aiTeam, ref best, ref bestDist);
		return best;
	}

	private void findTaker(Team p_team, ref Player p_best, ref double p_bestDist)
	{
		List<Player> players = p_team.courtPlayers;
		for (int i = 0; i < players.Count; i++)
		{
			Player p = players[i];
			if (!p.canTakeBall())
			{
				continue;
			}
			double d = p.position2D.distanceTo(m_ball.position2D);
			if (d <= 2 + p.rebound / 50.0 && d < p_bestDist)
			{
				p_best = p;
				p_bestDist = d;
			}
		}
	}

	/// <summary>
	/// The defender of a driving handler who was not beaten takes the ball.
	/// </summary>
	public virtual void stripBall(Player p_handler)
	{
		Player defender = p_handler.team.getMan(p_handler);
		if (null == defender)
		{
			defender = p_handler.team.opponent.nearestTo(p_handler.position2D);
		}
		if (null == defender)
		{
			return;
		}
		stealFrom(defender, p_handler);
	}

	public virtual void stealFrom(Player p_defender, Player p_handler)
	{
		p_handler.action.changeState(null);
		p_defender.startSteal(false);
		p_defender.statistics.steals++;
		p_defender.team.statistics.steals++;
		spawnActionFeedback(p_defender, "STEAL", p_defender.team.isHuman, false);
		m_ball.give(p_defender);
		onBallWon(p_defender);
	}

	/// <summary>
	/// Counts a field goal try for the shooter and his team; a made one scores, with the assist
	/// going to the last passer.
	/// </summary>
	public virtual void recordShot(Player p_shooter, int p_points, bool p_made, bool p_dunk)
	{
		Team team = p_shooter.team;
		p_shooter.statistics.recordShot(p_points, p_made, p_dunk);
		team.statistics.recordShot(p_points, p_made, p_dunk);
		if (isSingleTraining())
		{
			m_drillMade = p_made;
		}
		if (p_made)
		{
			team.score += p_points;
			Player passer = team.lastPasser;
			if (null != passer && passer != p_shooter)
			{
				passer.statistics.assists++;
				team.statistics.assists++;
			}
			spawnActionFeedback(p_shooter, p_dunk ? "DUNK" : p_points + " POINTS", team.isHuman, false);
		}
		team.lastPasser = null;
	}

	public virtual void getBasket(Team p_team, Vector2D p_out)
	{
		p_out.set(p_team.attackDirection() * BASKET_X, 0);
	}

	public virtual double distanceToBasket(Player p_player)
	{
		double dx = p_player.team.attackDirection() * BASKET_X - p_player.position2D.x;
		double dy = p_player.position2D.y;
		return Math.Sqrt(dx * dx + dy * dy);
	}

	// ---- decisions ----

	/// <summary>
	/// Opens a decision for the attacking team: the human team's tags go up and the time bar starts
	/// (the match runs in slow motion until it is full).
	/// </summary>
	public virtual void openDecision(Team p_offense)
	{
		if (m_decisionOpen || !isInPlay())
		{
			return;
		}
		m_decisionOpen = true;
		m_decisionOffense = p_offense;
		m_boostsThisDecision = 0;
		m_boostNum = 0;
		m_humanTeam.activeChoice.used = true;
		List<Player> players = m_humanTeam.courtPlayers;
		for (int i = 0; i < players.Count; i++)
		{
			players[i].setupButtons(p_offense == m_humanTeam);
		}
		m_inactivityRunning = false;
		m_timeBar.reset(true);
	}

	/// <summary>
	/// Takes the tags down once a decision is resolved; a tag the user pressed stays up (pressed)
	/// until the inactivity clock runs out.
	/// </summary>
	public virtual void closeDecision()
	{
		m_decisionOpen = false;
		if (null != m_decisionOffense)
		{
			m_decisionOffense.fastBreak = false;
		}
		List<Player> players = m_humanTeam.courtPlayers;
		for (int i = 0; i < players.Count; i++)
		{
			Button[] buttons = players[i].buttons;
			for (int j = 0; j < buttons.Length; j++)
			{
				if (buttons[j].pressed)
				{
					return;
				}
			}
		}
		hideHumanButtons();
	}

	private void hideHumanButtons()
	{
		List<Player> players = m_humanTeam.courtPlayers;
		for (int i = 0; i < players.Count; i++)
		{
			players[i].hideButtons();
		}
	}

	/// <summary>
	/// Drops an open decision without acting on it.
	/// </summary>
	public virtual void cancelDecision()
	{
		if (m_decisionOpen)
		{
			closeDecision();
		}
		m_inactivityRunning = false;
		hideHumanButtons();
		m_timeBar.fill();
	}

	public virtual bool decisionOpen
	{
		get { return m_decisionOpen; }
	}

	public virtual Team decisionOffense
	{
		get { return m_decisionOffense; }
	}

	/// <summary>
	/// Auto play: the computer decides for the human team at once.
	/// </summary>
	public virtual void skip()
	{
		if (m_decisionOpen)
		{
			ResultResolver.instance().resolveTimeout(this);
		}
		m_timeBar.fill();
	}

	/// <summary>
	/// The user acted: the tags stay up a moment longer, then play goes back to full speed.
	/// </summary>
	public virtual void startInactivityClock()
	{
		m_inactivityMS = 0;
		m_inactivityRunning = true;
	}

	// ---- boosts ----

	/// <summary>
	/// One boost: +10 points on every tag of this decision (the tag layer adds boostNum * 10 and
	/// then calls resetBoost); in a drill, +10 points on the next shot.
	/// </summary>
	public virtual void useBoost()
	{
		if (isSingleTraining())
		{
			m_drillBonus = Math.Min(0.3, m_drillBonus + 0.1);
			return;
		}
		m_boostNum++;
		m_boostsThisDecision++;
	}

	public virtual bool isBoostMaxed()
	{
		if (isSingleTraining())
		{
			return m_drillBonus >= 0.3;
		}
		return m_boostsThisDecision >= MAX_BOOSTS_PER_DECISION;
	}

	public virtual void resetBoost()
	{
		m_boostNum = 0;
	}

	public virtual int boostNum
	{
		get { return m_boostNum; }
	}

	/// <summary>
	/// The boost points of the tag drawn last.
	/// </summary>
	public virtual double boostPercentage
	{
		get { return m_boostPercentage; }
		set { m_boostPercentage = value; }
	}

	// ---- skills ----

	/// <summary>
	/// A move may be offered when the user's level has unlocked it and it is not cooling down.
	/// </summary>
	public virtual bool canUseSkill(string p_name)
	{
		if (null != m_cooldowns[p_name] && Convert.ToInt32(m_cooldowns[p_name]) > 0)
		{
			return false;
		}
		return isSkillUnlocked(p_name);
	}

	private bool isSkillUnlocked(string p_name)
	{
		if (null == m_game || null == m_game.user)
		{
			return true;
		}
		System.Collections.Generic.List<ActionRequirement> list = ActionReqUtil.instance().getSkillRequirementsList();
		string key = p_name.Replace("_", string.Empty).ToUpper();
		for (int i = 0; i < list.Count; i++)
		{
			ActionRequirement req = list[i];
			if (null != req.name && req.name.Replace("_", string.Empty).Replace(" ", string.Empty).ToUpper() == key)
			{
				return m_game.user.level >= req.userLevel;
			}
		}
		return true;
	}

	public virtual void useSkill(string p_name)
	{
		m_cooldowns[p_name] = SKILL_COOLDOWN;
	}

	private void tickCooldowns()
	{
		ArrayList keys = new ArrayList(m_cooldowns.Keys);
		for (int i = 0; i < keys.Count; i++)
		{
			int left = Convert.ToInt32(m_cooldowns[keys[i]]) - 1;
			if (left <= 0)
			{
				m_cooldowns.Remove(keys[i]);
			}
			else
			{
				m_cooldowns[keys[i]] = left;
			}
		}
	}

	/// <summary>
	/// Possessions left before each used move is offered again, by move name; sent to the server
	/// with the match result as skillCD.
	/// </summary>
	public virtual Hashtable getCooldowns()
	{
		return new Hashtable(m_cooldowns);
	}

	/// <summary>
	/// Takes the cooldowns the server kept from the last match.
	/// </summary>
	public virtual void setCooldowns(Hashtable p_cooldowns)
	{
		m_cooldowns.Clear();
		if (null == p_cooldowns)
		{
			return;
		}
		foreach (DictionaryEntry entry in p_cooldowns)
		{
			m_cooldowns[entry.Key.ToString()] = Convert.ToInt32(entry.Value);
		}
	}

	// ---- feedback texts ----

	/// <summary>
	/// Floats a text over the player (an action name, a score, a miss); the 3D view picks it up.
	/// </summary>
	public virtual ActionFeedbackModel spawnActionFeedback(Player p_player, string p_text, bool p_positive, bool p_isExp)
	{
		ActionFeedbackModel model = new ActionFeedbackModel(p_text, p_positive, this, p_player, p_isExp);
		m_feedbacks.Add(model);
		m_newFeedbacks.Add(model);
		return model;
	}

	public virtual void removeFeedback(ActionFeedbackModel p_model)
	{
		m_feedbacks.Remove(p_model);
		m_newFeedbacks.Remove(p_model);
	}

	/// <summary>
	/// The texts spawned since the last call.
	/// </summary>
	public virtual System.Collections.Generic.List<ActionFeedbackModel> takeNewFeedbacks()
	{
		System.Collections.Generic.List<ActionFeedbackModel> list = new System.Collections.Generic.List<ActionFeedbackModel>(m_newFeedbacks);
		m_newFeedbacks.Clear();
		return list;
	}

	// ---- drill ----

	public virtual bool isSingleTraining()
	{
		return TRAINING_NONE != m_trainingType;
	}

	public virtual int trainingType
	{
		get { return m_trainingType; }
	}

	public virtual System.Collections.Generic.List<DrillCircle> circles
	{
		get { return m_circles; }
	}

	public virtual Player drillShooter
	{
		get { return m_drillShooter; }
	}

	public virtual Vector2D drillTarget
	{
		get { return m_drillTarget; }
	}

	public virtual int drillBalls
	{
		get { return m_drillBalls; }
	}

	/// <summary>
	/// The shooter stands ready with the ball and balls are left.
	/// </summary>
	public virtual bool isDrillReady()
	{
		return null != m_drillShooter && m_drillBalls > 0 && null == m_drillCircle && m_drillShooter.hasBall() && null == m_drillShooter.action.state;
	}

	public virtual bool isDrillOver()
	{
		if (0 == m_drillBalls && !m_drillShooting)
		{
			return true;
		}
		for (int i = 0; i < m_circles.Count; i++)
		{
			if (DrillCircle.CIRCLE_COMPLETE != m_circles[i].state)
			{
				return false;
			}
		}
		return m_circles.Count > 0;
	}

	/// <summary>
	/// Places the team for the drill: the shooter on the court with the ball, the others at the
	/// sideline.
	/// </summary>
	public virtual void setupDrill()
	{
		huddleTeams();
		m_gameClock.stop();
		if (null == m_drillShooter)
		{
			return;
		}
		m_drillShooter.placeAt(m_drillHome);
		m_ball.give(m_drillShooter);
	}

	/// <summary>
	/// One drill step: a started circle sends the shooter there; once on it he shoots (or, in the
	/// drive drill, drives to the rim) with the rolled result, and a ball is used.
	/// </summary>
	public virtual void updateDrill(double p_alpha)
	{
		Player shooter = m_drillShooter;
		if (null == shooter)
		{
			return;
		}
		if (null == m_drillCircle)
		{
			if (!isDrillReady())
			{
				return;
			}
			m_drillTarget.copy(m_drillHome);
			for (int i = 0; i < m_circles.Count; i++)
			{
				if (DrillCircle.CIRCLE_START == m_circles[i].state)
				{
					m_drillCircle = m_circles[i];
					m_drillCircle.state = DrillCircle.CIRCLE_ACTIVE;
					m_drillTarget.copy(m_drillCircle.position);
					break;
				}
			}
			return;
		}
		if (m_drillShooting || !shooter.hasBall() || null != shooter.action.state || shooter.position2D.distanceTo(m_drillTarget) > 1)
		{
			return;
		}
		m_drillShooting = true;
		m_drillBalls--;
		double bonus = m_drillBonus;
		m_drillBonus = 0;
		if (TRAINING_DRIVE == m_trainingType)
		{
			shooter.startDrive(true, bonus);
			return;
		}
		string shot = TRAINING_3PSHOOT == m_trainingType ? Button.SHOOT_THREE : Button.SHOOT;
		double rate = ProbabilityCalculator.instance().shotRate(shooter, shot) + bonus;
		bool made = ProbabilityCalculator.instance().successRoll("drill (" + shot + ")", rate, 2);
		shooter.startShot(TRAINING_3PSHOOT == m_trainingType ? 3 : 2, made, false, null);
	}

	/// <summary>
	/// The ball is back in the shooter's hands: the circle he shot from is done if he scored.
	/// </summary>
	public virtual void applyDrillResult()
	{
		if (null != m_drillCircle)
		{
			m_drillCircle.state = m_drillMade ? DrillCircle.CIRCLE_COMPLETE : DrillCircle.CIRCLE_IDLE;
			m_drillCircle = null;
		}
		m_drillShooting = false;
		m_drillMade = false;
		m_drillTarget.copy(m_drillHome);
	}

	public virtual void returnDrillBall()
	{
		if (null == m_drillShooter)
		{
			m_ball.rest(m_ball.position2D);
			return;
		}
		m_ball.give(m_drillShooter);
		applyDrillResult();
	}

	// ---- parts and flags ----

	public virtual Game game
	{
		get { return m_game; }
	}

	public virtual Team humanTeam
	{
		get { return m_humanTeam; }
	}

	public virtual Team aiTeam
	{
		get { return m_aiTeam; }
	}

	public virtual Team homeTeam
	{
		get { return m_humanIsHome ? m_humanTeam : m_aiTeam; }
	}

	public virtual Team awayTeam
	{
		get { return m_humanIsHome ? m_aiTeam : m_humanTeam; }
	}

	public virtual Ball ball
	{
		get { return m_ball; }
	}

	public virtual Clock gameClock
	{
		get { return m_gameClock; }
	}

	public virtual TimeBar timeBar
	{
		get { return m_timeBar; }
	}

	/// <summary>
	/// 1 and 2 are the halves, 3 on are overtimes.
	/// </summary>
	public virtual int period
	{
		get { return m_period; }
	}

	public virtual bool isPvp
	{
		get { return m_isPvp; }
		set { m_isPvp = value; }
	}

	public virtual bool isTournament
	{
		get { return m_isTournament; }
		set { m_isTournament = value; }
	}

	/// <summary>
	/// Auto play: the computer takes every decision of the human team.
	/// </summary>
	public virtual bool isPControl
	{
		get { return m_isPControl; }
		set { m_isPControl = value; }
	}

	public virtual MatchDifficult difficult
	{
		get { return m_difficult; }
		set { m_difficult = value; }
	}

	/// <summary>
	/// What the server answered to the end of the match (rewards).
	/// </summary>
	public virtual Hashtable endMatchVo
	{
		get { return m_endMatchVo; }
		set { m_endMatchVo = value; }
	}

	/// <summary>
	/// The league or PVP data of the coming match (rewards at stake, opponent id).
	/// </summary>
	public virtual Hashtable leagueInfoVo
	{
		get { return m_leagueInfoVo; }
		set { m_leagueInfoVo = value; }
	}

	public virtual int mvpUserCardId
	{
		get { return m_mvpUserCardId; }
		set { m_mvpUserCardId = value; }
	}
}
