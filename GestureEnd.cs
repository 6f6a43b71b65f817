/*
 * Tutorial step that fires once the human team's active choice is a gesture. It pauses the match,
 * shows a tip with the visual button, and resumes play on exit.
 */
using System;

[Serializable]
public class GestureEnd : Guide {
	public GestureEnd(int p_id) : base(p_id) {

	}

	public override bool triggered(TutorialController p_controller) {
		Team team = p_controller.game.getMatch().humanTeam;
		return team.activeChoice.isGesture ? true : false;
	}

	public override void enter(TutorialController p_controller) {
		base.enter(p_controller);

		p_controller.game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
		showVisualBtn(true);
		label.text = Localization.getString("TXT_GUIDE_14");
	}

	public override void exit(TutorialController p_controller) {
		// The match resumes before base.exit disposes the tutorial screen.
		p_controller.game.handleMessage(0, GameState.IN_MATCH_STATE);
		base.exit(p_controller);
	}
}
