/*
 * Step base that blocks triggering while any over screen named in SCREENS is visible; currently
 * that is only the discount offer. Subclasses chain their own checks after it.
 */
using System;

[Serializable]
public class NoOverScreens : Guide {
	public NoOverScreens(int p_id) : base(p_id) {

	}

	[NonSerialized]
	static private string[] SCREENS = new string[] {
		"discountOfferScreen"
	};

	public override bool triggered(TutorialController p_controller) {
		UILayer ui = p_controller.game.getUI();
		for(int i = 0; i < SCREENS.Length; ++i) {
			UIContainer screen = ui.findOverScreenByName(SCREENS[i]);
			if(null != screen && screen.visible) {
				return false;
			}
		}
		return true;
	}
}
