/*
 * Builds a confirmation window that shows a main card with up to three equipment cards beside it,
 * then plays a staged animation. First the equipment cards slide onto the main card and hide. Then
 * a flash grows, fades in and fades out. Last, the main card moves to the centre of the screen and
 * flips. At the flip's midpoint an attribute panel that highlights the equipment is toggled.
 * assignData must run before startAnimation, because startAnimation reads m_trainingCards and
 * m_uiCards, which assignEquips fills. Clicking the background disposes the window, and dispose
 * clears and nulls the collections the methods share.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[System.Serializable]
public class EnhanceCardConfirmView : UIWindow {
	AttributePanel m_attribute;
	UIImage m_flash;
	UIButton m_back;
	System.Collections.Hashtable m_cardHash;
	PlayerCard m_card = null;
	UnityScript.Lang.Array m_trainingCards;
	/// <summary>
	/// Holds the UICards made in assignEquips in the same order as m_trainingCards; startAnimation
	/// indexes both lists with the same i.
	/// </summary>
	UnityScript.Lang.Array m_uiCards = new UnityScript.Lang.Array();
	Game m_game;
	UICard m_mainCard;
	bool m_disposed = false;
	public EnhanceCardConfirmView() : base()
	{
		this.parseFile("UIData/EnhanceCardConfirmView");
		this._setupLocal();
		this._addListener();
		this.name = "enhanceCardConfirm";
		// Shifts the window by the fixed horizontal offset scaled by the screen factor;
		// assignEquips adds the same offset to each equipment card's x.
		this.x = this.x + UIElement.s_fixedX/UIElement.s_screenXFactor;
	}


	void _setupLocal()
	{
		this.m_mainCard = getView("mainCard") as UICard;
		// showAttributes runs halfway through the flip started in flip().
		this.m_mainCard.midFlip = showAttributes;

		this.m_back = getView("background") as UIButton;
		this.m_back.addClickCallback(hide);

		this.m_flash = getView("flash") as UIImage;
		this.m_flash.visible = false;

		// One template serves every equipment card, and only "name" changes per card; y is copied
		// from the main card when the window is set up.
		this.m_cardHash = new Hashtable();
		this.m_cardHash["type"] = "card";
		this.m_cardHash["name"] = string.Empty;
		this.m_cardHash["x"] = 0;
		this.m_cardHash["y"] = this.m_mainCard.y;
		this.m_cardHash["width"] = 250;
		this.m_cardHash["height"] = 350;
	}


	void _addListener()
	{
	}

	public virtual void assignData(PlayerCard p_card, UnityScript.Lang.Array p_equips)
	{
		this.assignMainCard(p_card);
		this.assignEquips(p_equips);
	}


	private void assignMainCard(PlayerCard p_card)
	{
		this.m_mainCard.assignCard(p_card);
		this.m_card = p_card;
	}


	private void assignEquips(UnityScript.Lang.Array p_array)
	{
		this.m_trainingCards = p_array;
		float ypos = this.m_mainCard.y;
		// There are three slots: index 0 is level with the main card, 1 is 70 above it and 2 is 70
		// below it, so a fourth equipment card would index past this list.
		List<float> ypositions = new List<float>(new float[]{ ypos, ypos - 70, ypos + 70 });
		int i;
		for(i = 0; i < p_array.length; i++)
		{
			Card card = p_array[i] as Card;
			UICard newCard = new UICard();
			this.m_cardHash["name"] = "trainCard" + i;
			newCard.fromJSON(this.m_cardHash, true);
			newCard.m_stretchXPos = true;
			newCard.x = 625 + UIElement.s_fixedX/UIElement.s_screenXFactor;
			newCard.y = (float) ypositions[i];
			newCard.showMedals = false;
			newCard.assignCard(card);
			this.m_uiCards.push(newCard);
			// The card at index 1 is added with addElementFront and the others with addElement,
			// which gives it a different draw order.
			if (i == 1) this.m_back.addElementFront(newCard);
			else {
				this.m_back.addElement(newCard);
			}
		}
		this.fadeIn();
	}

	public virtual void addButton1Listener(Boo.Lang.ICallable p_function)
	{
		(getView("button1") as UIButton).addClickCallback(p_function);
	}


	public virtual void addButton2Listener(Boo.Lang.ICallable p_function)
	{
		(getView("button2") as UIButton).addClickCallback(p_function);
	}


	public virtual void startAnimation()
	{
		float nextDelay = 1.0f;
		float calcTime = 0.2f;
		float timeSpan = 0.35f;
		List<string> target_array = new List<string>(new string[]{ "button1", "button2", "mainText" });
		int i;
		// Hides the buttons and text while the animation plays; nothing in this class makes them
		// visible again.
		for (i = 0; i < target_array.Count; i++) {
			var t_target = getView(target_array[(int)i]) as UIContainer;
			t_target.visible = false;
		}
		for(i = 0; i < this.m_trainingCards.length; i++)
		{
			UICard m_uiCard = m_uiCards[i] as UICard;
			var t_uiContainer = m_uiCard as UIContainer;
			float time = timeSpan;
			// Starts are staggered: card i starts at 1.0 + 0.2*i seconds, so card 2 starts at 1.4s
			// and, running 0.35s, arrives at 1.75s.
			float delay = (float) nextDelay + calcTime * i;
			t_uiContainer.tweenTo(time, delay,
				new Boo.Lang.Hash[] {
						new Boo.Lang.Hash { { "target", TargetVar.X }, { "value", this.m_mainCard.x } },
						new Boo.Lang.Hash { { "target", TargetVar.Y }, { "value", this.m_mainCard.y } }
				},
				finishTween, 2
				);
		}
		// After the loop i equals the card count, so with three cards the flash is timed for 1.0 +
		// 0.6 = 1.6s, before the last card has arrived.
		this.tweenTo(0.01f, (float) nextDelay + calcTime * i, new object[] {}, startFlash, 0);
	}


	void finishTween(UIContainer p_container)
	{
		// Hides each equipment card once it reaches the main card, so the main card appears to
		// absorb it.
		p_container.visible = false;
	}


	void startFlash()
	{
		this.m_flash.alpha = 0;
		this.m_flash.visible = true;
		this.m_flash.scale = 0.01f;
		// The flash grows from 0.01 to full scale and opacity in 0.085s.
		m_flash.tweenTo(0.085f, 0, new Boo.Lang.Hash[] {
						new Boo.Lang.Hash { { "target", TargetVar.scale }, { "value", 1.0f } },
						new Boo.Lang.Hash { { "target", TargetVar.alpha }, { "value", 1.0f } }
				}, finishFlashIn, 2
				);
	}


	void finishFlashIn()
	{
		// Holds the flash 0.4s, fades it out over 0.75s, then calls delayFlip.
		m_flash.tweenTo(0.75f, 0.4f, new Boo.Lang.Hash[]{
						new Boo.Lang.Hash { { "target", TargetVar.alpha }, { "value", 0f } }
			}, delayFlip, 2);
	}


	void delayFlip()
	{
		this.m_mainCard.tweenTo(0.5f, 0,
	        new Boo.Lang.Hash[] {
						new Boo.Lang.Hash { { "target", TargetVar.X }, { "value", (960 - this.m_mainCard.width) * 0.5f } },
						new Boo.Lang.Hash { { "target", TargetVar.Y }, { "value", (640 - this.m_mainCard.height) * 0.5f } }
			}, null, 2);
		// An empty tween on the flash serves as a 0.8s timer before the flip.
		this.m_flash.tweenTo(0, 0.8f, new object[]{}, flip, 2);
	}
	

	void flip()
	{
		(m_mainCard as CardFlip).flip();
	}


	void showAttributes()
	{
		// Creates the panel on the first midpoint call and attaches it to the main card so that it
		// moves with the card.
		if (RuntimeServices.EqualityOperator(null, m_attribute))
		{
			m_attribute = new AttributePanel("UIData/AttributePanel250x350");
			m_attribute.visible = false;
			m_mainCard.addElement(m_attribute);
			this.refreshPosition();
		}
		
		if (m_card.type == 4) { // card category == PLAYER
			// Toggles visibility on each call, so a flip back hides the panel again.
			m_attribute.visible = !(m_attribute.visible);
			m_attribute.setCard((PlayerCard) m_card);
			for (int i = 0; i < m_trainingCards.length; i++) {
				var equip = m_trainingCards[i] as GearCard;
				// Entries that are not GearCard arrive here as null because of the as cast.
				m_attribute.highlightCard(equip);
			}
		}
	}


	public virtual void hide(UIButton p_button)
	{
		this.dispose();
	}


	public virtual void setMainText(String p_string)
	{
		(getView("mainText") as UILabel).text = p_string;
	}


	public virtual void setCost(int p_value)
	{
		(getView("coinCost") as UILabel).text = string.Empty + p_value;
	}


	public override void dispose(bool p_deep)
	{
		// Disposes the base first, then clears and releases the shared collections; m_disposed
		// lets callers check the state through disposed.
		base.dispose(p_deep);
		m_disposed = true;
		m_attribute = null;
		m_flash = null;
		if (!RuntimeServices.EqualityOperator(null, m_cardHash))
		{
			m_cardHash.Clear();
		}
		m_cardHash = null;
		if (!RuntimeServices.EqualityOperator(null, this.m_uiCards))
		{
			m_uiCards.Clear();
		}
		m_uiCards = null;
		m_card = null;
		if (!RuntimeServices.EqualityOperator(null, this.m_trainingCards))
		{
			m_trainingCards.Clear();
		}
		m_trainingCards = null;
		m_mainCard = null;
	}


	public virtual bool disposed
	{
		get
		{
			return m_disposed;
		}
	}
}
