/// <summary>
/// Message type numbers passed to Game.handleMessage; STATE asks for a change of state.
/// </summary>
[System.Serializable]
public class GameMessageType
{
	public const int STATE = 0;
}
