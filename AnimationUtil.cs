/*
 * Shows a player the rewards in a reward hashtable, either as a store reveal animation on the UI
 * overlay layer or as a plain text info popup. The System.Delegate overload wraps its callback and
 * forwards to the ICallable overload, which does all the work. In both paths the optional callback
 * is handed to the element shown rather than called directly.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class AnimationUtil{
	public static void showRewardPopup(Game p_game, bool p_showAnimation, System.Delegate p_callback, Hashtable p_rewardData) {
		showRewardPopup(p_game, p_showAnimation, new CallableDelegate(p_callback), p_rewardData);
	}

	public static void showRewardPopup(Game p_game, bool p_showAnimation, Boo.Lang.ICallable p_callback, Hashtable p_rewardData) {
        // Both paths use this list; in the popup path, a missing entry makes the foreach below
        // throw.
        UnityScript.Lang.Array cards = p_rewardData[RewardType.Cards] as UnityScript.Lang.Array;

		if (p_showAnimation) {
			int boosts = UnityBuiltins.parseInt(p_rewardData[RewardType.Boosts].ToString());
			int clocks = UnityBuiltins.parseInt(p_rewardData[RewardType.Clocks].ToString());
			int energyUnlock = UnityBuiltins.parseInt(p_rewardData[RewardType.EnergyUnlock].ToString());
			// bool.Parse needs these entries to be strings such as "True" or "false". A value that
			// is not a string becomes null through the as cast, and Parse then throws.
			bool hasBoosts = bool.Parse(p_rewardData[RewardType.HasBoosts] as string);
			bool hasClocks = bool.Parse(p_rewardData[RewardType.HasClocks] as string);
			bool hasEnergy = bool.Parse(p_rewardData[RewardType.HasEnergyUnlock] as string);
			StoreRevealAnimation animation = new StoreRevealAnimation(p_game);
			p_game.getUI().overLayer.addElement(animation);
			animation.startAnimation(cards, boosts, clocks, energyUnlock, hasBoosts, hasClocks, hasEnergy);
			if (null != p_callback)
				animation.addDisposeFunction(p_callback);
		}
		else {
			// The per-tier counters are kept as boxed ints, which is why each update reads them
			// back through ToString and parseInt before adding one.
			Hashtable types = new Hashtable();
			types[PlayCardType.GreenCard] = 0;
			types[PlayCardType.BlueCard] = 0;
			types[PlayCardType.RedCard] = 0;
			types[PlayCardType.OrangeCard] = 0;
			types[PlayCardType.DiamondCard] = 0;
			foreach (object item in cards) {
				int number = 0;
				Card c = item as Card;
				// Tiers 1 to 5 map to the five card colours, and any other tier is not counted.
				// For example, tiers 1, 1, 3 leave green at 2 and red at 1.
				switch(c.tier) {
				case 1:
					number = UnityBuiltins.parseInt(types[PlayCardType.GreenCard].ToString());
					types[PlayCardType.GreenCard] = number+1;
					break;
				case 2:
					number = UnityBuiltins.parseInt(types[PlayCardType.BlueCard].ToString());
					types[PlayCardType.BlueCard] = number+1;
					break;
				case 3:
					number = UnityBuiltins.parseInt(types[PlayCardType.RedCard].ToString());
					types[PlayCardType.RedCard] = number+1;
					break;
				case 4:
					number = UnityBuiltins.parseInt(types[PlayCardType.OrangeCard].ToString());
					types[PlayCardType.OrangeCard] = number+1;
					break;
				case 5:
					number = UnityBuiltins.parseInt(types[PlayCardType.DiamondCard].ToString());
					types[PlayCardType.DiamondCard] = number+1;
					break;
				}
			}
			// Builds one line per nonzero card colour, then lines for coins, diamonds and boosts
			// from the reward data, so zero counts produce no line. With tiers 1, 1, 3 and no
			// currency, the text is two lines.
			string result = string.Empty;
			if (UnityBuiltins.parseInt(types[PlayCardType.GreenCard].ToString()) > 0)
				result += "绿色卡牌 x "+types[PlayCardType.GreenCard] + "\n";
			if (UnityBuiltins.parseInt(types[PlayCardType.BlueCard].ToString()) > 0)
				result += "蓝色卡牌 x "+types[PlayCardType.BlueCard] + "\n";
			if (UnityBuiltins.parseInt(types[PlayCardType.RedCard].ToString()) > 0)
				result += "红色卡牌 x "+types[PlayCardType.RedCard] + "\n";
			if (UnityBuiltins.parseInt(types[PlayCardType.OrangeCard].ToString()) > 0)
				result += "橙色卡牌 x "+types[PlayCardType.OrangeCard] + "\n";
			if (UnityBuiltins.parseInt(types[PlayCardType.DiamondCard].ToString()) > 0)
				result += "钻石卡牌 x "+types[PlayCardType.DiamondCard] + "\n";
			if (UnityBuiltins.parseInt(p_rewardData[RewardType.RewardCoins].ToString()) > 0)
				result += "金币 x " +p_rewardData[RewardType.RewardCoins]+ "\n";
			if (UnityBuiltins.parseInt(p_rewardData[RewardType.RewardDiamond].ToString()) > 0)
				result += "钻石 x " +p_rewardData[RewardType.RewardDiamond]+ "\n";
			if (UnityBuiltins.parseInt(p_rewardData[RewardType.RewardBoosts].ToString()) > 0)
				result += "活力药水 x " +p_rewardData[RewardType.RewardBoosts]+ "\n";

			InfoPopup popup = p_game.getUI().showScreenOver(BehaviourType.InfoPopup) as InfoPopup;
			popup.showIcon(false);
			popup.setContent(result);

			if (null != p_callback)
				popup.addCallback(p_callback);
		}
	}
}
