/*
 * Base for in-match steps. A step may fire only while no match option window is open. It offers
 * helpers to move the tip container off an indicator and to detect that a named action button was
 * pressed. On exit it keeps the match paused if the option window is up, otherwise it resumes
 * play.
 */
using System;

[Serializable]
public class MatchGuide : Guide {
	private UnityScript.Lang.Array m_circles;

	public MatchGuide(int p_id) : base(p_id) {
		m_circles = new UnityScript.Lang.Array();
	}

	public override bool triggered(TutorialController p_controller) {
		UILayer ui = p_controller.game.getUI();
		MatchOptionWindow optionWindow = ui.findScreenByName("MatchOptionWindow") as MatchOptionWindow;
		// With the window open, this defers to Guide, which never triggers.
		return (null != optionWindow) ? base.triggered(p_controller) : true;
	}

	protected virtual void avoidCircles() {

	}

	protected virtual void avoidCircle(UIContainer p_container) {
		UIContainer container = this.container;
		UnityEngine.Rect pRect = p_container.rect;
		UnityEngine.Rect cRect = container.rect;
		UnityEngine.Vector2 pVector = pRect.center;
		UnityEngine.Vector2 cVector = cRect.center;
		// Only vertical overlap counts, because both x values are zeroed. For example, heights 100
		// and 60 give maxDist 80, so centres 50 apart overlap and the tip moves.
		float maxDist = (pRect.height + cRect.height) * 0.5f;
		cVector.x = 0;
		pVector.x = 0;
		float dist = UnityEngine.Vector2.Distance(pVector, cVector);
		if(dist < (maxDist)) {
			// The tip goes below the indicator if it fits on screen, else above it. The pixel
			// value is divided by the real Y factor to return to layout units.
			if(pRect.yMax + cRect.height < UnityEngine.Screen.height)
				container.y = pRect.yMax / UIElement.getRealYFactor();
			else
				container.y = (pRect.y - cRect.height) / UIElement.getRealYFactor();
		}
	}

	protected virtual bool checkForButton(string p_text) {
		Button currButton = ActionButton.s_currButton;
		// A pressed button for a different action is released and cleared, so only the taught
		// action gets through.
		if(null != currButton && currButton.text != p_text) {
			ActionButton.s_currButton = null;
			currButton.pressed = false;
			return false;
		}
		Button prevButton = ActionButton.s_prevButton;
		if(null != prevButton && prevButton.text == p_text) {
			// Completion is deferred: Guide.execute turns this flag into completion on its next
			// call.
			m_completeNextFrame = true;
			return true;
		}
		return false;
	}

	public override void exit(TutorialController p_controller) {
		UILayer ui = p_controller.game.getUI();
		MatchOptionWindow optionWindow = ui.findScreenByName("MatchOptionWindow") as MatchOptionWindow;
		if(null != optionWindow) optionWindow.doNotUnpause = true;

		if(null != optionWindow)
			p_controller.game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
		else
			p_controller.game.handleMessage(0, GameState.IN_MATCH_STATE);
		base.exit(p_controller);
	}
}
