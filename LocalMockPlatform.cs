/*
 * Offline platform that completes authorization at once, with no request: it creates a user if
 * none exists, copies the nickname into uid, sets a fixed avatar URL and calls the success
 * callback synchronously before returning.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class LocalMockPlatform : BasePlatform
{
    public LocalMockPlatform()
    {
    }
    
    public override void initialAndAuthorize(ICallable p_callback, ICallable p_errorCallback)
    {
        base.initialAndAuthorize(p_callback, p_errorCallback);
        
        if (object.ReferenceEquals(null, m_user))
        {
            initializeUser();
            m_user.nickname = "mockuser1234";
        }

        // An existing user keeps its nickname, which becomes its uid.
        m_user.uid = m_user.nickname;
		m_user.thumbnailUrl = "http://avatars.example/default-avatar.png";

        isCalled = false;
        m_call.Call(new object[] { m_user });
    }
    
    public override void loginWithLocalAccount(ICallable p_callback, ICallable p_errorCallback)
    {
        base.loginWithLocalAccount(p_callback, p_errorCallback);
    }
}
