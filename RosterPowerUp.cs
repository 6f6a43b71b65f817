/*
 * Lineup-screen step that, once the court background is fully opaque, marks each of the five slots
 * showing a power-up icon with a card indicator. While it runs, the five card buttons open only
 * viewPowerupCard, which completes the guide and remembers the clicked slot. On completion,
 * execute gives the cards back the lineup's own viewCard and opens the chosen card.
 */
using System;

[Serializable]
public class RosterPowerUp : Guide {
	private int m_index;
	private bool[] m_cards;

	public RosterPowerUp(int p_id, string p_completeIDs) : base(p_id, p_completeIDs) {
		m_index = -1;
		// An m_index of -1 means no card has been chosen yet; m_cards records which of the five
		// slots showed a power-up on entry.
		m_cards = new bool[5];
	}

	public override bool triggered(TutorialController p_controller) {
		var game = p_controller.game;
		var ui = game.getUI();
		var lineup = ui.findScreenByName("LineupScreen");
		if(null != lineup && lineup.visible) {
			var base3d = lineup.getView("courtBackground") as UIImage;
			if(1 == base3d.alpha) {
				for(int i = 0; i < 5; ++i) {
					var pu = lineup.getView("uipowerup." + i) as UIImage;
					if(pu.visible) {
						return true;
					}
				}
			}
		}
		return false;
	}

	public override void enter(TutorialController p_controller) {
		base.enter(p_controller);
		var game = p_controller.game;
		var ui = game.getUI();
		var lineup = ui.findScreenByName("LineupScreen") as LineupScreen;
		if(null != lineup && lineup.visible) {
			for(int i = 0; i < 5; ++i) {
				var pu = lineup.getView("uipowerup." + i) as UIImage;
				if(pu.visible) {
					var rect = pu.rect;
					var cardIndicator = new CardIndicator(true);
					cardIndicator.preservePos = true;
					cardIndicator.x = rect.x / UIElement.getXFactor() - 120;
					cardIndicator.y = rect.y / UIElement.getYFactor() - 90;
					screen.addElementFront(cardIndicator);
				}

				m_cards[i] = pu.visible;
			}

			for(int i = 0; i < 5; ++i) {
				var card = lineup.getView("cardBackground." + i) as UIButton;
				// wipeCallbacks removes the lineup's own handlers, so a tap can only finish the
				// guide.
				card.wipeCallbacks();
				card.addClickCallback(viewPowerupCard);
			}
		}
		label.text = Localization.getString("TXT_GUIDE_22");
	}

	public override void execute(TutorialController p_controller, int p_time) {
		base.execute(p_controller, p_time);
		// This runs on every call while completed is true, after base.execute has already reported
		// completion.
		if(completed) {
			var ui = p_controller.game.getUI();
			var lineup = ui.findScreenByName("LineupScreen") as LineupScreen;
			for(int i = 0; i < 5; ++i) {
				var card = lineup.getView("cardBackground." + i) as UIButton;
				card.addClickCallback(lineup.viewCard);
			}
			if(-1 == m_index) return;
			var button = lineup.getView("cardBackground." + m_index) as UIButton;
			lineup.viewCard(button);
		}
	}

	private void viewPowerupCard(UIButton p_button) {
		completed = true;
		// The slot index is the text after the last UIPageTable.DELIMITER in the button name. For
		// example, with "." as the delimiter, "cardBackground.3" gives 3.
		m_index = int.Parse(p_button.name.Substring(p_button.name.LastIndexOf(UIPageTable.DELIMITER) + 1));
	}
}
