using System;

/// <summary>
/// The team being made or edited on the create team screen, kept apart from the user's team until
/// the server accepts it.
/// </summary>
[Serializable]
public class EditUser
{
	[NonSerialized]
	private static EditUser s_instance;

	private string m_teamName;
	private int m_logoId;
	private int m_jerseyId;
	private int m_primaryColorId;
	private int m_secondaryColorId;

	private EditUser()
	{
		m_teamName = string.Empty;
	}

	public static EditUser getInstance()
	{
		if (null == s_instance)
			s_instance = new EditUser();
		return s_instance;
	}

	public virtual string teamName
	{
		get { return m_teamName; }
		set { m_teamName = value; }
	}

	public virtual int logoId
	{
		get { return m_logoId; }
		set { m_logoId = value; }
	}

	public virtual int jerseyId
	{
		get { return m_jerseyId; }
		set { m_jerseyId = value; }
	}

	public virtual int primaryColorId
	{
		get { return m_primaryColorId; }
		set { m_primaryColorId = value; }
	}

	public virtual int secondaryColorId
	{
		get { return m_secondaryColorId; }
		set { m_secondaryColorId = value; }
	}
}
