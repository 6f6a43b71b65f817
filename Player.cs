using System;

/// <summary>
/// One court player of a match, made from a lineup card (its PlayerVo): the card's ratings, the
/// court position (0 PG to 4 C), where the player is and is heading, the box score, the action tags
/// offered to the human team and the swipe arrows that go with them.
/// </summary>
[System.Serializable]
public class Player : GameEntity
{
	/// <summary>Tags (and swipe arrows) a player can offer at once.</summary>
	[System.NonSerialized]
	public static int BUTTON_COUNT = 3;

	private Team m_team;
	private PlayerVo m_vo;
	private int m_courtPosition;
	private PlayerStatistics m_statistics;
	private PlayerStateMachine m_controller;
	private ActionStateMachine m_action;
	private PlayerAnimation m_animation;
	private Button[] m_buttons;
	private GestureArrow[] m_gestures;
	private Vector2D m_target;
	private Vector2D m_smoothedHeading;
	private double m_height;
	private bool m_visible;
	private bool m_moving;

	/// <summary>Added to this player's next shot after a pass that left him open.</summary>
	public double openBonus;

	public Player(Team p_team, PlayerVo p_vo, int p_courtPosition)
	{
		m_team = p_team;
		m_vo = p_vo;
		m_courtPosition = p_courtPosition;
		m_statistics = new PlayerStatistics();
		m_controller = new PlayerStateMachine(this);
		m_action = new ActionStateMachine(this);
		m_animation = new PlayerAnimation();
		m_target = new Vector2D();
		m_smoothedHeading = new Vector2D(1f, 0f);
		m_visible = true;
		m_buttons = new Button[BUTTON_COUNT];
		m_gestures = new GestureArrow[BUTTON_COUNT];
		for (int i = 0; i < BUTTON_COUNT; i++)
		{
			m_buttons[i] = new Button();
			m_gestures[i] = new GestureArrow(this);
		}
	}

	public virtual Team team
	{
		get { return m_team; }
	}

	public virtual Match match
	{
		get { return m_team.match; }
	}

	public virtual PlayerVo vo
	{
		get { return m_vo; }
	}

	public virtual string playerName
	{
		get { return null == m_vo || null == m_vo.name ? string.Empty : m_vo.name; }
	}

	/// <summary>
	/// Court position 0 PG, 1 SG, 2 SF, 3 PF, 4 C, from the card's position.
	/// </summary>
	public virtual int position
	{
		get { return m_courtPosition; }
	}

	// Ratings of the card, about 0 to 100.
	public virtual int shoot { get { return null == m_vo ? 50 : m_vo.shoot; } }
	public virtual int pass { get { return null == m_vo ? 50 : m_vo.pass; } }
	public virtual int dunk { get { return null == m_vo ? 50 : m_vo.dunk; } }
	public virtual int defense { get { return null == m_vo ? 50 : m_vo.defense; } }
	public virtual int rebound { get { return null == m_vo ? 50 : m_vo.rebound; } }
	public virtual int speed { get { return null == m_vo ? 50 : m_vo.speed; } }
	public virtual int awareness { get { return null == m_vo ? 50 : m_vo.awareness; } }

	public virtual PlayerStatistics statistics
	{
		get { return m_statistics; }
	}

	public virtual PlayerStateMachine controller
	{
		get { return m_controller; }
	}

	public virtual ActionStateMachine action
	{
		get { return m_action; }
	}

	public virtual PlayerAnimation animation
	{
		get { return m_animation; }
	}

	public virtual Button[] buttons
	{
		get { return m_buttons; }
	}

	public virtual GestureArrow[] getGestures()
	{
		return m_gestures;
	}

	/// <summary>
	/// Where the player is going this tick.
	/// </summary>
	public virtual Vector2D target
	{
		get { return m_target; }
	}

	/// <summary>
	/// Feet off the floor while jumping.
	/// </summary>
	public virtual double height
	{
		get { return m_height; }
		set { m_height = value; }
	}

	public virtual bool visible
	{
		get { return m_visible; }
		set { m_visible = value; }
	}

	/// <summary>
	/// Feet per tick (32 ms): about 14 to 23 feet a second, a little slower with the ball.
	/// </summary>
	public virtual double speedPerTick()
	{
		double s = 0.45 + speed / 100.0 * 0.3;
		return hasBall() ? s * 0.9 : s;
	}

	public virtual void getSmoothedHeading(Vector2D p_out)
	{
		p_out.copy(m_smoothedHeading);
	}

	public virtual bool hasBall()
	{
		return match.ball.isOwnedBy(this);
	}

	public virtual bool isDribbleActive()
	{
		return hasBall() && null == m_action.state;
	}

	public virtual bool isPassing()
	{
		return m_action.state is ActionPass;
	}

	public virtual bool isShooting()
	{
		return m_action.state is ActionShoot;
	}

	public virtual bool isStealing()
	{
		ActionSteal steal = m_action.state as ActionSteal;
		return null != steal && !steal.intercept;
	}

	public virtual bool isIntercepting()
	{
		ActionSteal steal = m_action.state as ActionSteal;
		return null != steal && steal.intercept;
	}

	/// <summary>
	/// The state picks the target, an action may change it, then the player runs there.
	/// </summary>
	public virtual void update(double p_alpha)
	{
		m_animation.update(p_alpha);
		m_controller.update(p_alpha);
		m_action.update(p_alpha);
		double oldX = position2D.x;
		double oldY = position2D.y;
		moveToward(m_target, speedPerTick() * p_alpha);
		m_moving = Math.Abs(position2D.x - oldX) + Math.Abs(position2D.y - oldY) > 0.01 * p_alpha;
		if (!m_moving)
		{
			// Standing players face the ball.
			face(match.ball.position2D);
		}
		double k = Math.Min(1.0, 0.25 * p_alpha);
		m_smoothedHeading.set(m_smoothedHeading.x + (heading.x - m_smoothedHeading.x) * k, m_smoothedHeading.y + (heading.y - m_smoothedHeading.y) * k);
		m_smoothedHeading.normalize();
		if (null == m_action.state)
		{
			if (hasBall())
			{
				m_animation.play(m_moving ? PlayerAnimation.DRIBBLE_RUN : PlayerAnimation.DRIBBLE, true);
			}
			else
			{
				m_animation.play(m_moving ? PlayerAnimation.RUN : PlayerAnimation.IDLE, false);
			}
		}
		for (int i = 0; i < BUTTON_COUNT; i++)
		{
			m_buttons[i].update(p_alpha);
		}
	}

	/// <summary>
	/// Puts the player on the spot at once, with no action going.
	/// </summary>
	public virtual void placeAt(Vector2D p_position)
	{
		m_action.changeState(null);
		position2D.copy(p_position);
		m_target.copy(p_position);
		m_height = 0;
	}

	public virtual void startPass(Player p_receiver, bool p_success, bool p_alleyoop, double p_openBonus)
	{
		m_action.changeState(new ActionPass(p_receiver, p_success, p_alleyoop, p_openBonus));
	}

	public virtual void startShot(int p_points, bool p_made, bool p_dunk, Player p_blocker)
	{
		openBonus = 0;
		m_action.changeState(new ActionShoot(p_points, p_made, p_dunk, p_blocker));
	}

	public virtual void startDrive(bool p_success, double p_bonus)
	{
		m_action.changeState(new ActionDrive(p_success, p_bonus));
	}

	public virtual void startSteal(bool p_intercept)
	{
		m_action.changeState(new ActionSteal(p_intercept));
	}

	/// <summary>
	/// The player's state picks the next action (for the ball handler, the team's offensive choice).
	/// </summary>
	public virtual void chooseNewAction()
	{
		m_controller.chooseNewAction();
	}

	/// <summary>
	/// Offers this player's tags for the decision about to open; a tag the user has not unlocked,
	/// or a swipe move still cooling down, is left out.
	/// </summary>
	public virtual void setupButtons(bool p_onOffense)
	{
		hideButtons();
		Match m = match;
		ProbabilityCalculator calc = ProbabilityCalculator.instance();
		int slot = 0;
		if (p_onOffense)
		{
			if (hasBall())
			{
				double dist = m.distanceToBasket(this);
				string shot = shotName(dist);
				m_buttons[slot++].show(shot, calc.shotRate(this, shot), 0);
				m_buttons[slot++].show(Button.HOLD, 1.0, 0);
				string move = m_courtPosition >= 3 && dist < 20 ? Button.POST : (dist > 24 ? Button.DRIVE : Button.FAKE_SHOT);
				if (m_team.fastBreak)
				{
					move = Button.FAST_BREAK;
				}
				if (m.canUseSkill(move))
				{
					m_buttons[slot++].show(move, calc.driveRate(this, move), 0);
				}
			}
			else
			{
				Player handler = m.ball.owner;
				if (null == handler || handler.team != m_team)
				{
					return;
				}
				m_buttons[slot++].show(Button.PASS, calc.passRate(handler, this, Button.PASS), 0);
				string[] moves = { Button.GIVE_AND_GO, Button.GIVE_AND_GO, Button.KICKOUT, Button.PICK, Button.ALLEYOOP };
				string move = moves[m_courtPosition % moves.Length];
				if (m.canUseSkill(move))
				{
					m_buttons[slot++].show(move, calc.passRate(handler, this, move), 0);
				}
			}
			return;
		}
		Player man = m_team.getMan(this);
		if (null == man)
		{
			return;
		}
		if (man.hasBall())
		{
			m_buttons[slot++].show(Button.STEAL, calc.stealRate(this, man), 0);
			m_buttons[slot++].show(Button.BLOCK, calc.blockRate(this, man), 0);
			m_buttons[slot++].show(Button.DEFEND, calc.defendRate(this, man), 0);
			return;
		}
		m_buttons[slot++].show(Button.DEFEND, calc.defendRate(this, man), 0);
		string help = m_courtPosition >= 2 ? Button.DOUBLE_UP : Button.CHEAT;
		if (m.canUseSkill(help))
		{
			m_buttons[slot++].show(help, calc.helpRate(this), 0);
		}
	}

	/// <summary>
	/// Keeps each offered tag's rate in step with where the players now are.
	/// </summary>
	public virtual void refreshButtonRates()
	{
		ProbabilityCalculator calc = ProbabilityCalculator.instance();
		Match m = match;
		for (int i = 0; i < BUTTON_COUNT; i++)
		{
			Button b = m_buttons[i];
			if (!b.visible)
			{
				continue;
			}
			Player handler = m.ball.owner;
			Player man = m_team.getMan(this);
			switch (b.text)
			{
				case Button.SHOOT:
				case Button.SHOOT_THREE:
				case Button.LAYUP:
				case Button.DUNK:
					b.baseRate = calc.shotRate(this, b.text);
					break;
				case Button.DRIVE:
				case Button.POST:
				case Button.FAKE_SHOT:
				case Button.FAST_BREAK:
					b.baseRate = calc.driveRate(this, b.text);
					break;
				case Button.PASS:
				case Button.GIVE_AND_GO:
				case Button.KICKOUT:
				case Button.PICK:
				case Button.ALLEYOOP:
					if (null != handler && handler != this)
					{
						b.baseRate = calc.passRate(handler, this, b.text);
					}
					break;
				case Button.STEAL:
					if (null != man)
					{
						b.baseRate = calc.stealRate(this, man);
					}
					break;
				case Button.BLOCK:
					if (null != man)
					{
						b.baseRate = calc.blockRate(this, man);
					}
					break;
				case Button.DEFEND:
					if (null != man)
					{
						b.baseRate = calc.defendRate(this, man);
					}
					break;
			}
		}
	}

	/// <summary>
	/// Takes the tags down; pressed flags stay until the next decision so the tutorial can read them.
	/// </summary>
	public virtual void hideButtons()
	{
		for (int i = 0; i < BUTTON_COUNT; i++)
		{
			m_buttons[i].hide();
		}
	}

	/// <summary>
	/// The shot the distance calls for: a dunk or layup at the rim, a three past the arc.
	/// </summary>
	public virtual string shotName(double p_distance)
	{
		if (p_distance <= 6)
		{
			return dunk >= 70 ? Button.DUNK : Button.LAYUP;
		}
		return p_distance >= Match.THREE_POINT_RADIUS ? Button.SHOOT_THREE : Button.SHOOT;
	}

	/// <summary>
	/// Whether the player may go for a loose ball now.
	/// </summary>
	public virtual bool canTakeBall()
	{
		if (!m_visible || null != m_action.state)
		{
			return false;
		}
		PlayerState state = m_controller.state;
		return state == PlayerOffense.instance() || state == PlayerDefense.instance() || match.drillShooter == this;
	}
}
