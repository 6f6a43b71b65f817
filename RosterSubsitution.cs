/*
 * Shows a hint on the lineup screen. It fires while that screen is visible, its court background
 * is fully opaque and at least one of the five card glows is shown. On entry it places one card
 * indicator beside the power-up slot of each glowing card and sets the guide text.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RosterSubsitution : Guide
{
    public RosterSubsitution(int p_id) : base(p_id)
    {
    }

    public override bool triggered(TutorialController p_controller)
    {
        Game game = p_controller.game;
        UILayer ui = game.getUI();
        UIContainer lineupScreen = ui.findScreenByName("LineupScreen");

        if (lineupScreen != null && lineupScreen.visible == true)
        {
            UIImage courtBackground = (lineupScreen.getView("courtBackground") as UIImage);
            // Only an alpha of exactly 1 counts, so any lower alpha keeps the guide untriggered.
            if (courtBackground.alpha == 1)
            {
                for (int i = 0; i < 5; i++)
                {
                    UIImage cardGlow = (lineupScreen.getView("cardGlow." + i) as UIImage);
                    if (cardGlow.visible == true)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public override void enter(TutorialController p_controller)
    {
        base.enter(p_controller);
        base.showVisualBtn(true);
        UIContainer lineupScreen = p_controller.game.getUI().findScreenByName("LineupScreen");
        if (lineupScreen != null && lineupScreen.visible == true)
        {
            // Every glowing card gets its own indicator, so one entry can add several.
            for (int i = 0; i < 5; i++)
            {
                UIImage cardGlow = (lineupScreen.getView("cardGlow." + i) as UIImage);
                if (cardGlow.visible == true)
                {
                    Rect powerUpRect = lineupScreen.getView("uipowerup." + i).rect;
                    CardIndicator indicator = new CardIndicator(true);
                    indicator.preservePos = true;
                    // The slot's screen rect is divided by the scale factors and then moved 120
                    // left and 90 up. For example, a slot at x 600 with factor 2 gives 300 - 120 =
                    // 180.
                    indicator.x = powerUpRect.x / UIElement.getXFactor() - 120;
                    indicator.y = powerUpRect.y / UIElement.getYFactor() - 90;
                    screen.addElementFront(indicator);
                }
            }
        }
        label.text = Localization.getString("TXT_GUIDE_19");
    }
}
