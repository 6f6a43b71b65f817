/*
 * Builds a widget, from the UIData/AroundGroupWidget layout, that shows the next PvP group and the
 * groups already passed. The constructor loads the layout and sets the widget's name before
 * setupLocal runs, because setupLocal reads views out of that layout. The next group's icon, rank
 * and reward labels come from a hashtable. Each passed group becomes a PassedGroupWidget, placed
 * in whichever of the three container views has the same index.
 */
using System;
using System.Collections;
using UnityEngine;



[System.Serializable]
public class AroundGroupWidget : UIContainer
{
	public AroundGroupWidget(Hashtable p_nextGroups, UnityScript.Lang.Array p_passedGroups) : base(true)
	{
		parseFile("UIData/AroundGroupWidget");
		name = "aroundGroupWidget";
		setupLocal(p_nextGroups, p_passedGroups);		
	}
	
	public virtual void setupLocal(Hashtable p_nextGroups, UnityScript.Lang.Array p_passedGroups)
	{
		UIImage nextGroupIcon = getView("nextGroupIcon") as UIImage;
		UILabel nextGroupLvLbl = getView("nextGroupLvLbl") as UILabel;
		UILabel groupNameLbl = getView("groupNameLbl") as UILabel;		
		UILabel coinsLbl = getView("coinsLbl") as UILabel;	
		UILabel fansLbl = getView("fansLbl") as UILabel;

		UnityScript.Lang.Array containerArr = new UnityScript.Lang.Array();
		
		int nextGroup = 0;
		string romanLv = string.Empty;
		int groupFrame;
		// With no next group, the icon and labels keep the values the layout gave them.
		if(p_nextGroups != null)
		{			
			nextGroup = int.Parse(p_nextGroups["pvpGroup"].ToString());
			// Groups come in threes that share one icon, through integer division: group 5 gives
			// (5 + 2) / 3 = 2, so the icon is PVP/group2, and groups 4 and 6 give the same icon.
			nextGroupIcon.image = "PVP/group" + (nextGroup + 2) / 3;
			
			// The rank within a three counts down: group 5 gives 3 - 4 % 3 = 2, so the loop below
			// writes "II"; group 4 gives "III" and group 6 gives "I".
			groupFrame = 3 - (nextGroup - 1) % 3;
			while(groupFrame-- > 0)
			{
				romanLv = romanLv + "I";
			}						
			nextGroupLvLbl.text = romanLv;
			
			groupNameLbl.text = p_nextGroups["name"].ToString();
			
			coinsLbl.text = p_nextGroups["coins"].ToString();
			fansLbl.text = p_nextGroups["fans"].ToString();
		}
		
		containerArr.Add(getView("firstContainer") as UIContainer);
		containerArr.Add(getView("secondContainer") as UIContainer);
		containerArr.Add(getView("thirdContainer") as UIContainer);	
		
		Hashtable pastGroupInfo = null;
		PassedGroupWidget groupWidget = null;
		UIContainer widgetContainer = null;
		string groupName = null;
		int pvpGroup;
		string widgetName = null;
		
		// Entry i goes into containerArr[i] and is named passedGroupWidget0, passedGroupWidget1
		// and so on, so each name stays unique within this widget.
		for(int i = 0; i < p_passedGroups.length; ++i)
		{
			pastGroupInfo = p_passedGroups[i] as Hashtable;				
			
			pvpGroup = int.Parse(pastGroupInfo["pvpGroup"].ToString());
			groupName = pastGroupInfo["name"] as string;
			widgetContainer = containerArr[i] as UIContainer;
			widgetName = "passedGroupWidget" + i;
			groupWidget = new PassedGroupWidget(pvpGroup, widgetName, groupName);
			widgetContainer.addElement(groupWidget);
			groupWidget.refreshPosition();
		}
	}
}
