/*
 * Pauses the match between periods. Enter fills the time bar, sends both teams to the huddle state
 * and frees the ball. Execute then counts down before moving to the state given to
 * setNextMatchState. Exit clears that target, and execute never leaves while it is null, so
 * callers must set it on the shared instance before every change into this state.
 */
using UnityEngine;

[System.Serializable]
public class EndOfPeriod : MatchState
{
    [System.NonSerialized]
    private static MatchState s_instance;
    private double m_nextTransitionTime;
    private MatchState m_nextMatchState;

    public EndOfPeriod()
    {
        m_nextTransitionTime = 0;
        m_nextMatchState = null;
    }

    static EndOfPeriod()
    {
    }

    public override void enter(MatchStateMachine p_stateMachine)
    {
        if (null == p_stateMachine)
        {
            return;
        }

        p_stateMachine.model.timeBar.fill();


        Match match = p_stateMachine.model;
        if (null == match)
        {
            return;
        }

        match.awayTeam.controller.changeState(TeamHuddle.instance());
        match.homeTeam.controller.changeState(TeamHuddle.instance());

        Ball ball = match.ball;
        if (null != ball.owner)
        {
            // The owner is dropped first; a ball that is then not loose is put into the
            // FallFromGoal state.
            ball.owner = null;
            if (!ball.isLoose())
            {
                ball.controller.changeState(FallFromGoal.instance());
            }
        }


        // Execute subtracts p_alpha from 30 on each call; with p_alpha 0.5 the value reaches 0 on
        // the 60th call and the switch happens then.
        m_nextTransitionTime = 30.0f;
    }

    public override void execute(MatchStateMachine p_stateMachine, double p_alpha)
    {
        m_nextTransitionTime -= p_alpha;
        if (m_nextTransitionTime <= 0 && null != m_nextMatchState)
        {
            p_stateMachine.changeState(m_nextMatchState);
        }
    }

    public override void exit(MatchStateMachine p_stateMachine)
    {
        m_nextMatchState = null;
        m_nextTransitionTime = 0;
    }

    public static MatchState instance()
    {
        if (null == s_instance)
        {
            s_instance = new EndOfPeriod();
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

    public virtual void setNextMatchState(MatchState p_state)
    {
        m_nextMatchState = p_state;
    }
}
