/// <summary>
/// A message for a match state machine: its type, and the seconds left before MessageDispatcher
/// hands it to its receiver.
/// </summary>
[System.Serializable]
public class GameMessage
{
	private int m_type;
	private double m_delay;
	private MatchStateMachine m_receiver;

	public GameMessage(int p_type)
	{
		m_type = p_type;
	}

	public GameMessage(int p_type, double p_delay, MatchStateMachine p_receiver)
	{
		m_type = p_type;
		m_delay = p_delay;
		m_receiver = p_receiver;
	}

	public virtual int type
	{
		get { return m_type; }
	}

	public virtual double delay
	{
		get { return m_delay; }
		set { m_delay = value; }
	}

	public virtual MatchStateMachine receiver
	{
		get { return m_receiver; }
	}
}
