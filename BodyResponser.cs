using System;

/// <summary>
/// Puts a body item on a 3D player body and takes it off again.
/// </summary>
[Serializable]
public class BodyResponser
{
	private PlayerBody3D m_body;

	public BodyResponser(PlayerBody3D p_body)
	{
		m_body = p_body;
	}

	public virtual void apply(Bodyitem p_item)
	{
	}

	public virtual void remove()
	{
	}

	public virtual PlayerBody3D body
	{
		get { return m_body; }
	}
}
