/*
 * Builds the league "my group" panel from a MyGroup record. The constructor is private, so
 * formatPanelWithResponse is the way in. It loads the layout, then adds the current-group widget,
 * the next and passed groups widget, and the ranking swipe list, in that order. The swipe list
 * calls dataBack for each row it draws. dataBack finds that row's views by a ".set,index" name
 * suffix and gives the top three ranks their own background and divider images.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class MyGroupPanel : UIContainer
{
    private Game m_game;
    private UISwipeListVertical m_swipeList;
    private UIContainer m_myGroupContainer;
    private UIContainer m_aroundGroupContainer;
    /// <summary>
    /// The views are looked up only after parseFile has loaded the layout that defines them.
    /// </summary>
    private MyGroupPanel(Game p_game, int p_pvpGroup) : base(true)
    {
        m_game = p_game;
        parseFile("UIData/MyGroupPanel");
        name = "myGroupPanel";
        m_swipeList = ((getView("myGroupTeamSwipeList") as UISwipeListVertical));
        m_aroundGroupContainer = ((getView("aroundGroupContainer") as UIContainer));
        m_myGroupContainer = ((getView("myGroupContainer") as UIContainer));
    }

    /// <summary>
    /// The result is typed as UIContainer. Each widget is added to its container before
    /// refreshPosition runs on it.
    /// </summary>
    public static UIContainer formatPanelWithResponse(Game p_game, MyGroup p_myGroup)
    {
        UIContainer p_widget = null;
        var game = p_game;
        var myGroup = p_myGroup;
        var pvpGroup = myGroup.pvpGroup;
        var expriedDays = myGroup.expiredDays;
        var expriedHours = myGroup.expiredHours;
        var nextGroupDetail = myGroup.nextGroup;
        var curGroupDetail = myGroup.curGroup;
        var passedGroups = myGroup.passedGroups;
        var rankingDatas = myGroup.rankings;
        p_widget = new MyGroupPanel(game, pvpGroup);
        ((p_widget as MyGroupPanel)).addMyGroupWidget(curGroupDetail, expriedDays, expriedHours);
        ((p_widget as MyGroupPanel)).addAroundGroupWidget(nextGroupDetail, passedGroups);
        ((p_widget as MyGroupPanel)).updateSwipe(rankingDatas);
        return p_widget;
    }

    private void  addMyGroupWidget(Hashtable p_curGroup, int p_expiredDays, int p_expiredHours)
    {
        var myGroupWidget = new MyGroupWidget(p_curGroup, p_expiredDays, p_expiredHours);
        m_myGroupContainer.addElement(myGroupWidget);
        myGroupWidget.refreshPosition();
    }

    private void  addAroundGroupWidget(Hashtable p_nextGroup, Array p_passedGroups)
    {
        var aroundGroupWidget = new AroundGroupWidget(p_nextGroup, p_passedGroups);
        m_aroundGroupContainer.addElement(aroundGroupWidget);
        aroundGroupWidget.refreshPosition();
    }

    /// <summary>
    /// An empty array leaves the list as it was, with no reset and no redraw.
    /// </summary>
    public virtual void  updateSwipe(Array p_datas)
    {
        if (p_datas.length > 0)
        {
            m_swipeList.reset();
            m_swipeList.data = p_datas;
            m_swipeList.callback = new ListRowCallable(dataBack);
            m_swipeList.draw();
        }
    }

    /// <summary>
    /// The rank comes from the row's position in the data, not from a field. Index 0 shows "1". For
    /// set 0, row 3, the suffix is ".0,3", so the label is "rankOrder.0,3".
    /// </summary>
    private void  dataBack(Hashtable p_object, int p_set, int p_index)
    {
        var index = m_swipeList.getDataIndex(p_object);
        var l_suffix = "." + p_set + "," + p_index;
        var rankOrderLabel = (((m_swipeList).getView("rankOrder" + l_suffix)) as UILabel);
        var teamLevelLabel = (((m_swipeList).getView("teamLevel" + l_suffix)) as UILabel);
        var teamNameLabel = (((m_swipeList).getView("teamName" + l_suffix)) as UILabel);
        var teamLogoImg = (((m_swipeList).getView("teamLogo" + l_suffix)) as UIImage);
        var offenseWinLabel = (((m_swipeList).getView("offenseWin" + l_suffix)) as UILabel);
        var defenseWinLabel = (((m_swipeList).getView("defenseWin" + l_suffix)) as UILabel);
        var cupsLabel = (((m_swipeList).getView("cups" + l_suffix)) as UILabel);
        // The background and dividers are looked up on this panel, while the labels above go
        // through the swipe list.
        var itemBg = (getView("rankingItem" + l_suffix) as UIImage);
        var itemDivide1 = (getView("itemDivide_1" + l_suffix) as UIImage);
        var itemDivide2 = (getView("itemDivide_2" + l_suffix) as UIImage);
        rankOrderLabel.text = "" + (index + 1);
        teamLevelLabel.text = p_object["teamLevel"].ToString();
        teamNameLabel.text = p_object["teamName"].ToString();
        teamLogoImg.image = "Logo/a" + p_object["teamLogo"].ToString();
        offenseWinLabel.text = Localization.getString("TXT_RANKING_OFFENSE_WIN") + " " + p_object["offenseWin"].ToString();
        defenseWinLabel.text = Localization.getString("TXT_RANKING_DEFENSE_WIN") + " " + p_object["defenseWin"].ToString();
        cupsLabel.text = p_object["cups"].ToString();
        // These defaults apply to every index from 3 up. Index 2, for example, takes the Third
        // images instead.
        var l_bg = "Ranking/My_Group_Forth_Item_Bg";
        var l_div = "Ranking/My_Group_Forth_Item_Divide";
        if (index == 0)
        {
            l_bg = "Ranking/My_Group_First_Item_Bg";
            l_div = "Ranking/My_Group_First_Item_Divide";
        }
        else if (index == 1)
        {
            l_bg = "Ranking/My_Group_Second_Item_Bg";
            l_div = "Ranking/My_Group_Second_Item_Divide";
        }
        else if (index == 2)
        {
            l_bg = "Ranking/My_Group_Third_Item_Bg";
            l_div = "Ranking/My_Group_Third_Item_Divide";
        }
        itemBg.image = l_bg;
        itemDivide1.image = l_div;
        itemDivide2.image = l_div;
    }

    public override void dispose()
    {
        base.dispose();
        m_game = null;
        m_swipeList = null;
    }
}
