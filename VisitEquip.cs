/*
 * Walks the user through the gear enhance screen while either enhance screen is visible and the
 * deck has a card of type 3. m_step drives a small state machine. In step 0, a card indicator
 * follows the first suitable card in the selected equipment list. A card click moves to step 1,
 * which swaps in a circle indicator, hides the guide's container and hooks the equip button. In
 * step 2 the circle tracks that button. A card click from step 1 on, or a click on the equip
 * button, marks the guide completed.
 */
using System;

[System.Serializable]
public class VisitEquip : Guide
{
    /// <summary>
    /// Static and shared by every instance; both names are checked in this order. The enhance
    /// screen names itself "enhancePlayerScreenV2" and holds its card lists and Save button itself.
    /// </summary>
    [NonSerialized]
    private static string[] SCREENS = new string[] { "enhancePlayerScreenV2", "deckEnhanceCardScreen" };

    /// <summary>
    /// 0 points at cards, 1 swaps indicators and 2 points at the equip button. Card clicks and step
    /// 1 of execute raise it.
    /// </summary>
    private int m_step = 0;
    /// <summary>
    /// The current indicator, replaced in step 1; deleteIndicator disposes it but leaves this
    /// reference set.
    /// </summary>
    private UIContainer m_indicator = null;

    public VisitEquip(int p_id): base(p_id)
    {
    }

    public override bool triggered(TutorialController p_controller)
    {
        UIContainer enhanceScreen = null;
        UILayer ui = p_controller.game.getUI();
        Deck deck = p_controller.game.user.deck;
        for (int i = 0; i < SCREENS.Length; ++i)
        {
            enhanceScreen = ui.findScreenByName(SCREENS[i]);
            // Visibility and a type 3 card must both hold; the next name is tried whenever any
            // part fails.
            if (enhanceScreen != null && enhanceScreen.visible == true && deck.hasType(3))
            {
                return true;
            }
        }
        return false;
    }

    public override void enter(TutorialController p_controller)
    {
        base.enter(p_controller);

        CardIndicator indicator = new CardIndicator(true);
        // A fixed starting position, used until execute moves the indicator over a card.
        indicator.x = 210;
        indicator.y = 150;
        screen.addElementFront(indicator);

        label.text = Localization.getString("TXT_GUIDE_3");
        m_indicator = indicator;

        UILayer ui = p_controller.game.getUI();
        UIContainer enhanceScreen = null;
        enhanceScreen = ui.findScreenByName("enhancePlayerScreenV2");
        if (null == enhanceScreen)
            enhanceScreen = ui.findScreenByName("deckEnhanceCardScreen");

        if (enhanceScreen != null)
        {
            // The shown list is the one of the chosen gear type; its cards get the click hooks.
            UIContainer swapBase = enhanceScreen;
            UISwipeList swipeList = (swapBase.getView("equipmentList" + EnhancePlayerScreenV2.m_selectedEquipType) as UISwipeList);
            if (null != swipeList)
            {
                for (int i = 0; i < swipeList.numHitTargets; ++i)
                {
                    for (int j = 0; j < swipeList.numItems; ++j)
                    {
                        // Keys pair hit target i with item j, so target 1, item 3 looks up
                        // "cardBackground.1,3"; every such card gets onSelectCard.
                        string key = string.Empty + i + "," + j;
                        CardFlip card = (swipeList.getView("cardBackground." + key) as CardFlip);
                        card.addClickCallback(onSelectCard, true);
                    }
                }
            }
        }
    }

    public override void execute(TutorialController p_controller, int p_time)
    {
        UILayer ui = null;
        UIContainer enhanceScreen = null;

        ui = p_controller.game.getUI();
        // swapBase is resolved once per call, and steps 1 and 2 read the equip button from the
        // screen found here.
        UIContainer swapBase = null;
        enhanceScreen = ui.findScreenByName("enhancePlayerScreenV2");
        if (null == enhanceScreen)
            enhanceScreen = ui.findScreenByName("deckEnhanceCardScreen");
        if (null != enhanceScreen)
            swapBase = enhanceScreen;

        if (m_step == 0)
        {
            enhanceScreen = ui.findScreenByName("enhancePlayerScreenV2");
            if (null == enhanceScreen)
                enhanceScreen = ui.findScreenByName("deckEnhanceCardScreen");
            if (enhanceScreen != null)
            {
                UISwipeList swipeList = (swapBase.getView("equipmentList" + EnhancePlayerScreenV2.m_selectedEquipType) as UISwipeList);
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
                            // y is scaled with the real Y factor, while x below uses the plain X
                            // factor.
                            float cardY = card.rect.y / UIElement.getRealYFactor();
                            // A card qualifies if no more than half of it lies left of x 0, it is
                            // visible, x < 250 and scaled y < 125. For example, a card 100 wide
                            // qualifies at x -40 but not at x -60.
                            if (card.rect.x >= -card.width * 0.5f && card.visible == true && card.rect.x < 250 && cardY < 125)
                            {
                                // x adds the swipe area's offset, is scaled down and moved 50
                                // left; y is the card's scaled y plus 50.
                                m_indicator.x = (card.rect.x + swipeArea.rect.x) / UIElement.getXFactor() - 50;
                                m_indicator.y = cardY + 50;
                                // Pushing both counters to their limits ends both loops, so the
                                // first qualifying card wins.
                                i = swipeList.numHitTargets;
                                j = swipeList.numItems;
                                found = true;
                            }
                        }
                    }
                }
                // The indicator is hidden whenever no card qualifies in this update.
                m_indicator.visible = found;
            }
        }
        else if (m_step == 1)
        {
            deleteIndicator();
            // Step 1 runs once: the circle starts at a fixed spot, and step 2 then moves it onto
            // the button.
            m_indicator = new CircleIndicator(true);
            m_indicator.x = 620;
            m_indicator.y = 375;
            screen.addElementFront(m_indicator);
            container.visible = false;
            ui = p_controller.game.getUI();
            enhanceScreen = ui.findScreenByName("enhancePlayerScreenV2");
            if (null == enhanceScreen)
                enhanceScreen = ui.findScreenByName("deckEnhanceCardScreen");
            // The button comes from swapBase found at the top of execute; the lookup just above
            // does not feed it.
            UIButton panelButton = (swapBase.getView("equipBtn") as UIButton);
            panelButton.addClickCallback(onSubsitutionConfirm, true);
            m_step++;
        }
        else if (m_step == 2)
        {
            ui = p_controller.game.getUI();
            enhanceScreen = ui.findScreenByName("enhancePlayerScreenV2");
            if (null == enhanceScreen)
                enhanceScreen = ui.findScreenByName("deckEnhanceCardScreen");
            // Returns early, skipping base.execute, while neither enhance screen exists.
            if (null == enhanceScreen)
                return;
            UIButton panelButton = (swapBase.getView("equipBtn") as UIButton);
            m_indicator.preservePos = true;
            m_indicator.x = panelButton.rect.x / UIElement.getXFactor() - 45;
            // Both coordinates are divided by the X factor. A button at (900, 600) with factor 1.5
            // gives (555, 315).
            m_indicator.y = panelButton.rect.y / UIElement.getXFactor() - 85;
        }

        base.execute(p_controller, p_time);
    }

    private void onSelectCard(UIButton p_button)
    {
        // Each card click advances one step; a click at step 1 or later removes the indicator and
        // completes the guide.
        m_step++;
        if (m_step >= 2)
        {
            deleteIndicator();
            completed = true;
        }
    }

    private void onSubsitutionConfirm(UIButton p_button)
    {
        // Only marks completion; the circle indicator is not removed here.
        completed = true;
    }

    private void deleteIndicator()
    {
        // The indicator is removed from the screen only when one exists, and dispose runs whenever
        // the indicator is set.
        if (m_indicator != null)
        {
            if (null != screen)
                screen.removeElement(m_indicator);
            m_indicator.dispose(true);
        }
    }
}
