/// <summary>
/// Serializable web request states: still in progress, or ended as finished, error or timeout.
/// </summary>
[System.Serializable]
public enum WebRequestStatus
{
	InProgress,
	Finished,
	Error,
	Timeout
}
