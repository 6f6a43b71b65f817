/*
 * Shows cards in a swipe list and lets the player pick one, handing the pick to whatever was
 * registered through addCloseCallback. The caller fills it with populateData, after which the list
 * calls drawDeck for each card view to set its markers and attribute panel. _addListener gives
 * every view a swipe that flips type 4 cards, a mid-flip hook that toggles an attribute panel, and
 * a click that selects. Selecting clears earlier marks, records the card in m_selected, calls the
 * stored callback with that table and disposes the popup. m_flipped keeps each card's panel
 * visibility so redraws can restore it.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ChooseCardPopup : UIEADBarWindow
{
	/// <summary>
	/// The table may be the caller's own, passed in through populateData, so clearing it here also
	/// clears theirs.
	/// </summary>
	public System.Collections.Hashtable m_selected = new System.Collections.Hashtable();
	
	private bool m_isDeck = false;
	
	/// <summary>
	/// Set by addCloseCallback instead of a close handler, and called from selectCard.
	/// </summary>
	private Boo.Lang.ICallable m_chooseCallback = null;
	
	protected UISwipeList m_pageTable = null;
	
	protected int m_maxChooseNum = 1;
	
	/// <summary>
	/// Maps each card to whether its attribute panel is showing; cleared whenever populateData
	/// loads new data.
	/// </summary>
	protected System.Collections.Hashtable m_flipped = new System.Collections.Hashtable();
	
	public ChooseCardPopup(Game p_game) : base(p_game)
	{
		showPolish = false;
		parseFile("UIData/ChooseCardPopup");
		name = "ChooseCardPopup";
		_setupLocal();
		_addListener();
	}
	
	private void _setupLocal()
	{
		m_coins = new CoinCount(getView("coins") as UILabel);
		m_diamonds = new CoinCount(getView("diamonds") as UILabel);
		addElement(m_coins);
		addElement(m_diamonds);
		m_pageTable = getView("swipelist") as UISwipeList;
		// The swipe list calls drawDeck with each item and its two view indices to fill that view.
		m_pageTable.callback = new System.Action<object, int, int> (this.drawDeck);
		Wallet wallet = m_game.user.wallet;
		if(!(RuntimeServices.EqualityOperator(null, m_diamonds)))
		{
			m_diamonds.value = wallet.diamond;
			m_diamonds.tickToValue(wallet.diamond);
		}
		
		if(!(RuntimeServices.EqualityOperator(null, m_coins)))
		{
			m_coins.value = wallet.igc;	
		}
		
		addReturnCallback(new CallableDelegate(new System.Action(this.dispose)));
	}
	
	protected virtual void _addListener()
	{
		// Each view is named cardBackground.i,j for hit target i and item j, and gets all three
		// handlers here.
		int i = 0;
		for(; i < m_pageTable.numHitTargets; i++)
		{
			int j = 0;
			for(; j < m_pageTable.numItems; j++)
			{
				CardFlip card = m_pageTable.getView(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("cardBackground." , i), ","), j)) as CardFlip;
				card.addSwipeCallback(new CallableDelegate(new System.Action<UIButton>(this.flipCard)));
				card.midFlip = new System.Action<UIButton>(showStatDeck);
				card.addClickCallback(new CallableDelegate(new System.Action<UIButton>(selectCard)));
			}
		}
	}
	
	protected virtual void flipCard
	(
		UIButton p_button
	)
	{
		int index1 = m_pageTable.getIndex(p_button);
		Card card = m_pageTable.getDataByIndex(index1) as Card;
		// Only type 4 cards flip; swipes on other cards do nothing.
		if(card.type != 4)
		{
			return;	
		}
		CardFlip fan = p_button as CardFlip;
		if(!(RuntimeServices.EqualityOperator(null, fan)))
		{	
			fan.flip();
		}	
	}
	
	protected virtual void showStatDeck( UIButton p_button)
	{
		// The last three characters of a name such as cardBackground.1,2 give 1,2, so tabIndex is
		// 1 and pageIndex is 2; only single-digit indices are read this way.
		string cardBoardName = p_button.name.Substring(p_button.name.Length - 3);
		int tabIndex = UnityScript.Lang.UnityBuiltins.parseInt(cardBoardName.Substring(0, 1));
		int pageIndex = UnityScript.Lang.UnityBuiltins.parseInt(cardBoardName.Substring(2, 1));
		int cardIndex = m_pageTable.getIndex(p_button);
		PlayerCard card = m_pageTable.getDataByIndex(cardIndex) as PlayerCard;
		if(RuntimeServices.EqualityOperator(null, card))
		{
			return;	
		}
		bool isNew = m_game.user.deck.checkNewCard(card);
		UIImage newCard = m_pageTable.getView(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("new." , tabIndex), ","), pageIndex)) as UIImage;
		UIImage chooseCard = m_pageTable.getView(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("chose." , tabIndex), ","), pageIndex)) as UIImage;
		AttributePanel panel = null;
		// The attribute panel, if present, is the button's last child; the first flip creates it.
		panel = p_button.getChildAt(p_button.numChildren-1) as AttributePanel;
		if(RuntimeServices.EqualityOperator(null, panel) && !(RuntimeServices.EqualityOperator(null, card)))
		{
			// A new panel starts visible, so the new and chose markers are hidden and the card is
			// marked flipped.
			panel = new AttributePanel("UIData/AttributePanel250x350");
			panel.setCard(card as PlayerCard);
			panel.scale = 0.8f;
			panel.visible = true;
			m_flipped[card] = true;
			newCard.visible = false;
			chooseCard.visible = false;
			p_button.addElement(panel);
			refreshPosition();
		}
		else if(!(RuntimeServices.EqualityOperator(null, card)))
		{
			panel.setCard(card as PlayerCard);
			// Later flips toggle the panel; the new marker reappears only for a new card and the
			// chose marker only for a selected one, and both only while the panel is hidden.
			panel.visible = !(panel.visible);
			m_flipped[card] = panel.visible;
			newCard.visible = !(panel.visible) && isNew;
			chooseCard.visible = !(panel.visible) && (!(RuntimeServices.EqualityOperator(null, m_selected[card])));
		}
		else if(panel!= null)
		{
			panel.visible = false;
			newCard.visible = isNew;
			m_flipped[card] = panel.visible;
			newCard.visible = !(panel.visible) && isNew;
			chooseCard.visible = (!(RuntimeServices.EqualityOperator(null, m_selected[card])));
		}
		
	}
	
	protected virtual void selectCard( UIButton p_button)
	{
		int count = m_selected.Count;
		int cardTabIndex = m_pageTable.getIndex(p_button);
		Card card = m_pageTable.getDataByIndex(cardTabIndex) as Card;
		if(RuntimeServices.EqualityOperator(null, card))
		{
			return;
		}
		string cardId = p_button.name.Substring(p_button.name.Length - 3);
		UIImage chooseCard = m_pageTable.getView(RuntimeServices.op_Addition("chose." , cardId)) as UIImage;

		// Clearing all marks first keeps at most one card selected.
		unselectAll();
		{
			m_selected[card] = true;
			chooseCard.visible = true;
		}
		
		if(!(RuntimeServices.EqualityOperator(null, m_chooseCallback)))
		{
			// The callback receives the m_selected table itself; dispose then drops this popup's
			// reference to it.
			m_chooseCallback.Call(new object[] { m_selected });
		}
		dispose();
	}
	
	protected virtual void drawDeck
	(
		System.Object p_data, 
		int p_index, 
		int p_draw
	)
	{
		Card card = p_data as Card;
        // Builds the i,j suffix shared by this view's cardBackground, new, chose and lineup
        // elements, e.g. 0,3 for index 0 and draw 3.
        string cardId = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, p_index), ","), p_draw);
		if(RuntimeServices.EqualityOperator(null, card))
		{
			return;
		}
		
		UICard cardBoard = m_pageTable.getView(RuntimeServices.op_Addition("cardBackground." , cardId)) as UICard;
		AttributePanel attrPanel = null;
		attrPanel = cardBoard.getChildAt(cardBoard.numChildren-1) as AttributePanel;
		
		UIImage newCard = m_pageTable.getView(cardId.Insert(0, "new.")) as UIImage;
		newCard.visible = m_game.user.deck.checkNewCard(card);
		UIImage chooseCard = m_pageTable.getView(cardId.Insert(0, "chose.")) as UIImage;;
		chooseCard.visible = (!(RuntimeServices.EqualityOperator(null, m_selected[card])));//保存在selected中代表已经选择	
		bool isFromAttribute = false;
		cardBoard.assignCard(card, isFromAttribute);

		// Only type 4 cards restore their panel from m_flipped; a card with no entry, or of
		// another type, has the panel hidden.
		if(card.type == 4)
		{
			if(!(RuntimeServices.EqualityOperator(null, attrPanel)))
			{
				if(!(RuntimeServices.EqualityOperator(null, m_flipped[card])))
				{
					attrPanel.setCard(card as PlayerCard);
					// The stored value is a boolean parsed back from its string; a showing panel
					// also hides the new marker.
					bool isVisible = bool.Parse(m_flipped[card].ToString());
					attrPanel.visible = isVisible;
					
					newCard.visible = isVisible?false:newCard.visible;
				}
				else
				{
					attrPanel.visible = false;	
				}
			}
		}
		else
		{
			if(!(RuntimeServices.EqualityOperator(null, attrPanel)))
			{
				attrPanel.visible = false;
			}
		}
		UIImage lineupMarker = m_pageTable.getView(cardId.Insert(0, "lineup.")) as UIImage;
		PlayerCard playerCard =  p_data as PlayerCard;
		// cardState 1 shows the lineup marker; any other value hides it.
		if(1 == card.cardState)
		{
			lineupMarker.visible = true;	
		}
		else
		{
			lineupMarker.visible = false;
		}
	}
	
	/// <summary>
	/// Null data leaves the list untouched; otherwise p_selected, when given, replaces m_selected
	/// by reference, the flip state is dropped and the list is reset and redrawn.
	/// </summary>
	public virtual void populateData
	(
		UnityScript.Lang.Array p_data, 
		System.Collections.Hashtable p_selected, 
		int p_maxChooseNum
	)
	{
		if(!(RuntimeServices.EqualityOperator(null, p_data)))
		{
			m_pageTable.data = p_data;
			if(!(RuntimeServices.EqualityOperator(null, p_selected)))
			{
				m_selected = p_selected;
			}
			m_flipped.Clear();
			m_pageTable.reset();
			m_pageTable.draw();
		}
	}	
	
	protected virtual void unselectAll()
	{
		int j = 0;
		for(; j < m_pageTable.numHitTargets; j++)
		{
			int k = 0;
			{
				for(; k < m_pageTable.numItems; k++)
				{
					string cardId = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, j), ","), k);
					UIImage chooseCard = m_pageTable.getView(RuntimeServices.op_Addition("chose." , cardId)) as UIImage;
					chooseCard.visible = false;
				}
			}
		}
		m_selected.Clear();
	}
	
	/// <summary>
	/// Stores the function as the choice callback rather than registering it as a close handler.
	/// </summary>
	public override void addCloseCallback
	(
		Boo.Lang.ICallable p_function
	)
	{
		m_chooseCallback = p_function;
	}
	
    /// <summary>
    /// Releases the tables, callback and list after the base dispose.
    /// </summary>
    public override void dispose()
    {
        base.dispose();
		m_selected = null;
		m_chooseCallback = null;
		m_pageTable = null;
		m_flipped = null;
    }
}
