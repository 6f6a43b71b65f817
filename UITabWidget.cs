/*
 * Wraps a container whose children are tab buttons, registering one shared click callback on each
 * and tracking which tab is active. switchActive shows each tab's first child image on the active
 * tab and its second on the rest. stimulateTabClicked resets the active index and then calls the
 * callback directly, as if the user had clicked. The callback, not the widget, decides whether to
 * call switchActive.
 */
using UnityEngine;
using System;
using Boo.Lang;

/// <summary>
/// UIButton Widget.
/// Derived function:
///		add click handler of each Tabs
/// </summary>
[Serializable]
public class UITabWidget : UIContainer
{
	private UnityScript.Lang.Array m_tabs;
	private int m_currentIndex = -1;
	private UIButton.OnClick m_callback;
	
    public UITabWidget (Game p_game, string p_name, string p_path, UIButton.OnClick p_callback) : base((null != p_game))
    {
        parseFile(p_path);
        name = p_name;
        m_callback = p_callback;
        setupLocal ();
        setTabCallback ();
    }
	
	private void setupLocal()
	{
		// Holds the children array itself, so the tabs are the container's children in layout
		// order.
		m_tabs = m_children;
	}
	
	private void setTabCallback()
	{
		if((null != m_tabs) && 0 < m_tabs.length) {
			for(int i = m_tabs.length-1; 0 <= i; i--) {
				UIButton temp = m_tabs[i] as UIButton;
				temp.addClickCallback (m_callback);
			}
		}
	}
	
	public virtual void stimulateTabClicked(int p_index)
	{
		UIButton buttonToClick = null;
		// Only the upper bound is checked; p_index must be non-negative.
		if((null != m_tabs) && m_tabs.length > p_index)
		{
			resetCurrentIndex();
			buttonToClick = m_tabs[p_index] as UIButton;
			m_callback (buttonToClick);
		}
	}
	
	public virtual int getTabIndex(UIButton p_tab)
	{
		UIButton tab = null;
		
		for(int i = 0; i < m_tabs.length; i++) {
			tab = m_tabs[i] as UIButton;
			// Matches by name rather than by reference, so tabs sharing a name resolve to the
			// first; -1 means no match.
			if(p_tab.name == tab.name) {
				return i;
			}
		}
		return -1;
	}
	
	public virtual void activeFirstTab()
	{
		if((null != m_tabs) && 0 < m_tabs.length) {
			UIButton firstTab = m_tabs[0] as UIButton;
			switchActive (firstTab);
		}
	}
	
	public virtual void switchActive(UIButton p_tab)
	{
		int i;
		UIButton m_tab = null;
		int tempNumTabs = m_tabs.length;
		for(i = 0; i < tempNumTabs; i++) {
			m_tab = m_tabs[i] as UIButton;
			if(m_tab == p_tab) {
				m_currentIndex = i;
				displayTab(m_tab, true);
			}
            else//m_tab != p_tab
            {
				displayTab(m_tab, false);
			}
		}
	}
	
	public virtual void displayTab(UIButton p_tab, bool p_isToShow)
	{
		// Each tab button must have its on image at child 0 and its off image at child 1.
		UIImage onImg = ((UIContainer)p_tab).getChildAt(0) as UIImage;
		UIImage offImg = ((UIContainer)p_tab).getChildAt(1) as UIImage;
		onImg.visible = p_isToShow;
		offImg.visible = !p_isToShow;
	}
	
	public virtual void resetCurrentIndex()
	{
		m_currentIndex = -1;	
	}

	public virtual UnityScript.Lang.Array tabs
	{
		get {
			return m_tabs;
		}
	}

    public virtual int currentIndex
	{
		get {
			return m_currentIndex;
		}
	}
}
