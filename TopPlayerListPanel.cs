/*
 * Sub-panel for the top-player tab with one tab per stat category. A new tab maps its index to a
 * PlayerAttrConst code and stores it in m_paramType. It writes the code as attrType into the
 * shared BaseService.apiData and switches the game state to GET_PLAYER_ATTR_LIST. renderListPanel
 * then shows a PlayerAttrListPanel built with that code, or a "no data" placeholder.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class TopPlayerListPanel : UIContainer
{
    private Game m_game;
    private int m_tabIndex;
    private UILayer m_uiLayer;
    private UIContainer m_tabContainer;
    private UIImage m_contentContainer;
    private UITabWidget m_tabs;
    /// <summary>
    /// Stays -1 until the first tab click, and an index above 6 keeps the previous value.
    /// </summary>
    private int m_paramType;
    public TopPlayerListPanel(Game p_game) : base(true)
    {
        m_tabIndex = -1;
        m_paramType = -1;
        m_game = p_game;
        parseFile("UIData/TopPlayerListPanel");
        name = "topPlayerListPanel";
        this.setupLocal();
        this.setupTabs();
    }

    private void  setupLocal()
    {
        m_uiLayer = m_game.getUI();
        m_tabContainer = (getView("attrTabContainer") as UIContainer);
        m_contentContainer = (getView("attrContentContainer") as UIImage);
    }

    /// <summary>
    /// No tab is made active here. RankingScreen's renderTopPlayer simulates the first click.
    /// </summary>
    private void  setupTabs()
    {
        var name = "playerAttrTabs";
        var p_layout = "UIData/PlayerAttrTabs";
        var p_onTabClicked = new TabClickCallable(tabClicked);
        m_tabs = new UITabWidget(m_game, name, p_layout, p_onTabClicked);
        m_tabContainer.addElement(m_tabs);
    }

    private void  tabClicked(UIButton p_tab)
    {
        var l_index = m_tabs.getTabIndex(p_tab);
        if (l_index != m_tabs.currentIndex)
        {
            m_tabs.switchActive(p_tab);
            m_uiLayer.wipeOver();
            this.emptyContentContainer();
            
            var l_selected = l_index;
            if (l_selected == 0)
            {
                m_paramType = PlayerAttrConst.RANKING_POINTS;
            }
            else if (l_selected == 1)
            {
                m_paramType = PlayerAttrConst.RANKING_REBOUNDS;
            }
            else if (l_selected == 2)
            {
                m_paramType = PlayerAttrConst.RANKING_ASSISTS;
            }
            else if (l_selected == 3)
            {
                m_paramType = PlayerAttrConst.RANKING_STEALS;
            }
            else if (l_selected == 4)
            {
                m_paramType = PlayerAttrConst.RANKING_BLOCKS;
            }
            else if (l_selected == 5)
            {
                m_paramType = PlayerAttrConst.RANKING_SHOOT3P;
            }
            else if (l_selected == 6)
            {
                m_paramType = PlayerAttrConst.RANKING_RATING;
            }
            // Clearing first keeps keys from earlier requests out of this one. attrType must be
            // set before the state change.
            BaseService.apiData.Clear();
            BaseService.apiData["attrType"] = m_paramType;
            m_game.gameController.changeState(GameState.GET_PLAYER_ATTR_LIST);
        }
    }

    /// <summary>
    /// Null or empty data gives a placeholder. The content area is emptied again, so this replaces
    /// whatever is showing.
    /// </summary>
    public virtual void  renderListPanel(Array p_datas)
    {
        UIContainer p_widget = null;
        if (p_datas != null && p_datas.length > 0)
        {
            p_widget = new PlayerAttrListPanel(m_game, p_datas, m_paramType);
        }
        else
        {
            p_widget = new PlacementPanel(m_game);
            ((p_widget as PlacementPanel)).setText(Localization.getString("TXT_NO_DATA_RIGHT_NOW"));
        }
        this.emptyContentContainer();
        m_contentContainer.addElement(p_widget);
        p_widget.refreshPosition();
    }

    private void  emptyContentContainer()
    {
        while (m_contentContainer != null &&  (((m_contentContainer) as UIContainer)).numChildren > 0)
        {
            (((m_contentContainer) as UIContainer)).getChildAt(0).dispose(true);
        }
    }

    public override void dispose()
    {
        base.dispose();
        m_uiLayer = null;
        m_tabContainer = null;
        m_tabs = null;
        m_contentContainer = null;
    }

    /// <summary>
    /// Exposed so a tab click can be simulated from outside.
    /// </summary>
    public virtual UITabWidget tabs
    {
        get
        {
            return this.m_tabs;
        }
    }
}
