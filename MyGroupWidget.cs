/*
 * Fills a panel with the player's current PvP group from a hashtable: icon, sub-level numeral,
 * name, swap range, coins, fans and time left in the season.
 */
using System;
using System.Collections;
using System.Linq;

[Serializable]
public class MyGroupWidget : UIContainer
{
	public MyGroupWidget(System.Collections.Hashtable p_curGroup, int p_expiredDays, int p_expiredHours) : base(true)
	{
		parseFile("UIData/MyGroupWidget");
		name = "myGroupWidget";
		setupLocal(p_curGroup, p_expiredDays, p_expiredHours);
	}

	public virtual void setupLocal(System.Collections.Hashtable p_curGroup, int p_expiredDays, int p_expiredHours)
	{
		var icon = getView("myGroupIcon") as UIImage;
		var lvLbl = getView("myGroupLvLbl") as UILabel;
		var nameLbl = getView("groupNameLbl") as UILabel;
		var swapLbl = getView("swapLbl") as UILabel;
		var expiredTimeLbl = getView("expiredTimeLbl") as UILabel;
		var coinsLbl = getView("coinsLbl") as UILabel;
		var fansLbl = getView("fansLbl") as UILabel;
		var pvpGroup = int.Parse(p_curGroup["pvpGroup"].ToString());
		// Each icon tier covers three groups, with sub-levels running III, II, I: group 5 gives
		// subLv 3 - 4 % 3 = 2, shown as "II", and icon (5 + 2) / 3 = 2, "PVP/group2".
		var subLv = 3 - (pvpGroup-1) % 3;
		var subLvText = string.Empty;
		while (subLv-->0) subLvText += "I";
		icon.image = "PVP/group"+((pvpGroup+2)/3);
		lvLbl.text = subLvText;
		nameLbl.text = p_curGroup["name"].ToString();
		swapLbl.text = p_curGroup["from"].ToString() + "-" + p_curGroup["to"].ToString();
		// Days and hours are joined between localized strings; the code adds no spacing of its
		// own.
		expiredTimeLbl.text = Localization.getString("TXT_SEASON_EXPIRED_TIME") + p_expiredDays + Localization.getString("TXT_LABEL_DAY") + p_expiredHours + Localization.getString("TXT_LABEL_HOUR");
		coinsLbl.text = p_curGroup["coins"].ToString();
		fansLbl.text = p_curGroup["fans"].ToString();
	}
}
