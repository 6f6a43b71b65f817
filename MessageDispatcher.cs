using System.Collections;

/// <summary>
/// Holds messages sent with a delay and hands each to its receiver once its delay has run out;
/// the match loop advances it with the simulated seconds.
/// </summary>
[System.Serializable]
public class MessageDispatcher
{
	private static MessageDispatcher s_instance;
	private ArrayList m_messages;

	public MessageDispatcher()
	{
		m_messages = new ArrayList();
	}

	public static MessageDispatcher getInstance()
	{
		if (null == s_instance)
			s_instance = new MessageDispatcher();
		return s_instance;
	}

	public virtual void dispatchMessage(GameMessage p_msg)
	{
		m_messages.Add(p_msg);
	}

	public virtual void dispatchDelayedMessages(double p_seconds)
	{
		ArrayList due = new ArrayList();
		for (int i = m_messages.Count - 1; i >= 0; i--)
		{
			GameMessage msg = (GameMessage)m_messages[i];
			msg.delay -= p_seconds;
			if (msg.delay <= 0)
			{
				m_messages.RemoveAt(i);
				due.Insert(0, msg);
			}
		}
		for (int i = 0; i < due.Count; i++)
		{
			GameMessage msg = (GameMessage)due[i];
			if (null != msg.receiver)
				msg.receiver.handleMessage(msg);
		}
	}
}
