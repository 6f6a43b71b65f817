using System;

/// <summary>
/// Puts on the skin: the body's skin texture (Textures/Player/Skin and the model id).
/// </summary>
[Serializable]
public class SkinResponser : BodyResponser
{
	private string m_texture;

	public SkinResponser(PlayerBody3D p_body) : base(p_body)
	{
	}

	public override void apply(Bodyitem p_item)
	{
		m_texture = "Textures/Player/Skin" + p_item.modelId;
	}

	public override void remove()
	{
		m_texture = null;
	}

	public virtual string texture
	{
		get { return m_texture; }
	}
}
