/*
 * Logs a user in through the game portal service in two asynchronous steps. initialAndAuthorize
 * sends nickname, password and appkey; onLoginFinish decodes the JSON reply, stores its userId and
 * token on m_user and requests user info with them; onGetUserInfoFinish then passes m_user to the
 * success callback the base class saved in m_call. loginWithLocalAccount starts at the second
 * step, using the uid and token already on m_user. Each request gets a fresh m_hash, and each
 * reply reaches its handler as a JSON string in the first callback argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;
using MiniJSON;
using UnityEngine;

[Serializable]
public class GamePortalPlatform : BasePlatform
{
    private Hashtable m_hash;
    
    public GamePortalPlatform()
    {
    }
    
    public override void initialAndAuthorize(ICallable p_callback, ICallable p_errorCallback)
    {
        base.initialAndAuthorize(p_callback, p_errorCallback);
        
        // m_user must already exist, since the base does not create it; if initializeUser has not
        // run, this throws NullReferenceException.
        m_user.nickname = "demoplayer";
        m_user.password = "YOUR_PASSWORD";
        m_hash = null;
        m_hash = new Hashtable();
        m_hash["name"] = m_user.nickname;
        m_hash["password"] = m_user.password;
        m_hash["appkey"] = appkey;
        // A reply argument that is not a string reaches onLoginFinish as null through the as cast.
        ServiceLayer.getService().loginGamePortal(m_hash, new ActionCallable(args => { onLoginFinish(args[0] as string); }));
    }
    
    private void onLoginFinish(string jsonCode)
    {
        UnityEngine.Debug.Log("onLoginFinish");
        
        Hashtable hash = MiniJSON.MiniJSON.jsonDecode(jsonCode) as Hashtable;
        // The reply must decode to an object holding userId and token; a missing key or
        // undecodable text throws here.
        string userId = hash["userId"].ToString();
        string token = hash["token"].ToString();
        
        if (!object.ReferenceEquals(m_user, null))
        {
            m_user.uid = userId;
            m_user.token = token;
        }
        
        m_hash = null;
        m_hash = new Hashtable();
        // The user-info request uses the credentials just copied onto m_user.
        m_hash["userId"] = m_user.uid;
        m_hash["token"] = m_user.token;
        m_hash["appkey"] = appkey;
        ServiceLayer.getService().getGamePortalUserInfo(m_hash, new ActionCallable(args => { onGetUserInfoFinish(args[0] as string); }));
    }
    
    public override void loginWithLocalAccount(ICallable p_callback, ICallable p_errorCallback)
    {
        // Expects m_user to carry a uid and token from an earlier login, since they are sent as
        // they stand.
        base.loginWithLocalAccount(p_callback, p_errorCallback);
        isCalled = false;
        
        m_hash = new Hashtable();
        m_hash["userId"] = m_user.uid;
        m_hash["token"] = m_user.token;
        m_hash["appkey"] = appkey;
        ServiceLayer.getService().getGamePortalUserInfo(m_hash, new ActionCallable(args => { onGetUserInfoFinish(args[0] as string); }));
    }
    
    private void onGetUserInfoFinish(string jsonCode)
    {
        // A null or empty reply sets socialError and returns before m_call runs, so the success
        // callback does not fire for that login.
        if (jsonCode == null || jsonCode == string.Empty)
        {
            socialError = true;
            return;
        }
        
        Hashtable hash = MiniJSON.MiniJSON.jsonDecode(jsonCode) as Hashtable;
        
        string thumbUrl = string.Empty;
        if (!object.ReferenceEquals(m_user, null))
            m_user.thumbnailUrl = thumbUrl;

        // The callback gets the user object as its only argument.
        m_call.Call(new object[] { m_user });
    }
    
    private void onGetUserFriendsFinish(string jsonCode)
    {
        UnityEngine.Debug.Log("onGetUserFriendsFinish: " + jsonCode);
        
        Hashtable hash = MiniJSON.MiniJSON.jsonDecode(jsonCode) as Hashtable;
        int totalResults = int.Parse(hash["count"].ToString());
        UnityScript.Lang.Array arr = null;
        
        if (RuntimeServices.ToBool(hash["friends"]))
            arr = (UnityScript.Lang.Array)((hash["friends"] as ArrayList).ToArray());
        
        System.Collections.Generic.List<PlatformUser> friendList = new System.Collections.Generic.List<PlatformUser>();
        
        if (totalResults > 0)
        {
            for (int i = 0; i < totalResults; i++)
            {
                Hashtable f = arr[i] as Hashtable;
                
                string uid = f["userId"].ToString();
                string name = f["username"].ToString();
                string thumbUrl = f["avatar"].ToString();
                PlatformUser pu = new PlatformUser();
                pu.uid = uid;
                pu.nickname = name;
                pu.thumbnailUrl = thumbUrl;
                friendList.Add(pu);
                
                Boo.Lang.Builtins.print(" == Friends name: " + name + " == ");
            }
        }

        m_call.Call(new object[] { m_user });
    }
    
    public override void upgradeAccount(ICallable p_callback, ICallable p_errorCallback, Hashtable data)
    {
        // Stores the callback directly and hands data to the service unchanged.
        m_call = p_callback;
        ServiceLayer.getService().upgradeAccount(data, new ActionCallable(args => { onUpgradeAccountFinish(args[0] as string); }));
    }
    
    private void onUpgradeAccountFinish(string jsonString)
    {
        // Forwards the raw JSON string without decoding it.
        m_call.Call(new object[] { jsonString });
    }
}
