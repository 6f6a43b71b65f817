/*
 * Advances the running match each frame. The frame time is scaled by a speed factor and spent in
 * whole steps of s_timeStep. For each step the match, the delayed messages and the camera are
 * updated. The remainder goes into one last fractional step. The time bar receives the unscaled
 * frame time.
 */
using System;
using UnityEngine;

[System.Serializable]
public class InMatchState : GameState
{
    private static int s_timeStep = 32;
    /// <summary>
    /// Multiplying by it expresses a time as a count of steps; for example, 16 becomes 0.5.
    /// </summary>
    private static double s_timeStepReciprocal = 1.0f / s_timeStep;
   
    public InMatchState()
    {
    }

    public override void enter(GameController p_gameController)
    {
        SoundManager.getInstance().play("crowdcheer_medium_loop",0,LoopType.INFINITE);        
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        Game game = p_gameController.game;
        Match match = game.getMatch();
        MessageDispatcher dispatcher = MessageDispatcher.getInstance();

        double deltaSeconds = p_time * s_timeStepReciprocal;

        float factor = 1;
        // The decision point speed factor applies only while the time bar is not full, and
        // TestValues.s_normalTime forces it back to 1.
        if (match.timeBar.fillPercent() < 1)
            factor = (float)GameSettings.instance().getProperty("DECISION_POINT_SPEED_FACTOR");
        if (TestValues.s_normalTime)
            factor = 1;

        double remain = p_time;
        updateUI(remain, false, game);
        remain *= factor;

        int step = (int)(s_timeStep / factor);
        // Example with factor 1 and p_time 80: two full steps leave remain at 16. The last update
        // then gets 16 / 32 = 0.5 and step 16.
        while (remain > s_timeStep)
        {
            match.update(1, s_timeStep, step);
            dispatcher.dispatchDelayedMessages(1);
            remain -= s_timeStep;
            game.updateCamera(1);
        }

        double actualSeconds = remain * s_timeStepReciprocal;
        step = (int)(remain / factor);

        match.update((double)actualSeconds, remain, step);

        dispatcher.dispatchDelayedMessages(actualSeconds);
        // The 3D root is advanced by the unscaled frame time, while the match and the camera use
        // the factor-scaled remainder.
        game.getRoot3D().update((float)deltaSeconds);
        game.updateCamera(actualSeconds);
    }

    public virtual void updateUI(double p_delta, bool p_isSimulating, Game p_game)
    {
        p_game.getMatch().timeBar.update(p_delta);
    }
}
