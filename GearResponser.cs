using System;
using UnityEngine;

/// <summary>
/// Puts on gear: the gear's model (Prefabs/Gear/Head, Arms or Shoes and the model id) is made a
/// child of the body and bound to its bones.
/// </summary>
[Serializable]
public class GearResponser : BodyResponser
{
	[NonSerialized]
	private static string[] s_folders = new string[] { "Head", "Arms", "Shoes" };

	private GameObject m_model;

	public GearResponser(PlayerBody3D p_body) : base(p_body)
	{
	}

	public override void apply(Bodyitem p_item)
	{
		m_model = body.root3D.createFromResource("Prefabs/Gear/" + s_folders[p_item.section - 2] + p_item.modelId);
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
