using System;

/// <summary>
/// Store items the game buys by id.
/// </summary>
[Serializable]
public enum StoreItemId
{
	CLOCK_RESET = 26,
}
