using UnityEngine;

/// <summary>
/// A drill circle on the floor; hidden once the circle is done.
/// </summary>
[System.Serializable]
public class Circle3D : Chunk3D
{
	private DrillCircle m_model;
	private GameObject m_object;
	private Vector2D m_cache;

	public Circle3D(Root3D p_root3D, DrillCircle p_model) : base(p_root3D)
	{
		m_model = p_model;
		m_cache = new Vector2D();
	}

	public override void load()
	{
		m_object = root3D.createFromResource("Prefabs/DrillCircle");
		root3D.court3D.convertTo3DPosition(m_model.position, m_cache);
		m_object.transform.localPosition = new Vector3(m_cache.x, 0f, m_cache.y);
	}

	public override void unload()
	{
		root3D.deleteObject(m_object);
		m_object = null;
		base.unload();
	}

	public virtual DrillCircle model
	{
		get { return m_model; }
	}

	public virtual void update()
	{
		m_object.SetActive(DrillCircle.CIRCLE_COMPLETE != m_model.state);
	}

	/// <summary>
	/// Screen point of the circle, y down; the returned vector is reused by the next call.
	/// </summary>
	public virtual Vector2D getScreenLocation()
	{
		root3D.court3D.getScreenLocation(m_model.position, m_cache);
		return m_cache;
	}
}
