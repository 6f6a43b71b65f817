using UnityEngine;

[System.Serializable]
public class LineupScreen : UIWindowWithBar
{
	//safe, no use
	private float m_originalY;
	//use the page table to display every player card
	private UIPageTable m_pageTable;
	//the current viewed card in the page
	private Card m_currViewedCard;
	public LineupScreen(Game p_game) :
		base(p_game)
	{
		parseFile("UIData/LineupScreen");
		name = "LineupScreen";
		this._setupLocal();
		this._addListener();
	}

	private void _setupLocal()
	{
		addReturnCallback((onReturnClick));
		//set all doubles player card unlocked
		m_game.user.deck.collectDoubles(false);
		//get the page view
		m_pageTable = getView("pageTable") as UIPageTable;
		//set data to the cell
		m_pageTable.data = m_game.user.deck.sortedLineup;
		m_pageTable.callback = new PageCellCallable(drawLineup);
		m_pageTable.draw();
	}

	/**
	 * add event listener
	 * 
	 */
	private void _addListener()
	{
		//use the name id to check which player card it is clicked
		for (var i = 0; i < m_pageTable.numElements; i++)
		{
			//get the clicked player's button 
			var _clickedButton = m_pageTable.getView("cardBackground." + i) as UIButton;
			//get the powerup button
			var _powerButton = m_pageTable.getView("powerupButton." + i) as UIButton;
			//change the UI
			_clickedButton.addClickCallback((viewCard));
			_powerButton.addClickCallback((toEvolve));
		}
	}

	private void onReturnClick(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.GOTO_CARDCONTROL);
	}

	public virtual void viewCard(UIButton p_button)
	{
		var _dataIndex = p_button.name.Substring(p_button.name.LastIndexOf(UIPageTable.DELIMITER) + 1);
		ChangeLineUpScreen.curPlayerCard = m_pageTable.getDataByHitIndex(UnityScript.Lang.UnityBuiltins.@parseInt(_dataIndex)) as UserPlayerCard;
		m_game.handleMessage(0, GameState.GOTO_CHANGELINEUP);
	}

	public virtual void toEvolve(UIButton p_button)
	{
		var _dataIndex = p_button.name.Substring(p_button.name.LastIndexOf(UIPageTable.DELIMITER) + 1);
		Card _choseEvolve = m_pageTable.getDataByHitIndex(UnityScript.Lang.UnityBuiltins.@parseInt(_dataIndex)) as Card;
		// Clear the shared apiData so only choseCard is passed to the evolve screen.
		BaseService.apiData.Clear();
		BaseService.apiData["choseCard"] = _choseEvolve;
		m_game.handleMessage(0, GameState.SCREEN_EVOLVEPLAYER);
	}

	public override void dispose()
	{
		base.dispose();
		m_pageTable = null;
		m_currViewedCard = null;
	}

	private void drawLineup(object p_data, int p_index)
	{
		var _playerCard = p_data as PlayerCard;
		var _glow = getView("cardGlow." + p_index) as UIImage;
		// The glow marks a card for which the deck reports a better player card.
		if (m_game.user.deck.hasBetterPlayerCard(_playerCard))
			_glow.visible = true;
		else
			_glow.visible = false;

		var _canEvolve = m_game.user.deck.canEvolve(_playerCard);
		var _card = getView("cardBackground." + p_index) as UICard;
		_card.assignCard(_playerCard, false);
		var _button = getView("powerupButton." + p_index) as UIButton;
		var _text = getView("powerRating." + p_index) as UILabel;
		if (_canEvolve)
		{
			_button.visible = true;

			// The rating is written only when evolving is possible; otherwise the label keeps any
			// earlier text.
			_text.text = "" + _playerCard.rating;
		}
		else
		{
			_button.visible = false;
		}
	}
}
