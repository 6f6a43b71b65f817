using UnityEngine;

/// <summary>
/// The ball in the scene. While a player's view binds it to a hand bone it follows that bone;
/// otherwise it sits at the model's court position and height.
/// </summary>
[System.Serializable]
public class Ball3D : Chunk3D
{
	private Ball m_ball;
	private GameObject m_object;
	private Transform m_parent;
	private Vector2D m_cache;

	public Ball3D(Root3D p_root3D, Ball p_ball) : base(p_root3D)
	{
		m_ball = p_ball;
		m_cache = new Vector2D();
	}

	public override void load()
	{
		m_object = root3D.createFromResource("Prefabs/Ball");
	}

	public override void unload()
	{
		root3D.deleteObject(m_object);
		m_object = null;
		m_parent = null;
		base.unload();
	}

	public virtual Ball ball
	{
		get { return m_ball; }
	}

	/// <summary>
	/// The bone the ball is bound to, or null.
	/// </summary>
	public virtual Transform getTransform()
	{
		return m_parent;
	}

	public virtual void setTransform(Transform p_bone)
	{
		m_parent = p_bone;
	}

	public virtual void update()
	{
		if (null == m_object)
		{
			return;
		}
		if (null != m_parent)
		{
			m_object.transform.position = m_parent.position;
			return;
		}
		root3D.court3D.convertTo3DPosition(m_ball.position2D, m_cache);
		m_object.transform.localPosition = new Vector3(m_cache.x, (float)(m_ball.height * Court3D.SCALE), m_cache.y);
	}
}
