using System;

/// <summary>
/// Puts on the jersey of the player's team: the texture of the team's jersey
/// (Textures/Jersey/Jersey and the team's jerseyId).
/// </summary>
[Serializable]
public class JerseyResponser : BodyResponser
{
	private string m_texture;

	public JerseyResponser(PlayerBody3D p_body) : base(p_body)
	{
	}

	public override void apply(Bodyitem p_item)
	{
		m_texture = "Textures/Jersey/Jersey" + body.player.team.vo.jerseyId;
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
