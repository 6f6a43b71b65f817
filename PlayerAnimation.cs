/// <summary>
/// The clip a player's model should play, named after the player's current state, and whether the
/// ball sits in the player's hand during it.
/// </summary>
[System.Serializable]
public class PlayerAnimation
{
	public const string IDLE = "Idle";
	public const string RUN = "Run";
	public const string DRIBBLE = "Dribble";
	public const string DRIBBLE_RUN = "DribbleRun";
	public const string PASS = "Pass";
	public const string SHOOT = "Shoot";
	public const string DUNK = "Dunk";
	public const string STEAL = "Steal";
	public const string BLOCK = "Block";

	private string m_name;
	private bool m_attached;
	private double m_time;

	public PlayerAnimation()
	{
		play(IDLE, false);
	}

	public virtual string name
	{
		get { return m_name; }
	}

	/// <summary>
	/// Ticks since the clip started.
	/// </summary>
	public virtual double time
	{
		get { return m_time; }
	}

	public virtual bool isAttached()
	{
		return m_attached;
	}

	/// <summary>
	/// Restarts the clock only when the clip changes.
	/// </summary>
	public virtual void play(string p_name, bool p_attached)
	{
		if (m_name != p_name)
		{
			m_time = 0;
		}
		m_name = p_name;
		m_attached = p_attached;
	}

	public virtual void update(double p_alpha)
	{
		m_time += p_alpha;
	}
}
