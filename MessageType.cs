/// <summary>
/// Kinds of message Game.handleMessage takes; STATE asks for a change of state.
/// </summary>
public enum MessageType
{
	STATE = 0
}
