using System;

/// <summary>
/// Card tiers, 1 to 6, in the order of CardConstants.TIER_COLORS (green to gold).
/// </summary>
[Serializable]
public enum TierTypes
{
	COMMUNITY = 1,
	SEASONAL,
	TIER_3,
	LEGACY,
	ALLSTAR,
	HOF,
}
