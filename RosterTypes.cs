using System;

/// <summary>
/// Card types of the roster, the same numbers as CardType.
/// </summary>
[Serializable]
public enum RosterTypes
{
	GEAR = 3,
	PLAYER = 4,
}
