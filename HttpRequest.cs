using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using Boo.Lang;

[System.Serializable]
public class HttpRequest {
	public virtual int status {
		get { return m_status; }
		set { m_status = value;}
	}
	
	public virtual object retryLimit {
		set { m_retryLimit = (int) (value); }
	}
	
	public virtual object timeout {
		set {m_timeout = (float) value;}
	}
	
	private RemoteService m_server;	//the reference to the server object that calls this request.
	private string m_call;	//the request server API address.
	private WWWForm m_params;	//the request parameters.
	private ICallable m_callback;	//the callback call when the request returned from server.
	private float m_time;	//a time counter.(for retry and timeout)
	private WWW m_www;	//a WWW object to send http request
	private int m_retryLimit;	//max error allow
	private int m_retries;	//current count for retry.
	private float m_timeout;	//a time counter for timeout.
	private ErrorPopup m_errorMessage;	//the error message when connection error.
	private float m_retryTime;	//retry until the time is up.
	/// <summary>
	/// Status values are 0 while alive, 1 when done, 2 on error and 3 after a timeout. MockService
	/// sets 1 directly so that callers treat its request as finished.
	/// </summary>
	private int m_status;	//flag if the request is done.0: alive, 1: done, 2 : error, 3: timeout
	private ErrorPopup m_errorPopup;	//a confirm popup for net connection error
	
	/// <summary>
	/// This constructor chains to the three-argument constructor first, so the server, call and
	/// callback are set before the form is built.
	/// </summary>
	public HttpRequest(RemoteService p_server, string p_call, Hashtable p_postData, ICallable p_callback) : this(p_server, p_call, p_callback)
	{
		//meaningless sentence, just to bypass the as3 to cs default variable initialize bug.
		bool __once__ = true;
		if (__once__) {
			m_retryLimit = 3;
			m_timeout = 60.0f;
			m_retryTime = 0.5f;
			m_status = 0;
			__once__ = true;
		}
		
		// Only null, int, string and Hashtable values reach the form. A value of any other type,
		// such as bool or float, is dropped without notice. A null value is sent as the literal
		// text "null".
		if (null != p_postData) {
			m_params = new WWWForm();
			ICollection keys = p_postData.Keys;
			IEnumerator e = (IEnumerator) (keys.GetEnumerator());
			int n = keys.Count;
			e.Reset();
			// The first MoveNext positions the enumerator on the first key. Each loop pass then
			// advances once, so exactly Count keys are read.
			e.MoveNext();
			int i = 0;
			for (i = 0; i < n; i++) {
				string key = e.Current as string;
				object value = p_postData[key];
				System.Type t = null != value ? value.GetType() : null;
				if (null == t) {	//type null
					m_params.AddField(key, "null");
				}
				else if (t == typeof(System.Int32)) {	//int
					m_params.AddField(key, UnityScript.Lang.UnityBuiltins.parseInt(p_postData[key].ToString()));
				}
				else if (t == typeof(string)) {	//string
					m_params.AddField(key, p_postData[key].ToString());
				}
				else if (t == typeof(Hashtable)) {
					// A nested Hashtable is sent as a single JSON-encoded text field.
					m_params.AddField(key, MiniJSON.MiniJSON.jsonEncode(p_postData[key] as Hashtable));
				}
				e.MoveNext();
			}
		}
	}
	
	public HttpRequest(RemoteService p_server, string p_call, ICallable p_callback)
	{
		//meaningless sentence, just to bypass the as3 to cs default variable initialize bug.
		bool __once__ = true;
		if (__once__) {
			m_retryLimit = 3;
			m_timeout = 60.0f;
			m_retryTime = 0.5f;
			m_status = 0;
			__once__ = true;
		}
		
		m_server = p_server;
		m_call = p_call;
		m_callback = p_callback;
		m_time = 0;
	}
	
	public virtual void dispose() {
		if (null != m_www) {
			m_www.Dispose(); m_www = null; 
		}
		if (null != m_errorPopup) {
			m_errorPopup.dispose(); m_errorPopup = null; 
		}
		if (null != m_errorMessage) {
			m_errorMessage.dispose(); m_errorMessage = null;
		}
		if (null != m_server) {
			m_status = 1;
			m_server.removeCall(this);
			m_server = null;
		}
	}
	
	public virtual IEnumerator update(float p_time) {
		m_time += p_time;
		// While a connection popup is open, the timer is held at zero. This stops the wait for
		// user action from counting toward the 60 s timeout.
		if (null != m_errorMessage)	{	//avoid timeout when re-connect
			m_time = 0;
		} 
		if (null == m_www) {
			//if the net connection not available and net error message not exist
			//check and display the net error message
			if (null == m_errorMessage) {
				if (Application.internetReachability == NetworkReachability.NotReachable) {
					if (null == m_errorMessage || m_errorMessage.isRemoved()) {
						m_status = 2;
						string title = Localization.getString("TXT_TITLE_ERROR");
						string content = Localization.getString("TXT_ERROR_NOCONNECTION");
						ErrorPopup popup = new ErrorPopup(m_server.game, title, content);
						m_server.game.getUI().errorLayer.addElement(popup);
						m_errorMessage = popup;
						popup.addCloseFunction(new CallableDelegate(delegate(object[] args) { retry(); return null; }));
					}
				}
				//if the connection available, try to connect again.
				else if (m_retries == 0 || m_time > m_retryTime) {
					m_time = 0;
					if (null != m_params)
						m_www = new WWW(m_call, m_params.data, m_params.headers);
					else
						m_www = new WWW(m_call);
				}
			}
		}
		//if the request finished
		else if (m_www.isDone) {
			bool hasError = true;

			// When platformType is 1, errorCheck is skipped and every finished response goes to
			// the callback, including failed ones.
			if(m_server.game.platformType == 1)
				hasError = false;
			else
				hasError = errorCheck(m_www);
			if (!hasError) {	//return the result data
				if (null != m_callback) m_callback.Call(new object[] { m_www.text });
				if (null != m_server) {
					m_status = 1;
					m_server.removeCall(this);
					m_server = null;
				}
			}
			//clear WWW to save memory
			if (null != m_www) {
				m_www.Dispose();
				m_www = null;
			}
		}
		//handl timeout situation, re-connect
		if (m_time > m_timeout && null != m_www) {
			m_status = 3;
			m_www.Dispose();
			m_www = null;
			m_retries++;
			m_time = 0;
		}
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	
	private bool errorCheck(WWW p_www) {
		
		//check if net connection error
		if (!string.IsNullOrEmpty(p_www.error) || Application.internetReachability == NetworkReachability.NotReachable) {
			m_retries++;
			m_time = 0;
			m_www.Dispose();
			m_www = null;
			// With a limit of 3, the popup appears only on the fourth consecutive failure. Until
			// then, the retries stay silent.
			if (m_retries > m_retryLimit) {
				if (null == m_errorMessage || m_errorMessage.isRemoved()) {
					m_status = 2;
					string title = Localization.getString("TXT_TITLE_ERROR");
					string content = Localization.getString("TXT_ERROR_NOCONNECTION");
					ErrorPopup popup = new ErrorPopup(m_server.game, title, content, true);
					m_server.game.getUI().errorLayer.addElement(popup);
					m_errorMessage = popup;
					popup.addCloseFunction(new CallableDelegate(delegate(object[] args) { retry(); return null; }));
				}
			}
			return true;
		}
		//check if server error
		string result = p_www.text;
		// The cheap substring test runs first, so only responses that may carry statusCode -1 are
		// decoded as JSON.
		if (result.Contains("statusCode\":-1")) {
			Hashtable resultData = MiniJSON.MiniJSON.jsonDecode(result) as Hashtable;
			Hashtable jsonResponse = resultData["jsonResponse"] as Hashtable;
			Hashtable response = jsonResponse["response"] as Hashtable;
			int status = UnityScript.Lang.UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
			if (ServiceLayer.SERVER_ERROR == status) {
				m_status = 2;
				m_server.removeCall(this);
				string msg = jsonResponse["additionalInfo"].ToString();
				string title = Localization.getString("TXT_TITLE_ERROR");
				ErrorPopup popup = new ErrorPopup(m_server.game, title, Localization.getString("TXT_LABEL_SERVERERROR"), true);
				// The popup carries two close functions: one returns to the landing UI and the
				// other clears the retry state.
				popup.addCloseFunction(new CallableDelegate(delegate(object[] args) { resetGame(null != args && args.Length > 0 ? args[0] as UIButton : null); return null; }), false);
				if (null != m_server.game.getUI().overLayer)
					m_server.game.getUI().overLayer.addElement(popup);
				popup.addCloseFunction(new CallableDelegate(delegate(object[] args) { retry(); return null; }));
				m_errorPopup = popup;
				Debug.Log("server error: " + msg);
				return true;
			}
		}
		else {
			if (null != m_errorMessage)	m_errorMessage.dispose();
		}
		return false;
	}
	
	/// <summary>
	/// This clears the popup reference and the counter, so update() reconnects at once and the
	/// limit starts again from zero.
	/// </summary>
	private void retry()	{
		m_errorMessage = null;
		m_retries = 0;
	}

	private void resetGame(UIButton p_button) {
		m_errorPopup.dispose();
		m_errorPopup = null;
		m_server.game.showLandingUI();
	}
}
