/// <summary>
/// The look of the user's team in the scene (jersey and colours), read from the team data; loaded
/// again when the game comes back from the background, after which the bodies are dressed anew.
/// </summary>
[System.Serializable]
public class Profile3D
{
	private Root3D m_root3D;
	private int m_jerseyId;
	private int m_primaryColorId;
	private int m_secondaryColorId;

	public Profile3D(Root3D p_root3D)
	{
		m_root3D = p_root3D;
	}

	public virtual void load()
	{
		Game game = m_root3D.match.game;
		if (null == game || null == game.user || null == game.user.teamVo)
		{
			return;
		}
		BaseTeamVo vo = game.user.teamVo;
		m_jerseyId = vo.jerseyId;
		m_primaryColorId = vo.primaryColorId;
		m_secondaryColorId = vo.secondaryColorId;
	}

	public virtual int jerseyId
	{
		get { return m_jerseyId; }
	}

	public virtual int primaryColorId
	{
		get { return m_primaryColorId; }
	}

	public virtual int secondaryColorId
	{
		get { return m_secondaryColorId; }
	}
}
