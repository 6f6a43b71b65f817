using System;

/// <summary>
/// The five positions of a team as the player cards number them (PlayerPosition: 1 PG to 5 C).
/// </summary>
[Serializable]
public class BaseBasketballTeam
{
	public const int POINT_GUARD = 1;
	public const int SHOOTING_GUARD = 2;
	public const int SMALL_FORWARD = 3;
	public const int POWER_FORWARD = 4;
	public const int CENTER = 5;
}
