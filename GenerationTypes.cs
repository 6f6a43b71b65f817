using System;

/// <summary>
/// Card generations, 1 to 4; a card evolves from NORMAL up to ELITE.
/// </summary>
[Serializable]
public enum GenerationTypes
{
	NORMAL = 1,
	ELITE = 4,
}
