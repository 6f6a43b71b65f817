/// <summary>
/// Where a message to Game.handleMessage comes from; UI is a screen or popup.
/// </summary>
[System.Serializable]
public class World
{
	public const int UI = 2;
}
