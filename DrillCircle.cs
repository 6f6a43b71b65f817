/// <summary>
/// A spot to shoot from in a training drill. The user starts it from its tag; it is done once the
/// shooter has scored from it.
/// </summary>
[System.Serializable]
public class DrillCircle
{
	public const int CIRCLE_IDLE = 0;
	/// <summary>Set by the tag layer when the user taps the circle.</summary>
	public const int CIRCLE_START = 1;
	/// <summary>The shooter is on his way or shooting.</summary>
	public const int CIRCLE_ACTIVE = 2;
	public const int CIRCLE_COMPLETE = 3;

	private Match m_match;
	private Vector2D m_position;

	public int state;

	public DrillCircle(Match p_match, Vector2D p_position)
	{
		m_match = p_match;
		m_position = p_position;
		state = CIRCLE_IDLE;
	}

	public virtual Vector2D position
	{
		get { return m_position; }
	}

	/// <summary>
	/// Its tag is offered while it waits and the shooter is free to go.
	/// </summary>
	public virtual bool showAction()
	{
		return CIRCLE_IDLE == state && m_match.isDrillReady();
	}
}
