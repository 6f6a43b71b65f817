/*
 * Landing-screen step that rings the stadium's countdown clock. It is offered when the user is
 * level 4 or above, has clock resets left, and the next game is at least a minute away.
 */
using System;

[Serializable]
public class LandingClockReset : NoOverScreensOnLanding {
	public LandingClockReset(int p_id) : base(p_id) {

	}

	public override bool triggered(TutorialController p_controller) {
		if(false == base.triggered(p_controller)) return false;

		var game = p_controller.game;
		TimeSpan timeSpan = new TimeSpan();
		// If nextGame is 90 seconds from now, TotalSeconds is 90 and the check passes; at 30
		// seconds it fails.
		timeSpan = game.user.nextGame - DateTime.Now;
		return (game.user.level >= 4 && game.user.clockResets > 0 && timeSpan.TotalSeconds >= 60) ? true : false;
	}

	public override void enter(TutorialController p_controller) {
		base.enter(p_controller);

		showVisualBtn(true);
		var indicator = new CircleIndicator(true);
		indicator.preservePos = true;
		screen.addElementFront(indicator);
		label.text = Localization.getString("TXT_GUIDE_16");
		var ui = p_controller.game.getUI();
		var landing = ui.findScreenByName("StadiumScreen");
		// Without a stadium screen, the indicator keeps its default position.
		if(null == landing) return;
		var time = landing.getView("timeHolder");
		indicator.x = time.rect.x / UIElement.getXFactor();
		// Both coordinates are divided by the X factor, and y is moved 140 units from the clock
		// holder's top edge.
		indicator.y = time.rect.y / UIElement.getXFactor() - 140;
	}
}
