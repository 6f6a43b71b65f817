/*
 * Shows a swipe list of cards from which the user picks up to a set number, then hands the picks
 * to a caller's callback. populateData loads the list, moving preselected cards to the front and
 * clearing flip state. The list then calls drawDeck for each visible cell, which rebuilds the
 * "new", "chosen" and attribute-panel visuals from m_selected and m_flipped. Clicks toggle a card
 * in m_selected, and swipes flip cards of type 4, with showStatDeck adding or toggling an
 * attribute panel mid-flip. Submit passes m_selected to the stored callback and disposes, which
 * nulls all shared state.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;

/// <summary>
/// Custom implementation of pop-up window to choose multiple card. It behaviors like panel, NOT window.
/// It contains flipped cards (for PlayerCard), numeric display of money and diamond values, window close button,
/// and a custom size swipe list to display cards.
/// </summary>
[System.Serializable]
public class ChooseMultipleCardPopup : UIEADBarWindow {
	// ---------------------------------------------------------------------------------------------------------
	public Hashtable			m_selected		= new Hashtable();
	
	// Variable(s)
	private bool				m_isDeck;
	/// <summary>
	/// Set through addCloseCallback and called with the selection hashtable when submit is clicked,
	/// not when the popup closes.
	/// </summary>
	private ICallable			m_chooseCallback = null;
	/// <summary>
	/// Limit on how many cards can be selected; populateData replaces it only with positive values,
	/// so it stays 1 unless a caller sets more.
	/// </summary>
	protected int				m_maxChooseNum	= 1;
	/// <summary>
	/// Keys are cards, values are whether their attribute panel is showing; drawDeck reads it so a
	/// flipped card keeps its panel when cells are redrawn.
	/// </summary>
	protected Hashtable			m_flipped		= new Hashtable();	// check flipped cards
	
	// UI element(s)
	protected UISwipeList 		m_pageTable;
	protected UIButton			m_submitBtn;
	
	// ---------------------------------------------------------------------------------------------------------
	public ChooseMultipleCardPopup(Game p_game) : base(p_game) {
		showPolish = false;
		
		parseFile("UIData/ChooseMultipleCardPopup");
		name	= "ChooseMultipleCardPopup";
		
		_setupLocal();
		
		// Must run after _setupLocal, because it uses m_submitBtn and m_pageTable, which that
		// method assigns.
		_addListener();
	}

	private void _setupLocal() {
		m_coins				= new CoinCount(this.getView("coins") as UILabel);
		m_diamonds 			= new CoinCount(this.getView("diamonds") as UILabel);
		addElement(m_coins);
        addElement(m_diamonds);
		
		m_pageTable 		= this.getView("swipelist") as UISwipeList;
		m_submitBtn			= this.getView("submitBtn") as UIButton;

		// The swipe list calls drawDeck with each data item and the table and cell position it is
		// drawn into.
		m_pageTable.callback  = drawDeck;

		Wallet wallet = m_game.user.wallet;
		
		if (m_diamonds != null) {
			m_diamonds.value  	= wallet.diamond;
			m_diamonds.tickToValue( wallet.diamond );
		}
		
		if (m_coins != null)
			m_coins.value = wallet.igc;

		// Going back disposes the popup without calling the selection callback.
		addReturnCallback(new ActionCallable(dispose));
	}
		
	protected virtual void _addListener() {
		m_submitBtn.addClickCallback	(onClickSubmit);
		
		// Every cell of the numHitTargets by numItems grid is wired once here; the names
		// "cardBackground.i,j" must match views in the UI data file.
		for(int i=0; i < m_pageTable.numHitTargets; ++i) {
			for(int j=0; j < m_pageTable.numItems; ++j) {
				CardFlip UICardFlip		= this.m_pageTable.getView("cardBackground." + i + "," + j) as CardFlip;
				UICardFlip.addSwipeCallback	(flipCard);
				UICardFlip.midFlip			= showStatDeck;
				UICardFlip.addClickCallback	(selectCard);
			}
		}
	}
	
	protected virtual void flipCard(UIButton p_button) {
		int i			= m_pageTable.getIndex(p_button);
		Card card		= m_pageTable.getDataByIndex(i) as Card;
		// Only cards of type 4 flip; a swipe on any other card is ignored.
		if (card.type 	!= 4)
			return;

		CardFlip cardFlip = p_button as CardFlip;
		if (cardFlip != null)
			cardFlip.flip();
	}
	
	protected virtual void showStatDeck(UIButton p_button) {
		// The cell position comes from the last three characters of the name, e.g.
		// "cardBackground.1,2" gives "1,2", tablePos 1 and cellPos 2, so each index must be a
		// single digit.
		string posText	= p_button.name.Substring(p_button.name.Length - 3);
		int tablePos	= int.Parse(posText.Substring(0,1));
		int cellPos		= int.Parse(posText.Substring(2,1));
		int i			= m_pageTable.getIndex(p_button);
		PlayerCard card = m_pageTable.getDataByIndex(i) as PlayerCard;
		if (card == null)
			return;
		
		bool isNewCard	= m_game.user.deck.checkNewCard(card);
		UIImage img		= this.m_pageTable.getView("new."+ tablePos +","+ cellPos) as UIImage;
		
		// Handle zooming in/out card.
		AttributePanel ap = null;
		// An existing attribute panel is expected to be the button's last child.
		ap = p_button.getChildAt(p_button.numChildren - 1) as AttributePanel;
		// First flip of this cell: a panel is created at 0.8 scale, the card is marked flipped,
		// the "new" badge is hidden and positions are refreshed for the added child.
		if (ap == null && card != null) {
			ap				= new AttributePanel("UIData/AttributePanel250x350");
			ap.setCard		(card as PlayerCard);
			ap.scale		= 0.8f;
			ap.visible 		= true;
			
			m_flipped[card]	= true;
			
			img.visible		= false;
			
			p_button.addElement(ap);
			refreshPosition();
		}
		else if (card != null) {
			ap.setCard(card as PlayerCard);
			ap.visible 		= ! ap.visible;
			
			m_flipped[card]	= ap.visible;
			
			img.visible		= (!ap.visible) ?  isNewCard : false;
		}
		else if (ap != null){
			ap.visible 		= false;
			img.visible		= isNewCard;
			
			m_flipped[card]	= ap.visible;
			
			img.visible		= (!ap.visible) ?  isNewCard : false;
		}
	}
	
	protected virtual void selectCard(UIButton p_button) {
		// The count is taken before toggling, so the limit compares against selections already
		// made.
		int i				= m_selected.Count;
		int index			= m_pageTable.getIndex(p_button);
		Card card			= m_pageTable.getDataByIndex(index) as Card;
		if (card == null)
			return;
		
		string posText		= p_button.name.Substring(p_button.name.Length - 3);
		
		UIImage choiceIcon 	= (this.m_pageTable.getView("chose."+ posText ) as UIImage);

		// Deselecting is always allowed; with a limit of 3 and 3 selected, clicking a fourth card
		// returns early, while clicking a selected one removes it.
		if (m_selected[card] != null) {
			m_selected.Remove(card);
			choiceIcon.visible = false;
		}else {
			if(i >= m_maxChooseNum) return;
			m_selected[card] = true;
			choiceIcon.visible = true;
		}
	}
	
	protected virtual void drawDeck(System.Object p_data, int p_index, int p_draw) {
		Card card			= p_data as Card;
		
		string posText		= p_index +","+ p_draw;
		
		if (card == null)
			return;

		/// Get the card background
		UICard cardBg		= this.m_pageTable.getView("cardBackground." + posText) as UICard;
		
		AttributePanel ap 	= null;
		// Cells are reused for different cards, so a panel left from an earlier card must have its
		// visibility reset below.
		ap					= cardBg.getChildAt(cardBg.numChildren-1) as AttributePanel;
		
		// Check if the card is new in this deck
		Deck userDeck		= m_game.user.deck;
		bool isNewCard		= userDeck.checkNewCard(card);
		
		UIImage img			= this.m_pageTable.getView("new." + posText) as UIImage;
		img.visible			= isNewCard;

		// display chosen icon
		UIImage img2		= this.m_pageTable.getView("chose." + posText) 	as UIImage;
		// Selection is read from m_selected, so the chosen icon follows the card as the list
		// scrolls.
		img2.visible	 	= (m_selected[card] != null);
	
		bool isPerspective  = false;
		cardBg.assignCard(card, isPerspective);
		
		if (card.type == 4) {
			if (ap != null)
				if (m_flipped[card] != null) {
					ap.setCard(card as PlayerCard);
					// The stored value is a bool, read back through its string form; cards never
					// flipped fall to the else branch and hide the panel.
					bool visibility = bool.Parse(m_flipped[card].ToString());
					ap.visible 		= visibility;
					
					img.visible		= (!visibility) ?  isNewCard : false;
				}else
					ap.visible 		= false;
		}else {
			// Non-flippable cards hide any panel left in the cell by a previous card.
			if (ap != null)
				ap.visible = false;
		}
	}

	// Populate the data array[][], check the selected card
	public virtual void populateData(UnityScript.Lang.Array p_data, Hashtable p_selected, int p_maxChooseNum) {
		// Null data leaves the popup unchanged.
		if (p_data != null)
		{
			if(p_selected != null && p_selected.Count > 0)
			{
				// Rearrange the array, bring the selected card to the front
				foreach(object key in p_selected.Keys)
				{
					// Each preselected card is removed and put at the front, so the last one
					// enumerated ends first: data [A,B,C,D] with C then D enumerated becomes
					// [C,A,B,D], then [D,C,A,B].
					Card card = key as Card;
					p_data.Remove(card);
					p_data.Unshift(card);
				}
			}

			// Populate the array
			m_pageTable.data		= p_data;
			
			// Selected card array
			if(p_selected != null)
				m_selected				= p_selected; // into the hash table
			
			// Zero or a negative value keeps the previous limit.
			if (p_maxChooseNum > 0)
				m_maxChooseNum = p_maxChooseNum;
			
			// Reset the flipped hashtable
			m_flipped.Clear();
			
			// Reset the position and redraw the deck the scroll table
			m_pageTable.reset();
			// Reset before draw so the list starts at its first position, where the preselected
			// cards now sit.
			m_pageTable.draw();
		}
	}
	
	/// <summary>
	/// Hides the chosen icon in every grid cell and empties the selection.
	/// </summary>
	protected virtual void unselectAll() {
		for(int i=0; i < m_pageTable.numHitTargets; ++i) {
			for(int j=0; j < m_pageTable.numItems; ++j) {
				string text		= i + "," + j;
				UIImage img 	= m_pageTable.getView("chose." + text) as UIImage;
				img.visible		= false;
			}
		}

		m_selected.Clear();
	}
	
	protected virtual void onClickSubmit(UIButton p_button) {
		// The callback gets the same hashtable object; dispose only nulls this popup's field, so
		// the callback's reference stays usable.
		if (m_chooseCallback != null)
			m_chooseCallback.Call(new object[] { m_selected });
		
		dispose();
	}
	
	/// <summary>
	/// The function given here becomes the submit callback rather than a close handler.
	/// </summary>
	public override void addCloseCallback(ICallable p_function) {
		m_chooseCallback = p_function;
	}
	
	public override void dispose() {
		base.dispose();
		
		m_selected				= null;
		m_chooseCallback		= null;
		m_pageTable				= null;
		m_flipped				= null;
		m_submitBtn				= null;
	}
}
