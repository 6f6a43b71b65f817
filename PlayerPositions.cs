using System;

/// <summary>
/// Indexes of a team's court players (Team.courtPlayers), one per position from point guard to
/// center.
/// </summary>
[Serializable]
public class PlayerPositions
{
	public const int POINT_GUARD = 0;
	public const int SHOOTING_GUARD = 1;
	public const int SMALL_FORWARD = 2;
	public const int POWER_FORWARD = 3;
	public const int CENTER = 4;
}
