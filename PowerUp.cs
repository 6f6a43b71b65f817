/*
 * Walkthrough of powering up a player card. It fires when a screen in SCREENS is visible and shows
 * its power-up button, then rings that button. After that, m_step, advanced by click callbacks,
 * drives execute. Step 1 places a card indicator on the evolve screen's swipe list and hooks every
 * card. Step 2 keeps that indicator on the first card while it is in view. Step 3 rings the
 * confirm panel button, and step 4 keeps that ring aligned. Pressing confirm completes the guide.
 * The server is told on entry, so the report at completion is skipped.
 */
using System;

[Serializable]
public class PowerUp : Guide {
	[NonSerialized]
	static private string[] SCREENS = new string[] {
			"swapPlayerScreen", "evolvePlayerScreen",
			"trainPlayerScreen", "playerInfoScreen",
			"deckEvolveCardScreen", "deckTrainPlayerScreen",
			"deckPlayerInfoScreen"
		};

	private int m_step;
	private UIContainer m_indicator;

	public PowerUp(int p_id) : base(p_id) {

	}

	public override bool triggered(TutorialController p_controller) {
		// 파워업일때 띄우고.
		// 다른 팝업일때는 막는다.
		UIContainer overlay = null;
		var ui = p_controller.game.getUI();
		// The loop stops at the first visible screen. If none is visible, overlay is left as the
		// lookup of the last name.
		for(int i = 0; i < SCREENS.Length; ++i) {
			overlay = ui.findScreenByName(SCREENS[i]);
			if(null != overlay && overlay.visible) {
				break;
			}
		}
		// It fires only if that screen's power-up button is visible.
		return (null != overlay && overlay.getView("powerupButton").visible) ? true : false;
	}

	public override void enter(TutorialController p_controller) {
		base.enter(p_controller);
		UIContainer overlay = null;
		var ui = p_controller.game.getUI();
		for(int i = 0; i < SCREENS.Length; ++i) {
			overlay = ui.findScreenByName(SCREENS[i]);
			if(null != overlay && overlay.visible) {
				break;
			}
		}
		// This repeats triggered's search, so enter relies on triggered having just found a
		// visible screen.
		var button = overlay.getView("powerupButton") as UIButton;
		if(null != overlay)
			button.addClickCallback(onPowerUp, true);
		m_indicator = new CircleIndicator(true);
		m_indicator.preservePos = true;
		// The ring sits 50 and 85 units from the button's top-left in layout units. For example, a
		// button at (300, 400) with factors 2 gives (100, 115).
		m_indicator.x = button.rect.x / UIElement.getXFactor() - 50.0f;
		m_indicator.y = button.rect.y / UIElement.getYFactor() - 85.0f;
		screen.addElementFront(m_indicator);
		label.text = Localization.getString("TXT_GUIDE_2");
		updateToServer(p_controller);
		// Step 0 waits for onPowerUp to move to 1.
		m_step = 0;
	}

	protected virtual void onScreenClose(UIButton p_button) {
		base.onScreenClose(p_button as UIContainer);

		completed = false;
		m_step = 0;
	}

	public override void execute(TutorialController p_controller, int p_time) {
		var game = p_controller.game;
		var ui = game.getUI();
		var evolve = ui.findScreenByName("evolvePlayerScreen");
		if(null != evolve) {
			var powerup = evolve.getView("swapPlayerBase") as UIContainer;
		}
		// Step 1 is reached through the onPowerUp click.
		if(1 == m_step) {
			// 컨펌 인디케이터 찍는다.
			deleteIndicator();
			m_indicator = new CardIndicator(true);
			m_indicator.preservePos = true;
			screen.addElementFront(m_indicator);
			evolve = ui.findScreenByName("evolvePlayerScreen");
			if(null != evolve) {
				var powerup = evolve.getView("swapPlayerBase") as UIContainer;
				var swiper = powerup.getView("swipelist") as UISwipeList;
				if(null != swiper) {
					// 보이는 카드중에 하나를 클릭한다.
					for(int i = 0; i < swiper.numHitTargets; ++i) {
						for(int j = 0; j < swiper.numItems; ++j) {
							var key = string.Empty + i + "," + j;
							var card = swiper.getView("cardBackground." + key) as CardFlip;
							(card as UIButton).addClickCallback(onSelectCard, true);
							if(j == 0 && i == 0) {
								m_indicator.x = swiper.rect.x / UIElement.getXFactor() - 45;
								m_indicator.y = swiper.rect.y / UIElement.getYFactor() - 85;
							}
						}
					}
				}
				// The step advances to 2 only once the evolve screen exists; otherwise step 1 is
				// retried on the next frame.
				m_step = m_step + 1;
			}
		}
		else if(2 == m_step) {
			ui = p_controller.game.getUI();
			evolve = ui.findScreenByName("evolvePlayerScreen");
			if(null != evolve) {
				var powerup = evolve.getView("swapPlayerBase") as UIContainer;
				var swiper = powerup.getView("swipelist") as UISwipeList;
				if(null != swiper) {
					bool visible = false;
					// 보이는 카드중에 하나를 클릭한다.
					for(int i = 0; i < swiper.numHitTargets; ++i) {
						for(int j = 0; j < swiper.numItems; ++j) {
							var key = string.Empty + i + "," + j;
							var card = swiper.getView("cardBackground." + key) as CardFlip;
							if(card.rect.x >= -card.width * 0.5f && card.visible) {
								if(card.rect.x < 250) {
									if(j == 0 && i == 0) {
										var holder = swiper.getView("swipearea");
										m_indicator.x = card.rect.x / UIElement.getXFactor() - 50.0f;
										m_indicator.y = card.rect.y / UIElement.getYFactor() - 90.0f;
										m_indicator.x = holder.rect.x / UIElement.getXFactor() + m_indicator.x;
										m_indicator.y = holder.rect.y / UIElement.getYFactor() + m_indicator.y;
										visible = true;
										break;
									}
									visible = true;
								}
							}
						}
						// The outer loop stops after its first pass, so only hit target 0 is
						// scanned.
						break;
					}
					// The indicator shows while any card of that row is in range; it is positioned
					// only from card 0,0.
					m_indicator.visible = visible;
				}
			}
		}
		else if(3 == m_step) {
			deleteIndicator();
			container.visible = false;
			ui = p_controller.game.getUI();
			evolve = ui.findScreenByName("evolvePlayerScreen");
			// Step 3 falls back to the deck evolve screen. With neither screen, it returns before
			// base.execute, so completion is not processed that frame.
			if(null == evolve)
				evolve = ui.findScreenByName("deckEvolveCardScreen");
			if(null == evolve) return;
			var powerup = evolve.getView("swapPlayerBase") as UIContainer;
			var powerupButton = powerup.getView("panelButton") as UIButton;
			powerupButton.addClickCallback(onPowerUpConfirm, true);
			m_indicator = new CircleIndicator(true);
			m_indicator.preservePos = true;
			m_indicator.x = powerupButton.rect.x / UIElement.getXFactor();
			m_indicator.y = powerupButton.rect.y / UIElement.getXFactor();
			screen.addElementFront(m_indicator);
			// Step 4 waits on onPowerUpConfirm.
			m_step = m_step + 1;
		}
		else if(m_step == 4) {
			ui = p_controller.game.getUI();
			evolve = ui.findScreenByName("evolvePlayerScreen");
			if(null == evolve)
				evolve = ui.findScreenByName("deckEvolveCardScreen");
			if(null == evolve) return;
			var powerup = evolve.getView("swapPlayerBase") as UIContainer;
			var powerupButton = powerup.getView("panelButton") as UIButton;
			// The ring is realigned every frame, 45 and 85 from the panel button's top-left.
			m_indicator.x = powerupButton.rect.x / UIElement.getXFactor() - 45;
			m_indicator.y = powerupButton.rect.y / UIElement.getXFactor() - 85;
		}
		base.execute(p_controller, p_time);
	}

	public override void exit(TutorialController p_controller) {
		m_step = 0;
		base.exit(p_controller);
	}

	/// <summary>
	/// Each of these click handlers moves m_step on by one.
	/// </summary>
	void onPowerUp(UIButton p_button) {
		m_step = m_step + 1;
	}
	void onSelectCard(UIButton p_button) {
		m_step = m_step + 1;
	}
	void onPowerUpConfirm(UIButton p_button) {
		completed = true;
	}
	/// <summary>
	/// Callers assign a fresh indicator right after this.
	/// </summary>
	void deleteIndicator() {
		if(null != m_indicator) {
			screen.removeElement(m_indicator);
			m_indicator.dispose(true);
		}
	}
}
