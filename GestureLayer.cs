/*
 * Turns mouse presses, drags and releases into player actions. update reads the current Unity
 * event and sends it to one handler, but only while the game allows interaction. A press clears
 * the swipe, flags each player near the click and gathers visible arrows from human players whose
 * source player was flagged; tracking starts only if any were found. Each drag adds a point and
 * parses the swipe against those candidates, and a release takes the matched arrow, if any, and
 * writes it into the team's active choice for resolution. m_mouseDown, the candidate list, the
 * parser's points and the players' isInClickRange flags carry state between these events.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Reads mouse swipes that start near a human player and turns a matched gesture arrow into that
/// player's action.
/// </summary>
[Serializable]
public class GestureLayer : UIContainer
{
	/// <summary>
	/// Radius in unscaled units; playerIsInClickRange multiplies it by XFactor, so at XFactor 1.5
	/// the radius is 90.
	/// </summary>
	[NonSerialized]
	private static int GESTURE_CLICK_RANGE = 60;

	private Root3D m_rootView;

	private Dictionary<Player, Player3D> m_playerToViewMap;

	private List<GestureArrow> m_gestureCandidates;

	private GestureParser m_gesture;

	/// <summary>
	/// True only from a press that found candidates until the next release or a full time bar; drag
	/// and release act only while it is set.
	/// </summary>
	private bool m_mouseDown;

	private Vector2 m_cache;

	public GestureLayer(Game p_game)
		: base(true)
	{
		m_rootView = p_game.getRoot3D();
		m_cache = default(Vector2);
		m_gesture = new GestureParser(m_rootView.court3D);
		m_gestureCandidates = new List<GestureArrow>();
		m_playerToViewMap = new Dictionary<Player, Player3D>();
		// Map is filled once from the players present at construction; players added later have no
		// entry and their lookups would throw.
		initializePlayerToViewMap();
	}

	public override void update()
	{
		base.update();
		Event currentEvent = Event.current;
		Vector2 mousePosition = currentEvent.mousePosition;
		Player3D[] player3Ds = m_rootView.player3Ds;
		// Reading index 0 needs at least one entry in player3Ds.
		Player player = player3Ds[0].getPlayer();
		// No input is handled while the game does not allow interaction; player 0 is only used to
		// reach the match.
		if (!player.match.game.canInteract())
		{
			return;
		}
		// Only one handler runs per call; other event types, such as repaint, are ignored.
		if (currentEvent.type == EventType.MouseDown)
		{
			onMouseDown(mousePosition);
		}
		else if (currentEvent.type == EventType.MouseUp)
		{
			onMouseUp(mousePosition);
		}
		else if (currentEvent.type == EventType.MouseDrag)
		{
			onMouseDrag(mousePosition);
		}
	}

	private void initializePlayerToViewMap()
	{
		Player3D[] player3Ds = m_rootView.player3Ds;
		int playerCount = m_rootView.playerCount;
		for (int i = 0; i < playerCount; i++)
		{
			Player3D player3D = player3Ds[i];
			Player player = player3D.getPlayer();
			m_playerToViewMap[player] = player3D;
		}
	}

	private void onMouseDown(Vector2 p_location)
	{
		// Points are cleared before flagging, so each press starts a fresh swipe even if an
		// earlier one never saw a release.
		m_gesture.clearPoints();
		updateClickRangeFlags(p_location);
		collectPotentialGestures();
	}

	private void onMouseDrag(Vector2 p_location)
	{
		// The time bar is checked before m_mouseDown, so a full bar stops tracking in the middle
		// of a swipe.
		checkDecisionPoint();
		if (m_mouseDown)
		{
			m_gesture.addPoint(p_location);
			// The whole candidate list is parsed again after every added point.
			m_gesture.parseCurrentSwipe(m_gestureCandidates);
		}
	}

	/// <summary>
	/// Once the time bar is full the decision window is over, so any swipe in progress is dropped.
	/// </summary>
	private void checkDecisionPoint()
	{
		Match match = null;
		Player player = null;
		Player3D player3D = null;
		Player3D[] player3Ds = m_rootView.player3Ds;
		player3D = player3Ds[0];
		player = player3D.getPlayer();
		match = player.match;
		if (!(match.timeBar.fillPercent() < 1f))
		{
			m_mouseDown = false;
			m_gesture.clearPoints();
			m_gestureCandidates.Clear();
		}
	}

	private void onMouseUp(Vector2 p_location)
	{
		if (m_mouseDown)
		{
			GestureArrow gestureArrow = null;
			// If no arrow matches, the result is null and onGestureCompleted returns early.
			gestureArrow = m_gesture.checkSwipeGesture(m_gestureCandidates);
			onGestureCompleted(gestureArrow);
			m_gesture.clearPoints();
		}
		// Tracking ends on every release, whether or not it was active.
		m_mouseDown = false;
	}

	private void updateClickRangeFlags(Vector2 p_location)
	{
		int playerIndex = 0;
		int playerCount = m_rootView.playerCount;
		Player3D[] player3Ds = m_rootView.player3Ds;
		for (playerIndex = 0; playerIndex < playerCount; playerIndex++)
		{
			Player3D player3D = player3Ds[playerIndex];
			// Flags are overwritten for every player, human or not, and
			// collectPotentialGesturesFromPlayer reads them later, so this must run first.
			player3D.isInClickRange = playerIsInClickRange(player3D, p_location);
		}
	}

	private void collectPotentialGestures()
	{
		int playerIndex = 0;
		int playerCount = m_rootView.playerCount;
		m_gestureCandidates.Clear();
		Player3D[] player3Ds = m_rootView.player3Ds;
		for (playerIndex = 0; playerIndex < playerCount; playerIndex++)
		{
			Player3D p_playerView = player3Ds[playerIndex];
			if (isHumanTeam(p_playerView))
			{
				collectPotentialGesturesFromPlayer(p_playerView);
			}
		}
		// Swipe tracking only starts if some visible arrow belongs to a player near the press.
		if (m_gestureCandidates.Count == 0)
		{
			m_mouseDown = false;
		}
		else
		{
			m_mouseDown = true;
		}
	}

	private void collectPotentialGesturesFromPlayer(Player3D p_playerView)
	{
		int gestureIndex = 0;
		Player player = p_playerView.getPlayer();
		UnityScript.Lang.Array gestures = player.getGestures();
		int length = gestures.length;
		GestureArrow gestureArrow = null;
		for (gestureIndex = 0; gestureIndex < length; gestureIndex++)
		{
			gestureArrow = gestures[gestureIndex] as GestureArrow;
			// The range check uses the arrow's source player, not the player whose list holds the
			// arrow.
			Player sourcePlayer = gestureArrow.getSourcePlayer();
			Player3D key = m_playerToViewMap[sourcePlayer];
			if (playerClickRangeFlagSet(sourcePlayer) && gestureArrow.visible)
			{
				m_gestureCandidates.Add(gestureArrow);
				// Each candidate is reset as it is collected, so parsing starts from a clean
				// arrow.
				gestureArrow.reset();
			}
		}
	}

	private bool playerIsInClickRange(Player3D p_player, Vector2 p_click)
	{
		bool result = false;
		float distance = distanceToClick(p_player, p_click);
		// In range means strictly closer than 60 scaled units to the player's screen point.
		if (!((double)distance >= (double)GESTURE_CLICK_RANGE * (double)UIElement.XFactor))
		{
			result = true;
		}
		return result;
	}

	private bool playerClickRangeFlagSet(Player p_player)
	{
		Player3D player3D = null;
		player3D = m_playerToViewMap[p_player];
		return player3D.isInClickRange;
	}

	private bool isHumanTeam(Player3D p_player)
	{
		Player player = null;
		Team team = null;
		player = p_player.getPlayer();
		team = player.team;
		return team.isHuman;
	}

	private float distanceToClick(Player3D p_player, Vector2 p_clickLocation)
	{
		Vector2D screenLocation = p_player.getScreenLocation();
		Vector2 cache = m_cache;
		cache.x = screenLocation.x;
		cache.y = screenLocation.y;
		// Straight-line screen distance: a player at (100,100) and a click at (130,140) are 50
		// apart, which is in range at XFactor 1.
		return Vector2.Distance(cache, p_clickLocation);
	}

	private void onGestureCompleted(GestureArrow p_chosenGesture)
	{
		if (RuntimeServices.EqualityOperator(p_chosenGesture, null))
		{
			return;
		}
		Button button = null;
		Player player = null;
		button = p_chosenGesture.getButton();
		player = p_chosenGesture.getPlayer();
		// The current button moves to previous before any check, so even an ignored gesture clears
		// the current button and shifts it into the previous one.
		ActionButton.s_prevButton = ActionButton.s_currButton;
		ActionButton.s_currButton = null;
		if (!RuntimeServices.EqualityOperator(null, button))
		{
			// During a guided action only that gesture is accepted; others are ignored and the
			// current button stays cleared.
			if (Guide.CURR_ACTION != null && Guide.CURR_ACTION != Guide.NOACTION && button.text != Guide.CURR_ACTION)
			{
				Debug.Log("skipping non fte gesture during fte");
				return;
			}
			ActionButton.s_currButton = button;
			issueActionResolution(button, player);
		}
	}

	private void issueActionResolution(Button p_button, Player p_player)
	{
		ProbabilityCalculator probabilityCalculator = null;
		ActiveChoice activeChoice = null;
		double successRate = default(double);
		bool success = default(bool);
		Team team = null;
		string buttonText = null;
		buttonText = p_button.text;
		// Feedback is spawned, the button is marked pressed and the inactivity clock restarts
		// before the roll.
		p_player.match.spawnActionFeedback(p_player, buttonText, false, false);
		p_button.pressed = true;
		p_player.match.startInactivityClock();
		successRate = p_button.successRate;
		probabilityCalculator = ProbabilityCalculator.instance();
		// The roll is labelled with the button text and uses its stored success rate.
		success = probabilityCalculator.successRoll(RuntimeServices.op_Addition(RuntimeServices.op_Addition("setActiveChoice (", buttonText), ")"), successRate, 2);
		// The guided action always succeeds, with success rate forced to 10.
		if (buttonText == Guide.CURR_ACTION)
		{
			success = true;
			successRate = 10.0;
			ActionButton.s_prevButton = p_button;
		}

		team = p_player.team;
		// The team's single active choice is overwritten in place, replacing any earlier choice,
		// and used is reset to false.
		activeChoice = team.activeChoice;
		activeChoice.name = buttonText;
		activeChoice.successRate = successRate;
		activeChoice.success = success;
		activeChoice.player = p_player;
		activeChoice.used = false;
		activeChoice.isGesture = activeChoice.isGestureAction();
		// Resolution runs at once, on the same release event.
		ResultResolver.instance().resolveButtonAction(p_player.match);
	}
}
