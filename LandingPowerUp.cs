/*
 * Landing-screen step that shows a power-up tip with the visual button when the user's current
 * league round is 2. The indicator it creates is never added to the screen.
 */
using System;

[Serializable]
public class LandingPowerUp : NoOverScreensOnLanding {
	public LandingPowerUp(int p_id) : base(p_id) {

	}

	public override bool triggered(TutorialController p_controller) {
		if(false == base.triggered(p_controller)) return false;

		var game = p_controller.game;
		return (2 == game.user.currentLeagueInfo.leagueRound) ? true : false;
	}

	public override void enter(TutorialController p_controller) {
		base.enter(p_controller);
		showVisualBtn(true);
		var indicator = new CircleIndicator(true);
		var game = p_controller.game;
		label.text = Localization.getString("TXT_GUIDE_21");
	}
}
