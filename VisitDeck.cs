/// <summary>
/// Shows a guide while a screen named deckScreen exists and the deck holds fewer cards than its
/// size; on entry it shows the visual button and the guide text.
/// </summary>
[System.Serializable]
public class VisitDeck : Guide
{
    public VisitDeck(int p_id) : base(p_id)
    {
    }

    public override bool triggered(TutorialController p_controller)
    {
        Game game = p_controller.game;
        Deck deck = game.user.deck;
        UIContainer deckScreen = game.getUI().findScreenByName("deckScreen");
        return deckScreen != null && deck.deck.length < deck.size;
    }

    public override void enter(TutorialController p_controller)
    {
        base.enter(p_controller);
        base.showVisualBtn(true);

        label.text = Localization.getString("TXT_GUIDE_9");
    }
}
