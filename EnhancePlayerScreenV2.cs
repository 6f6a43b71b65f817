/*
 * Screen where the user picks gear cards for the player card held in `s_selectedPlayerCard` and
 * saves the choice. The constructor loads the layout and builds three swipe lists, one per gear
 * subtype 1–3. Each list holds the unequipped gear sorted by tier, with the currently equipped
 * cards (`s_selectedEquipments`) put in front. `m_selected` holds every selected card across the
 * lists, and `selectCard` keeps one per type. `enhancePlayer` compares that set with
 * `s_selectedEquipments`, fills `deck.apiData`, and starts a take-off request, then an equip
 * request. `onTakeoffFinished` and `onFinishEnhancePlayer` continue that chain and then commit or
 * revert. The three statics must be set before construction, with `m_selectedEquipType` in 1..3.
 */
using System.Collections.Generic;

using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EnhancePlayerScreenV2 : UIEADBarWindow
{
	/// <summary>
	/// Passed to getDeckCards and used to choose the hasDoubles overload in drawEquipment; nothing
	/// in this class assigns it, so it keeps its default false.
	/// </summary>
	private bool m_isDeck;
	private UISwipeList m_equipmentsTable;  //the tableview to show all equipments
	private UIContainer m_equipmentTypeTable; //the tableview to show all equipment type
	private UnityScript.Lang.Array m_allEquipments; //all the equipments which are not in deck
	private UnityScript.Lang.Array m_equipmentsTables;// the equipment tableviews to show equipments
	/// <summary>
	/// A card counts as selected when its lookup is non-null, since a Hashtable returns null for a
	/// missing key; it starts out holding the equipped cards of all three types.
	/// </summary>
	public System.Collections.Hashtable m_selected; //the hash maps the  selected gear cards and its selected state
	/// <summary>
	/// The selected card inside the list now shown; choosing another card in that list first
	/// removes this one from m_selected.
	/// </summary>
	private GearCard m_preSelectedCard;
	/// <summary>
	/// Button of the last selected cell drawn or clicked; setVisibleByData falls back to its name
	/// suffix when it cannot find a view by data index.
	/// </summary>
	private UIButton m_preSeletedBtn;
	/// <summary>
	/// Three slots indexed by subtype - 1, rebuilt by enhancePlayer; becomes the equipped set when
	/// the server reports success.
	/// </summary>
	private UnityScript.Lang.Array m_copySelectedEquipments;
	[NonSerialized]
	private static int EQUIP_TYPE_COUNT = 6;
	[NonSerialized]
	public static int m_selectedEquipType = 0; //the equipment type which would be shown 
	[NonSerialized]
	public static UnityScript.Lang.Array s_selectedEquipments = new UnityScript.Lang.Array(); //the equipments which are in the deck
	[NonSerialized]
	public static PlayerCard s_selectedPlayerCard;
	public EnhancePlayerScreenV2(Game p_game) :
		base(p_game)

	{
		m_allEquipments = new UnityScript.Lang.Array();
		// One slot per swipe list, at index type - 1.
		m_equipmentsTables = (UnityScript.Lang.Array)new object[] { null, null, null };
		m_selected = new System.Collections.Hashtable();
		m_copySelectedEquipments = new UnityScript.Lang.Array();
	
		// The layout must be parsed first, because _setupLocal and _addListener look up views from
		// it.
		parseFile("UIData/EnhancePlayerScreenV2");
		name = "enhancePlayerScreenV2";
		_setupLocal();
		// Runs after _setupLocal because it reads the lists that _setupLocal stores in
		// m_equipmentsTables.
		_addListener();
	}


	protected virtual void _setupLocal()
	{
		m_coins = new CoinCount(getView("coins") as UILabel);
		m_diamonds = new CoinCount(getView("diamonds") as UILabel);
		addElement(m_coins);
		addElement(m_diamonds);
		
		Wallet wallet = m_game.user.wallet;
		if (null != m_diamonds)
		{
			m_diamonds.value = wallet.diamond;
			m_diamonds.tickToValue(wallet.diamond);
		}
		if (null != m_coins)
		{
			m_coins.value = wallet.igc;
		}
		
		//get all equipments whihc are not in the deck
		m_allEquipments = m_game.user.deck.getDeckCards(3, 3, m_isDeck);
		// Sorts in place, so the returned array is not needed here.
		this.sortEquipmetnsByTier(m_allEquipments);
		// Equipped cards end up at the front. For example, slots [H, null, S] give [S, H, …],
		// because each non-null slot is unshifted in turn.
		m_allEquipments = this.concatEquippedEquipments(s_selectedEquipments, m_allEquipments);

		//Set up swipe list
		var _list1 = getView("equipmentList1") as UISwipeList;
		var _list2 = getView("equipmentList2") as UISwipeList;
		var _list3 = getView("equipmentList3") as UISwipeList;

		m_equipmentsTables[0] = _list1;
		m_equipmentsTables[1] = _list2;
		m_equipmentsTables[2] = _list3;

		//get the diffent typs of equipments
		_list1.data = getEquipmentsByType(1, m_allEquipments, true);
		// Lists 1..3 take subtypes 1..3. Passing true adds the equipped cards to m_selected;
		// repeating it for each list only sets the same keys again.
		_list2.data = getEquipmentsByType(2, m_allEquipments, true);
		_list3.data =  getEquipmentsByType(3, m_allEquipments, true);

		_list1.callback = ( new ListCellCallable(this.drawEquipment));
		_list2.callback =  ( new ListCellCallable(this.drawEquipment));
		_list3.callback =  ( new ListCellCallable(this.drawEquipment));

		// All lists start hidden so that only the list for m_selectedEquipType is visible and
		// drawn.
		_list1.visible = false;
		_list2.visible = false;
		_list3.visible = false;

		//the current tableview will be showed
		(m_equipmentsTables[m_selectedEquipType - 1] as UISwipeList).visible = true;

		//draw the showed tableview
		(m_equipmentsTables[m_selectedEquipType - 1] as UISwipeList).draw();

		//find the seleted card in the showed list
		m_preSelectedCard = this.getPreSelectedCard(m_equipmentsTables[m_selectedEquipType - 1] as UISwipeList);

		m_equipmentTypeTable = getView("equipmentType") as UIContainer;
		//init the equipment type icons and current selected equipments
		this.initEquipementTypeIcons();
		// Highlights the tab of the current type.
		this.setButtonImage("equipmentBackground"+m_selectedEquipType,"Card/Equipment/SelectLight");
		UILabel noEquipment=(getView("emptyText") as UILabel);
		// Each getEquipmentsByType call sets emptyText, so after the three calls it reflects type
		// 3; this line resets it for the list actually shown.
		noEquipment.visible=(m_equipmentsTables[m_selectedEquipType-1]as UISwipeList).data.length==0?true:false;
		(getView("storeButton") as UIButton).addClickCallback((toStore));
	}

	private void showStoreButton()
	{
		UILabel noEquipment = getView("emptyText") as UILabel;
		// Re-evaluates emptyText for the list that has just become visible.
		noEquipment.visible = (m_equipmentsTables[m_selectedEquipType - 1] as UISwipeList).data.length == 0;
	}

	private void setButtonImage(string p_buttonName, string p_image)
	{
		var _buton = getView(p_buttonName) as UIButton;
		// All three states get the same image, so the button looks the same whether idle, hovered
		// or pressed.
		_buton.normalState = p_image;
		_buton.overState = p_image;
		_buton.downState = p_image;
	}

	/// <summary>
	/// Bubble sort in place, highest tier first; equal tiers are never swapped. For example, tiers
	/// [1,3,2] become [3,1,2] and then [3,2,1] in the first pass.
	/// </summary>
	private UnityScript.Lang.Array sortEquipmetnsByTier(UnityScript.Lang.Array p_equipments)
	{
		GearCard temp = null;
		//bool to see if a swap has occurred
		bool swapped = false;
		for (int i = 0; i < p_equipments.length; i++)
		{
			for (int j = 0; j < (p_equipments.length - i - 1); j++)
			{
				if ((p_equipments[j] as GearCard).tier < (p_equipments[j + 1] as GearCard).tier)
				{
					temp = (p_equipments[j] as GearCard);
					p_equipments[j] = p_equipments[j + 1];
					p_equipments[j + 1] = temp;
					swapped = true;
				}
			}
			if (!swapped) break;
		}

		return p_equipments;
	}
	//init the equipment icons and types
	private void initEquipementTypeIcons()
	{
		CardConstants _ct = CardConstants.instance();
		UILabel _nameLabel = null;
		GearCard _gearCard = null;
		UnityScript.Lang.Array _colorTypeArray = null;
		
		int i;
		// Clears every name label, so slots with no equipped card show no text.
		for (i = 1; i <= EQUIP_TYPE_COUNT; i++)
		{
			(getView("equipmentName" + i) as UILabel).text = string.Empty;
		}

		// Slot i fills the views equipment(i+1) and equipmentName(i+1); null slots keep the image
		// from the layout.
		for (i = 0; i < s_selectedEquipments.length; i++)
		{
			_gearCard = (s_selectedEquipments[i] as GearCard);
			if (null != _gearCard)
			{
				(getView("equipment" + (i + 1)) as UIImage).image = _ct.getCardIcon(_gearCard);
				_nameLabel = (getView("equipmentName" + (i + 1)) as UILabel);
				// Returns the display text at [0] and the text color at [1].
				_colorTypeArray = EquipmentScreenV2.getEquipColorByTier((_gearCard).tier);
				_nameLabel.text = _colorTypeArray[0] as string;
				_nameLabel.textColor = _colorTypeArray[1];
			}
		}
	}

	private void toStore()
	{
		StoreScreen.s_fromScreen = FromScreen.EnhancePlayerScreenV2;
		m_game.handleMessage(0, GameState.GOTO_STORE);
	}

	//get the same gear cards type
	public virtual UnityScript.Lang.Array getEquipmentsByType(int p_equipType, UnityScript.Lang.Array l_allEquipments, bool p_addToSelected)
	{
		// Keeps the order of the input, so equipped cards stay at the front of each type's list.
		UnityScript.Lang.Array _result = new UnityScript.Lang.Array();
		Card _card = null;
		UnityScript.Lang.Array _currSelectedEquipments = s_selectedEquipments;
		object _currSelectedEquipment = null;
		//iterator all the equipments, find the same type one and put it into the return array
		int i;
		for (i = 0; i < l_allEquipments.length; i++)
		{
			_card = l_allEquipments[i] as Card;
			if (_card.subtype == p_equipType)
				_result.push(_card);
		}

		//initially, put the selected equipments into the selected hashtable, then the 
		//cs use the selected field to judge the wether the specific card is selected
		if (p_addToSelected)
		{
			// Side effect: marks every equipped card as selected, whatever p_equipType is.
			for (i = 0; i < _currSelectedEquipments.length; i++)
			{
				_currSelectedEquipment = _currSelectedEquipments[i];
				if (null != _currSelectedEquipment)
					m_selected[_currSelectedEquipment] = true;
			}
		}

		//show the word if there is no gear cards which match the equip type
		var _text0 = getView("emptyText") as UILabel;
		// Writes the one shared emptyText label, so the last call decides its visibility.
		_text0.visible = (_result.length == 0);
		return _result;
	}

	private void toEquipmentScreen()
	{
		m_game.handleMessage(0, GameState.GOTO_EQUIPMENT);
	}


	private void toHome()
	{
		// Clears the player data on EquipmentScreenV2 before leaving; the return path in
		// toEquipmentScreen goes to the same state without clearing it.
		EquipmentScreenV2.setPlayerCardData(null, null);
		m_game.handleMessage(0, GameState.GOTO_EQUIPMENT);
	}
	//a callback to draw a item with index and data
	private void drawEquipment(object p_data, int p_index, int p_draw)
	{
		// Always draws into the list of the current type, which is the list that _setupLocal and
		// onEquipmentTypeItemClicked draw.
		var _table = m_equipmentsTables[m_selectedEquipType - 1] as UISwipeList;
		var _data = p_data as Card;
		// Suffix "index,draw", for example "2,0", names the cell's views such as
		// cardBackground.2,0 and chose.2,0.
		var _postfix = "" + p_index + "," + p_draw;

		if (null == _data) return;

		var _card = _table.getView("cardBackground." + _postfix) as UICard;
		var _seletectedImg = _table.getView("chose." + _postfix) as UIImage;
		AttributePanel _label = null;

		//get the last child of the background card
		_label = _card.getChildAt(_card.numChildren - 1) as AttributePanel;


		// Shows the check mark only for cards that are keys in m_selected.
		_seletectedImg.visible = (null != m_selected[_data]);
		
		if (null != m_selected[_data]) m_preSeletedBtn = _card;
		
		var _deck = m_game.user.deck;
		var _newCard = _deck.checkNewCard(_data);
		
		var _newImg = _table.getView("new." + _postfix) as UIImage;
		_newImg.visible = _newCard;
		//get the doubles in the newly dranw item
		var _cardDoubles = !m_isDeck ? _deck.hasDoubles(_data, true) : _deck.hasDoubles(_data);
		_card.assignCard(_data, _cardDoubles);

		// Gear whose tier is above the player card's tier is shown disabled.
		_card.enabled = (s_selectedPlayerCard.tier >= _data.tier);

		if (null != _label) _label.visible = false;
	}


	protected virtual void _addListener()
	{
		var i = 0;
		var j = 0;

		// All three lists are wired, not only the visible one, so switching types needs no new
		// listeners.
		this._addListenerToSwipeList(m_equipmentsTables[0] as UISwipeList);
		this._addListenerToSwipeList(m_equipmentsTables[1] as UISwipeList);
		this._addListenerToSwipeList(m_equipmentsTables[2] as UISwipeList);
		
		// Type buttons are named equipmentBackground1..6 and share one handler that reads the type
		// from the name.
		for (i = 1; i <= EQUIP_TYPE_COUNT; i++)
		{
			var _button = getView("equipmentBackground" + i) as UIButton;
			_button.addClickCallback((onEquipmentTypeItemClicked));
		}
		
		(getView("equipBtn") as UIButton).addClickCallback((enhancePlayer));

		addReturnCallback((toEquipmentScreen));
		addCloseCallback((toHome));
	}

	/// <summary>
	/// Every cell is named cardBackground.i,j, where i is the hit target and j is the item in that
	/// target.
	/// </summary>
	private void _addListenerToSwipeList(UISwipeList p_swipeList)
	{
		var i = 0;
		var j = 0;

		for (i = 0; i < p_swipeList.numHitTargets; i++)
		{
			for (j = 0; j < p_swipeList.numItems; j++)
			{
				var _card = p_swipeList.getView("cardBackground." + i + "," + j) as CardFlip;
				_card.addClickCallback((selectCard));
			}
		}
	}

	private void onEquipmentTypeItemClicked(UIButton p_button)
	{
		// Parses only the last character of the name, for example "equipmentBackground2" gives 2.
		var _clickedItemIndex = UnityScript.Lang.UnityBuiltins.@parseInt(p_button.name.Substring(p_button.name.get_length() - 1));
		var _currentSwipeList = m_equipmentsTables[m_selectedEquipType - 1] as UISwipeList;


		// The old tab is un-highlighted before m_selectedEquipType changes, because the button
		// name is built from it.
		this.setButtonImage("equipmentBackground" + m_selectedEquipType, "Card/Equipment/Equipment");
		_currentSwipeList.visible = false;
		m_selectedEquipType = _clickedItemIndex;

		this.setButtonImage("equipmentBackground" + m_selectedEquipType, "Card/Equipment/SelectLight");
		_currentSwipeList = m_equipmentsTables[m_selectedEquipType - 1] as UISwipeList;
		_currentSwipeList.visible = true;
		_currentSwipeList.reset();
		_currentSwipeList.draw();
		m_preSelectedCard = this.getPreSelectedCard(_currentSwipeList);
		this.showStoreButton();
	}

	/// <summary>
	/// Walks the list in order and scans all m_selected keys for a matching id; returns the first
	/// list item that matches, or null. Because each list holds one subtype, the match is that
	/// type's selection.
	/// </summary>
	private GearCard getPreSelectedCard(UISwipeList p_swipeList)
	{
		UnityScript.Lang.Array l_data = p_swipeList.data;
		Card _card = null;
		int i;
		Card _selectedCard;
		IEnumerator _enu;

		for (i = 0; i < l_data.length; i++)
		{
			_enu = m_selected.Keys.GetEnumerator();
			while (_enu.MoveNext())
			{
				_selectedCard = (Card)_enu.Current;

				_card = _selectedCard as Card;
				if ((_card).id == (l_data[i] as Card).id)
				{
					return l_data[i] as GearCard;
				}
			}
		}
		return null;
	}

	private void enhancePlayer()
	{
		GearCard _card = null;
		UnityScript.Lang.Array _newSelectedEquipments = new UnityScript.Lang.Array();  
		//the array will record those new selected gear cards
		UnityScript.Lang.Array _oldEquipment = new UnityScript.Lang.Array(); 
		//the old selected gear cards, which will be replace by those new selected gear cards
		
		(getView("equipBtn") as UIButton).enabled = false;

		// Three empty slots, so types with no selection stay null.
		m_copySelectedEquipments.Clear();
		m_copySelectedEquipments.push(null);
		m_copySelectedEquipments.push(null);
		m_copySelectedEquipments.push(null);
		Card _selectedCard;
		IEnumerator _enu = m_selected.Keys.GetEnumerator();
		while (_enu.MoveNext())
		{
			_selectedCard = (Card)_enu.Current;
			_card = _selectedCard as GearCard;
			if (null != _card)
			{
				_newSelectedEquipments.push(_card);
				// A card of subtype 2 goes to slot 1; parseInt turns the subtype into the slot
				// number.
				if (null != s_selectedEquipments[UnityScript.Lang.UnityBuiltins.@parseInt(_card.subtype) - 1])
					_oldEquipment.push(s_selectedEquipments[UnityScript.Lang.UnityBuiltins.@parseInt(_card.subtype) - 1]);
				m_copySelectedEquipments[UnityScript.Lang.UnityBuiltins.@parseInt(_card.subtype) - 1] = _card;
			}
		}
		// Returns a table whose "equipEquipments" and "takeoffEquipments" keys each hold an array.
		var _takeOffEquipList = (this.getEquipAndTakeoffEquipments(_newSelectedEquipments, s_selectedEquipments) as System.Collections.Hashtable);
		//the equipments that will be equipped
		//the equipments which will be takeoff 
		var l_apiData = m_game.user.deck.apiData;
		// apiData is shared through the deck, so it is cleared before the request fields are set.
		l_apiData.Clear();
		l_apiData["playerCard"] = s_selectedPlayerCard;
		l_apiData["equipCards"] = _takeOffEquipList["equipEquipments"] as UnityScript.Lang.Array;
		l_apiData["unequipCards"] = _takeOffEquipList["takeoffEquipments"] as UnityScript.Lang.Array;
		
		//takeoff first, then equip
		if ((l_apiData["unequipCards"] as UnityScript.Lang.Array).length > 0)
			m_game.handleMessage(0, GameState.TAKEOFF_GEAR_CARD_V2);
		else if ((l_apiData["equipCards"] as UnityScript.Lang.Array).length > 0)
			m_game.handleMessage(0, GameState.ENHANCE_CARD_V2);
		else
			onFinishEnhancePlayer(0);
	}

	//get the equipments that will be equipped and the equipments will takeoff
	private System.Collections.Hashtable getEquipAndTakeoffEquipments(UnityScript.Lang.Array p_currentSelectedEquips, UnityScript.Lang.Array p_preSelectedEquips)
	{
		UnityScript.Lang.Array _takeOffEquipments = new UnityScript.Lang.Array();
		UnityScript.Lang.Array _equipEquipments = new UnityScript.Lang.Array();

		System.Collections.Hashtable _resultTable = new System.Collections.Hashtable();
		Card _currSelectedEquip = null;
		Card _preSelectedEquip = null;
		bool _findEquip = false;

		// Slot i is compared with the selected card of subtype i + 1. For example, previous [H1,
		// null, S1] and selected {H2, A1} give take-off [H1, S1] and equip [H2, A1]; a card with
		// the same id causes no change.
		for (int i = 0; i < p_preSelectedEquips.length; i++)
		{
			_preSelectedEquip = p_preSelectedEquips[i] as GearCard;
			_findEquip = false;
			for (int j = 0; j < p_currentSelectedEquips.length; j++)
			{
				_currSelectedEquip = p_currentSelectedEquips[j] as GearCard;
				if (_currSelectedEquip.subtype == (i + 1))
				{
					//First check if this previously selected card changed
					if (null == _preSelectedEquip)
					{
						//Add as an equipment
						_equipEquipments.push(_currSelectedEquip);
					}
					else if (_preSelectedEquip.id != _currSelectedEquip.id)
					{
						//Takeoff _preSelectedEquip
						_takeOffEquipments.push(_preSelectedEquip);
						//Equip _currSelectedEquip
						_equipEquipments.push(_currSelectedEquip);
					}
					_findEquip = true;
					break;
				}
			}
			
			//If we could not find a previously selected gear card here, then the user unselected
			if (!_findEquip && null != _preSelectedEquip)
			{
				// A filled slot with no selection of its type means the user deselected it, so the
				// card is taken off.
				_takeOffEquipments.push(_preSelectedEquip);
			}
		}
		
		_resultTable["takeoffEquipments"] = _takeOffEquipments;
		_resultTable["equipEquipments"] = _equipEquipments;

		return _resultTable;
	}

	/// <summary>
	/// Second step of the chain: a failed take-off ends with its status, otherwise the equip
	/// request runs only if there is something to equip.
	/// </summary>
	public virtual void onTakeoffFinished(int p_status)
	{
		var l_apiData = m_game.user.deck.apiData;
		if (p_status != ServiceLayer.SERVER_SUCCESS)
			onFinishEnhancePlayer(p_status);
		else if ((l_apiData["equipCards"] as UnityScript.Lang.Array).length > 0)
			m_game.handleMessage(0, GameState.ENHANCE_CARD_V2);
		else
			onFinishEnhancePlayer(0);
	}

	public virtual void onFinishEnhancePlayer(int l_status)
	{


		// On success the new slots are used; on failure the player card is reset to the previous
		// set.
		var _equipmentsToUse = ((l_status == ServiceLayer.SERVER_SUCCESS) ? m_copySelectedEquipments : s_selectedEquipments);
		// Slots 0, 1 and 2 map to head, arms and shoes.
		s_selectedPlayerCard.headCard = _equipmentsToUse[0] as GearCard;
		s_selectedPlayerCard.armsCard = _equipmentsToUse[1] as GearCard;
		s_selectedPlayerCard.shoesCard = _equipmentsToUse[2] as GearCard;
		// The chosen array becomes the equipped set that the next enhancePlayer compares against.
		s_selectedEquipments = _equipmentsToUse;
		EquipmentScreenV2.setPlayerCardData(s_selectedPlayerCard, _equipmentsToUse);

		if (l_status == ServiceLayer.SERVER_SUCCESS)
		{
			// Attributes and the deck copy are updated only on success.
			EquipmentScreenV2.updateAttributes(s_selectedPlayerCard);
			m_game.user.deck.upateCard(s_selectedPlayerCard);
			this.showPopup(Localization.getString("TXT_EQUIP_SAVE_COMPLETED"));
		}
		else
		{
			this.showPopup(Localization.getString("TXT_EQUIP_FAILED"));
		}
	}

	private void showPopup(string p_promptInfo)
	{
		// The popup is added to the UI error layer with a localized confirm button.
		var _popup = new ErrorPopup(m_game, "Error", p_promptInfo, true, "CX");
		_popup.setButtonText(Localization.getString("TXT_BUTTON_CONFIRM"));
		m_game.getUI().errorLayer.addElement(_popup);
	}

	protected virtual void selectCard(UIButton p_button)
	{
		//the tableview that currently shown
		var _table = m_equipmentsTables[m_selectedEquipType - 1] as UISwipeList;

		//the index is the hit number
		var _clickedItemIndex= _table.getIndex(p_button);

		//the gearcard display which item
		var _gearCard = _table.getDataByIndex(_clickedItemIndex) as GearCard;

		//the number of current selected gear cards
		var _currSelectedNum = m_selected.Count;
		// Takes the last three characters of the name, for example "cardBackground.1,0" gives
		// "1,0", which assumes single-digit indices.
		var _prefix = p_button.name.Substring(p_button.name.get_length() - 3);
		var _selectedChild = _table.getView("chose." + _prefix) as UIImage;
		var _isSelected = null != m_selected[_gearCard];

		//The image to show the target
		UnityScript.Lang.Array _gearTargetImages = (UnityScript.Lang.Array)new string[] { "Card/Equipment/Head", "Card/Equipment/Wrist", "Card/Equipment/Shose" };
		var _spawnEquip = getView("equipment" + m_selectedEquipType) as UIImage;
		var _spawnEquipName = getView("equipmentName" + m_selectedEquipType) as UILabel;
		UnityScript.Lang.Array _colorTypeArray = null;
		if (_isSelected)
		{
			// Deselecting clears the slot icon and name, and leaves this type with no selection.
			m_selected.Remove(_gearCard);
			_selectedChild.visible = false;
			m_preSelectedCard = null;
			m_preSeletedBtn = null;
			_spawnEquip.image = _gearTargetImages[m_selectedEquipType - 1];
			_spawnEquipName.text = string.Empty;
		}
		else
		{
			// Removes the previous selection in this list, so each type has at most one selected
			// card.
			if (null != m_preSelectedCard)
			{
				m_selected.Remove(m_preSelectedCard);
				setVisibleByData(_table, m_preSelectedCard, false);
			}
			
			m_selected[_gearCard] = true;
			_selectedChild.visible = true;
			m_preSelectedCard = _gearCard;
			m_preSeletedBtn = p_button;
			//set the icon
			_spawnEquip.image = CardConstants.instance().getCardIcon(_gearCard);
			
				_colorTypeArray = EquipmentScreenV2.getEquipColorByTier(_gearCard.tier);
				_spawnEquipName.text = _colorTypeArray[0] as string;
				_spawnEquipName.textColor = _colorTypeArray[1];
		}
		(getView("equipBtn") as UIButton).enabled = true;
	}

	//show or hide the select mark of a specific gear card
	public virtual void setVisibleByData(UISwipeList p_swipeList, Card p_itemData, bool p_visible)
	{
		var _dataArray = p_swipeList.data;
		// Builds "chose.i,0" from the data index, taking that index as the hit index with draw 0;
		// if that view is absent, the suffix of m_preSeletedBtn is used.
		var chose = ".";
		for (var i = 0; i < _dataArray.length; i++)
		{
			if (p_itemData.id == (_dataArray[i] as Card).id)
			{
				chose = chose + (i + "," + 0);
				var selected = p_swipeList.getView("chose" + chose) as UIImage;
				if (null != selected)
				{
					selected.visible = p_visible;
				}
				else if (null != m_preSeletedBtn)
				{
					var _prefix = m_preSeletedBtn.name.Substring(m_preSeletedBtn.name.get_length() - 3);
					(p_swipeList.getView("chose." + _prefix) as UIImage).visible = p_visible;
				}
			}
		}
	}

	private UnityScript.Lang.Array concatEquippedEquipments(UnityScript.Lang.Array p_selectedEquipments, UnityScript.Lang.Array p_equipments)
	{
		// The input array is changed in place and returned.
		UnityScript.Lang.Array _resultArray = p_equipments;
		//inset the selected gear cards at the begin of the cards which are not equipped
		for (int i = 0; i < p_selectedEquipments.length; i++)
		{
			
			// Slots are unshifted in order, so later slots end up ahead of earlier ones.
			if (null != p_selectedEquipments[i])
				_resultArray.Unshift(p_selectedEquipments[i]);
		}
		return _resultArray;
	}

	public override void dispose()
	{
		// The base class is disposed before the game reference is dropped.
		base.dispose();
		m_game = null;
	}
}
