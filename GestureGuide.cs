/*
 * Teaches one skill gesture. It fires when any human court player has a visible gesture arrow
 * whose button text equals m_skill. On entry it pauses the match, rings each arrow's player with a
 * circle indicator and moves the tip out of the way. While it runs, it drives the match and the 3D
 * scene itself and unpauses once the skill's button has been pressed. Completion then follows
 * through Guide's deferred flag. CURR_ACTION names the skill for the life of the step.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GestureGuide : MatchGuide {
	private string m_skill;
	private string m_guideText;

	public GestureGuide(int p_id, string p_skill, string p_guideText) : base(p_id) {
		m_skill = string.Empty;
		m_guideText = string.Empty;

		m_skill = p_skill;
		m_guideText = p_guideText;
	}

	public override bool triggered(TutorialController p_controller) {
		// MatchGuide is true when no match option window is open; otherwise it defers to Guide,
		// which is false.
		if(false == base.triggered(p_controller)) return false;

		Match match = p_controller.game.getMatch();
		List<Player> players = match.humanTeam.courtPlayers;
		foreach(Player p in players) {
			UnityScript.Lang.Array gestures = (System.Array)p.getGestures();
			int gestureCount = gestures.length;
			for(int i = 0; i < gestureCount; ++i) {
				GestureArrow gesture = gestures[i] as GestureArrow;
				Button button = null;
				if(null != gesture && gesture.visible) {
					button = gesture.getButton();
					if(null != button && button.text == m_skill) {
						return true;
					}
				}
			}
		}
		return false;
	}

	public override void enter(TutorialController p_controller) {
		base.enter(p_controller);

		// checkForButton sets m_completeNextFrame once the skill button was pressed, so a later
		// re-entry completes and exits at once instead of pausing again.
		if(m_completeNextFrame) {
			completed = true;
			exit(p_controller);
			return;
		}

		var game = p_controller.game;
		game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
		var player3Ds = game.getRoot3D().player3Ds;
		int playerCount = game.getRoot3D().playerCount;
		for(int j = 0; j < playerCount; ++j) {
			Player3D p3D = player3Ds[j];
			Player p = p3D.getPlayer();
			UnityScript.Lang.Array gestures = (System.Array)p.getGestures();
			int gestureCount = gestures.length;
			for(int i = 0; i < gestureCount; ++i) {
				GestureArrow gesture = gestures[i] as GestureArrow;
				Button button = null;
				if(null != gesture && gesture.visible) {
					button = gesture.getButton();
					if(null != button && button.text == m_skill) {
						var gestureLocation = p3D.getScreenLocation();
						var indicator = new CircleIndicator(true);
						// The screen location is divided by the UI scale factors to get layout
						// units, then shifted by 170 and 128. For example, location (640, 400) at
						// factors 2 gives (150, 72).
						indicator.x = gestureLocation.x / UIElement.getXFactor() - 170.0f;
						indicator.y = gestureLocation.y / UIElement.getYFactor() - 128.0f;
						screen.addElementFront(indicator);
						avoidCircle(indicator);
						// This break leaves only the gesture loop, so the other players are still
						// checked and can get their own indicator.
						break;
					}
				}
			}
		}

		showVisualBtn(false);
		label.text = Localization.getString(m_guideText);
		// Exit resets this to NOACTION.
		Guide.CURR_ACTION = m_skill;
	}

	public override void execute(TutorialController p_controller, int p_time) {
		base.execute(p_controller, p_time);
		// checkForButton releases any pressed button of another skill, so only the taught skill
		// resumes the match.
		if(checkForButton(m_skill))
			p_controller.game.handleMessage(0, GameState.IN_MATCH_STATE);

		// The match and 3D root are updated with zero arguments on every execute call, whether
		// paused or not.
		p_controller.game.getMatch().update(0, 0, 0);
		p_controller.game.getRoot3D().update(0);
	}

	public override void exit(TutorialController p_controller) {
		Guide.CURR_ACTION = Guide.NOACTION;
		base.exit(p_controller);
	}
}
