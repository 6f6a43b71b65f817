/*
 * Plain holder for the signed-in user's identity: uid, nickname, avatar URL, session token,
 * password and guest flag, each behind a virtual property that reads or writes its field. The
 * platform classes fill it in during login.
 */
using System;
using Boo.Lang;

[Serializable]
public class PlatformUser
{
    private string m_uid;
    private string m_nickname;
    private string m_thumbnailUrl;
    private string m_token;
    private string m_password;
    private bool m_isGuest;
    
    /// <summary>
    /// Strings start empty rather than null, so reading them before login gives empty strings;
    /// isGuest defaults to false.
    /// </summary>
    public PlatformUser()
    {
        m_uid = string.Empty;
        m_nickname = string.Empty;
        m_thumbnailUrl = string.Empty;
        m_token = string.Empty;
        m_password = string.Empty;
    }
    
    /// <summary>
    /// LocalMockPlatform copies the nickname here, and GamePortalPlatform the userId from the login
    /// reply.
    /// </summary>
    public virtual string uid  {
        get {
            return m_uid;
        }
        set {
            m_uid = value;
        }
    }
    
    public virtual string nickname  {
        get {
            return m_nickname;
        }
        set {
            m_nickname = value;
        }
    }
    
    public virtual string password  {
        get {
            return m_password;
        }
        set {
            m_password = value;
        }
    }
    
    public virtual string thumbnailUrl  {
        get {
            return m_thumbnailUrl;
        }
        set {
            m_thumbnailUrl = value;
        }
    }
    
    public virtual string token  {
        get {
            return m_token;
        }
        set {
            m_token = value;
        }
    }
    
    public virtual bool isGuest  {
        get {
            return m_isGuest;
        }
        set {
            m_isGuest = value;
        }
    }
}
