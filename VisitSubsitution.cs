/*
 * Guides the user through the player swap screen while it is visible and its swipe list has data.
 * Entry places a card indicator, hooks every card in the list, calls updateToServer and resets
 * m_step. Each execute walks a three-step flow: step 0 moves the indicator over the first fitting
 * card, step 1 swaps in a circle and hooks the panel button, and step 2 follows that button.
 */
using System;

[System.Serializable]
public class VisitSubsitution : Guide
{
    /// <summary>
    /// 0 points at cards, 1 swaps indicators and 2 points at the panel button. Card clicks and
    /// execute advance it.
    /// </summary>
    private int m_step = 0;
    private UIContainer m_indicator = null;

    public VisitSubsitution(int p_id): base(p_id)
    {
    }

    public override bool triggered(TutorialController p_controller)
    {
        UILayer ui = p_controller.game.getUI();
        UIContainer swapScreen = ui.findScreenByName("swapPlayerScreen");
        
        if (swapScreen != null && swapScreen.visible == true)
        {
            UIContainer swapBase = (swapScreen.getView("swapPlayerBase") as UIContainer);
            UISwipeList swipeList = (swapBase.getView("swipelist") as UISwipeList);
            // A missing or empty data list keeps the guide untriggered.
            if (null != swipeList && null != swipeList.data && swipeList.data.length > 0)
            {
                return true;
            }
        }
        return false;
    }

    public override void enter(TutorialController p_controller)
    {
        base.enter(p_controller);

        m_indicator = new CardIndicator(true);
        m_indicator.x = 230;
        m_indicator.y = 150;
        screen.addElementFront(m_indicator);

        label.text = Localization.getString("TXT_GUIDE_20");

        UILayer ui = p_controller.game.getUI();
        UIContainer swapScreen = ui.findScreenByName("swapPlayerScreen");
        if (swapScreen != null)
        {
            UIContainer swapBase = (swapScreen.getView("swapPlayerBase") as UIContainer);
            UISwipeList swipeList = (swapBase.getView("swipelist") as UISwipeList);
            if (null != swipeList)
            {
                for (int i = 0; i < swipeList.numHitTargets; ++i)
                {
                    for (int j = 0; j < swipeList.numItems; ++j)
                    {
                        string key = string.Empty + i + "," + j;
                        CardFlip card = (swipeList.getView("cardBackground." + key) as CardFlip);
                        // Every hit target and item pair gets onSelectCard; for example, target 1,
                        // item 3 uses key "1,3".
                        card.addClickCallback(onSelectCard, true);
                    }
                }
            }
        }

        // Runs on every entry, so a guide re-entered after its trigger lapsed calls it again.
        updateToServer(p_controller);
        // A re-entry always starts at the card stage, even after earlier clicks.
        m_step = 0;
    }

    public override void execute(TutorialController p_controller, int p_time)
    {
        UILayer ui = null;
        UIContainer swapScreen = null;

       
        if (m_step == 0)
        {
            ui = p_controller.game.getUI();
            swapScreen = ui.findScreenByName("swapPlayerScreen");
            if (swapScreen != null)
            {
                UIContainer swapBase = (swapScreen.getView("swapPlayerBase") as UIContainer);
                UISwipeList swipeList = (swapBase.getView("swipelist") as UISwipeList);
                bool found = false;
                if (null != swipeList)
                {
                    for (int i = 0; i < swipeList.numHitTargets; ++i)
                    {
                        for (int j = 0; j < swipeList.numItems; ++j)
                        {
                            string key = string.Empty + i + "," + j;
                            CardFlip card = (swipeList.getView("cardBackground." + key) as CardFlip);
                            UIContainer swipeArea = swipeList.getView("swipearea");
                            // A card fits if no more than half of it lies left of x 0, it is
                            // visible and x < 250. There is no y bound here, and only the
                            // indicator's x is updated.
                            if (card.rect.x >= -card.width * 0.5f && card.visible == true && card.rect.x < 250)
                            {
                                m_indicator.x = (card.rect.x + swipeArea.rect.x) / UIElement.getXFactor() - 50;
                                // Pushing both counters to their limits exits both loops, keeping
                                // the first fitting card.
                                i = swipeList.numHitTargets;
                                j = swipeList.numItems;
                                found = true;
                            }
                        }
                    }
                }
                // The indicator is hidden whenever no card fits in this update.
                m_indicator.visible = found;
            }
        }

        // Separate ifs rather than else-if: step 1 advances to 2, so step 2 positions the new
        // circle in the same call.
        if (1 == m_step)
        {
            deleteIndicator();
            m_indicator = new CircleIndicator(true);
            m_indicator.preservePos = true;
            m_indicator.x = 620;
            m_indicator.y = 375;
            screen.addElementFront(m_indicator);
            container.visible = false;
            ui = p_controller.game.getUI();
            swapScreen = ui.findScreenByName("swapPlayerScreen");
            UIContainer swapBase = (swapScreen.getView("swapPlayerBase") as UIContainer);
            UIButton panelButton = (swapBase.getView("panelButton") as UIButton);
            // Clicking the panel button completes the guide.
            panelButton.addClickCallback(onSubsitutionConfirm, true);
            m_step++;
        }

        if (2 == m_step)
        {
            ui = p_controller.game.getUI();
            swapScreen = ui.findScreenByName("swapPlayerScreen");
            // Returns before base.execute while the swap screen is missing.
            if (null == swapScreen)
                return;
            UIContainer swapBase = (swapScreen.getView("swapPlayerBase") as UIContainer);
            UIButton panelButton = (swapBase.getView("panelButton") as UIButton);
            // The scaled rect is moved 45 and 85 from the button, with both coordinates divided by
            // the X factor. A button at (900, 600) with factor 1.5 gives (555, 315).
            m_indicator.x = panelButton.rect.x / UIElement.getXFactor() - 45;
            m_indicator.y = panelButton.rect.y / UIElement.getXFactor() - 85;
        }

        base.execute(p_controller, p_time);
    }

    private void onSelectCard(UIButton p_button)
    {
        // A click at step 0 only advances to 1. Any later click completes the guide and removes
        // the indicator, even before step 1 of execute has run.
        m_step++;
        if (m_step >= 2)
        {
            deleteIndicator();
            completed = true;
        }
    }

    private void onSubsitutionConfirm(UIButton p_button)
    {
        completed = true;
    }

    private void deleteIndicator()
    {
        if (m_indicator != null)
        {
            // The indicator is removed from the screen when one exists and then disposed; the
            // field keeps the disposed reference until it is reassigned.
            if (null != screen)
                screen.removeElement(m_indicator);
            m_indicator.dispose(true);
        }
    }
}
