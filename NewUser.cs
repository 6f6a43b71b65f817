/*
 * Two-stage first-play step. First it rings the navigation bar's league button on the stadium
 * screen. After that button is clicked and the season screen appears, it rings the season's game
 * button, and completes when that is clicked. The click callbacks move m_step from ENTER_LANDING
 * through WAIT_LANDING and ENTER_SEASON to WAIT_SEASON, and execute builds each stage's indicator.
 * exit resets the step so a later run starts over.
 */
using System;

[Serializable]
public class NewUser : NoOverScreens {
	private CircleIndicator m_indicator;

	private int m_step;
	[NonSerialized]
	static private int ENTER_LANDING = 1;
	[NonSerialized]
	static private int WAIT_LANDING = 2;
	[NonSerialized]
	static private int ENTER_SEASON = 3;
	[NonSerialized]
	static private int WAIT_SEASON = 4;

	public NewUser(int p_id) : base(p_id) {
		m_step = ENTER_LANDING;
	}

	public override bool triggered(TutorialController p_controller) {
		if(false == base.triggered(p_controller)) return false;

		var ui = p_controller.game.getUI();
		var landing = ui.findScreenByName("StadiumScreen");
		// The stadium must be fully shown, with alpha exactly 1, so a fading screen does not
		// count; a run left at WAIT_SEASON restarts from the first stage.
		if(null != landing && landing.visible && landing.alpha == 1) {
			// 랜딩에 있음. 처음부터 다시 시작.
			if(WAIT_SEASON == m_step)
				m_step = ENTER_LANDING;
			return true;
		}
		else if(ENTER_SEASON == m_step) {
			// ENTER_SEASON fires without checking screens, because execute itself waits for the
			// season screen.
			return true;
		}
		else if(WAIT_SEASON == m_step) {
			// WAIT_SEASON fires only while the season screen is visible.
			var season = ui.findScreenByName("SeasonScreen");
			if(null != season && season.visible) {
				// 시즌스크린에 있고 이전 발동조건 만족.
				return true;
			}
		}
		return false;
	}

	public override void execute(TutorialController p_controller, int p_time) {
		if(ENTER_LANDING == m_step) {
			// 메뉴 버튼 인디케이터.
			label.text = Localization.getString("TXT_GUIDE_1");
			var game = p_controller.game;
			var landing = game.getUI().findScreenByName("StadiumScreen");
			if(null != landing) {
				// The stadium's way to the season is the navigation bar's League button.
				var btn = game.getUI().getNavBar2().getView("Button3") as UIButton;
				if(null != btn) {
					btn.addClickCallback(toSeason, true);
					centerOnButton(btn);
				}
			}
			screen.addElementFront(m_indicator);
			// WAIT_LANDING has no work in execute; the toSeason click moves the step on to
			// ENTER_SEASON.
			m_step = WAIT_LANDING;
		}
		else if(ENTER_SEASON == m_step) {
			var game = p_controller.game;
			var season = game.getUI().findScreenByName("SeasonScreen");
			// Until the season screen exists, the step stays at ENTER_SEASON and is retried each
			// frame.
			if(null != season) {
				// The world map on the way wipes the over layer, the tutorial screen with it.
				if(null == screen.parent) base.enter(p_controller);
				// The tip container is hidden in the second stage, leaving only the indicator.
				container.visible = false;
				var btn = season.getView("gameButton") as UIButton;
				centerOnButton(btn);
				screen.addElementFront(m_indicator);
				// Moves the indicator a further 70.5 units from the button-based position.
				m_indicator.y -= 70.5f;
				(season.getView("gameButton") as UIButton).addClickCallback(toMatch, true);
				m_step = WAIT_SEASON;
			}
		}
		base.execute(p_controller, p_time);
	}

	/// <summary>
	/// Replaces any earlier indicator and places the new one at the button's top-left, with both
	/// coordinates divided by the X factor, then shifted 35 and 15. For example, rect (200, 300) at
	/// factor 2 gives (65, 135).
	/// </summary>
	public virtual void centerOnButton(UIButton p_button) {
		deleteIndicator();
		m_indicator = new CircleIndicator(true);
		m_indicator.preservePos = true;
		m_indicator.x = p_button.rect.x / UIElement.getXFactor();
		m_indicator.y = p_button.rect.y / UIElement.getXFactor();
		m_indicator.x -= 35;
		m_indicator.y -= 15;
	}

	public override void exit(TutorialController p_controller) {
		m_step = ENTER_LANDING;
		base.exit(p_controller);
	}

	private void toSeason(UIButton p_button) {
		m_step = ENTER_SEASON;
	}

	private void toMatch(UIButton p_button) {
		completed = true;
	}

	private void deleteIndicator() {
		if(null != m_indicator) {
			screen.removeElement(m_indicator);
			m_indicator.dispose(true);
			m_indicator = null;
		}
	}
}
