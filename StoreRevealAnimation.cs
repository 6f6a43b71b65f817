/*
 * Plays the store purchase reveal: a spinner and burst shine behind a card back, then each bought
 * card and each extra reward flies out of the card back and is tweened into a bottom row. Control
 * runs as a callback loop: startAnimation records what to show, startShineSequence times
 * showNextReward, which spawns one item and times sortBottom, which re-lays the row and calls
 * startShineSequence again. Each non-card reward clears its flag when shown, so once cards and
 * flags run out sortFinalRows spreads all items into rows of five. Clicking the darkener or a card
 * disposes the overlay.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using MiniJSON;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class StoreRevealAnimation : UIContainer
{
	/// <summary>
	/// Called at the start of dispose; it is an empty action until addDisposeFunction replaces it.
	/// </summary>
	private ICallable m_disposeFunc;

	/// <summary>
	/// Six-cell table whose cells are the particles placed and tweened by drawParticles.
	/// </summary>
	private UIPageTable m_particleTable;

	private UIContainer m_cardLayer;

	/// <summary>
	/// Layout template read in fromJSON and applied to each new UICard in showNextCard.
	/// </summary>
	private Hashtable m_cardHash;

	/// <summary>
	/// Layout template for non-card reward tiles; child 0 is the icon and child 1 the count label.
	/// </summary>
	private Hashtable m_otherHash;

	/// <summary>
	/// Rotate containers for every item revealed so far, in reveal order; sortBottom and
	/// sortFinalRows position them by index.
	/// </summary>
	private UnityScript.Lang.Array m_bottomCards;

	private UIImage m_cardBack;

	private UISpinner m_spinner;

	private UISprite m_sprite;

	/// <summary>
	/// Cards still to reveal; showNextCard removes them from the front.
	/// </summary>
	private UnityScript.Lang.Array m_array;

	private UICard m_uiCard;

	private Game m_game;

	/// <summary>
	/// Tuning values decoded from the timing JSON; each is read as a string and parsed to a float
	/// every time it is used.
	/// </summary>
	private Hashtable m_timingData;

	private bool m_hasBoosts;

	private int m_boostNum;

	private bool m_hasClocks;

	private bool m_hasRenaming;

	private int m_clockNum;

	private int m_renaming;

	/// <summary>
	/// Held as object and tested with RuntimeServices.ToBool; startAnimation and showNextReward
	/// assign it bools.
	/// </summary>
	private object m_hasEnergyUnlock;

	private int m_energyNum;

	private bool m_disposed;

	public StoreRevealAnimation(Game p_game) : base(true)
	{
		// Starting with an empty action lets dispose call the callback without a null check.
		this.m_disposeFunc = new ActionCallable(() => {
		});
		this.m_game = p_game;
		this.parseFile("UIData/StoreRevealAnimation");
		this._setupLocal();
	}

	private void _setupLocal()
	{
		// Shifts the container right by the fixed horizontal offset divided by the screen factor.
		this.x = this.x + UIElement.s_fixedX / UIElement.s_screenXFactor;
		// The timing values come from a JSON text asset in Resources, and the decoded value is
		// coerced to a Hashtable when it is not one already.
		object decodedTiming = MiniJSON.MiniJSON.jsonDecode((UnityEngine.Resources.Load("MockData/storeAnimateTiming") as TextAsset).text);
		object coercedTiming = (!(decodedTiming is Hashtable) ? RuntimeServices.Coerce(decodedTiming, typeof(Hashtable)) : decodedTiming);
		Hashtable timingData = (Hashtable)coercedTiming;
		this.m_timingData = timingData;
		UIButton item = this.getView("darkener") as UIButton;
		// Clicking the darkened backdrop closes the whole reveal.
		item.addClickCallback(new ActionCallable(this.dispose));
		this.m_cardBack = this.getView("cardBack") as UIImage;
		this.m_cardLayer = this.getView("cardLayer") as UIContainer;
		this.m_particleTable = this.getView("particles") as UIPageTable;
		// Six entries give six particle cells. drawParticles uses only the index, so the values
		// are never read.
		this.m_particleTable.data = new int[] { 1, 1, 1, 1, 1, 1 };
		this.m_particleTable.callback = new PageCellCallable(this.drawParticles);
		this.m_bottomCards = new UnityScript.Lang.Array();
		this.m_spinner = this.getView("spinner") as UISpinner;
		// The explosion sprite starts stopped, hidden and non-looping; playSprite shows it and
		// plays it once the burst has grown.
		UISprite view = this.getView("explosion") as UISprite;
		view.stop();
		view.loop = false;
		view.visible = false;
		this.m_sprite = view;
		// Doubles in the deck are collected here, before showNextCard asks hasDoubles about each
		// revealed card.
		this.m_game.user.deck.collectDoubles(true);
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		base.fromJSON(p_obj, p_isChild);
		// Keeps the cardHash and otherHash sub-objects as templates. A missing key or a value that
		// is not a Hashtable leaves the field null.
		this.m_cardHash = p_obj["cardHash"] as Hashtable;
		this.m_otherHash = p_obj["otherHash"] as Hashtable;
	}

	/// <summary>
	/// Gains are the new totals minus the user's current totals, and a positive gain sets the count
	/// shown on the reward label: p_boosts 7 with user.boosts 5 gives +2. The shown flags are then
	/// set from the p_has* arguments, replacing those set by the gains. m_hasRenaming is left as it
	/// was, and a count with no gain keeps its earlier value.
	/// </summary>
	public virtual void startAnimation(UnityScript.Lang.Array p_array, int p_boosts, int p_clocks, int p_energyUnlock, bool p_hasBoosts, bool p_hasClocks, bool p_hasEnergyUnlock)
	{
		this.m_array = p_array;
		int boostsGained = p_boosts - this.m_game.user.boosts;
		if (boostsGained > 0)
		{
			this.m_hasBoosts = true;
			this.m_boostNum = boostsGained;
		}
		int clocksGained = p_clocks - this.m_game.user.clockResets;
		if (clocksGained > 0)
		{
			this.m_hasClocks = true;
			this.m_clockNum = clocksGained;
		}
		this.m_energyNum = p_energyUnlock;
		this.m_hasBoosts = p_hasBoosts;
		this.m_hasClocks = p_hasClocks;
		this.m_hasEnergyUnlock = p_hasEnergyUnlock;
		this.startShineSequence();
	}

	/// <summary>
	/// Like the clocks overload, but it touches neither the clock nor the renaming fields.
	/// </summary>
	public virtual void startAnimation(UnityScript.Lang.Array p_array, int p_boosts, int p_energyUnlock, bool p_hasBoosts, bool p_hasEnergyUnlock)
	{
		this.m_array = p_array;
		int boostsGained = p_boosts - this.m_game.user.boosts;
		if (boostsGained > 0)
		{
			this.m_hasBoosts = true;
			this.m_boostNum = boostsGained;
		}
		this.m_energyNum = p_energyUnlock;
		this.m_hasBoosts = p_hasBoosts;
		this.m_hasEnergyUnlock = p_hasEnergyUnlock;
		this.startShineSequence();
	}

	/// <summary>
	/// Here the renaming flag comes only from the renaming gain and is cleared when that gain is
	/// zero or less. The boost and clock flags are again replaced by the p_has* arguments.
	/// </summary>
	public virtual void startAnimation(UnityScript.Lang.Array p_array, int p_renamings, int p_boosts, int p_clocks, int p_energyUnlock, bool p_hasBoosts, bool p_hasClocks, bool p_hasEnergyUnlock)
	{
		this.m_array = p_array;
		int renamingsGained = p_renamings - this.m_game.user.renaming;
		if (renamingsGained <= 0)
		{
			this.m_hasRenaming = false;
		}
		else
		{
			this.m_hasRenaming = true;
			this.m_renaming = renamingsGained;
		}
		int boostsGained = p_boosts - this.m_game.user.boosts;
		if (boostsGained > 0)
		{
			this.m_hasBoosts = true;
			this.m_boostNum = boostsGained;
		}
		int clocksGained = p_clocks - this.m_game.user.clockResets;
		if (clocksGained > 0)
		{
			this.m_hasClocks = true;
			this.m_clockNum = clocksGained;
		}
		this.m_energyNum = p_energyUnlock;
		this.m_hasBoosts = p_hasBoosts;
		this.m_hasClocks = p_hasClocks;
		this.m_hasEnergyUnlock = p_hasEnergyUnlock;
		this.startShineSequence();
	}

	private void startShineSequence()
	{
		// With no rewards flagged and no cards left, the card back is hidden and showNextReward
		// runs at once. It then reaches sortFinalRows, which either returns on an empty row or
		// lays out the final rows, and this is how the reveal loop ends.
		if (!this.m_hasRenaming && !this.m_hasBoosts && !this.m_hasClocks && !RuntimeServices.ToBool(this.m_hasEnergyUnlock) && (object.ReferenceEquals(null, this.m_array) || this.m_array.length == 0))
		{
			this.m_cardBack.visible = false;
			this.showNextReward();
		}
		else
		{
			// Otherwise the particles are redrawn and the shine started. The next reward appears
			// after 85% of the spinner's rise time, so a delay of 0.2 and an animate time of 0.8
			// give a wait of 0.85.
			this.m_particleTable.draw();
			float riseTime = this.startShine();
			base.tweenTo(0.01f, riseTime * 0.85f, new UnityScript.Lang.Array(), new ActionCallable(this.showNextReward), 0);
		}
	}

	private void showNextReward()
	{
		// All cards are revealed before any other reward.
		if (!object.ReferenceEquals(null, this.m_array) && this.m_array.length > 0)
		{
			this.showNextCard();
		}
		else
		{
			if (!this.m_hasRenaming && !this.m_hasBoosts && !this.m_hasClocks && !RuntimeServices.ToBool(this.m_hasEnergyUnlock))
			{
				this.m_cardBack.visible = false;
			}
			// After the cards the order is energy, boosts, clocks, then renamings. Each flag is
			// cleared before its reward is shown, so the next pass moves on to the next reward,
			// and when all are clear the final rows are arranged.
			if (RuntimeServices.ToBool(this.m_hasEnergyUnlock))
			{
				this.m_hasEnergyUnlock = false;
				this.showEnergy();
			}
			else if (this.m_hasBoosts)
			{
				this.m_hasBoosts = false;
				this.showBoosts();
			}
			else if (this.m_hasClocks)
			{
				this.m_hasClocks = false;
				this.showClocks();
			}
			else if (!this.m_hasRenaming)
			{
				this.sortFinalRows();
			}
			else
			{
				this.m_hasRenaming = false;
				this.showRenamings();
			}
		}
	}

	private void playSprite()
	{
		// Called by the timer queued in startShine once the burst reaches its end scale.
		this.m_sprite.visible = true;
		this.m_sprite.play();
		this.m_sprite.loop = false;
	}

	private void showBoosts()
	{
		// Builds a reward tile from the other template inside a rotate container placed over the
		// card back. It adds the tile to the bottom row and the front of the card layer, sets the
		// icon and the "+count" label, then hands off to sortBottom after a 0.75 timer.
		UIRotateContainer uIRotateContainer = new UIRotateContainer();
		UIImage uIImage = new UIImage();
		uIImage.fromJSON(this.m_otherHash, true);
		uIRotateContainer.addElement(uIImage);
		uIRotateContainer.x = this.m_cardBack.x;
		uIRotateContainer.y = this.m_cardBack.y;
		uIRotateContainer.width = this.m_cardBack.width;
		uIRotateContainer.height = this.m_cardBack.height;
		this.m_bottomCards.push(uIRotateContainer);
		this.m_cardLayer.addElementFront(uIRotateContainer);
		UIImage child = uIImage.getChildAt(0) as UIImage;
		child.image = "Store/Store_Icon_Boost_Medium";
		UILabel label = uIImage.getChildAt(1) as UILabel;
		label.text = RuntimeServices.op_Addition("+", this.m_boostNum);
		ICallable r = new ActionCallable(this.sortBottom);
		base.tweenTo(0.75f, (float)0, new UnityScript.Lang.Array(), r, 0);
	}

	private void showClocks()
	{
		// Same tile as showBoosts, with the clock icon and the clock count.
		UIRotateContainer uIRotateContainer = new UIRotateContainer();
		UIImage uIImage = new UIImage();
		uIImage.fromJSON(this.m_otherHash, true);
		uIRotateContainer.addElement(uIImage);
		uIRotateContainer.x = this.m_cardBack.x;
		uIRotateContainer.y = this.m_cardBack.y;
		uIRotateContainer.width = this.m_cardBack.width;
		uIRotateContainer.height = this.m_cardBack.height;
		this.m_bottomCards.push(uIRotateContainer);
		this.m_cardLayer.addElementFront(uIRotateContainer);
		UIImage uIImage1 = uIImage.getChildAt(0) as UIImage;
		uIImage1.image = "Store/Store_Icon_ClockReset_Small";
		UILabel label = uIImage.getChildAt(1) as UILabel;
		label.text = RuntimeServices.op_Addition("+", this.m_clockNum);
		ICallable r = new ActionCallable(this.sortBottom);
		base.tweenTo(0.75f, (float)0, new UnityScript.Lang.Array(), r, 0);
	}

	private void showRenamings()
	{
		// Same tile as showBoosts, with the renaming card image and the renaming count.
		UIRotateContainer uIRotateContainer = new UIRotateContainer();
		UIImage uIImage = new UIImage();
		Debug.Log(this.m_otherHash);
		uIImage.fromJSON(this.m_otherHash, true);
		uIRotateContainer.addElement(uIImage);
		uIRotateContainer.x = this.m_cardBack.x;
		uIRotateContainer.y = this.m_cardBack.y;
		uIRotateContainer.width = this.m_cardBack.width;
		uIRotateContainer.height = this.m_cardBack.height;
		this.m_bottomCards.push(uIRotateContainer);
		this.m_cardLayer.addElementFront(uIRotateContainer);
		UIImage uIImage1 = uIImage.getChildAt(0) as UIImage;
		uIImage1.image = "Popup/PopUps_Confirm_RenamingCard";
		UILabel label = uIImage.getChildAt(1) as UILabel;
		label.text = RuntimeServices.op_Addition("+", this.m_renaming);
		ICallable r = new ActionCallable(this.sortBottom);
		base.tweenTo(0.75f, (float)0, new UnityScript.Lang.Array(), r, 0);
	}

	private void showEnergy()
	{
		// Same tile as showBoosts, with the energy icon and the energy count.
		UIRotateContainer uIRotateContainer = new UIRotateContainer();
		UIImage uIImage = new UIImage();
		uIImage.fromJSON(this.m_otherHash, true);
		uIRotateContainer.addElement(uIImage);
		uIRotateContainer.x = this.m_cardBack.x;
		uIRotateContainer.y = this.m_cardBack.y;
		uIRotateContainer.width = this.m_cardBack.width;
		uIRotateContainer.height = this.m_cardBack.height;
		this.m_bottomCards.push(uIRotateContainer);
		this.m_cardLayer.addElementFront(uIRotateContainer);
		UIImage uIImage1 = uIImage.getChildAt(0) as UIImage;
		uIImage1.image = "Store/Store_Icon_AddEnergy";
		UILabel label = uIImage.getChildAt(1) as UILabel;
		label.text = RuntimeServices.op_Addition("+", this.m_energyNum);
		ICallable r = new ActionCallable(this.sortBottom);
		base.tweenTo(0.75f, (float)0, new UnityScript.Lang.Array(), r, 0);
	}

	private void showNextCard()
	{
		// Takes the first remaining card, and an entry that is not a Card becomes null.
		object nextItem = this.m_array.Shift();
		Card card = nextItem as Card;
		// Whether the card counts as a double is passed to assignCard for display.
		bool isDouble = this.m_game.user.deck.hasDoubles(card, true);
		UIRotateContainer uIRotateContainer = new UIRotateContainer();
		// m_uiCard always refers to the card revealed most recently.
		this.m_uiCard = new UICard();
		this.m_bottomCards.push(uIRotateContainer);
		this.m_cardLayer.addElementFront(uIRotateContainer);
		this.m_uiCard.fromJSON(this.m_cardHash, true);
		uIRotateContainer.addElement(this.m_uiCard);
		uIRotateContainer.x = this.m_cardBack.x;
		uIRotateContainer.y = this.m_cardBack.y;
		uIRotateContainer.width = this.m_cardBack.width;
		uIRotateContainer.height = this.m_cardBack.height;
		this.m_uiCard.showMedals = false;
		this.m_uiCard.assignCard(card, isDouble);
		// Clicking a revealed card also closes the reveal.
		this.m_uiCard.addClickCallback(new ActionCallable(this.dispose));
		ICallable r = new ActionCallable(this.sortBottom);
		base.tweenTo(0.75f, (float)0, new UnityScript.Lang.Array(), r, 0);
	}

	private void sortBottom()
	{
		// Returns when nothing has been revealed yet.
		if (object.ReferenceEquals(null, this.m_bottomCards) || this.m_bottomCards.length == 0)
		{
			return;
		}
		// Hides the card back once no cards remain and none of the boost, renaming or clock flags
		// is set; the energy flag plays no part in this check.
		if (object.ReferenceEquals(null, this.m_array) || this.m_array.length == 0)
		{
			if (!this.m_hasBoosts && !this.m_hasRenaming && !this.m_hasClocks)
			{
				this.m_cardBack.visible = false;
			}
		}
		int length = this.m_bottomCards.length;
		float bottomScale = 0.35f;
		// Items are spread evenly across the width with a gap at each end: spacing is
		// width/(count+1), and item i is centred at spacing*(i+1). For example, 3 items on a width
		// of 960 give a spacing of 240 and centres at 240, 480 and 720.
		float spacing = this.simulatedWidth * 1f / ((float)(length + 1) * 1f);
		for (int i = 0; i < this.m_bottomCards.length; i++)
		{
			object item = this.m_bottomCards[i];
			UIRotateContainer rot = item as UIRotateContainer;
			float width = spacing * (float)(i + 1) - rot.width * 0.5f;
			// Every item goes to scale 0.35, with its y at screen height minus 0.7 of its height.
			float simulatedScreenHeight = UIElement.simulatedScreenHeight - rot.height * ((1f - bottomScale) + 0.05f);
			UIRotateContainer uIRotateContainer = rot;
			Hashtable[] tweens = new Hashtable[] { new Hashtable()
			{
				{ "target", TargetVar.X },
				{ "value", width }
			}, null, null };
			tweens[1] = new Hashtable()
			{
				{ "target", TargetVar.Y },
				{ "value", simulatedScreenHeight }
			};
			tweens[2] = new Hashtable()
			{
				{ "target", TargetVar.scale },
				{ "value", bottomScale }
			};
			uIRotateContainer.tweenTo(0.75f, (float)0, new UnityScript.Lang.Array(tweens), null, 2);
		}
		// Restarting the shine keeps the reveal loop going.
		this.startShineSequence();
	}

	private void sortFinalRows()
	{
		if (object.ReferenceEquals(null, this.m_bottomCards) || this.m_bottomCards.length == 0)
		{
			return;
		}
		// The row divisor is one more than the number of filled rows, which leaves equal bands
		// above and below. For example, 7 items give 7/5+1=2 plus 1 for the remainder, so 3, while
		// 5 items give 2.
		int rowSize = 5;
		int length = this.m_bottomCards.length / rowSize + 1;
		if (this.m_bottomCards.length % rowSize > 0)
		{
			length++;
		}
		for (int i = 0; i < this.m_bottomCards.length; i++)
		{
			object item = this.m_bottomCards[i];
			UIRotateContainer rot = item as UIRotateContainer;
			int row = i / rowSize + 1;
			// Each row is spaced by its own item count, so with 7 items row 2 holds min(5, 7-5)=2.
			int itemsInRow = Mathf.Min(rowSize, this.m_bottomCards.length - (row - 1) * rowSize);
			// The scale fits a card to its row band. A screen height of 600 with divisor 3 gives a
			// 200-high band, and 200/1.45 is about 138, which is then divided by the card back's
			// height.
			float rowScale = UIElement.simulatedScreenHeight * 1f / ((float)length * 1.45f) / this.m_cardBack.height;
			float spacing = this.simulatedWidth * 1f / ((float)(itemsInRow + 1) * 1f);
			float simulatedScreenHeight = UIElement.simulatedScreenHeight * 1f / ((float)length * 1f);
			float targetX = spacing * (float)(i % rowSize + 1) - rot.width * 0.5f;
			// Row r is centred vertically at r times the band height, e.g. 200 and 400 for two
			// filled rows on a 600-high screen.
			float targetY = simulatedScreenHeight * (float)row - rot.height * 0.5f;
			UIRotateContainer uIRotateContainer = rot;
			Hashtable[] tweens = new Hashtable[] { new Hashtable()
			{
				{ "target", TargetVar.X },
				{ "value", targetX }
			}, null, null };
			tweens[1] = new Hashtable()
			{
				{ "target", TargetVar.Y },
				{ "value", targetY }
			};
			tweens[2] = new Hashtable()
			{
				{ "target", TargetVar.scale },
				{ "value", rowScale }
			};
			uIRotateContainer.tweenTo(0.75f, (float)0, new UnityScript.Lang.Array(tweens), null, 2);
		}
	}

	private float startShine()
	{
		// The spinner and the burst each run two phases. They grow to their end scale and alpha
		// after their start delay, then shrink to scale 0.05 and alpha 0.01 from the moment growth
		// ends. A missing timing key gives null, and calling ToString on it throws.
		float spinnerStartScale = UnityBuiltins.parseFloat(this.m_timingData["spinnerStartScale"].ToString());
		float spinnerStartAlpha = UnityBuiltins.parseFloat(this.m_timingData["spinnerStartAlpha"].ToString());
		float spinnerStartDelay = UnityBuiltins.parseFloat(this.m_timingData["spinnerStartDelay"].ToString());
		float spinnerEndScale = UnityBuiltins.parseFloat(this.m_timingData["spinnerEndScale"].ToString());
		float spinnerEndAlpha = UnityBuiltins.parseFloat(this.m_timingData["spinnerEndAlpha"].ToString());
		float spinnerAnimateTime = UnityBuiltins.parseFloat(this.m_timingData["spinnerAnimateTime"].ToString());
		float spinnerDownTime = UnityBuiltins.parseFloat(this.m_timingData["spinnerDownTime"].ToString());
		float burstStartAlpha = UnityBuiltins.parseFloat(this.m_timingData["burstStartAlpha"].ToString());
		float burstStartScale = UnityBuiltins.parseFloat(this.m_timingData["burstStartScale"].ToString());
		float burstStartDelay = UnityBuiltins.parseFloat(this.m_timingData["burstStartDelay"].ToString());
		float burstEndAlpha = UnityBuiltins.parseFloat(this.m_timingData["burstEndAlpha"].ToString());
		float burstEndScale = UnityBuiltins.parseFloat(this.m_timingData["burstEndScale"].ToString());
		float burstAnimateTime = UnityBuiltins.parseFloat(this.m_timingData["burstAnimateTime"].ToString());
		float burstDownTime = UnityBuiltins.parseFloat(this.m_timingData["burstDownTime"].ToString());
		UISpinner uISpinner = this.m_spinner;
		// Clearing pending tweens first keeps tweens from an earlier pass from stacking on this
		// one.
		uISpinner.wipeTweens();
		uISpinner.scale = spinnerStartScale;
		uISpinner.alpha = spinnerStartAlpha;
		UISpinner uISpinner1 = uISpinner;
		float spinnerGrowDuration = spinnerAnimateTime;
		float spinnerGrowDelay = spinnerStartDelay;
		Hashtable[] spinnerGrowTweens = new Hashtable[] { new Hashtable()
		{
			{ "target", TargetVar.scale },
			{ "value", spinnerEndScale }
		}, null };
		spinnerGrowTweens[1] = new Hashtable()
		{
			{ "target", TargetVar.alpha },
			{ "value", spinnerEndAlpha }
		};
		uISpinner1.tweenTo(spinnerGrowDuration, spinnerGrowDelay, new UnityScript.Lang.Array(spinnerGrowTweens), null, 0);
		// The end values are assigned between the two tweenTo calls and the start values after the
		// second, so the spinner holds its start values when the method returns.
		uISpinner.scale = spinnerEndScale;
		uISpinner.alpha = spinnerEndAlpha;
		UISpinner uISpinner2 = uISpinner;
		float spinnerShrinkDuration = spinnerDownTime;
		float spinnerShrinkDelay = spinnerStartDelay + spinnerAnimateTime;
		Hashtable[] spinnerShrinkTweens = new Hashtable[] { new Hashtable()
		{
			{ "target", TargetVar.scale },
			{ "value", 0.05f }
		}, null };
		spinnerShrinkTweens[1] = new Hashtable()
		{
			{ "target", TargetVar.alpha },
			{ "value", 0.01f }
		};
		uISpinner2.tweenTo(spinnerShrinkDuration, spinnerShrinkDelay, new UnityScript.Lang.Array(spinnerShrinkTweens), null, 2);
		uISpinner.scale = spinnerStartScale;
		uISpinner.alpha = spinnerStartAlpha;
		UIRotateContainer itemInstance = this.getView("burstRotator") as UIRotateContainer;
		// The burst follows the same grow-then-shrink pattern as the spinner, driven by the burst
		// keys.
		itemInstance.wipeTweens();
		itemInstance.alpha = burstStartAlpha;
		itemInstance.scale = burstStartScale;
		UIRotateContainer uIRotateContainer = itemInstance;
		float burstGrowDuration = burstAnimateTime;
		float burstGrowDelay = burstStartDelay;
		Hashtable[] burstGrowTweens = new Hashtable[] { new Hashtable()
		{
			{ "target", TargetVar.scale },
			{ "value", burstEndScale }
		}, null };
		burstGrowTweens[1] = new Hashtable()
		{
			{ "target", TargetVar.alpha },
			{ "value", burstEndAlpha }
		};
		uIRotateContainer.tweenTo(burstGrowDuration, burstGrowDelay, new UnityScript.Lang.Array(burstGrowTweens), null, 0);
		itemInstance.scale = burstEndScale;
		itemInstance.alpha = burstEndAlpha;
		UIRotateContainer singleSingle = itemInstance;
		float burstShrinkDuration = burstDownTime;
		float burstShrinkDelay = burstStartDelay + burstAnimateTime;
		Hashtable[] burstShrinkTweens = new Hashtable[] { new Hashtable()
		{
			{ "target", TargetVar.scale },
			{ "value", 0.05f }
		}, null };
		burstShrinkTweens[1] = new Hashtable()
		{
			{ "target", TargetVar.alpha },
			{ "value", 0.01f }
		};
		singleSingle.tweenTo(burstShrinkDuration, burstShrinkDelay, new UnityScript.Lang.Array(burstShrinkTweens), null, 2);
		itemInstance.scale = burstStartScale;
		itemInstance.alpha = burstStartAlpha;
		// A timer plays the explosion when the burst has finished growing.
		base.tweenTo(0, burstStartDelay + burstAnimateTime, new UnityScript.Lang.Array(), new ActionCallable(this.playSprite), 0);
		// Returns the time at which the spinner reaches its end values, and startShineSequence
		// waits 85% of it.
		return spinnerStartDelay + spinnerAnimateTime;
	}

	private void drawParticles(object p_data, int p_index)
	{
		// Runs for each particle cell by index. It places the particle at the table's draw point,
		// gives it the start alpha and scale, and tweens it toward the card back's centre while
		// fading to the end alpha.
		UIImage view = this.m_particleTable.getView(RuntimeServices.op_Addition("particle.", p_index)) as UIImage;
		Vector2 item = (Vector2)this.m_particleTable.drawPoints[p_index];
		view.x = item.x;
		view.y = item.y;
		view.alpha = UnityBuiltins.parseFloat(this.m_timingData["particleStartAlpha"].ToString());
		view.scale = UnityBuiltins.parseFloat(this.m_timingData["particleStartScale"].ToString());
		float particleEndAlpha = UnityBuiltins.parseFloat(this.m_timingData["particleEndAlpha"].ToString());
		// Each particle has its own delay key, built as particle plus index plus Delay, e.g.
		// particle2Delay for index 2.
		float particleDelay = UnityBuiltins.parseFloat(this.m_timingData[RuntimeServices.op_Addition(RuntimeServices.op_Addition("particle", p_index), "Delay")].ToString());
		float particleAnimateTime = UnityBuiltins.parseFloat(this.m_timingData["particleAnimateTime"].ToString());
		float width = this.m_cardBack.x + this.m_cardBack.width * 0.5f;
		float simulatedScreenHeight = this.m_cardBack.y + this.m_cardBack.height * 0.5f;
		UIImage uIImage = view;
		float tweenDuration = particleAnimateTime;
		float tweenDelay = particleDelay;
		Hashtable[] tweens = new Hashtable[] { new Hashtable()
		{
			{ "target", TargetVar.alpha },
			{ "value", particleEndAlpha }
		}, null, null };
		tweens[1] = new Hashtable()
		{
			{ "target", TargetVar.X },
			{ "value", width }
		};
		tweens[2] = new Hashtable()
		{
			{ "target", TargetVar.Y },
			{ "value", simulatedScreenHeight }
		};
		uIImage.tweenTo(tweenDuration, tweenDelay, new UnityScript.Lang.Array(tweens), null, 1);
		// Alpha is set to 0 after the tween is queued, so the particle is invisible when this call
		// returns.
		view.alpha = 0f;
	}

	public virtual void addDisposeFunction(ICallable callback)
	{
		// Replaces the callback run at dispose; only the last one registered is kept.
		this.m_disposeFunc = callback;
	}

	public override void dispose()
	{
		// The dispose callback runs first, before the tweens, the element and the references are
		// cleared.
		this.m_disposeFunc.Call(new object[0]);
		base.wipeTweens();
		base.dispose(false);
		this.m_disposed = true;
		this.m_particleTable = null;
		this.m_cardLayer = null;
		this.m_cardHash = null;
		this.m_otherHash = null;
		this.m_bottomCards.Clear();
		this.m_bottomCards = null;
		this.m_array.Clear();
		this.m_array = null;
		this.m_timingData.Clear();
		this.m_timingData = null;
		this.m_uiCard = null;
	}

	public virtual bool disposed
	{
		// True once dispose has run.
		get
		{
			return this.m_disposed;
		}
	}
}
