using System;
using System.Collections;

/// <summary>
/// Who the user is: the game's user id with its access token, and the platform account the user
/// logged in with (social id, name and picture, guest or not).
/// </summary>
[Serializable]
public class BaseUser
{
	private int m_userId;
	private string m_accessToken;
	private string m_socialId;
	private string m_socialName;
	private string m_socialThumbnailUrl;
	private bool m_isGuest;

	public BaseUser()
	{
		m_accessToken = string.Empty;
		m_socialId = string.Empty;
		m_socialName = string.Empty;
		m_socialThumbnailUrl = string.Empty;
	}

	/// <summary>
	/// Reads userId and accessToken from the login answer.
	/// </summary>
	public virtual void assignVo(Hashtable p_vo)
	{
		m_userId = Card.readInt(p_vo, "userId", m_userId);
		if (null != p_vo["accessToken"])
			m_accessToken = p_vo["accessToken"].ToString();
	}

	public virtual int userId
	{
		get { return m_userId; }
	}

	public virtual string accessToken
	{
		get { return m_accessToken; }
	}

	public virtual string socialId
	{
		get { return m_socialId; }
		set { m_socialId = value; }
	}

	public virtual string socialName
	{
		get { return m_socialName; }
		set { m_socialName = value; }
	}

	public virtual string socialThumbnailUrl
	{
		get { return m_socialThumbnailUrl; }
		set { m_socialThumbnailUrl = value; }
	}

	public virtual bool isGuest
	{
		get { return m_isGuest; }
		set { m_isGuest = value; }
	}
}
