/*
 * Adds to NoOverScreens the need for a visible stadium screen above 0.95 alpha, so landing steps
 * wait until the screen has nearly faded in.
 */
using System;

[Serializable]
public class NoOverScreensOnLanding : NoOverScreens {
	public NoOverScreensOnLanding(int p_id) : base(p_id) {

	}

	public override bool triggered(TutorialController p_controller) {
		if(false == base.triggered(p_controller)) return false;

		var game = p_controller.game;
		var landing = game.getUI().findScreenByName("StadiumScreen");
		return (null != landing && landing.visible && landing.alpha > 0.95f) ? true : false;
	}
}
