using System;

/// <summary>
/// Turns a GameServerPath path into the URL a request goes to: the host Environment points at,
/// its sub URL, then the path. A path that is already a full URL (the portal's) is kept as it is.
/// </summary>
[System.Serializable]
public class Accessor {
	public Accessor() {
	}
	
	public virtual string getUrl(string p_path) {
		if (p_path.StartsWith("http://") || p_path.StartsWith("https://"))
			return p_path;
		return Environment.getHost() + Environment.SERVER_SUB_URL + p_path;
	}
}
