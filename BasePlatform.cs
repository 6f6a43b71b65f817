/*
 * Base for login platforms: each operation receives success and error callables and stores the
 * success one in m_call, which subclasses call once their work finishes. The Delegate overloads
 * wrap both arguments in CallableDelegate and forward to the virtual ICallable overloads, so a
 * subclass that overrides those also changes the Delegate path. m_user stays null until
 * initializeUser runs or a subclass fills it.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class BasePlatform
{
    protected ICallable m_call;
    protected PlatformUser m_user;
    private string m_appkey;
    
    /// <summary>
    /// Both subclasses reset it to false during login.
    /// </summary>
    public bool isCalled;
    /// <summary>
    /// Set to true only by GamePortalPlatform, on an empty user-info reply, and never reset to
    /// false in these classes.
    /// </summary>
    public bool socialError;

    
    public BasePlatform()
    {
        m_appkey = "YOUR_APP_KEY";
    }
    
    public virtual string appkey  {
        get {
            return m_appkey;
        }
        set {
            m_appkey = value;
        }
    }
    
    public virtual void initialAndAuthorize(ICallable p_callback, ICallable p_errorCallback)
    {
        // Each call replaces the stored callback, so only the latest one is invoked.
        m_call = p_callback;
    }
    
    public virtual void loginWithLocalAccount(ICallable p_callback, ICallable p_errorCallback)
    {
        m_call = p_callback;
    }

    /// <summary>
    /// The Delegate overloads take methods passed by name and wrap them as callables.
    /// </summary>
    public virtual void initialAndAuthorize(Delegate p_callback, Delegate p_errorCallback)
    {
        initialAndAuthorize(new CallableDelegate(p_callback), new CallableDelegate(p_errorCallback));
    }

    public virtual void loginWithLocalAccount(Delegate p_callback, Delegate p_errorCallback)
    {
        loginWithLocalAccount(new CallableDelegate(p_callback), new CallableDelegate(p_errorCallback));
    }
    
    public virtual PlatformUser platformUser  {
        get {
            return m_user;
        }
    }
    
    public virtual void initializeUser()
    {
        m_user = new PlatformUser();
    }
    
    /// <summary>
    /// Does nothing here; GamePortalPlatform overrides it to send data to the service.
    /// </summary>
    public virtual void upgradeAccount(ICallable p_callback, ICallable p_errorCallback, Hashtable data)
    {
    }

    public virtual void upgradeAccount(Delegate p_callback, Delegate p_errorCallback, Hashtable data)
    {
        upgradeAccount(new CallableDelegate(p_callback), new CallableDelegate(p_errorCallback), data);
    }
}
