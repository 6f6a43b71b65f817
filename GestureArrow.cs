/// <summary>
/// A swipe that a move tag asks for, held by the player the move is for. It runs from a source
/// player to an end point: from the ball handler to the basket for a drive, from the ball handler
/// to this player for a pass move (alley-oop, kick-out, give-and-go, pick), from this defender to
/// the ball handler for a help move (double team, cheat).
/// </summary>
[System.Serializable]
public class GestureArrow
{
	private Player m_owner;
	private Button m_button;
	private bool m_visible;

	/// <summary>How well the swipe in progress follows this arrow (cosine, -1 to 1).</summary>
	public double matchScore;

	public GestureArrow(Player p_owner)
	{
		m_owner = p_owner;
	}

	public virtual void setButton(Button p_button)
	{
		m_button = p_button;
	}

	public virtual Button getButton()
	{
		return m_button;
	}

	/// <summary>
	/// The player the move is for.
	/// </summary>
	public virtual Player getPlayer()
	{
		return m_owner;
	}

	/// <summary>
	/// The player the swipe has to start on.
	/// </summary>
	public virtual Player getSourcePlayer()
	{
		if (isPassMove())
		{
			Player handler = m_owner.match.ball.owner;
			return null != handler && handler.team == m_owner.team ? handler : m_owner;
		}
		return m_owner;
	}

	public virtual void getStart(Vector2D p_out)
	{
		p_out.copy(getSourcePlayer().position2D);
	}

	public virtual void getEnd(Vector2D p_out)
	{
		if (isPassMove())
		{
			p_out.copy(m_owner.position2D);
			return;
		}
		if (isHelpMove())
		{
			Player handler = m_owner.match.ball.owner;
			p_out.copy(null == handler ? m_owner.position2D : handler.position2D);
			return;
		}
		m_owner.match.getBasket(m_owner.team, p_out);
	}

	private bool isPassMove()
	{
		if (null == m_button)
		{
			return false;
		}
		string text = m_button.text;
		return Button.ALLEYOOP == text || Button.KICKOUT == text || Button.GIVE_AND_GO == text || Button.PICK == text;
	}

	private bool isHelpMove()
	{
		return null != m_button && (Button.DOUBLE_UP == m_button.text || Button.CHEAT == m_button.text);
	}

	public virtual bool visible
	{
		get { return m_visible && null != m_button; }
	}

	public virtual void setVisible(bool p_visible)
	{
		m_visible = p_visible;
	}

	/// <summary>
	/// Forgets the last swipe's score; done when a new swipe starts.
	/// </summary>
	public virtual void reset()
	{
		matchScore = 0;
	}
}
