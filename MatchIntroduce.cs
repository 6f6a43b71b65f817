/*
 * Match step shown outside tournaments once the action tag layer exists and either team's shooting
 * guard has the ball. It pauses the match with a tip and the visual button, and resumes play on
 * exit.
 */
using System;

[Serializable]
public class MatchIntroduce : Guide {
	public MatchIntroduce(int p_id) : base(p_id) {

	}

	public override bool triggered(TutorialController p_controller) {
		var game = p_controller.game;
		if(game.getMatch().isTournament) return false;
		var layer = game.getUI().findScreenByName("actionTagLayer");
		if(null != layer) {
			Match match = game.getMatch();
			Player ball = match.homeTeam.courtPlayers[PlayerPositions.SHOOTING_GUARD];
			Player opp = match.awayTeam.courtPlayers[PlayerPositions.SHOOTING_GUARD];
			if(ball.hasBall() || opp.hasBall()) {
				// 조건 만족.
				return true;
			}
		}
		return false;
	}

	public override void enter(TutorialController p_controller) {
		base.enter(p_controller);

		p_controller.game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
		showVisualBtn(true);
		label.text = Localization.getString("TXT_GUIDE_6");
	}

	public override void exit(TutorialController p_controller) {
		// Play resumes before base.exit disposes the tutorial screen.
		p_controller.game.handleMessage(0, GameState.IN_MATCH_STATE);
		base.exit(p_controller);
	}
}
