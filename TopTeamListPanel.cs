using System;
using System.Collections;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The top teams tab of the ranking screen: one row per team, in the order the server ranked them.
/// </summary>
[Serializable]
public class TopTeamListPanel : UIContainer
{
	private UISwipeListVertical m_swipeList;

	/// <summary>
	/// Private: build through formatPanelWithResponse.
	/// </summary>
	private TopTeamListPanel(Game p_game) : base(true)
	{
		parseFile("UIData/TopTeamListPanel");
		name = "topTeamListPanel";
		m_swipeList = (getView("topTeamSwipeList") as UISwipeListVertical);
	}

	/// <summary>
	/// A null or empty list gives the "no data" placeholder instead of the panel.
	/// </summary>
	public static UIContainer formatPanelWithResponse(Game p_game, Array p_datas)
	{
		if (p_datas == null || p_datas.length == 0)
		{
			PlacementPanel placement = new PlacementPanel(p_game);
			placement.setText(Localization.getString("TXT_NO_DATA_RIGHT_NOW"));
			return placement;
		}
		TopTeamListPanel panel = new TopTeamListPanel(p_game);
		panel.updateSwipe(p_datas);
		return panel;
	}

	private void updateSwipe(Array p_datas)
	{
		m_swipeList.reset();
		m_swipeList.data = p_datas;
		m_swipeList.callback = new ListRowCallable(dataBack);
		m_swipeList.draw();
	}

	/// <summary>
	/// Row callback; cell views are named like "teamName.0,3" for set 0, slot 3. The rank text is
	/// the server's rankOrder; the art follows the row's place in the data, the first three rows
	/// getting their own.
	/// </summary>
	private void dataBack(Hashtable p_object, int p_set, int p_index)
	{
		var index = m_swipeList.getDataIndex(p_object);
		var l_suffix = "." + p_set + "," + p_index;
		(getView("rankOrder" + l_suffix) as UILabel).text = p_object["rankOrder"].ToString();
		(getView("teamLevel" + l_suffix) as UILabel).text = p_object["teamLevel"].ToString();
		(getView("teamName" + l_suffix) as UILabel).text = p_object["teamName"].ToString();
		(getView("teamLogo" + l_suffix) as UIImage).image = "Logo/a" + p_object["teamLogo"].ToString();
		(getView("offenseWin" + l_suffix) as UILabel).text = Localization.getString("TXT_RANKING_OFFENSE_WIN") + " " + p_object["offenseWin"].ToString();
		(getView("defenseWin" + l_suffix) as UILabel).text = Localization.getString("TXT_RANKING_DEFENSE_WIN") + " " + p_object["defenseWin"].ToString();
		(getView("cups" + l_suffix) as UILabel).text = p_object["cups"].ToString();
		var l_bg = "Ranking/Forth_Item_Bg";
		var l_div = "Ranking/Forth_Item_Divide";
		if (index == 0)
		{
			l_bg = "Ranking/First_Item_Bg";
			l_div = "Ranking/First_Item_Divide";
		}
		else if (index == 1)
		{
			l_bg = "Ranking/Second_Item_Bg";
			l_div = "Ranking/Second_Item_Divide";
		}
		else if (index == 2)
		{
			l_bg = "Ranking/Third_Item_Bg";
			l_div = "Ranking/Third_Item_Divide";
		}
		(getView("rankingItem" + l_suffix) as UIImage).image = l_bg;
		(getView("itemDivide_1" + l_suffix) as UIImage).image = l_div;
		(getView("itemDivide_2" + l_suffix) as UIImage).image = l_div;
	}

	public override void dispose()
	{
		base.dispose();
		m_swipeList = null;
	}
}
