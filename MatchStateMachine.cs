/// <summary>
/// Holds the current MatchState for one Match and drives it. Update forwards to the state's
/// execute. changeState runs the old state's exit before the new state's enter. handleMessage gives
/// the current state the first chance at a message before two built-in fallback transitions apply.
/// </summary>
[System.Serializable]
public class MatchStateMachine
{
    private Match m_match;
    private MatchState m_state;

    public MatchStateMachine(Match p_match)
    {
        // The match is stored before the first changeState so Initialize.enter can already reach
        // it through model.
        m_match = p_match;
        changeState(Initialize.instance());
    }

    public virtual void release()
    {
        m_match = null;
        m_state = null;
    }

    public virtual Match model
    {
        get
        {
            return m_match;
        }
        set
        {
            m_match = value;
        }
    }

    public virtual void update(double p_alpha)
    {
        m_state.execute(this, p_alpha);
    }

    public virtual void changeState(MatchState p_state)
    {
        if (null != m_state)
        {
            m_state.exit(this);
        }

        m_state = p_state;

        if (null != m_state)
        {
            m_state.enter(this);
        }
    }

    public virtual bool handleMessage(GameMessage p_msg)
    {
        bool retVal = false;

        if (null != m_state)
        {
            retVal = m_state.handleMessage(p_msg, this);
        }

        // The fallback only runs when the current state is missing or did not handle the message.
        // Any other unhandled type returns false.
        if (false == retVal)
        {
            switch (p_msg.type)
            {
                case MatchMessage.TRAINING_SIDELINE:
                    changeState(SidelineIdle.instance());
                    retVal = true;
                    break;
                case MatchMessage.MATCH_BEGIN:
                    changeState(StartMatch.instance());
                    retVal = true;
                    break;
            }
        }

        return retVal;
    }

    public virtual MatchState state
    {
        get
        {
            return m_state;
        }
    }
}
