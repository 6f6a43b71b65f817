/*
 * Shows one message in full. updateMessage keeps the message summary and asks the service for its
 * detail, and _requestCallback fills the title and date from that summary and the sender and
 * content from the reply. Closing the popup runs _callback, which shows the message screen's
 * content panel again when that screen is in the current layer, then disposes the popup.
 */
#pragma warning disable 109
using System;
using System.Collections;

[Serializable]
public class MessageDetailPopup : UIWindowWithBar
{
	private UISwipePane m_swipePane;

	private Hashtable m_message;

	private UILabel m_titleLbl;

	private UILabel m_contentLbl;

	private UILabel m_senderLbl;

	private UILabel m_dateLbl;

	public MessageDetailPopup(Game p_game)
		: base(p_game)
	{

		m_message = new Hashtable();
		showPolish = false;
		parseFile("UIData/MessageDetailPopup");
		_setupLocal();
	}

	private void _setupLocal()
	{
		m_swipePane = (getView("messageSwipePane") as UISwipePane);
		m_titleLbl = (getView("titleLbl") as UILabel);
		m_contentLbl = (getView("contentLbl") as UILabel);
		m_senderLbl = (getView("senderLbl") as UILabel);
		m_dateLbl = (getView("dateLbl") as UILabel);
		// Registered during setup, so the return action is in place before any message is loaded.
		addReturnCallback(new CallableAction(_callback));
	}

	public virtual void _callback()
	{
		UIContainer currentLayer = m_game.getUI().currentLayer;
		MessageScreen messageScreen = currentLayer.getChildBy("messageScreen") as MessageScreen;
		if (messageScreen != null)
		{
			messageScreen.showContentPanel(true);
		}

		dispose();
	}

	public virtual void updateMessage(Hashtable p_hash)
	{
		// A null table is ignored, and the previous message is kept.
		if (null != p_hash)
		{
			m_message = p_hash;
			Hashtable request = new Hashtable();
			request["userId"] = m_game.user.userId;
			request["messageId"] = m_message["messageId"];
			ServiceLayer.getService().getMessageDetailInfo(request, new CallableAction(_requestCallback));
		}
	}

	private void _requestCallback(string p_data)
	{
		Hashtable json = MiniJSON.MiniJSON.jsonDecode(p_data) as Hashtable;
		Hashtable jsonResponse = json["jsonResponse"] as Hashtable;
		int statusCode = int.Parse(jsonResponse["statusCode"].ToString());
		if (null != jsonResponse && statusCode == ServiceLayer.SERVER_SUCCESS)
		{
			Hashtable response = jsonResponse["response"] as Hashtable;
			// The title and date come from the summary stored by updateMessage, so this callback
			// expects that call to have run first.
			string title = (string)m_message["title"];
			string sendDate = (string)m_message["sendDate"];
			string content = (string)response["content"];
			string sender = (string)response["sender"];
			m_titleLbl.text = title;
			m_senderLbl.text = sender;
			m_dateLbl.text = sendDate;
			// Blank or missing content leaves the label's existing text in place.
			if (content != null && content.Trim() != string.Empty)
			{
				m_contentLbl.text = content;
			}
		}
	}

	public override void dispose()
	{
		base.dispose();
		m_swipePane = null;
		m_message = null;
		m_titleLbl = null;
		m_contentLbl = null;
		m_senderLbl = null;
		m_dateLbl = null;
	}
}
