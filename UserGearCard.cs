using System;

/// <summary>
/// A gear card the user owns.
/// </summary>
[Serializable]
public class UserGearCard : GearCard
{
	public UserGearCard()
	{
	}
}
