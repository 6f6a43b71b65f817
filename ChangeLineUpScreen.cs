/*
 * Shows a screen for swapping one lineup player for another card of the same type and position.
 * The static curPlayerCard must be set before the constructor runs; if it is null, the screen
 * sends the game straight back to the lineup. Setup fills the left side with the current card and
 * the team rating, then loads matching deck cards into a swipe list. Clicking a candidate stores
 * it in targetPlayerCard, compares its stats with the current card's and previews the new ratings
 * with arrows. Submit writes the on/off ids into the shared BaseService.apiData and sends
 * SET_LINEUP.
 */
using UnityEngine;

[System.Serializable]
public class ChangeLineUpScreen : UIWindowWithBar
{
	/// <summary>
	/// These are static, so they are shared across instances. curPlayerCard is the lineup card
	/// being replaced and is read during construction. targetPlayerCard is the chosen replacement:
	/// clickCard sets it and dispose clears it.
	/// </summary>
	[System.NonSerialized]
	public static UserPlayerCard curPlayerCard;
	[System.NonSerialized]
	public static UserPlayerCard targetPlayerCard;
	
	private UISwipeList m_swipList;
	private UIContainer m_playerWrapper;
	private UILabel m_oldTeamRating,m_newTeamRating;
	private UILabel m_oldPlayerRating,m_newPlayerRating;
	private UIImage m_teamRatingArrow,m_teamRatingUp,m_teamRatingDown;
	private UIImage m_playerRatingArrow,m_playerRatingUp,m_playerRatingDown;
	
	/// <summary>
	/// Holds the deck cards that match curPlayerCard's type and position, in sorted order. It is
	/// both the swipe list's data and what showStats indexes by row.
	/// </summary>
	private 		UnityScript.Lang.Array 			cardArray			= new UnityScript.Lang.Array();
	/// <summary>
	/// Sum of every lineup card's rating, computed once in setup and reused by clickCard to preview
	/// the team rating after a swap.
	/// </summary>
	private int ratingSum;
	/// <summary>
	/// Team rating before the swap. clickCard compares its preview against this to choose the up or
	/// down arrow.
	/// </summary>
	private int rating;
	/// <summary>
	/// Id of the last clicked candidate. It starts at 0, and drawCards checks it so the selection
	/// icon comes back when cells are redrawn.
	/// </summary>
	private int selectedCardId;

	public ChangeLineUpScreen( Game p_game ): base( p_game )
	{
		// The layout must be parsed before _setupLocals, because every getView call there looks up
		// views that the layout defines.
		parseFile("UIData/ChangeLineUpScreen");
		_setupLocals();
	}
	
	void _setupLocals()
	{
		// The return callback is registered before the null check, so back navigation still works
		// on the early exit.
		addReturnCallback(toLineUp);
		
		// The lines below dereference curPlayerCard. Without it, setup leaves all view fields
		// unset and goes back to the lineup.
		if(curPlayerCard==null)
		{
			toLineUp();
			return;
		}
		
        m_playerWrapper = getView("playerWrapper") as UIContainer;
		m_playerWrapper.visible = false;
		
		int i;
		User user = m_game.user;
		UnityScript.Lang.Array lineup = user.deck.lineup;
		for( i = 0; i < lineup.length; i++ )
			ratingSum+=(lineup[i] as PlayerCard).rating;
		
		m_oldTeamRating = getView("oldTeamRating") as UILabel;
		// The divisor is fixed at 5 and uses integer division. For example, ratings 80, 82, 85, 78
		// and 90 sum to 415, which gives 83.
		rating = ratingSum/5;
		m_oldTeamRating.text = rating.ToString();
		m_newTeamRating = getView("newTeamRating") as UILabel;
		// The new team and player ratings and all arrows stay hidden until clickCard fills them
		// in.
		m_newTeamRating.visible = false;
		m_oldPlayerRating = getView("oldPlayerRating") as UILabel;		
		m_oldPlayerRating.text = curPlayerCard.rating.ToString();
		m_newPlayerRating = getView("newPlayerRating") as UILabel;
		m_newPlayerRating.visible = false;
		m_teamRatingArrow = getView("teamRatingArrow") as UIImage;	m_teamRatingArrow.visible = false;
		m_teamRatingUp = getView("teamRatingUp") as UIImage;		m_teamRatingUp.visible = false;
		m_teamRatingDown = getView("teamRatingDown") as UIImage;	m_teamRatingDown.visible = false;
		m_playerRatingArrow = getView("playerRatingArrow") as UIImage;	m_playerRatingArrow.visible = false;
		m_playerRatingUp = getView("playerRatingUp") as UIImage;	m_playerRatingUp.visible = false;
		m_playerRatingDown = getView("playerRatingDown") as UIImage;m_playerRatingDown.visible = false;
		UICard oldCard = getView("oldCard") as UICard;
		oldCard.assignCard(curPlayerCard);
		oldCard.addSwipeCallback( flipCard );
		// Swiping this card flips it, and showOldCardStats is its midFlip handler, which toggles
		// the stats panel.
		oldCard.midFlip = showOldCardStats;
		oldCard.showMedals = false ;
		UILabel positionLabel = getView("positionLabel") as UILabel;
		positionLabel.text = getPositionString(curPlayerCard.position);
		UILabel playerBaseLabelLeft = getView("playerBaseLabelLeft") as UILabel;
		playerBaseLabelLeft.text = "Lv "+curPlayerCard.level+" "+curPlayerCard.name;
		// shoot :攻擊 dunk :灌籃 pass :傳球 speed :速度 defense :防守 rebound :籃板 awareness :球場視野
		UILabel shootLeft = getView("shootLeft") as UILabel;	shootLeft.text = curPlayerCard.totalShoot.ToString();
		UILabel dunkLeft = getView("dunkLeft") as UILabel;	dunkLeft.text = curPlayerCard.totalDunk.ToString();
		UILabel passLeft = getView("passLeft") as UILabel;	passLeft.text = curPlayerCard.totalPass.ToString();
		UILabel speedLeft = getView("speedLeft") as UILabel;	speedLeft.text = curPlayerCard.totalSpeed.ToString();
		UILabel defenseLeft = getView("defenseLeft") as UILabel;	defenseLeft.text = curPlayerCard.totalDefense.ToString();
		UILabel reboundLeft = getView("reboundLeft") as UILabel;	reboundLeft.text = curPlayerCard.totalRebound.ToString();
		UILabel visionLeft = getView("visionLeft") as UILabel;	visionLeft.text = curPlayerCard.totalAwareness.ToString();		
		
		var deck = user.deckCards;
		Card card;
		PlayerCard playerCard;
		for( i = 0; i < deck.length; i++ ) 
		{
			card = deck[i] as Card;
			// The type is checked before the cast to PlayerCard, and only cards with both the same
			// type and the same position become candidates.
			if(card.type==curPlayerCard.type)
			{
				playerCard = card as PlayerCard;
				if(playerCard.position==curPlayerCard.position)
				cardArray.Add(playerCard);
			}	
		}
		// sortDeck's result replaces cardArray, so the sorted order is what the list shows and
		// what showStats indexes by row.
		cardArray = user.deck.sortDeck( cardArray, 0 );
		
		m_swipList = getView("swipelist") as UISwipeList;
		m_swipList.callback = drawCards;
		// this moment , all cards are PlayerCard
		m_swipList.data = cardArray;
		// The list is reset before it is drawn. Drawing calls drawCards for each cell with that
		// cell's data.
		m_swipList.reset();
        m_swipList.draw();
		
		(getView("submit") as UIButton).addClickCallback(setLineup);
	}
	/// <summary>
	/// Maps a position value to its localized abbreviation, and returns null for any other value.
	/// </summary>
	private string getPositionString(int pos)
	{
		switch(pos)
		{
			case (int)PlayerCardPositoin.CENTER: return Localization.getString("TXT_POSITION_C");
			case (int)PlayerCardPositoin.POWERFOWARD: return Localization.getString("TXT_POSITION_PF");
			case (int)PlayerCardPositoin.SMALLFOWARD: return Localization.getString("TXT_POSITION_SF");
			case (int)PlayerCardPositoin.POINTGUARD: return Localization.getString("TXT_POSITION_PG");
			case (int)PlayerCardPositoin.SHOOTINGGUARD: return Localization.getString("TXT_POSITION_SG");
		}
		return null;
	}
	/// <summary>
	/// Hides the selection icon in every cell of the numHitTargets by numItems grid, so clickCard
	/// can then show just one.
	/// </summary>
	private void hideSelectedIcons()
	{
		for(int i=0;i<m_swipList.numHitTargets;i++)
		   for(int j=0;j<m_swipList.numItems;j++)
		   {
			   UIImage selectIcon = m_swipList.getView("selectedIcon."+i+","+j) as UIImage; 
			   selectIcon.visible = false;
		   }
	}
	/// <summary>
	/// Fills one list cell, whose views are named by p_index and p_draw, as in "card.2,0". The
	/// selection icon is recomputed from selectedCardId each time instead of being kept per cell.
	/// </summary>
	private void drawCards( object p_data, int p_index, int p_draw )
    {
		UserPlayerCard card = p_data as UserPlayerCard;
        UICard image = m_swipList.getView("card." + p_index + "," + p_draw) as UICard;
		image.assignCard(card);
		image.addSwipeCallback( flipCard );
		image.midFlip = showStats;
		image.showMedals = false ;
		image.addClickCallback(clickCard);
		
		UIImage selectIcon = m_swipList.getView("selectedIcon."+p_index+","+p_draw) as UIImage;
		if(card.id==selectedCardId)
			selectIcon.visible = true;
		else
			selectIcon.visible = false;
	}
	
	private void clickCard( UIButton p_button )
	{
		m_playerWrapper.visible = true;
		// getIndex returns the data row. The icon name uses row % numHitTargets, so with 5 hit
		// targets, row 7 maps to selectedIcon.2,0.
		int row = m_swipList.getIndex(p_button);
		UserPlayerCard card = m_swipList.getDataByIndex(row) as UserPlayerCard;
		targetPlayerCard = card;
		hideSelectedIcons();
		selectedCardId = card.id;
		
		object o = p_button.children[p_button.children.Count-1];
		if(!(o is UIContainer))
			o = o as UIContainer;
		UIContainer p = o as UIContainer;
		// If the button's last child is a visible panel named attrPannel (that card's stats are
		// open), the icon stays hidden so it does not sit over the panel.
		if(!(p.name.StartsWith("attrPannel")&&p.visible))
		{
			UIImage selectIcon = m_swipList.getView("selectedIcon."+row%m_swipList.numHitTargets+","+0) as UIImage;
			selectIcon.visible = true;
		}
		UILabel playerBaseLabelRight = getView("playerBaseLabelRight") as UILabel;
		playerBaseLabelRight.text = "Lv "+card.level+" "+card.name;
		// shoot :攻擊 dunk :灌籃 pass :傳球 speed :速度 defense :防守 rebound :籃板 awareness :球場視野
		UILabel shootRight = getView("shootRight") as UILabel;
		setAttrLabel(shootRight,card.totalShoot,curPlayerCard.totalShoot);
		UILabel dunkRight = getView("dunkRight") as UILabel;
		setAttrLabel(dunkRight,card.totalDunk,curPlayerCard.totalDunk);
		UILabel passRight = getView("passRight") as UILabel;
		setAttrLabel(passRight,card.totalPass,curPlayerCard.totalPass);
		UILabel speedRight = getView("speedRight") as UILabel;
		setAttrLabel(speedRight,card.totalSpeed,curPlayerCard.totalSpeed);
		UILabel defenseRight = getView("defenseRight") as UILabel;
		setAttrLabel(defenseRight,card.totalDefense,curPlayerCard.totalDefense);
		UILabel reboundRight = getView("reboundRight") as UILabel;
		setAttrLabel(reboundRight,card.totalRebound,curPlayerCard.totalRebound);
		UILabel visionRight = getView("visionRight") as UILabel;
		setAttrLabel(visionRight,card.totalAwareness,curPlayerCard.totalAwareness);
		
		m_teamRatingArrow.visible = true;	m_playerRatingArrow.visible = true;
		// The preview swaps the current card's rating for the candidate's. For example, with
		// ratingSum 415, current 78 and candidate 88, (415 - 78 + 88) / 5 = 85.
		int newTeamRating = (ratingSum-curPlayerCard.rating+card.rating)/5;
		m_newTeamRating.text = newTeamRating.ToString();
		m_newTeamRating.visible = true;
		m_newPlayerRating.text = card.rating.ToString();
		m_newPlayerRating.visible = true;
		// Both arrows are reset first so an arrow from a previous click does not linger when the
		// rating is equal.
		m_teamRatingUp.visible = false;	m_teamRatingDown.visible = false;		
		if(newTeamRating>this.rating)
			m_teamRatingUp.visible = true;
		else if(newTeamRating<this.rating)
			m_teamRatingDown.visible = true;
		m_playerRatingUp.visible = false; 	m_playerRatingDown.visible = false;				
		if(card.rating>curPlayerCard.rating)
			m_playerRatingUp.visible = true;
		else if(card.rating<curPlayerCard.rating)
			m_playerRatingDown.visible = true;			
	}
	/// <summary>
	/// Writes the value and colors it by comparison with the current card's value: TIER_COLOR index
	/// 1 when higher, 3 when lower, 0 when equal.
	/// </summary>
	private void setAttrLabel(UILabel p_label,int p_attr,int p_oldAttr)
	{
		p_label.text = p_attr.ToString();
		if(p_attr>p_oldAttr)
			p_label.textColor = ColorUtility.TIER_COLOR[1];
		else if(p_attr<p_oldAttr)
			p_label.textColor = ColorUtility.TIER_COLOR[3];	
		else
			p_label.textColor = ColorUtility.TIER_COLOR[0];
	}
	
	private void setLineup()
	{
		// Does nothing until a candidate has been clicked. apiData is shared, so it is cleared to
		// drop keys from earlier requests and filled before handleMessage sends it.
		if(targetPlayerCard==null)	return;
		BaseService.apiData.Clear();
		BaseService.apiData["userId"] = m_game.user.userId;
		BaseService.apiData["on"] = targetPlayerCard.id;
		BaseService.apiData["off"] = curPlayerCard.id;
		m_game.handleMessage( 0, GameState.SET_LINEUP );
	}
	
	private void toLineUp() { m_game.handleMessage( 0, GameState.GOTO_LINEUP ); }
	
	/// <summary>
	/// Toggles the stats panel on the old card. The first call creates the panel; later calls find
	/// it as the button's last child and flip its visibility.
	/// </summary>
	private void showOldCardStats( UIButton p_button )
	{
		UserPlayerCard card = curPlayerCard;
		AttributePanel attr = null;
		attr = p_button.getChildAt(p_button.numChildren-1) as AttributePanel; // try get attribute panel
		if(null==attr&&null!=card) // create attribute panel
		{
			attr = new AttributePanel("UIData/AttributePanel250x350"); // attr character
			attr.setCard(card as PlayerCard);
			attr.scale = 0.68f;
			attr.visible = true;
			p_button.addElement(attr);
			// Positions are refreshed after adding the panel so the new element is laid out.
			refreshPosition();
		}			
		else if (null!=card)
		{
			attr.setCard(card as PlayerCard);
			attr.visible = !attr.visible;
		}
		else if( attr != null )
		{	attr.visible = false; }
	}
	
	/// <summary>
	/// Does the same as showOldCardStats for a list cell, at a smaller scale. It names the panel
	/// attrPannel so clickCard can detect that it is open.
	/// </summary>
	private void showStats( UIButton p_button )
	{
		int row = m_swipList.getIndex(p_button);
		UserPlayerCard card = cardArray[row] as UserPlayerCard;
		AttributePanel attr = null;
		attr = p_button.getChildAt(p_button.numChildren-1) as AttributePanel; // try get attribute panel
		if(null==attr&&null!=card) // create attribute panel
		{
			attr = new AttributePanel("UIData/AttributePanel250x350"); // attr character
			attr.setCard(card as PlayerCard);
			attr.scale = 0.52f;
			attr.visible = true;
			attr.name = "attrPannel";
			p_button.addElement(attr);
			refreshPosition();
		}			
		else if (null!=card)
		{
			attr.setCard(card as PlayerCard);
			attr.visible = !attr.visible;
		}
		else if( attr != null )
		{	attr.visible = false; }
		
		// For the selected card, the selection icon is hidden while its panel is open and shown
		// again once the panel closes.
		if(card.id==selectedCardId)
		{
			UIImage selectIcon = m_swipList.getView("selectedIcon."+row%m_swipList.numHitTargets+","+0) as UIImage;
			if(attr.visible)
				selectIcon.visible = false;
			else
				selectIcon.visible = true;
		}
		
	}
	
	/// <summary>
	/// Swipe handler that flips the card, and ignores any button that is not a CardFlip.
	/// </summary>
	private void flipCard( UIButton p_button )
	{
		CardFlip flip = p_button as CardFlip;
		if( null == flip ) return;
		flip.flip();
	}

	public override void dispose()
	{
		// The base cleanup runs first, and then the view references are dropped. curPlayerCard is
		// not cleared here, so it stays set.
		base.dispose();
		
		m_swipList = null;
		m_playerWrapper = null;
		m_oldTeamRating = null;m_newTeamRating = null;
		m_oldPlayerRating = null;m_newPlayerRating = null;
		m_teamRatingArrow = null;m_teamRatingUp = null;m_teamRatingDown = null;
		m_playerRatingArrow = null;m_playerRatingUp=null;m_playerRatingDown=null;
		targetPlayerCard = null;
	}
}
