/*
 * Shows one PvP group's icon, sub-level numeral and name, using the same three-groups-per-icon
 * math as MyGroupWidget; the caller names the container so several can be told apart.
 */
using System;

[Serializable]
public class PassedGroupWidget : UIContainer
{
	public PassedGroupWidget(int p_pvpGroup, string p_containerName, string p_groupName) : base(true)
	{
		parseFile("UIData/PassedGroupWidget");
		name = p_containerName;
		setupLocal(p_pvpGroup, p_groupName);
	}

	public virtual void setupLocal(int p_pvpGroup, string p_groupName)
	{
		var nameLbl = getView("groupNameLbl") as UILabel;
		var icon = getView("groupIcon") as UIImage;
		var lvLbl = getView("groupLvLbl") as UILabel;
		var subLv = 3 - (p_pvpGroup-1) % 3;
		var subLvText = string.Empty;
		while (subLv-->0) subLvText += "I";
		lvLbl.text = subLvText;
		icon.image = "PVP/group"+((p_pvpGroup+2)/3);
		nameLbl.text = p_groupName;
	}
}
