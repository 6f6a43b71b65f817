/*
 * Runs the first period of a match. Each execute leaves for EndOfPeriod only when three things
 * hold: the game clock has expired, no field goal attempt is active, and the ball does not ask to
 * delay the end of the period. Halftime is then set as the follow-on state. Exit refills the time
 * bar and plays a whistle sound.
 */
using UnityEngine;

[System.Serializable]
public class FirstPeriod : MatchState
{

    [System.NonSerialized]
    private static MatchState s_instance;

    public FirstPeriod() 
    {
    }

    static FirstPeriod()
    {
    }

    public override void enter(MatchStateMachine p_stateMachine)
    {
    }

    public override void execute(MatchStateMachine p_stateMachine, double p_alpha)
    {
        if (null == p_stateMachine)
        {
            return;
        }

        Match match = p_stateMachine.model;
        if (null == match)
        {
            return;
        }

        Ball ball = match.ball;
        Clock clock = p_stateMachine.model.gameClock;
        if (clock.isExpired() && !ball.isFieldGoalAttemptActive() && !ball.shouldDelayEndOfPeriod())
        {
            EndOfPeriod endOfHalf = (EndOfPeriod)EndOfPeriod.instance();
            // The target is set before changeState so it is in place when EndOfPeriod starts
            // counting down; EndOfPeriod.exit clears it again.
            endOfHalf.setNextMatchState(Halftime.instance());
            p_stateMachine.changeState(endOfHalf);

        }
    }

    public override void exit(MatchStateMachine p_stateMachine)
    {
        p_stateMachine.model.timeBar.fill();
        SoundManager.getInstance().play("whistle8", 0, 0);
    }

    public static MatchState instance()
    {
        if (null == s_instance)
        {
            s_instance = new FirstPeriod();
        }

        return s_instance;
    }

    public static void releaseInstance()
    {
        if (null != s_instance)
        {
            s_instance = null;
        }
    }
}
