/*
 * Shows a guide whenever the deck storage holds at least one card and either card selection screen
 * exists. Only the screen's existence is checked, not its visibility. On entry it shows the visual
 * button and the guide text.
 */
using System;

[System.Serializable]
public class UseStorage : Guide
{
    public UseStorage(int p_id): base(p_id)
    {
    }

    public override bool triggered(TutorialController p_controller)
    {
        UILayer ui = p_controller.game.getUI();
        UIContainer selectScreen = (ui.findScreenByName("cardSelectScreen") != null) ? ui.findScreenByName("cardSelectScreen") : (ui.findScreenByName("ChooseTypeOfPowerUp") != null) ? ui.findScreenByName("ChooseTypeOfPowerUp") : null;
        Deck deck = p_controller.game.user.deck;
        return deck.storage.length > 0 && selectScreen != null;
    }

    public override void enter(TutorialController p_controller)
    {
        base.enter(p_controller);
        base.showVisualBtn(true);

        label.text = Localization.getString("TXT_GUIDE_8");
    }
}
