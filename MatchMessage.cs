/// <summary>
/// Message types for the match state machine (GameMessage.type); MatchStateMachine switches on them.
/// </summary>
[System.Serializable]
public class MatchMessage
{
	/// <summary>Starts a match from whatever state the machine is in (handled as a fallback).</summary>
	public const int MATCH_BEGIN = 1;
	/// <summary>Starts the training drill: the team stands at the sideline around one shooter.</summary>
	public const int TRAINING_SIDELINE = 2;
	/// <summary>Sent by Match.resumeMatch when the half-time or overtime window is closed.</summary>
	public const int RESUME = 3;
}
