using System;

/// <summary>
/// One part of a 3D player body (see Bodyitem for the numbers) and the responser that puts an
/// item on it. A section wears one item at a time.
/// </summary>
[Serializable]
public class Bodysection
{
	private int m_id;
	private BodyResponser m_responser;
	private Bodyitem m_item;

	public Bodysection(int p_id, BodyResponser p_responser)
	{
		m_id = p_id;
		m_responser = p_responser;
	}

	/// <summary>
	/// Puts p_item on in place of the item worn.
	/// </summary>
	public virtual void add(Bodyitem p_item)
	{
		m_responser.remove();
		m_item = p_item;
		m_responser.apply(p_item);
	}

	/// <summary>
	/// Puts the item on again, after what it shows has changed (a new jersey, for example).
	/// </summary>
	public virtual void refresh(Bodyitem p_item)
	{
		add(p_item);
	}

	public virtual void unload()
	{
		m_responser.remove();
		m_item = null;
	}

	public virtual int id
	{
		get { return m_id; }
	}

	public virtual Bodyitem item
	{
		get { return m_item; }
	}
}
