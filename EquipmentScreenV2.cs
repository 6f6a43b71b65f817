/*
 * Shows one chosen player card with three gear slots (head, wrist/arms, shoes) and its seven stats
 * plus gear bonuses, and lets the user pick a card, open a slot, strip all gear or auto-fill empty
 * slots. The static s_selectedPlayerCard and s_selectedEquips carry the selection across screen
 * instances and to EnhancePlayerScreenV2, and the deck's apiData hashtable is filled before each
 * handleMessage request. update polls BaseService.apiData for a card list, orders it, opens the
 * chooser and clears the data. When a card is picked, chooseFinished stores it in the statics and
 * initPlayerCardData redraws buttons, card, gear icons and stats in that order.
 */
using System;

[Serializable]
public class EquipmentScreenV2 : UIEADBarWindow
{
	/// <summary>
	/// Blocks repeated choose clicks while a card list is being requested; only popupChooseCard
	/// sets it back to true.
	/// </summary>
	private bool m_canClick;
	/// <summary>
	/// Card list for the chooser, with cardState 1 cards first. It stays null until update receives
	/// cards, and onClickChoose uses that to decide whether to request cards or open the popup
	/// directly.
	/// </summary>
	private UnityScript.Lang.Array m_cards;
	/// <summary>
	/// Card currently chosen; popupChooseCard marks it as preselected in the chooser.
	/// </summary>
	private Card m_selectCard;

	/// <summary>
	/// Maps a player card to whether its attribute panel is visible; cleared whenever
	/// initPlayerCard shows a different card.
	/// </summary>
	protected System.Collections.Hashtable m_flipped;

	private UICard m_card;

	private UIButton m_cardChooseBtn;

	private UserExperienceBar m_levelBar;

	private UnityScript.Lang.Array m_equipments;

	[NonSerialized]
	public static PlayerCard s_selectedPlayerCard;

	[NonSerialized]
	public static UnityScript.Lang.Array s_selectedEquips;

	public EquipmentScreenV2(Game p_game) : base(p_game)
	{
		m_canClick = true;
		m_flipped = new System.Collections.Hashtable();
		// Runs before _setupLocal and _addListener, which look up views such as "cardBackground"
		// and "equipment1" by name.
		parseFile("UIData/EquipmentScreenV2");
		name = "EquipmentScreenV2";
		_setupLocal();
		_addListener();
	}

	public override void update()
	{
		base.update();
		// Checked on every update; clearing apiData at the end means a received list is processed
		// only once.
		UnityScript.Lang.Array apiCards = BaseService.apiData["cards"] as UnityScript.Lang.Array;
		if (null != apiCards)
		{
			UnityScript.Lang.Array activeCards = new UnityScript.Lang.Array();
			UnityScript.Lang.Array otherCards = new UnityScript.Lang.Array();
			System.Collections.IEnumerator cardEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(apiCards);
			while (cardEnumerator.MoveNext())
			{
				object element = cardEnumerator.Current;
				Card card = (Card)element;
				// State-1 cards keep their server order at the front; the rest are sorted by the
				// deck. Example: states [0,1,0,1] give the two state-1 cards first, then the two
				// others in sorted order.
				if (1 == card.cardState)
				{
					activeCards.Add(card);
					UnityScript.Lang.UnityRuntimeServices.Update(cardEnumerator, card);
				}
				else
				{
					otherCards.Add(card);
					UnityScript.Lang.UnityRuntimeServices.Update(cardEnumerator, card);
				}
			}
			otherCards = (m_game.user as User).deck.sortDeck(otherCards, 0);
			m_cards = activeCards.Concat(otherCards);
			// Puts the current selected instance, with its gear, into the fresh list so the
			// chooser shows up-to-date values.
			if (null != s_selectedPlayerCard)
			{
				updatePlayerCards(s_selectedPlayerCard);
			}
			popupChooseCard();
			BaseService.apiData.Clear();
		}
	}

	private void _setupLocal()
	{

		m_card = getView("cardBackground") as UICard;
		m_cardChooseBtn = getView("cardChooseBtn") as UIButton;
		// Both the card image and the choose button open the card chooser.
		m_card.addClickCallback(new ClickCallable<UIButton>(this.onClickChoose));
		m_cardChooseBtn.addClickCallback(new ClickCallable<UIButton>(this.onClickChoose));
		System.Collections.Hashtable deckApiData = (m_game.user as User).deck.apiData;
		PlayerCard playerCard = s_selectedPlayerCard as PlayerCard;
		UnityScript.Lang.Array equips = s_selectedEquips;
		m_selectCard = playerCard;

		// With a carried-over card, the deck apiData is reset to that card and its gear. With no
		// card, equips becomes three nulls, so installEquips shows the empty-slot icons.
		if (null != playerCard)
		{
			deckApiData.Clear();
			deckApiData["playerCard"] = playerCard;
			deckApiData["equipCards"] = equips;
		}
		else
			equips = this.getSelectedEquipsFromPlayerCard(playerCard);

		m_coins = new CoinCount(getView("coins") as UILabel);
		m_diamonds = new CoinCount(getView("diamonds") as UILabel);
		addElement(m_coins);
		addElement(m_diamonds);
		Wallet wallet = (m_game.user as User).wallet;

		// Diamonds and coins are set from the wallet; only diamonds also get tickToValue.
		if (null != m_diamonds)
		{
			m_diamonds.value = wallet.diamond;
			m_diamonds.tickToValue(wallet.diamond);
		}

		if (null != m_coins)
		{
			m_coins.value = wallet.igc;
		}
		this.initPlayerCardData(playerCard, equips);
	}

	/// <summary>
	/// Every step accepts a null player card: the buttons are disabled, the choose button is shown,
	/// and the stat update returns early.
	/// </summary>
	private void initPlayerCardData(PlayerCard p_playerCard, UnityScript.Lang.Array p_selectedEquips)
	{

		this.initButtonsStatus(p_playerCard);
		this.initPlayerCard(p_playerCard);
		this.installEquips(p_selectedEquips);
		this.initPlayerCardAttributes(p_playerCard, p_selectedEquips);
	}

	/// <summary>
	/// With no card, the choose button is shown in place of the card face.
	/// </summary>
	private void initPlayerCard(PlayerCard p_playerCard)
	{
		if (null != p_playerCard)
		{
			m_card.assignCard(p_playerCard);
			m_flipped.Clear();
			m_cardChooseBtn.visible = false;
		}
		else
		{
			m_flipped.Clear();
			m_cardChooseBtn.visible = true;
		}
	}

	private void initButtonsStatus(PlayerCard p_playerCard)
	{
		// Slot buttons 1–3 and the strip-all and auto-equip buttons are enabled only while a
		// player card is selected.
		for (int i = 0; i < 3; i++)
			(getView("equipment" + (i + 1)) as UIButton).enabled = (null != p_playerCard);

		(getView("unsnatchBtn") as UIButton).enabled = (null != p_playerCard);
		(getView("rapidEquipBtn") as UIButton).enabled = (null != p_playerCard);
	}

	private void installEquips(UnityScript.Lang.Array p_selectedEquips)
	{
		GearCard gearCard = null;
		UIButton equipBtn = null;
		UnityScript.Lang.Array emptyIcons = new[]{ "Card/Equipment/Head", "Card/Equipment/Wrist", "Card/Equipment/Shose" };
		string normalState;
		UnityScript.Lang.Array textAndColor;
		// Slot i maps to button and label "equipment(i+1)"/"equipmentName(i+1)" and to the empty
		// icon emptyIcons[i], so the array must hold at most three entries in head, wrist, shoe order.
		for (int i = 0; i < p_selectedEquips.length; i++)
		{
			gearCard = p_selectedEquips[i] as GearCard;
			equipBtn = getView("equipment" + (i + 1)) as UIButton;

			UILabel equipmentName;
			if (null != gearCard)
			{
				// The same icon is used for the normal, over and down states, so the button looks
				// the same when hovered or pressed.
				normalState = CardConstants.instance().getCardIcon(gearCard);
				equipBtn.normalState = normalState;
				equipBtn.overState = normalState;
				equipBtn.downState = normalState;
				// The label shows the tier's localized name in the tier's colour.
				textAndColor = getEquipColorByTier(gearCard.tier);
				equipmentName = getView("equipmentName" + (i + 1)) as UILabel;
				equipmentName.text = textAndColor[0].ToString();
				equipmentName.textColor = textAndColor[1].ToString();
			}
			else
			{
				equipBtn.normalState = emptyIcons[i];
				equipBtn.overState = emptyIcons[i];
				equipBtn.downState = emptyIcons[i];
				equipmentName = getView("equipmentName" + (i + 1)) as UILabel;
				equipmentName.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Returns [localized tier name, colour string]. A tier outside 1–5 keeps the tier-1 pair; for
	/// example, tier 3 gives TXT_RED text and its colour.
	/// </summary>
	public static UnityScript.Lang.Array getEquipColorByTier(int p_tier)
	{
		string item = Localization.getString("TXT_GREEN");
		string item2 = "0x00FF00";
		int tier = p_tier;
		if (tier == 1)
		{
			item = Localization.getString("TXT_GREEN");
			item2 = "0x00FF00";
		}
		else if (tier == 2)
		{
			item = Localization.getString("TXT_BLUE");
			item2 = "0x0000FF";
		}
		else if (tier == 3)
		{
			item = Localization.getString("TXT_RED");
			item2 = "0xFF0000";
		}
		else if (tier == 4)
		{
			item = Localization.getString("TXT_ORANGE");
			item2 = "0xFF6100";
		}
		else if (tier == 5)
		{
			item = Localization.getString("TXT_DIAMOND");
			item2 = "0xE6E8FA";
		}
		return new[] { item, item2 };
	}

	/// <summary>
	/// Each child of statBackground is one stat row, in the order speed, defense, awareness,
	/// rebound, shoot, pass, dunk. In each row, child 1 shows the base value and child 2 shows the
	/// bonus.
	/// </summary>
	private void initPlayerCardAttributes(PlayerCard p_playerCard, UnityScript.Lang.Array p_selectedEquips)
	{
		if (null == p_playerCard)
		{
			return;
		}
		UIContainer uIContainer = getView("statBackground") as UIContainer;
		UnityScript.Lang.Array uIElements = uIContainer.children as UnityScript.Lang.Array;
		int speed = p_playerCard.speed;
		int defense = p_playerCard.defense;
		int awareness = p_playerCard.awareness;
		int rebound = p_playerCard.rebound;
		int shoot = p_playerCard.shoot;
		int pass = p_playerCard.pass;
		int dunk = p_playerCard.dunk;
		int speedBonus = 0;
		int defenseBonus = 0;
		int awarenessBonus = 0;
		int reboundBonus = 0;
		int shootBonus = 0;
		int passBonus = 0;
		int dunkBonus = 0;
		UnityScript.Lang.Array baseStats = new[] { speed, defense, awareness, rebound, shoot, pass, dunk };

		UnityScript.Lang.Array equips = p_selectedEquips;
		UILabel uILabel = null;
		UILabel uILabel2 = null;
		GearCard gearCard = null;
		for (int i = 0; i < equips.length; i++)
		{
			gearCard = equips[i] as GearCard;
			if (null != gearCard)
			{
				speedBonus += gearCard.speed;
				defenseBonus += gearCard.defense;
				// The gear's vision stat is added to the awareness bonus.
				awarenessBonus += gearCard.vision;
				reboundBonus += gearCard.rebound;
				shootBonus += gearCard.shoot;
				passBonus += gearCard.pass;
				dunkBonus += gearCard.dunk;
			}
		}

		UnityScript.Lang.Array bonuses = new[] { speedBonus, defenseBonus, awarenessBonus, reboundBonus, shootBonus, passBonus, dunkBonus };
		for (int i = 0; i < baseStats.length; i++)
		{
			uILabel = ((uIElements[i] as UIContainer).getChildAt(1) as UILabel);
			uILabel2 = ((uIElements[i] as UIContainer).getChildAt(2) as UILabel);
			uILabel.text = baseStats[i].ToString();
			uILabel2.text = "+" + bonuses[i];
			// Compares the boxed int with 0. A zero bonus hides "+0" and moves the base label to x
			// 15; a bonus of 4 shows "+4" with the base label at x 0.
			if (object.Equals(bonuses[i], 0))
			{
				uILabel.x = 15f;
				uILabel2.visible = false;
				continue;
			}
			uILabel.x = 0f;
			uILabel2.visible = true;
		}
	}

	private void _addListener()
	{
		// Buttons equipment1 to equipment6 all route to onClickEquipment, which reads the slot
		// number from the button name.
		for (int i = 0; i < 6; i++)
			(getView("equipment" + (i + 1)) as UIButton).addClickCallback(new ClickCallable<UIButton>(onClickEquipment));

		(getView("unsnatchBtn") as UIButton).addClickCallback(new ClickCallable<UIButton>(onUnsnatchAllEquipments));
		(getView("rapidEquipBtn") as UIButton).addClickCallback(new ClickCallable<UIButton>(onRapidEquip));
		// Return clears the static selection and goes to card control; close only clears the
		// selection.
		addReturnCallback(new ActionCallable(toCardContorl));
		addCloseCallback(new ActionCallable(toHome));
	}

	private void onClickEquipment(UIButton p_button)
	{
		// The slot number is the last character of the button name ("equipment2" gives 2), so only
		// single-digit suffixes work.
		int slotNumber = UnityScript.Lang.UnityBuiltins.parseInt(p_button.name.Substring(p_button.name.Length - 1));
		// The slot and selection are handed to EnhancePlayerScreenV2 before this screen fades out
		// and disposes.
		EnhancePlayerScreenV2.m_selectedEquipType = slotNumber;
		EnhancePlayerScreenV2.s_selectedEquipments = s_selectedEquips; 
		EnhancePlayerScreenV2.s_selectedPlayerCard = s_selectedPlayerCard;
		fadeOut(new ActionCallable(dispose));
		m_game.getUI().showScreen(UIScreenFactory.ENHANCE_PLAYER_SCREEN);
	}

	private void onUnsnatchAllEquipments(UIButton p_button)
	{
		// Collects the non-null gear before the slots are reset, so the request lists exactly what
		// was removed.
		UnityScript.Lang.Array equipCards = this.getEquipCards(s_selectedEquips);
		System.Collections.Hashtable deckApiData = (m_game.user as User).deck.apiData;
		// The slots become three nulls and the card's gear fields are cleared, so the redraw and
		// updateAttributes show zero bonuses.
		s_selectedEquips = this.getSelectedEquipsFromPlayerCard(null);
		s_selectedPlayerCard.headCard = null;
		s_selectedPlayerCard.armsCard = null;
		s_selectedPlayerCard.shoesCard = null;
		this.initPlayerCardData(s_selectedPlayerCard, s_selectedEquips);
		if (null != s_selectedPlayerCard)
		{
			this.updatePlayerCards(s_selectedPlayerCard);
		}
		// The deck apiData carries the card and the removed gear for TAKEOFF_GEAR_CARD_V2. If
		// nothing was equipped, a popup is shown instead of sending the request.
		deckApiData["playerCard"] = s_selectedPlayerCard;
		deckApiData["unequipCards"] = equipCards;
		if (((deckApiData["unequipCards"] as UnityScript.Lang.Array).length) > 0)
			m_game.handleMessage(0, GameState.TAKEOFF_GEAR_CARD_V2);
		else
			this.showPopup(Localization.getString("TXT_NO_EQUIPMENTS_TO_TAKEOFF"));
	}

	private void onRapidEquip(UIButton p_button)
	{

		UnityScript.Lang.Array allEquipments = (m_game.user as User).deck.getDeckCards(3, 3,false);
		
		UnityScript.Lang.Array headEquipments = this.getEquipmentsByType(EquipmentType.HEAD, allEquipments);
		UnityScript.Lang.Array armEquipments = this.getEquipmentsByType(EquipmentType.ARMS, allEquipments);
		UnityScript.Lang.Array shoesEquipments = this.getEquipmentsByType(EquipmentType.SHOES, allEquipments);
		GearCard headEquipment = this.getOptimalEquipment(headEquipments);
		GearCard armEquipment = this.getOptimalEquipment(armEquipments);
		GearCard shoesEquipment = this.getOptimalEquipment(shoesEquipments);
		// Holds only the slots filled by this action. Example: head already worn and arms and
		// shoes empty gives [null, arm, shoes], and getEquipCards then sends two cards.
		UnityScript.Lang.Array finalEquipCards = new UnityScript.Lang.Array(new object[3]);
		// Only empty slots are filled; gear already worn stays, even if a better card exists.
		if (null == s_selectedEquips[0])
		{
			s_selectedEquips[0] = headEquipment;
			finalEquipCards[0] = headEquipment;
		}
		if (null == s_selectedEquips[1])
		{
			s_selectedEquips[1] = armEquipment;
			finalEquipCards[1] = armEquipment;
		}
		if (null == s_selectedEquips[2])
		{
			s_selectedEquips[2] = shoesEquipment;
			finalEquipCards[2] = shoesEquipment;
		}
		// Writes the slots back to the card so updateAttributes and the deck update see the new
		// gear.
		s_selectedPlayerCard.headCard = (GearCard)s_selectedEquips[0];
		s_selectedPlayerCard.armsCard = (GearCard)s_selectedEquips[1];
		s_selectedPlayerCard.shoesCard = (GearCard)s_selectedEquips[2];
		this.initPlayerCardData(s_selectedPlayerCard, s_selectedEquips);
		if (null != s_selectedPlayerCard)
		{
			this.updatePlayerCards(s_selectedPlayerCard);
		}
		System.Collections.Hashtable deckApiData = (m_game.user as User).deck.apiData;
		deckApiData["playerCard"] = s_selectedPlayerCard;
		deckApiData["equipCards"] = this.getEquipCards(finalEquipCards);

		// The list is empty when every slot was already filled or no gear fits the card's tier; a
		// popup is shown instead of a request.
		if ((deckApiData["equipCards"] as UnityScript.Lang.Array).length > 0)
			m_game.handleMessage(0, GameState.ENHANCE_CARD_V2);
		else
			this.showPopup(Localization.getString("TXT_NO_EQUIPMENTS_TO_EQUIP"));
	}

	/// <summary>
	/// Replaces the same-id entry in m_cards so the chooser shows the updated card, recomputes its
	/// bonuses, and then passes the card to the deck.
	/// </summary>
	private void updatePlayerCards(PlayerCard p_playerCard)
	{
		m_selectCard = p_playerCard;
		int cardIndex = 0;
		if (null != m_cards)
		{
			cardIndex = 0;
			while (cardIndex < m_cards.length)
			{
				if ((m_cards[cardIndex] as PlayerCard).id == p_playerCard.id)
				{
					m_cards[cardIndex] = p_playerCard;
					break;
				}
				cardIndex++;
			}
		}
		updateAttributes(p_playerCard);
		(m_game.user as User).deck.upateCard(p_playerCard);
	}

	/// <summary>
	/// Sums the head, arms and shoes gear stats into the card's b* bonus fields. Null slots add
	/// nothing, so a card with no gear ends with every bonus at 0.
	/// </summary>
	public static void updateAttributes(PlayerCard p_playerCard)
	{
		if (null == p_playerCard)
		{
			return;
		}
		int speedBonus = 0;
		int defenseBonus = 0;
		int awarenessBonus = 0;
		int reboundBonus = 0;
		int shootBonus = 0;
		int passBonus = 0;
		int dunkBonus = 0;
		UnityScript.Lang.Array gearCards = new[]{ p_playerCard.headCard, p_playerCard.armsCard, p_playerCard.shoesCard };
		GearCard gearCard = null;
		int i = 0;
		while (i < gearCards.length)
		{
			gearCard = gearCards[i] as GearCard;
			if (null != gearCard)
			{
				speedBonus += gearCard.speed;
				defenseBonus += gearCard.defense;
				awarenessBonus += gearCard.vision;
				reboundBonus += gearCard.rebound;
				shootBonus += gearCard.shoot;
				passBonus += gearCard.pass;
				dunkBonus += gearCard.dunk;
			}
			i++;
		}
		p_playerCard.bSpeed = speedBonus;
		p_playerCard.bDefense = defenseBonus;
		p_playerCard.bAwareness = awarenessBonus;
		p_playerCard.bRebound = reboundBonus;
		p_playerCard.bShoot = shootBonus;
		p_playerCard.bPass = passBonus;
		p_playerCard.bDunk = dunkBonus;
	}

	private void showPopup(string p_promptInfo)
	{
		// The message is added to the UI's errorLayer with a localized confirm button.
		ErrorPopup errorPopup = new ErrorPopup(m_game, "Error", p_promptInfo, true, "CX");
		errorPopup.setButtonText(Localization.getString("TXT_BUTTON_CONFIRM"));
		m_game.getUI().errorLayer.addElement(errorPopup);
	}

	/// <summary>
	/// Drops empty slots while keeping order; for example, [null, a, null] gives [a]. An empty
	/// result triggers the "nothing to equip" or "nothing to take off" popups.
	/// </summary>
	private UnityScript.Lang.Array getEquipCards(UnityScript.Lang.Array p_selectedEquips)
	{
		UnityScript.Lang.Array equipCards = new UnityScript.Lang.Array();
		for (int i = 0; i < p_selectedEquips.length; i++)
			if (null != p_selectedEquips[i])
				equipCards.push(p_selectedEquips[i]);

		return equipCards;
	}

	/// <summary>
	/// Picks the highest-value card whose tier does not exceed the selected player's tier. Because
	/// the check is &gt;=, a later card with equal value wins, and a value-0 card can still be
	/// picked when bestValue is 0. Returns null when the list is empty or nothing fits.
	/// </summary>
	private GearCard getOptimalEquipment(UnityScript.Lang.Array p_equipmentsCard)
	{
		GearCard result = null;
		int bestValue = 0;
		if (null != p_equipmentsCard && p_equipmentsCard.length != 0)
		{
			Card card = null;
			for (int i = 0; i < p_equipmentsCard.length; i++)
			{
				card = p_equipmentsCard[i] as Card;
				// Gear is compared against the selected player's tier; for a tier-2 player, every
				// tier-3 card is skipped.
				if (card.tier <= (s_selectedPlayerCard as PlayerCard).tier && card.value >= bestValue)
				{
					result = p_equipmentsCard[i] as GearCard;
					bestValue = card.value;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Keeps the cards whose subtype equals the numeric value of the requested EquipmentType.
	/// </summary>
	private UnityScript.Lang.Array getEquipmentsByType(EquipmentType p_equipType, UnityScript.Lang.Array l_allEquipments)
	{
		UnityScript.Lang.Array matchingEquipments = new UnityScript.Lang.Array();
		Card card = null;
		for (int i = 0; i < l_allEquipments.length; i++)
		{
			card = l_allEquipments[i] as Card;
			if ((int)card.subtype == (int)p_equipType)
				matchingEquipments.push(card);
		}
		return matchingEquipments;
	}

	/// <summary>
	/// Returns the card's base stats in the same seven-stat order used by the stat rows, or seven
	/// zeros for a null card.
	/// </summary>
	private UnityScript.Lang.Array getAddAttributesValueFromPlayerCard(PlayerCard p_playerCard)
	{
		UnityScript.Lang.Array result = new[]{ 0, 0, 0, 0, 0, 0, 0 };

		int speed = 0;
		int defense = 0;
		int awareness = 0;
		int rebound = 0;
		int shoot = 0;
		int pass = 0;
		int dunk = 0;
		if (null != p_playerCard)
		{
			speed += p_playerCard.speed;
			defense += p_playerCard.defense;
			awareness += p_playerCard.awareness;
			rebound += p_playerCard.rebound;
			shoot += p_playerCard.shoot;
			pass += p_playerCard.pass;
			dunk += p_playerCard.dunk;
		}
		result = new[]{ speed, defense, awareness, rebound, shoot, pass, dunk };
		return result;
	}

	private void onClickChoose(UIButton p_button)
	{
		// Without a card list, GET_PLAYER is sent and update opens the chooser when cards arrive;
		// m_canClick stays false until then.
		if (m_canClick)
		{
			m_canClick = false;
			if (null == m_cards)
				m_game.handleMessage(0, GameState.GET_PLAYER);
			else
				this.popupChooseCard();
		}
	}

	private void popupChooseCard()
	{
		m_canClick = true;
		// Cards are preselected by keying the card object to true; the chooser reports its result
		// through chooseFinished.
		ChooseCardPopup chooseCardPopup = m_game.getUI().showScreenOver(UIScreenFactory.CHOOSE_CARD_POPUP) as ChooseCardPopup;
		System.Collections.Hashtable preselectedCards = new System.Collections.Hashtable();
		if (null != m_selectCard)
			preselectedCards[m_selectCard] = true;

		chooseCardPopup.addCloseCallback(new ClickCallable<System.Collections.Hashtable>(chooseFinished));
		chooseCardPopup.populateData(m_cards, preselectedCards, 1);
	}

	private void toCardContorl()
	{
		setPlayerCardData(null, null);
		m_game.handleMessage(0, GameState.GOTO_CARDCONTROL);
	}

	private void toHome()
	{
		setPlayerCardData(null, null);
	}

	private void chooseFinished(System.Collections.Hashtable p_selectCard)
	{

		// The popup returns picked cards as keys, and the loop keeps the last key. An empty result
		// clears the selection, and the slots become three nulls.
		if (p_selectCard.Count > 0)
		{
			System.Collections.IEnumerator keyEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(p_selectCard.Keys);
			while (keyEnumerator.MoveNext())
			{
				object element = keyEnumerator.Current;
				m_selectCard = element as Card;
				UnityScript.Lang.UnityRuntimeServices.Update(keyEnumerator, element);
			}
		}
		else
		{
			m_selectCard = null;
		}

		// The gear is read from the picked card's slots and stored in the statics, and the screen
		// is then redrawn from the statics.
		UnityScript.Lang.Array selectedEquipsFromPlayerCard = this.getSelectedEquipsFromPlayerCard((PlayerCard)m_selectCard);
		setPlayerCardData((PlayerCard)m_selectCard, selectedEquipsFromPlayerCard);
		this.initPlayerCardData(s_selectedPlayerCard, s_selectedEquips);
		m_selectCard = s_selectedPlayerCard;
	}

	private UnityScript.Lang.Array getSelectedEquipsFromPlayerCard(PlayerCard p_playerCard)
	{
		UnityScript.Lang.Array selectedEquips = new UnityScript.Lang.Array();
		if (null != p_playerCard)
		{
			selectedEquips.push(p_playerCard.headCard as GearCard);
			selectedEquips.push(p_playerCard.armsCard as GearCard);
			selectedEquips.push(p_playerCard.shoesCard as GearCard);
		}
		else
		{
			selectedEquips.push(null);
			selectedEquips.push(null);
			selectedEquips.push(null);
		}
		return selectedEquips;
	}

	/// <summary>
	/// Flips only when the selected card's type equals 4 and the button is a CardFlip.
	/// </summary>
	protected virtual void flipCard(UIButton p_button)
	{
		if (null == m_selectCard)
			return;

		if (m_selectCard.type != 4)
			return;
		
		CardFlip cardFlip = p_button as CardFlip;
		if (null != cardFlip)
			cardFlip.flip();

	}

	/// <summary>
	/// The first call adds an AttributePanel as the button's last child; later calls toggle it.
	/// m_flipped records the panel's visibility for each card.
	/// </summary>
	protected virtual void showStatDeck(UIButton p_button)
	{
		if (null == m_selectCard)
			return;

		PlayerCard playerCard = m_selectCard as PlayerCard;
		if (null == playerCard)
		{
			return;
		}
		AttributePanel attributePanel = null;
		attributePanel = (p_button.getChildAt(p_button.numChildren - 1) as AttributePanel);
		if (null == attributePanel && null != playerCard)
		{
			attributePanel = new AttributePanel("UIData/AttributePanel250x350");
			attributePanel.setCard(playerCard as PlayerCard);
			attributePanel.visible = true;
			m_flipped[playerCard] = true;
			p_button.addElement(attributePanel);
			refreshPosition();
		}
		else if (null != playerCard)
		{
			attributePanel.setCard(playerCard as PlayerCard);
			attributePanel.visible = !attributePanel.visible;
			m_flipped[playerCard] = attributePanel.visible;
		}
		else if (attributePanel != null)
		{
			attributePanel.visible = false;
			m_flipped[playerCard] = attributePanel.visible;
		}
	}

	/// <summary>
	/// The static selection is not cleared here, so the next instance picks it up; toCardContorl
	/// and toHome clear it.
	/// </summary>
	public override void dispose()
	{
		base.dispose();
		m_selectCard = null;
		m_cards = null;
		m_card = null;
		m_cardChooseBtn = null;
	}

	/// <summary>
	/// Passing nulls clears the selection that _setupLocal and the button handlers read.
	/// </summary>
	public static void setPlayerCardData(PlayerCard p_playerCard, UnityScript.Lang.Array p_equips)
	{
		s_selectedPlayerCard = p_playerCard;
		s_selectedEquips = p_equips;
	}
}
