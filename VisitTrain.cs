using System;

/// <summary>
/// Step shown while either training screen is visible.
/// </summary>
[System.Serializable]
public class VisitTrain : Guide
{
    /// <summary>
    /// Static and shared by every instance; the first visible screen found triggers it. The
    /// training screen names itself "TrainPlayerScreenV2".
    /// </summary>
    [NonSerialized]
    private static string[] SCREENS = new string[] { "TrainPlayerScreenV2", "deckTrainPlayerScreen" };

    public VisitTrain(int p_id) : base(p_id)
    {
    }

    public override bool triggered(TutorialController p_controller)
    {
        UIContainer trainScreen = null;
        UILayer ui = p_controller.game.getUI();
        for (int i = 0; i < SCREENS.Length; ++i)
        {
            trainScreen = ui.findScreenByName(SCREENS[i]);
            if (trainScreen != null && trainScreen.visible == true)
            {
                return true;
            }
        }
        return false;
    }

    public override void enter(TutorialController p_controller)
    {
        base.enter(p_controller);
        // The visual button is shown before the guide text is set.
        base.showVisualBtn(true);

        label.text = Localization.getString("TXT_GUIDE_4");
    }
}
