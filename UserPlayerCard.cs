using System;
using System.Collections;

/// <summary>
/// A player card the user owns. The gear it wears is the user's too.
/// </summary>
[Serializable]
public class UserPlayerCard : PlayerCard
{
	public UserPlayerCard()
	{
	}

	protected override GearCard createGear(Hashtable p_vo)
	{
		if (null == p_vo)
			return null;
		UserGearCard gear = new UserGearCard();
		gear.assignVo(p_vo);
		return gear;
	}
}
