using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Sends each call to the game server as one HttpRequest and drives the live requests every
/// frame; a request takes itself out through removeCall once it is answered or disposed.
/// </summary>
[System.Serializable]
public class RemoteService : BaseService {
	private Accessor m_accessor;
	private ArrayList m_calls;	//the requests still waiting for an answer
	
	public RemoteService(Accessor p_accessor) {
		m_accessor = p_accessor;
		m_calls = new ArrayList();
	}
	
	protected override HttpRequest call(string p_path, Hashtable p_hash, ICallable p_callback) {
		HttpRequest request = new HttpRequest(this, m_accessor.getUrl(p_path), p_hash, p_callback);
		m_calls.Add(request);
		return request;
	}
	
	/// <summary>
	/// Steps over a copy, since a request that finishes removes itself from the list.
	/// </summary>
	public override void update() {
		object[] calls = m_calls.ToArray();
		for (int i = 0; i < calls.Length; i++)
			(calls[i] as HttpRequest).update(Time.deltaTime);
	}
	
	public virtual void removeCall(HttpRequest p_request) {
		m_calls.Remove(p_request);
	}
}
