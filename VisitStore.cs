/*
 * Shows the visual button when the base landing check passes and the current league round is
 * exactly 4.
 */
using System;
using UnityEngine;

[System.Serializable]
public class VisitStore : NoOverScreensOnLanding
{
    private int m_step = 0;

    public VisitStore(int p_id) : base(p_id)
    {
    }

    public override bool triggered(TutorialController p_controller)
    {
        if (!base.triggered(p_controller))
        {
            return false;
        }
        Game game = p_controller.game;
        return game.user.currentLeagueInfo.leagueRound == 4;
    }

    public override void enter(TutorialController p_controller)
    {
        base.enter(p_controller);
        if (m_step == 0)
        {
            base.showVisualBtn(true);
        }
    }

    private void toStore(UIButton p_button)
    {
        // Moving m_step past 0 makes later entries skip the visual button.
        completed = true;
        m_step++;
   }
}
