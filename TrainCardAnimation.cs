/*
 * A window that plays a card training sequence. assignMainCard shows the old card.
 * assignTrainingCards then places the consumed cards on the right and starts the animation if a
 * new card was assigned, so the two calls must happen in that order. The sequence then runs
 * through tween callbacks: the cards slide onto the main card and hide, a flash pops in and fades,
 * the main card moves to the centre and flips, and at mid-flip the attribute panel shows meters
 * tweened from the old values to the new ones. Clicking the background disposes the window, which
 * fires the optional callback.
 */
using System;
using System.Collections;
using Boo.Lang;
[Serializable]
public class TrainCardAnimation : UIWindow
{
	
private bool m_disposed;

private AttributePanel m_attribute;

private UIImage m_flash;

private UIButton m_back;

private Hashtable m_cardHash;

private PlayerCard m_card;

private PlayerCard m_oldCard;

private Boo.Lang.ICallable m_callback;

private UnityScript.Lang.Array m_trainingCards;

private UnityScript.Lang.Array m_uiCards;

private Game m_game;

private UICard m_mainCard;

public TrainCardAnimation(Game p_game)
{
m_uiCards = new UnityScript.Lang.Array();
m_game = p_game;
parseFile("UIData/TrainCardAnimation");
_setupLocal();
}

private  void _setupLocal()
{
m_mainCard = getView("mainCard") as UICard;
m_mainCard.midFlip = new UICallable(new System.Action(showAttributes));
m_back = getView("background") as UIButton;
m_back.addClickCallback(new UICallable(new System.Action<UIButton>(hide)));
m_flash = getView("flash") as UIImage;
m_flash.visible = false;
// A shared template reused for every training card. Only the name changes per card, so each card
// is built at 250x350 with the main card's y.
m_cardHash = new Hashtable();
m_cardHash["type"] = "card";
m_cardHash["name"] = string.Empty;
m_cardHash["x"] = 0;
m_cardHash["y"] = m_mainCard.y;
m_cardHash["width"] = 250;
m_cardHash["height"] = 350;
}

public virtual  void assignMainCard(PlayerCard p_card, PlayerCard p_oldCard)
{
m_mainCard.assignCard(p_oldCard);
m_oldCard = p_oldCard;
m_card = p_card;
}

public virtual  void assignTrainingCards(UnityScript.Lang.Array p_array)
{
m_trainingCards = p_array;
float baseY = m_mainCard.y;
// Five y slots fanned out from the main card: the centre, then 50 and 100 above and below,
// alternating. p_array is read against these slots, so it must hold at most five cards.
UnityScript.Lang.Array yArray = (new float[] {	baseY,	baseY - 50f,	baseY + 50f,	baseY - 100f,	baseY + 100f});
for (System.Int32 i = 0; i < p_array.length; i++)
{
Card card = p_array[i] as Card;
UICard uiCard = new UICard();
m_cardHash["name"] = "trainCard" + i;
uiCard.fromJSON(m_cardHash, true);
uiCard.m_stretchXPos = true;
uiCard.x = 550;
uiCard.y = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(yArray[i]);
uiCard.showMedals = false;
uiCard.assignCard(card);
m_uiCards.push(uiCard);
// The two upper slots (indices 1 and 3) are inserted with addElementFront and the rest are
// appended, which places them differently in the background's child order.
if (i == 1 || i == 3)
{
m_back.addElementFront(uiCard);
}
else
{
m_back.addElement(uiCard);
}
}
fadeIn();
// Without a new card, only the fade-in runs and the training cards stay where they are.
if (null != m_card)
{
startAnimation();
}
}

private  void startAnimation()
{
float baseTime = 1.0f;
float delta = 0.2f;
float animationTime = 0.35f;
System.Int32 i = 0;
for (; i < m_trainingCards.length; i++)
{
UICard card = m_uiCards[i] as UICard;
// Card i starts sliding after 1 + 0.2·i seconds and takes 0.35 s. For example, three cards start
// at 1.0, 1.2 and 1.4 s. Each card hides itself on arrival through finishTween.
card.tweenTo(animationTime, baseTime + delta * i, new[] {new Hash {
{"target", TargetVar.X},
{"value", m_mainCard.x}
},new Hash {
{"target", TargetVar.Y},
{"value", m_mainCard.y}
}}, new UICallable(new System.Action<UIContainer>(finishTween)), 2);
}
tweenTo(0.01f, baseTime + delta * i, new object[] {	}, new UICallable(new System.Action(startFlash)), 0);
}

private  void finishTween(UIContainer p_container)
{
p_container.visible = false;
}

private  void startFlash()
{
m_flash.alpha = 0;
m_flash.visible = true;
m_flash.scale = 0.01f;
// The flash grows from 1% to full size and full opacity in 0.085 s, then finishFlashIn takes over.
m_flash.tweenTo(0.085f, 0, new[] {new Hash {
{"target", TargetVar.scale},
{"value", 1.0f}
},new Hash {
{"target", TargetVar.alpha},
{"value", 1.0f}
}}, new UICallable(new System.Action(finishFlashIn)), 2);
}

private  void finishFlashIn()
{
// The flash stays fully visible for 0.4 s, fades over 0.75 s, then calls delayFlip.
m_flash.tweenTo(0.75f, 0.4f, new[] {new Hash {
{"target", TargetVar.alpha},
{"value", 0.0f}
}}, new UICallable(new System.Action(delayFlip)), 2);
}

private  void delayFlip()
{
// Centres the main card on a 960x640 layout over 0.5 s.
m_mainCard.tweenTo(500 * 0.001f, 0, new[] {new Hash {
{"target", TargetVar.X},
{"value", (960 - m_mainCard.width) * 0.5f}
},new Hash {
{"target", TargetVar.Y},
{"value", (640 - m_mainCard.height) * 0.5f}
}}, null, 2);
// A zero-length tween used as a timer. The flip fires after 0.8 s, once the 0.5 s move has
// finished.
m_flash.tweenTo(0, 800 * 0.001f, new object[] {	}, new UICallable(new System.Action(flip)), 2);
}

private  void flip()
{
(m_mainCard as CardFlip).flip();
}

private  void showAttributes()
{
// Created on the first mid-flip and added to the main card as a child.
if (null == m_attribute)
{
m_attribute = new AttributePanel("UIData/AttributePanel250x350");
m_attribute.visible = false;
m_mainCard.addElement(m_attribute);
refreshPosition();
}
// Only card type 4 toggles the panel and tweens its meters from the old card to the new one at the
// old card's level. For other types, the panel stays hidden.
if (m_card.type == 4)
{
m_attribute.visible = !m_attribute.visible;
m_attribute.setCard(m_oldCard as PlayerCard);
m_attribute.tweenMeter(m_oldCard, m_card, m_oldCard.level);
}
}

private  void hide(UIButton p_button)
{
dispose();
}

public override void dispose(bool p_deep)
{
base.dispose(p_deep);
// The callback runs after the base dispose with no arguments, and the disposed property reports
// this afterwards.
if (null != m_callback)
{
m_callback.Call(new object[0]);
}
m_disposed = true;
}

public virtual  object callback
{
set
{
// Values that are not already ICallable are converted through Boo's runtime coercion before being
// stored.
object coerced = value;
if (!(value is Boo.Lang.ICallable))
{
coerced = Boo.Lang.Runtime.RuntimeServices.Coerce(coerced, typeof(Boo.Lang.ICallable));
}
m_callback = (Boo.Lang.ICallable)coerced;
}
}

public virtual  bool disposed {	get 	{ return m_disposed; } }
}
