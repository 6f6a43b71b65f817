/*
 * Hosts a tabbed window with coin and diamond counters and swaps in a content panel for each
 * selected tab. setupTabs builds the tab widget and at once clicks s_defaultIndex, which goes
 * through tabClicked to create the first panel. Each switch disposes the old panel, clears the
 * overlay layer and adds a newly built panel. dispose resets s_defaultIndex so the next screen
 * opens on the account tab.
 */
using System;
using Boo.Lang;
using MiniJSON;

[Serializable]
public class StrategyScreen : UIEADBarWindow
{
    [NonSerialized] public static int ACCOUNT_INFO_INDEX = 4;
    [NonSerialized] public static int RECOMMEND_INDEX;
    
    /// <summary>
    /// Public and static, so a caller can set it before construction to open another tab; dispose
    /// restores the account tab.
    /// </summary>
    [NonSerialized] public static int s_defaultIndex = ACCOUNT_INFO_INDEX;
	
	private int m_tabIndex = -1;
	private UILayer m_uiLayer;
	
	private UIContainer m_tabContainer;
	private UIImage m_contentContainer;
	private UITabWidget m_tabs;
	
	public StrategyScreen (Game p_game) : base (p_game)
	{
		parseFile ("UIData/StrategyScreen");
		name = "strategyScreen";
		setupLocal();
		setupTabs();
	}
	
	private void setupLocal ()
	{
		m_uiLayer =  m_game.getUI();
		m_tabContainer = getView("tabContainer") as UIContainer;
		m_contentContainer = getView ("contentPanel") as UIImage;
		
		m_coins = new CoinCount(getView("coins") as UILabel);
		m_diamonds = new CoinCount(getView("diamonds") as UILabel);
		if(null != m_diamonds) {
			m_diamonds.value = m_game.user.wallet.diamond;
		}
		if(null != m_coins) {
			m_coins.value = m_game.user.wallet.igc;
		}
		
		addElement(m_coins);
		addElement(m_diamonds);
	}
	
	private void setupTabs ()
	{
		string tabsName = "strategyTabs";
		string tabsPath = "UIData/StrategyTabs";
		UIButton.OnClick callback = tabClicked;
		m_tabs = new UITabWidget (m_game, tabsName, tabsPath, callback);
		// Runs before the widget is added to the container; it resets currentIndex to -1, so the
		// default tab always passes the not-current check in tabClicked.
		m_tabs.stimulateTabClicked(s_defaultIndex);
	    m_tabContainer.addElement (m_tabs);
	}
	
	private void tabClicked (UIButton p_tab)
	{
		// Clicks are ignored while anything sits on the overlay layer.
		if (isOverLayerEmpty ()) {
			int tabIndex = m_tabs.getTabIndex (p_tab);
			UIContainer contentPanel = null;
			
			// Only indices 4 to 6 open panels, and clicking the current tab again does nothing;
			// for example, clicking index 5 while 4 is active switches to the about-us panel.
			if (tabIndex != m_tabs.currentIndex && 4 <= tabIndex && tabIndex <= 6) {
				m_tabs.switchActive (p_tab);
				m_uiLayer.wipeOver ();
				emptyContentContainer ();
				
				switch (tabIndex) {
				case 4:
					contentPanel = renderAccountInfo ();
					break;
				case 5:
					contentPanel = renderAboutUs ();
					break;
				case 6:
					contentPanel = renderSystemSetting ();
					break;
				default:
					contentPanel = renderPlacement ();
					break;
				}
				
				m_contentContainer.addElement (contentPanel);
				contentPanel.refreshPosition ();
			}
		}
	}
	
	private UIContainer renderAccountInfo ()
	{
		UIContainer temp = new AccountInfoPanel (m_game);
		return temp;
	}
	private UIContainer renderAboutUs ()
	{
		UIContainer temp = new AboutUsPanel (m_game);
		return temp;
	}
	private UIContainer renderSystemSetting ()
	{
		UIContainer temp = new SystemSettingPanel (m_game);
		return temp;
	}
	
	private UIContainer renderPlacement ()
	{
		UIContainer temp = new PlacementPanel (m_game);
		(temp as PlacementPanel).setText (Localization.getString ("TXT_LABEL_KEEP_EXPECT"));
		return temp;
	}
	
	private bool isOverLayerEmpty ()
	{
		UIContainer overLayer = m_game.getUI().overLayer as UIContainer;
		return overLayer.numChildren == 0;
	}
	
	private void emptyContentContainer ()
	{
		while ((m_contentContainer != null) && (m_contentContainer.numChildren > 0)) {
			// Always takes index 0, so the loop relies on each dispose(true) removing that child
			// from the container.
			m_contentContainer.getChildAt(0).dispose (true);
		}
	}
	
	public override void dispose ()
	{
		base.dispose ();
		m_uiLayer = null;
		m_tabContainer = null;
		m_tabs = null;
		m_contentContainer = null;
		s_defaultIndex = ACCOUNT_INFO_INDEX;
	}
}
