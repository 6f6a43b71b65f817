using System;
using UnityEngine;

/// <summary>
/// Puts on hair: the hair model (Prefabs/Hair/Hair and the model id) is made a child of the body
/// and bound to its bones.
/// </summary>
[Serializable]
public class HairResponser : BodyResponser
{
	private GameObject m_model;

	public HairResponser(PlayerBody3D p_body) : base(p_body)
	{
	}

	public override void apply(Bodyitem p_item)
	{
		m_model = body.root3D.createFromResource("Prefabs/Hair/Hair" + p_item.modelId);
		m_model.transform.parent = body.gameObject.transform;
		body.bindBones(m_model);
	}

	public override void remove()
	{
		if (null == m_model)
			return;
		m_model.transform.parent = null;
		body.root3D.deleteObject(m_model);
		m_model = null;
	}
}
