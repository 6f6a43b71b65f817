/*
 * Defines the in-match guides built on `MatchGuide`. Their `triggered` checks poll the human
 * team's court players, their action buttons or gesture arrows, and the match time bar. When a
 * guide enters, it pauses the match, sets a localized label and places `CircleIndicator` overlays
 * around each matching player's screen location. `exit` resumes the match and, for the
 * single-action guides, resets `Guide.CURR_ACTION` to `NOACTION`. `ActionGuide` and `GestureBegin`
 * set `CURR_ACTION` to their skill and poll `checkForButton` every frame. `ActionBegin` completes
 * on any button press or on skip, and `ActionEnd` walks a three-step counter across `triggered`
 * calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GestureBegin : MatchGuide
{
	public GestureBegin(int p_id) : base(p_id)
	{
	}
	
	public override bool triggered( TutorialController p_controller)
	{	
		if(!base.triggered(p_controller)) return false;
		Match match = p_controller.game.getMatch();
		List<Player> players = match.humanTeam.courtPlayers; 
		// Fires as soon as any human court player shows a visible gesture arrow whose button text
		// is `DRIVE`.
		foreach(Player player in players)
		{
			UnityScript.Lang.Array gestures = player.getGestures();
			var t = gestures.length;
			
			for (var i = 0; i < t; i++)
			{
				var gesture = gestures[i] as GestureArrow;
				Button button = null;
				if(gesture != null && gesture.visible)
				{
					button = gesture.getButton();
					if(button != null && button.text == Button.DRIVE)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	
	public override void enter(TutorialController p_controller)
	{
		base.enter(p_controller);
		Guide.CURR_ACTION = Button.DRIVE;
		Game game = p_controller.game;
		
		game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
		
		// Loops over every 3D player, not only the human team; the visible `DRIVE` gesture check
		// decides which players get a circle.
		Player3D[] players = game.getRoot3D().player3Ds;
		var pc = game.getRoot3D().playerCount;
		
		for (var i = 0; i < pc; i++)
		{
			Player3D player3D = players[i];
			Player player = player3D.getPlayer();
			UnityScript.Lang.Array gestures = player.getGestures();
			for (var j = 0; j < gestures.length; j++)
			{
				GestureArrow gesture = gestures[j] as GestureArrow;
				Button button = null;
				if(gesture != null && gesture.visible)
				{
					button = gesture.getButton();
					if(button != null && button.text == Button.DRIVE)
					{
						Vector2D loc = player3D.getScreenLocation();
						var circle = new CircleIndicator(true);
						// The X offset uses the X factor and the Y offset uses the Y factor, each
						// centering the circle on the player.
						circle.x = loc.x / UIElement.getXFactor() - 170;
						circle.y = loc.y / UIElement.getYFactor() - 128;
						screen.addElementFront(circle);
					}
				}
			}
		}
		showVisualBtn(false);
		label.text = Localization.getString("TXT_GUIDE_7");
	}
	
	public override void execute(TutorialController p_controller, int p_time)
	{
		base.execute(p_controller, p_time);
		checkForButton(Button.DRIVE);
		// While the guide is active, the match and the 3D root are updated each frame with zero
		// time.
		p_controller.game.getMatch().update(0,0,0);
		p_controller.game.getRoot3D().update(0);
	}
	
	override public void exit( TutorialController p_controller)
	{
		Guide.CURR_ACTION = Guide.NOACTION;
		base.exit(p_controller);
	}
}



[Serializable]

public class ActionGuide : MatchGuide
{
	private Game m_game;
	
	/// <summary>
	/// `UNIT_ANGLE` is the angular step in degrees between tags around a player. Tag width and
	/// height are unscaled units, multiplied by the UI factors wherever they are used.
	/// </summary>
	private static int UNIT_ANGLE = 35;
	private static double TAG_WIDTH = 100;
	private static double TAG_HEIGHT = 72;
	
	private String m_skill = string.Empty;
	private String m_guideText = string.Empty;
	
	
	/// <summary>
	/// `p_skill` is compared with button text; `p_guideText` is the localization key shown in the
	/// label.
	/// </summary>
	public ActionGuide(int p_id, string p_skill, string p_guideText) : base(p_id)
	{
		m_skill = p_skill;
		m_guideText = p_guideText;
	}
	
	public override bool triggered( TutorialController p_controller)
	{
		if(!base.triggered(p_controller)) return false;
		Game game = p_controller.game;
		UIContainer root = game.getUI().findScreenByName("actionTagLayer");
		if(root != null)
		{
			Match match = game.getMatch();
			if(match.timeBar.fillPercent() < 1)
			{
				List<Player> players = match.humanTeam.courtPlayers;
				foreach(Player player in players)
				{
					Button[] buttons = player.buttons;
					foreach(Button buttonA in buttons)
					{
						if(buttonA.visible && buttonA.text == m_skill)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	
	public override void enter(TutorialController p_controller)
	{
		base.enter(p_controller);
		
		// When the base class has flagged completion for the next frame, the guide completes and
		// exits at once without building any overlay.
		if(m_completeNextFrame)
		{
			completed = true;
			exit(p_controller);
		}
		else
		{
			Guide.CURR_ACTION = m_skill;
			Game game = p_controller.game;
			m_game = game;
			
			game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
			
			Player3D[] players = game.getRoot3D().player3Ds;
			var pc = game.getRoot3D().playerCount;
			for (var i = 0; i < pc; i++)
			{
				Player3D player3D = players[i];
				Player player = player3D.getPlayer();
				Button[] buttons = player.buttons;
				
				// Derived from the first button only: visible and neither `PASS` nor `NO_TEXT`. It
				// picks the `HOLD` angle and the extra defensive offset below.
				bool isEn = buttons[0].visible && buttons[0].text != Button.PASS && buttons[0].text != Button.NO_TEXT;
				
				for (var j = 0; j < buttons.Length; j++)
				{
					var button = buttons[j] as Button;
					if(button.visible && button.text == m_skill && player.team.isHuman)
					{
						Vector2D loc = player3D.getScreenLocation();
						Vector2 origin = new Vector2();
						// `worldPiv.x` keeps the unshifted player x, while `loc` is moved left
						// half a tag and up a quarter tag and then clamped.
						Vector2 worldPiv = origin;
						worldPiv.x = loc.x;
						loc.x -= (float)(UIElement.getXFactor() * 0.5f * TAG_WIDTH);
						loc.y -= (float)(UIElement.getYFactor() * 0.25f * TAG_HEIGHT);
						clampToScreen(loc, player3D);
						// For example, button index 2 gives -70. `SHOOT_THREE` forces -35, and
						// `HOLD` gives +35 or 0. On offense the sign flips (2 becomes 70); on
						// defense with `isEn` false, 35 is added (-70 becomes -35).
						var angle = -j * UNIT_ANGLE;
						if(button.text == Button.SHOOT_THREE) angle = -UNIT_ANGLE;
						if(button.text == Button.HOLD) if(isEn) angle = +UNIT_ANGLE; else angle = 0;
						if(player.team.onOffense()) angle *= -1; else if(!isEn) angle += UNIT_ANGLE;
						worldPiv.y = loc.y + (float)(UIElement.getXFactor() * 0.5f * TAG_HEIGHT);
						var circle = new CircleIndicator(true);
						// Places the circle 150 units from the pivot along the angle: 0 is
						// straight up and positive angles lean right. The -170 and -128 terms
						// center it.
						circle.x = worldPiv.x / UIElement.getXFactor() + Mathf.Sin(angle * Mathf.Deg2Rad) * 150 - 170;
						circle.y = worldPiv.y / UIElement.getYFactor() - Mathf.Cos(angle * Mathf.Deg2Rad) * 150 - 128;
						screen.addElementFront(circle);
						avoidCircle(circle);
					}
				}
			}
			showVisualBtn(false);
			label.text = Localization.getString(m_guideText);
			var ui = game.getUI();
			var boostRoot = ui.findScreenByName("boostButtonRoot") as BoostButton;
			var btn = boostRoot.button;
			// A button laid over the real boost button's rect, converted with the X factor, so
			// that the boost can be used while the guide overlay is up.
			m_boostButton = new UIButton();
			m_boostButton.x = btn.rect.x / UIElement.getXFactor();
			m_boostButton.y = btn.rect.y / UIElement.getXFactor();
			m_boostButton.width = btn.rect.width / UIElement.getXFactor();
			m_boostButton.height  = btn.rect.height / UIElement.getXFactor();
			m_boostButton.addClickCallback(boostButton);
			screen.addElement(m_boostButton);
		}
	}
	
	public override void execute(TutorialController p_controller, int p_time)
	{
		base.execute(p_controller, p_time);
		// Once the guided skill is used, the match resumes.
		if(checkForButton(m_skill)) p_controller.game.handleMessage(0, GameState.IN_MATCH_STATE);
		// `m_boosted` is a small state machine. 0 means idle. `boostButton` sets 1, which resumes
		// the match for one `execute` call and moves to 2. State 2 pauses again and returns to 0.
		if(m_boosted == 0) return;
		if(m_boosted == 1)
		{
			p_controller.game.handleMessage(0, GameState.IN_MATCH_STATE);
			++m_boosted;
		}
		else if(m_boosted == 2)
		{
			p_controller.game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
			m_boosted = 0;
		}
	}
	
	override public void exit( TutorialController p_controller)
	{
		Guide.CURR_ACTION = Guide.NOACTION;
		base.exit(p_controller);
	}
	
	private UIButton m_boostButton;
	private int m_boosted;
	
	private void boostButton(UIButton p_button)
	{
		UILayer ui = m_game.getUI();
		var boostButton = ui.findScreenByName("boostButtonRoot") as BoostButton;
		boostButton.boostAll(boostButton.button);
		m_boosted = 1;
	}
	
	private void clampToScreen(Vector2D p_location, Player3D p_player)
	{
		Camera camera = null;
		camera = p_player.getCamera();
		var y = 0f;
		var x = 0f;
		y = camera.GetScreenHeight();
		x = camera.GetScreenWidth();
		// `reverse_y` is taken before the top clamp, so the bottom check below uses the original
		// y.
		var reverse_y = y - p_location.y;
		// Keeps the tag clear of the screen edges. In the left half it must sit at least 3 tag
		// heights from the top, otherwise 2. In the left 40% it must sit 1 tag height above the
		// bottom, otherwise 2. For example, with factor 1 and x=200, y=100 becomes 216.
		if(p_location.x < x * 0.5f)
		{
			if(p_location.y < TAG_HEIGHT * UIElement.getYFactor() * 3) p_location.y = (float)(TAG_HEIGHT * UIElement.getYFactor() * 3);
		}
		else
		{
			if(p_location.y < TAG_HEIGHT * UIElement.getYFactor() * 2) p_location.y = (float)(TAG_HEIGHT * UIElement.getYFactor() * 2);
		}
		if(p_location.x < x * 0.4f)
		{
			if(reverse_y < TAG_HEIGHT * UIElement.getYFactor()) p_location.y = (float)(y - TAG_HEIGHT * UIElement.getYFactor());
		}
		else
		{
			if(reverse_y < TAG_HEIGHT * 2 * UIElement.getYFactor()) p_location.y = (float)(y - TAG_HEIGHT * UIElement.getYFactor() * 2);
		}
	}
}

[Serializable]

public class ActionBegin : MatchGuide
{
	/// <summary>
	/// Factors are read once at construction; other lines still query `UIElement` each time.
	/// </summary>
	private float YFactor;
	private float XFactor;
	/// <summary>
	/// Only the first this-many entries of `m_buttonLocations` count as placed tags in
	/// `isOccupied`.
	/// </summary>
	private int m_currentMarkedLocations;
	private Vector2D m_vectorCache;
	private Vector2 m_vector2Cache;
	/// <summary>
	/// Counts `triggered` calls made while the time bar is not full. The guide fires on the sixth
	/// such call, and the counter is reset in `exit`.
	/// </summary>
	private int m_skipFrames;
	
	public ActionBegin(int p_id) : base(p_id)
	{
		YFactor = UIElement.getYFactor();
		XFactor = UIElement.getXFactor();
	}
	
	public List<Vector2D> m_buttonLocations;
	
	
	private static int UNIT_ANGLE = 35;
	private static double TAG_WIDTH = 100;
	private static double TAG_HEIGHT = 72;
	
	public override bool triggered( TutorialController p_controller)
	{	
		if(!base.triggered(p_controller)) return false;
		Game game = p_controller.game;
		if(game.getMatch().isTournament) return false;
		UIContainer root = game.getUI().findScreenByName("actionTagLayer");
		if(root != null)
		{
			Match match = game.getMatch();
			if(match.timeBar.fillPercent() < 1)
			{
				m_skipFrames++;
				if(m_skipFrames > 5)
				{
					// Shares the action tag layer's list rather than copying it; `isOccupied` and
					// `markLocation` write into its entries.
					m_buttonLocations = (root as ActionTagLayer).m_buttonLocations;
					return true;
				}
			}
		}
		return false;
	}
	
	public override void enter(TutorialController p_controller)
	{
		base.enter(p_controller);
		m_game = p_controller.game;
		p_controller.game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
		label.text = Localization.getString("TXT_GUIDE_23");
		Game game = p_controller.game;
		var actionTags = game.getUI().findScreenByName("actionTagLayer");
		if(actionTags != null)
		{
			var skipBtn = actionTags.getView("skipButton") as UIButton;
			skipBtn.addClickCallback(onSkipButton, true);
		}
		
		// Instant mode applies when the time bar is not full or the match is single training. It
		// chooses `getSafeRotation` over the button's stored angle.
		bool isInstant = game.getMatch().timeBar.fillPercent() < 1;
		if(!isInstant) isInstant = game.getMatch().isSingleTraining();
		
		Player3D[] players = game.getRoot3D().player3Ds;
		var pc = game.getRoot3D().playerCount;
		for (var i = 0; i < pc; i++)
		{
			Player3D player3D = players[i];
			Player player = player3D.getPlayer();
			
			if(player.team.isHuman)
			{ 
				var buttons = player.buttons;
				var tagIndex = 0;
				bool isEn = buttons[0].visible && buttons[0].text != Button.PASS && buttons[0].text != Button.NO_TEXT;
				player3D.resetGestures();
				
				
				for (var j = 0; j < buttons.Length; j++)
				{
					var button = buttons[j];
					if(button.visible && player.team.isHuman)
					{
						Vector2D loc = player3D.getScreenLocation();
						// `Vector2` is a struct, so `worldPiv` is a local copy and the cache field
						// itself is not changed.
						var worldPiv = m_vector2Cache;
						worldPiv.x = loc.x;
						worldPiv.y = (float)(loc.y + (TAG_HEIGHT * 0.25f * UIElement.getYFactor()));
						loc.x = (float)(loc.x - (TAG_WIDTH * 0.5f * UIElement.getXFactor()));
						loc.y = (float)(loc.y - (TAG_HEIGHT * 0.25f * UIElement.getYFactor())); 
						float angle = -(j * UNIT_ANGLE);

						if(button.text == Button.SHOOT_THREE) angle = -UNIT_ANGLE;
						if(button.text == Button.HOLD) if(isEn) angle = +UNIT_ANGLE; else angle = 0;
						if(player.team.onOffense()) angle *= -1; else if(!isEn) angle += UNIT_ANGLE;
						++tagIndex;
						// Clamps `loc` in place, and the pivot y is then recomputed from the
						// clamped position plus half a tag height.
						clampToScreen(loc, worldPiv, player3D);
						
						worldPiv.y = loc.y + (float)(TAG_HEIGHT * 0.5f * UIElement.getYFactor());
						
						// A circle is drawn only for buttons that can animate, or in instant mode.
						// In non-training matches, the button names listed below are skipped
						// entirely.
						var anim = button.canAnimate || isInstant;
						var pressed = anim;
						
						var btName = button.text;
						var excludeAtBegin = false;
						if(btName == Button.DRIVE
						   || btName == Button.FAKE_SHOT
						   || btName == Button.ALLEYOOP
						   || btName == Button.POST 
						   || btName == Button.FAST_BREAK 
						   || btName == Button.DOUBLE_UP 
						   || btName == Button.KICKOUT 
						   || btName == Button.DOUBLE_UP 
						   || btName == Button.GIVE_AND_GO 
						   || btName == Button.CHEAT 
						   || btName == Button.PICK
						   )
						{
						   if(!game.getMatch().isSingleTraining()) excludeAtBegin = true;
						}
						Matrix4x4 prevMat = new Matrix4x4();
						bool rotOn = false;
						if(excludeAtBegin) {} else if(pressed)
						{
							if(isInstant) angle = (float)getSafeRotation(worldPiv, angle, loc); else angle = (float)button.angle;
							if(angle != 0)
							{
								// The `GUI` rotation about the pivot is undone at the end of this
								// button's step by restoring the saved matrix.
								prevMat = GUI.matrix;
								GUIUtility.RotateAroundPivot(angle, worldPiv);
								rotOn = true;
							}
							var circle = new CircleIndicator(true);
							var scale = 0.75f;
							circle.setScale(scale);
							// At scale 0.75, the terms 400*(1-scale) = 100 and 256*(1-scale) = 64
							// recenter the smaller circle. Y is converted with the real Y factor,
							// and Y-factor lengths are rescaled by the ratio YFactor/RealYFactor.
							circle.x = worldPiv.x / UIElement.getXFactor() + Mathf.Sin(angle * Mathf.Deg2Rad) * 150 - 200
								+ 400 * (1 - scale);
							circle.y = worldPiv.y / UIElement.getRealYFactor() - Mathf.Cos(angle * Mathf.Deg2Rad) * 150 * UIElement.getYFactor() / UIElement.getRealYFactor() - 135 * UIElement.getYFactor() / UIElement.getRealYFactor()
								+ 256 * (1 - scale) * UIElement.getYFactor() / UIElement.getRealYFactor();
							screen.addElementFront(circle);
						}
						if(rotOn) GUI.matrix = prevMat;
					}
				}
			}
		}
	}
	
	public override void execute(TutorialController p_controller, int p_time)
	{
		base.execute(p_controller, p_time);
		Match match = p_controller.game.getMatch();
		List<Player> players = match.humanTeam.courtPlayers;
		foreach(Player player in players)
		{
			var buttons = player.buttons;
			foreach(Button button in buttons)
			{
				// Any pressed button on any human court player completes the guide.
				if(button.pressed)
				{
					continueToNextState();
					return;
				}
			}
		}
	}
	
	override public void exit( TutorialController p_controller)
	{
		p_controller.game.handleMessage(0, GameState.IN_MATCH_STATE);
		m_buttonLocations = null;
		m_skipFrames = 0;
		base.exit(p_controller);
	}
	
	Game m_game;
	
	private void continueToNextState()
	{
		var game = m_game;
		
		// Shared completion path for a button press and the skip button: it resumes the match and
		// marks the guide complete.
		game.handleMessage(0, GameState.IN_MATCH_STATE);
		completed = true;
	}
	
	private void onSkipButton(UIButton p_button)
	{
		continueToNextState();
	}
	
	private double getSafeRotation(Vector2 p_pivot, float p_rotation, Vector2D p_location)
	{
		// Tries angles away from the start, alternating sign. From -35 it tries -70, then 70, 105,
		// -105 and so on, until a free angle is found. With no marked locations, the start angle
		// is returned unchanged.
		var i = 0;
		while(isOccupied(p_pivot, p_rotation, p_location))
		{
			if(i % 2 == 0)
			{
				if(p_rotation >= 0)	p_rotation += UNIT_ANGLE; else p_rotation -= UNIT_ANGLE;
			}
			else p_rotation *= -1;
			i++;
		}
		return p_rotation;
	}
	
	private bool isOccupied(Vector2 p_pivot, float p_rotation, Vector2D p_location)
	{
		// Uses the last entry of `m_buttonLocations` as scratch space, overwriting it, so the list
		// must hold at least one entry.
		var loc = m_buttonLocations[m_buttonLocations.Count - 1];
		loc.copy(p_location);
		loc.y = (float)(loc.y + (-135 * YFactor + TAG_WIDTH * 0.25f * UIElement.getYFactor()));
		loc.x = (float)(loc.x + TAG_WIDTH * 0.5f * XFactor);
		loc.x -= p_pivot.x;
		loc.y -= p_pivot.y;
		loc.rotate(p_rotation * Mathf.Deg2Rad);
		loc.x += p_pivot.x;
		loc.y += p_pivot.y;
		int i = 0;
		// Tags count as overlapping when their centers are closer than 0.68 tag widths; distances
		// are compared squared. With factor 1 the limit is 68² = 4624.
		double minDis = TAG_WIDTH * UIElement.getXFactor() * 0.68f;
		minDis *= minDis;

		for(i = 0; i < m_currentMarkedLocations; i++)
		{
			var otherLoc = m_buttonLocations[i];
			if(otherLoc.distanceSquaredTo(loc) < minDis) return true;
		}
		return false;
	}
	
	private void markLocation(Vector2D p_location, float p_angle, Vector2 p_pivot)
	{
		Vector2D loc = null;		
		// Fills the next slot and advances the marked count, using the same center offset as
		// `isOccupied`. It rotates only when the angle is non-zero.
		loc = m_buttonLocations[m_currentMarkedLocations++];
		loc.copy(p_location);
		loc.y = (float)(loc.y + (-135 * YFactor + TAG_WIDTH * 0.25f * UIElement.getYFactor()));
		loc.x = (float)(loc.x + TAG_WIDTH * 0.5f * UIElement.getXFactor());
		if(p_angle != 0)
		{
			loc.x -= p_pivot.x;
			loc.y -= p_pivot.y;
			loc.rotate(p_angle * Mathf.Deg2Rad);
			loc.x += p_pivot.x;
			loc.y += p_pivot.y;
		}
	}
	
	private void clampToScreen(Vector2D p_location, Vector2 p_vector, Player3D p_player)
	{
		// Same edge clamp as `ActionGuide.clampToScreen`, but using the Y factor cached at
		// construction.
		Camera camera = null;		
		var y = 0f;
		var x = 0f;
		camera = p_player.getCamera();
		y = camera.GetScreenHeight();
		x = camera.GetScreenWidth();		
		var reverse_y = y - p_location.y;
		
		if(p_location.x < x * 0.5f)
		{
			if(p_location.y < TAG_HEIGHT * YFactor * 3) p_location.y = (float)(TAG_HEIGHT * YFactor * 3);
		}
		else
		{
			if(p_location.y < TAG_HEIGHT * YFactor * 2) p_location.y = (float)(TAG_HEIGHT * YFactor * 2);
		}
		if(p_location.x < x * 0.4f)
		{
			if(reverse_y < TAG_HEIGHT * YFactor) p_location.y = (float)(y - TAG_HEIGHT * YFactor);
		}
		else
		{
			if(reverse_y < TAG_HEIGHT * 2 * YFactor) p_location.y = (float)(y - TAG_HEIGHT * YFactor * 2);
		}
	}
}
	
[Serializable]
public class ActionEnd : MatchGuide
{
	public ActionEnd(int p_id) : base(p_id)
	{
	}
	
	public override bool triggered( TutorialController p_controller)
	{	
		if(!base.triggered(p_controller)) return false;
		Game game = p_controller.game;
		if(game.getMatch().isTournament) return false;
		UIContainer root = game.getUI().findScreenByName("actionTagLayer");
		if(root != null)
		{
			Match match = game.getMatch();
			List<Player> players = match.humanTeam.courtPlayers; 
			Player player = null;
			Button[] buttons = null;
			Button ubtn = null;
			// Step 0 waits until any human button can animate. Step 1 waits until none can. Step 2
			// fires once the time bar is not full. Each step change returns false, so the guide
			// fires on the third call at the earliest.
			if(m_stateIndex == 0)
			{
				foreach(Player playerA in players) 
				{
					player = playerA;
					buttons = player.buttons;				
					foreach(Button buttonA in buttons)
					{
						ubtn = buttonA;
						if(ubtn.canAnimate)
						{
							m_stateIndex = 1;
							return false;
						}
					}
				}
			}
			else if(m_stateIndex == 1)
			{
				bool pressed = false;
				foreach(Player playerB in players)
				{
					player = playerB;
					buttons = player.buttons;				
					foreach(Button buttonB in buttons)
					{
						ubtn = buttonB;
						if(ubtn.canAnimate) pressed = true;
					}
				}
				if(!pressed)
				{
					m_stateIndex = 2;
					return false;
				}
			}
			else if(m_stateIndex == 2)
			{
				if(match.timeBar.fillPercent() < 1)
				{
					m_stateIndex = 2;
					return true;
				}
			}
		}
		return false;
	}
	
	public override void enter(TutorialController p_controller)
	{
		base.enter(p_controller);
		// Pauses the match while the guide is shown; `exit` sends `IN_MATCH_STATE` to resume it.
		p_controller.game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
		showVisualBtn(true);
		label.text = Localization.getString("TXT_GUIDE_13");
	}
	
	private int m_stateIndex;
	
	override public void exit( TutorialController p_controller)
	{
		p_controller.game.handleMessage(0, GameState.IN_MATCH_STATE);
		base.exit(p_controller);
	}
}
