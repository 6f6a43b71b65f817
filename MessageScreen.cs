/*
 * Runs the message screen: a tab bar for messages, offense reports and defense reports, coin and
 * diamond counters, and a content area that holds one panel at a time. A tab click clears the area
 * and moves the game controller to GET_MESSAGE or GET_BATTLE_REPORT. renderMessagePanel and
 * renderBattleReportPanel then fill the area with a list panel, or with a placeholder when the
 * array is empty. The static s_defaultIndex picks the tab marked active on construction and is
 * reset to the message tab on dispose.
 */
using System;

[Serializable]
public class MessageScreen : UIEADBarWindow
{
	[NonSerialized]
	public static int MESSAGE_INDEX = 0;
	[NonSerialized]
	public static int BATTLE_TYPE_OFFENSE = 0;
	[NonSerialized]
	public static int DEFENSE_INDEX = 2;
	[NonSerialized]
	public static int s_defaultIndex = MESSAGE_INDEX;
	[NonSerialized]
	public static  int BATTLE_TYPE_DEFENSE = 1;

	/// <summary>
	/// Wallet values captured when the screen was set up; stimulateTabClicked restarts the counters
	/// from them.
	/// </summary>
	private int m_oldDiamond;
	private int m_oldCoin;
	private int m_tabIndex = -1;
	private UILayer m_uiLayer;
	private UIContainer m_tabContainer;
	private UIImage m_contentContainer;
	private MessageTabs m_messageTabs;
	private UnityScript.Lang.Array m_noticeIcons = new UnityScript.Lang.Array();

	public MessageScreen(Game p_game) : base(p_game)
	{
		MessageScreen _this;
		_this = this;
		parseFile("UIData/MessageScreen");
		name = "messageScreen";
		_this.setupLocal();
		_this.setTabCallback();
	}

	private void setupLocal()
	{
		m_uiLayer = m_game.getUI();
		m_tabContainer = getView("tabContainer") as UIContainer;
		m_contentContainer = getView("contentPanel") as UIImage;
		m_coins = new CoinCount(getView("coins") as UILabel);
		m_diamonds = new CoinCount(getView("diamonds") as UILabel);
		addElement(m_coins);
		addElement(m_diamonds);
		var wallet = m_game.user.wallet;
		if (null != m_diamonds)
		{
			m_diamonds.value = wallet.diamond;
			m_oldDiamond = wallet.diamond;
		}
		if (null != m_coins)
		{
			m_coins.value = wallet.igc;
			m_oldCoin = wallet.igc;
		}
		m_messageTabs = new MessageTabs(m_game);
		m_tabContainer.addElement(m_messageTabs);
		// This only marks the tab and sets currentIndex, so no content is requested. A later click
		// on this same tab is ignored because tabClicked skips the current index.
		m_messageTabs.activeTabByIndex(s_defaultIndex);
	}

	private void setTabCallback()
	{
		var tabs = m_messageTabs.tabs;
		if(tabs != null && tabs.length > 0)
		{
			var count = tabs.length; var tab = null as UIButton;
			for(var i = count-1 ; i >=0; --i)
			{
				tab = tabs[i] as UIButton;
				tab.addClickCallback(tabClicked);
			}
		}
	}

	public virtual void stimulateTabClicked(int p_index)
	{
		var tabs = m_messageTabs.tabs;
		var tab = null as UIButton;
		if (null != tabs && tabs.length > p_index)
		{
			// Clearing the current index lets tabClicked reload a tab that is already active.
			m_messageTabs.resetCurrentIndex();
			tab = tabs[p_index] as UIButton;
			this.tabClicked(tab);
		}
		var wallet = m_game.user.wallet;
		if (null != m_diamonds)
		{
			// Counters restart from the values captured at setup and tick up to the wallet, so the
			// gain since then is animated. The captured values are not updated, so each call
			// counts from the same start.
			m_diamonds.value = m_oldDiamond;
			m_diamonds.tickToValue(wallet.diamond);
		}
		if (null != m_coins)
		{
			m_coins.value = m_oldCoin;
			m_coins.tickToValue(wallet.igc);
		}
	}

	private void tabClicked(UIButton p_tab)
	{
		// Clicks are ignored while anything is on the UI's over layer.
		if (this.isOverLayerEmpty())
		{
			var tabIndex = this.getTabIndex(p_tab);
			if (tabIndex != m_messageTabs.currentIndex)
			{
				m_messageTabs.switchActive(p_tab);
				m_uiLayer.wipeOver();
				this.emptyContentContainer();
				if (tabIndex == 0)
				{
					m_messageTabs.newMessage.visible = false;
					PromotionUtil.setNewMessage(false);
					m_game.gameController.changeState(GameState.GET_MESSAGE);
				}
				else
				{
					// apiData is cleared so keys from an earlier request are not carried into this
					// one.
					BaseService.apiData.Clear();
					// Index 1 requests offense reports (type 0); every other index, including
					// DEFENSE_INDEX 2, requests defense reports (type 1).
					if (tabIndex == 1)
					{
						m_messageTabs.newOffense.visible = false;
						PromotionUtil.setNewOffense(false);
						BaseService.apiData["battleReportType"] = BATTLE_TYPE_OFFENSE;
					}
					else
					{
						m_messageTabs.newDefense.visible = false;
						PromotionUtil.setNewDefense(false);
						BaseService.apiData["battleReportType"] = BATTLE_TYPE_DEFENSE;
					}
					m_game.gameController.changeState(GameState.GET_BATTLE_REPORT);
				}
			}
		}
	}

	private int getTabIndex(UIButton p_tab)
	{
		var tabs = m_messageTabs.tabs as UnityScript.Lang.Array;
		var tab = null as UIButton;
		for(var i = 0; i < tabs.length; i++)
		{
			tab = tabs[i] as UIButton;
			// Tabs are matched by name, not by reference; -1 means no tab has that name.
			if(p_tab.name == tab.name)
			{
				return i;
			}
		}
		return -1;
	}

	private bool isOverLayerEmpty()
	{
		return (m_game.getUI().overLayer as UIContainer).numChildren == 0;
	}

	private void emptyContentContainer()
	{
		if(null != m_contentContainer.m_children && m_contentContainer.m_children.length > 0)
		{
			var child = null as UIContainer;
			var count = m_contentContainer.m_children.length;
			// Removes from the last child down so the remaining indices stay valid during removal.
			for(var i=count-1; i>=0; --i)
			{
				child = m_contentContainer.getChildAt(i) as UIContainer;
				m_contentContainer.removeElement(child);
				child = null;
			}
		}
	}

	public virtual void renderMessagePanel(UnityScript.Lang.Array p_messages)
	{
		var panel = null as UIContainer;
		var placeHolderText = string.Empty;
		if(null != p_messages && p_messages.length > 0)
		{
			panel = new MessageListPanel(m_game, p_messages);
		}
		else
		{
			panel = new PlacementPanel(m_game);
			// With pvpGroup 0 the placeholder says no league was joined; otherwise it says there
			// are no messages.
			placeHolderText = (m_game.user.pvpGroup != 0) ? "TXT_NO_MESSAGE_RIGHT_NOW" : "TXT_NOT_JOIN_LEAGUE";
			(panel as PlacementPanel).setText(Localization.getString(placeHolderText));
		}
		m_contentContainer.addElement (panel);
		panel.refreshPosition ();
	}

	public virtual void renderBattleReportPanel(UnityScript.Lang.Array p_reports)
	{
		UIContainer panel = null;
		var placeHolderText = string.Empty;
		if (null != p_reports && p_reports.length > 0)
		{
			panel = new BattleReportListPanel (m_game, p_reports);
		}
		else
		{
			panel = new PlacementPanel (m_game);
			// pvpGroup 0 means no match has started and uses text size 26; otherwise the text says
			// there is no record.
			if (m_game.user.pvpGroup == 0) {
				placeHolderText = Localization.getString ("TXT_NOT_START_MATCH");
				(panel as PlacementPanel).setSize(26);
				(panel as PlacementPanel).setText (placeHolderText);
			} else {
				placeHolderText = Localization.getString ("TXT_NO_MATCH_RECORD");
				(panel as PlacementPanel).setText (placeHolderText);
			}
		}
		m_contentContainer.addElement (panel);
		panel.refreshPosition ();
	}

	public override void dispose()
	{
		base.dispose ();
		m_uiLayer = null;
		m_tabContainer = null;
		m_messageTabs = null;
		m_contentContainer = null;
		s_defaultIndex = MESSAGE_INDEX;
	}

	public virtual void showContentPanel(bool p_visible)
	{
		// Only the first child is toggled, which is the panel the render methods add after the
		// container was emptied.
		if (m_contentContainer!=null && m_contentContainer.numChildren > 0)m_contentContainer.getChildAt(0).visible = p_visible;
	}
	
}
