using System;

/// <summary>
/// A player card's position, the same numbers as PlayerPosition (1 PG to 5 C).
/// </summary>
[Serializable]
public enum PlayerCardPositoin
{
	POINTGUARD = 1,
	SHOOTINGGUARD,
	SMALLFOWARD,
	POWERFOWARD,
	CENTER,
}
