/*
 * Shows a ranked player list for one stat category, given by m_type. The constructor loads the
 * layout and fills the swipe list when the data is non-empty. For each drawn row, dataBack reloads
 * that row's views into the shared m_ fields and fills the common columns. It then shows only the
 * stat labels for m_type and picks the background by rank. The m_ view fields hold just the row
 * being drawn.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class PlayerAttrListPanel : UIContainer
{
    private Game m_game;
    private UISwipeListVertical m_swipeList;
    /// <summary>
    /// A PlayerAttrConst code, fixed for the panel's lifetime.
    /// </summary>
    private int m_type;
    /// <summary>
    /// Overwritten by setupLocal on every row, so these are valid only within one dataBack call.
    /// </summary>
    private UIImage m_rankingItem;
    private UIImage m_itemDivide1;
    private UIImage m_itemDivide2;
    private UIImage m_itemDivide3;
    private UILabel m_rankOrder;
    private UILabel m_teamLevel;
    private UIImage m_teamLogo;
    private UILabel m_playerName;
    private UILabel m_teamName;
    private UILabel m_points;
    private UILabel m_rate;
    private UILabel m_assists;
    private UILabel m_rebounds;
    private UILabel m_steals;
    private UILabel m_blocks;
    private UILabel m_success3p;
    private UILabel m_rate3p;
    private UILabel m_rating;
    /// <summary>
    /// p_datas must be non-null, because its length is read directly.
    /// </summary>
    public PlayerAttrListPanel(Game p_game, Array p_datas, int p_type) : base(true)
    {
        m_game = p_game;
        parseFile("UIData/PlayerAttrListPanel");
        name = "playerAttrListPanel";
        m_type = p_type;
        m_swipeList = ((getView("playerAttrSwipeList") as UISwipeListVertical));
        this.updateSwipeWithData(p_datas);
    }

    private void  updateSwipeWithData(Array p_datas)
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
    /// setupLocal has to run first, since it hides every stat label. setupDesperatValues then shows
    /// only the ones for this category.
    /// </summary>
    private void  dataBack(Hashtable p_object, int p_set, int p_index)
    {
        var l_suffix = "." + p_set + "," + p_index;
        var index = m_swipeList.getDataIndex(p_object);
        this.setupLocal(l_suffix);
        this.setupCommonValues(p_object);
        setupDesperatValues(p_object);
        this.setupSepcialBgAndDivide(index);
    }

    /// <summary>
    /// Every stat label starts hidden. Only setText, called from setupDesperatValues, makes one
    /// visible again.
    /// </summary>
    private void  setupLocal(string l_suffix)
    {
        m_rankingItem = (getView("rankingItem" + l_suffix) as UIImage);
        m_itemDivide1 = (getView("itemDivide_1" + l_suffix) as UIImage);
        m_itemDivide2 = (getView("itemDivide_2" + l_suffix) as UIImage);
        m_itemDivide3 = (getView("itemDivide_3" + l_suffix) as UIImage);
        m_rankOrder = (getView("rankOrder" + l_suffix) as UILabel);
        m_teamLevel = (getView("teamLevel" + l_suffix) as UILabel);
        m_teamLogo = (getView("teamLogo" + l_suffix) as UIImage);
        m_playerName = (getView("playerName" + l_suffix) as UILabel);
        m_teamName = (getView("teamName" + l_suffix) as UILabel);
        m_points = (getView("points" + l_suffix) as UILabel);
        m_points.visible = false;
        m_rate = (getView("rate" + l_suffix) as UILabel);
        m_rate.visible = false;
        m_assists = (getView("assists" + l_suffix) as UILabel);
        m_assists.visible = false;
        m_blocks = (getView("blocks" + l_suffix) as UILabel);
        m_blocks.visible = false;
        m_rebounds = (getView("rebounds" + l_suffix) as UILabel);
        m_rebounds.visible = false;
        m_steals = (getView("steals" + l_suffix) as UILabel);
        m_steals.visible = false;
        m_success3p = (getView("success3p" + l_suffix) as UILabel);
        m_success3p.visible = false;
        m_rate3p = (getView("rate3p" + l_suffix) as UILabel);
        m_rate3p.visible = false;
        m_rating = (getView("rating" + l_suffix) as UILabel);
        m_rating.visible = false;
    }

    /// <summary>
    /// Each key must be present in the row data, or ToString fails. The rank text is taken from the
    /// data's rankOrder field as is.
    /// </summary>
    private void  setupCommonValues(Hashtable p_object)
    {
        m_rankOrder.text = p_object["rankOrder"].ToString();
        m_teamLevel.text = p_object["teamLevel"].ToString();
        m_teamLogo.image = "Logo/a" + p_object["teamLogo"].ToString();
        m_playerName.text = p_object["playerName"].ToString();
        m_teamName.text = p_object["teamName"].ToString();
    }

    /// <summary>
    /// The background comes from the data index, not from rankOrder. Indices 0, 1 and 2 get First,
    /// Second and Third images, and all others get Forth. The three dividers always share one
    /// image.
    /// </summary>
    private void  setupSepcialBgAndDivide(int p_index)
    {
        var l_bg = "Ranking/Forth_Item_Bg";
        var l_div = "Ranking/Forth_Item_Divide";
        if (p_index == 0)
        {
            l_bg = "Ranking/First_Item_Bg";
            l_div = "Ranking/First_Item_Divide";
        }
        else if (p_index == 1)
        {
            l_bg = "Ranking/Second_Item_Bg";
            l_div = "Ranking/Second_Item_Divide";
        }
        else if (p_index == 2)
        {
            l_bg = "Ranking/Third_Item_Bg";
            l_div = "Ranking/Third_Item_Divide";
        }
        m_rankingItem.image = l_bg;
        m_itemDivide1.image = l_div;
        m_itemDivide2.image = l_div;
        m_itemDivide3.image = l_div;
    }

    /// <summary>
    /// m_type 1 shows points and a rate with "%", and m_type 6 shows success3p and rate3p. Because
    /// RANKING_RATING is 0, m_type 0 shows the rating. Any unmatched code, such as -1, leaves every
    /// stat label hidden.
    /// </summary>
    public virtual void  setupDesperatValues(Hashtable p_object)
    {
        var l_content = "";
        var l_type = m_type;
        if (l_type == PlayerAttrConst.RANKING_POINTS)
        {
            // The localized prefix is joined to the value with no separator added.
            l_content = Localization.getString("TXT_RANKING_POINTS") + p_object["points"].ToString();
            this.setText(m_points, l_content);
            l_content = Localization.getString("TXT_RANKING_RATE") + p_object["rate"].ToString() + "%";
            this.setText(m_rate, l_content);
        }
        else if (l_type == PlayerAttrConst.RANKING_REBOUNDS)
        {
            l_content = Localization.getString("TXT_RANKING_REBOUNDS") + p_object["rebounds"].ToString();
            this.setText(m_rebounds, l_content);
        }
        else if (l_type == PlayerAttrConst.RANKING_ASSISTS)
        {
            l_content = Localization.getString("TXT_RANKING_ASSISTS") + p_object["assists"].ToString();
            this.setText(m_assists, l_content);
        }
        else if (l_type == PlayerAttrConst.RANKING_STEALS)
        {
            l_content = Localization.getString("TXT_RANKING_STEALS") + p_object["steals"].ToString();
            this.setText(m_steals, l_content);
        }
        else if (l_type == PlayerAttrConst.RANKING_BLOCKS)
        {
            l_content = Localization.getString("TXT_RANKING_BLOCKS") + p_object["blocks"].ToString();
            this.setText(m_blocks, l_content);
        }
        else if (l_type == PlayerAttrConst.RANKING_SHOOT3P)
        {
            l_content = Localization.getString("TXT_RANKING_SUCCESS3P") + p_object["success3p"].ToString();
            this.setText(m_success3p, l_content);
            l_content = Localization.getString("TXT_RANKING_RATE3P") + p_object["rate3p"].ToString() + "%";
            this.setText(m_rate3p, l_content);
        }
        else if (l_type == PlayerAttrConst.RANKING_RATING)
        {
            l_content = Localization.getString("TXT_RANKING_RATING") + p_object["rating"].ToString();
            this.setText(m_rating, l_content);
        }
    }

    /// <summary>
    /// This is the only place in the panel that makes a stat label visible.
    /// </summary>
    private void  setText(UILabel p_element, string p_content)
    {
        p_element.text = p_content;
        p_element.visible = true;
    }

    public override void dispose()
    {
        base.dispose();
        m_game = null;
        m_swipeList = null;
    }
}
