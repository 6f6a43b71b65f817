using System;

/// <summary>
/// Store category numbers the server uses (10 diamonds, 11 coins and resources such as energy).
/// </summary>
[Serializable]
public enum StoreCategory
{
	HISTORY_DIAMOND = 10,
	ENERGY = 11,
}
