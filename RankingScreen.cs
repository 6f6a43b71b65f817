/*
 * The top-level ranking window, with coin and diamond counters and a tab bar. Tabs 0 and 1 switch
 * the game state to GET_MY_GROUP and GET_TOP_TEAM, and the public renderMyGroupTeam and
 * renderTopTeam add their panels to the content area. Tab 2 builds a TopPlayerListPanel directly,
 * and higher tabs get a placeholder. Before new content is shown, the UI layer is wiped and the
 * content area is emptied.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class RankingScreen : UIEADBarWindow
{
    private int m_tabIndex;
    private UILayer m_uiLayer;
    private UIContainer m_tabContainer;
    private UIImage m_contentContainer;
    private UITabWidget m_tabs;
    private TopPlayerListPanel m_topPlayerListPanel;
    /// <summary>
    /// setupLocal must run before setupTabs, since it fills m_uiLayer and m_tabContainer.
    /// </summary>
    public RankingScreen(Game p_game) : base(p_game)
    {
        m_tabIndex = -1;
        parseFile("UIData/RankingScreen");
        name = "rankingScreen";
        this.setupLocal();
        this.setupTabs();
    }

    private void  setupLocal()
    {
        m_uiLayer = m_game.getUI();
        m_tabContainer = (getView("tabContainer") as UIContainer);
        m_contentContainer = (getView("contentPanel") as UIImage);
        // m_coins and m_diamonds are inherited fields, seeded here from the user's wallet.
        m_coins = new CoinCount(getView("coins") as UILabel);
        m_diamonds = new CoinCount(getView("diamonds") as UILabel);
        if (null != m_diamonds)
        {
            m_diamonds.value = m_game.user.wallet.diamond;
        }
        if (null != m_coins)
        {
            m_coins.value = m_game.user.wallet.igc;
        }
        addElement(m_coins);
        addElement(m_diamonds);
    }

    private void  setupTabs()
    {
        var name = "rankingTabs";
        var p_layout = "UIData/RankingTabs";
        var p_initIndex = 0;
        var p_onTabClicked = new TabClickCallable(tabClicked);
        m_tabs = new UITabWidget(m_game, name, p_layout, p_onTabClicked);
        m_tabs.activeFirstTab();
        m_tabContainer.addElement(m_tabs);
    }

    /// <summary>
    /// Clicks are ignored while the overlay layer has children, such as a loading spinner.
    /// Re-clicking the current tab and tabs 3 and 4 are ignored too, so the placement branch is
    /// reached only from index 5 upward.
    /// </summary>
    private void  tabClicked(UIButton p_tab)
    {
        if (!(this.isOverLayerEmpty()))
        {
            return;
        }
        var l_index = m_tabs.getTabIndex(p_tab);
        var l_isThemeGroup = l_index == 3;
        var l_isReplacePool = l_index == 4;
        if (l_index != m_tabs.currentIndex && !l_isThemeGroup && !l_isReplacePool)
        {
            m_tabs.switchActive(p_tab);
            m_uiLayer.wipeOver();
            this.emptyContentContainer();
            
            var l_selected = l_index;
            if (l_selected == 0)
            {
                m_game.gameController.changeState(GameState.GET_MY_GROUP);
            }
            else if (l_selected == 1)
            {
                m_game.gameController.changeState(GameState.GET_TOP_TEAM);
            }
            else if (l_selected == 2)
            {
                this.renderTopPlayer();
            }
            else
            {
                this.renderPlacement();
            }
        }
    }

    private bool  isOverLayerEmpty()
    {
        return 0 == (((m_game.getUI().overLayer) as UIContainer)).numChildren;
    }

    /// <summary>
    /// The loop ends only once dispose(true) has detached each first child from the container.
    /// </summary>
    private void  emptyContentContainer()
    {
        while (m_contentContainer != null &&  (((m_contentContainer) as UIContainer)).numChildren > 0)
        {
            (((m_contentContainer) as UIContainer)).getChildAt(0).dispose(true);
        }
    }

    /// <summary>
    /// A missing group or a pvpGroup of 0 shows a "not joined" placeholder instead of the group
    /// panel.
    /// </summary>
    public virtual void  renderMyGroupTeam()
    {
        var myGroup = m_game.user.myGroup;
        UIContainer container = null;
        if (myGroup == null || myGroup.pvpGroup == 0)
        {
            container = new PlacementPanel(m_game);
            ((container as PlacementPanel)).setText(Localization.getString("TXT_NOT_JOIN_LEAGUE"));
        }
        else
        {
            container = MyGroupPanel.formatPanelWithResponse(m_game, myGroup);
        }
        m_contentContainer.addElement(container);
        container.refreshPosition();
    }

    public virtual void  renderTopTeam(Array p_datas)
    {
        var container = TopTeamListPanel.formatPanelWithResponse(m_game, p_datas);
        m_contentContainer.addElement(container);
        container.refreshPosition();
    }

    private void  renderTopPlayer()
    {
        m_topPlayerListPanel = new TopPlayerListPanel(m_game);
        m_contentContainer.addElement(m_topPlayerListPanel);
        m_topPlayerListPanel.refreshPosition();
        // Simulates a click on the first attribute tab, so a list request starts right away.
        m_topPlayerListPanel.tabs.stimulateTabClicked(0);
    }

    private void  renderPlacement()
    {
        UIContainer container = new PlacementPanel(m_game);
        ((container as PlacementPanel)).setText(Localization.getString("TXT_LABEL_KEEP_EXPECT"));
        m_contentContainer.addElement(container);
        container.refreshPosition();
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
    /// Holds the most recent top-player panel, and stays null until tab 2 is first opened.
    /// </summary>
    public virtual TopPlayerListPanel topPlayerListPanel
    {
        get
        {
            return this.m_topPlayerListPanel;
        }
    }
}
