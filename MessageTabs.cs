/*
 * Holds the screen's tab buttons, which are the child elements of its layout, and tracks which one
 * is active along with three new-item markers. switchActive sets currentIndex and flips each tab's
 * two images. MessageScreen reads tabs and currentIndex to route clicks and calls
 * resetCurrentIndex to force a reload.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageTabs : UIContainer
{
	private UnityScript.Lang.Array m_tabs;
	private int m_currentIndex = -1;
	private UIImage m_newMessage;
	private UIImage m_newOffense;
	private UIImage m_newDefense;

	public MessageTabs(Game p_game): base((UnityEngine.Object)p_game != null)
	{
		parseFile("UIData/MessageTabs");
		name = "messageTabs";
		// Tabs are the layout's children in order, so array indices are the tab indices
		// MessageScreen uses.
		m_tabs = m_children;
		setupLocal();
	}

	public virtual void setupLocal()
	{
		m_newMessage = getView("newMessage") as UIImage;
		m_newOffense = getView("newOffense") as UIImage;
		m_newDefense = getView("newDefense") as UIImage;
		// Markers start from the flags PromotionUtil stores; MessageScreen clears both when a tab
		// is opened.
		m_newMessage.visible = PromotionUtil.getNewMessage();
		m_newOffense.visible = PromotionUtil.getNewOffense();
		m_newDefense.visible = PromotionUtil.getNewDefense();
	}

	public virtual void activeFirstTab()
	{
		activeTabByIndex(0);
	}

	public virtual void activeTabByIndex(int p_index)
	{
		if (null != m_tabs && m_tabs.length > p_index)
		{
			var tab = m_tabs[p_index] as UIButton;
			switchActive(tab);
		}
	}

	public virtual void switchActive(UIButton p_tab)
	{
		var i = 0;
		var tab = null as UIButton;
		var count = m_tabs.length;
		for(i = 0; i < count; i++)
		{
			tab = m_tabs[i] as UIButton;
			// A tab not in the list leaves currentIndex unchanged and shows every tab as inactive.
			if(tab==p_tab)
			{
				m_currentIndex = i;
				displayTab(tab, true);
			}
			else
			{
				displayTab(tab, false);
			}
		}
	}

	public virtual void displayTab(UIButton p_tab, bool p_isToShow)
	{
		var normalImg = p_tab.getChildAt(0) as UIImage;
		var lightImg = p_tab.getChildAt(1) as UIImage;
		// The active tab shows child 0 and hides child 1; inactive tabs do the reverse.
		normalImg.visible = p_isToShow;
		lightImg.visible = !p_isToShow;
	}

	public virtual void resetCurrentIndex()
	{
		m_currentIndex = -1;
	}

	public virtual UIImage newMessage
	{
		get { return m_newMessage; }
	}
	public virtual UIImage newOffense
	{
		get { return m_newOffense; }
	}
	public virtual UIImage newDefense
	{
		get { return m_newDefense; }
	}
	
	public virtual UnityScript.Lang.Array tabs
	{
		get { return m_tabs; }
	}
	
	public virtual int currentIndex
	{
		get { return m_currentIndex; }
	}
}
