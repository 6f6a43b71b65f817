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
	private ICallable m_disposeFunc;

	private UIPageTable m_particleTable;

	private UIContainer m_cardLayer;

	private Hashtable m_cardHash;

	private Hashtable m_otherHash;

	private UnityScript.Lang.Array m_bottomCards;

	private UIImage m_cardBack;

	private UISpinner m_spinner;

	private UISprite m_sprite;

	private UnityScript.Lang.Array m_array;

	private UICard m_uiCard;

	private Game m_game;

	private Hashtable m_timingData;

	private bool m_hasBoosts;

	private int m_boostNum;

	private bool m_hasClocks;

	private bool m_hasRenaming;

	private int m_clockNum;

	private int m_renaming;

	private object m_hasEnergyUnlock;

	private int m_energyNum;

	private bool m_disposed;

	public StoreRevealAnimation(Game p_game) : base(true)
	{
		// No-op default so dispose can always call m_disposeFunc even when no callback was
		// registered.
		this.m_disposeFunc = new ActionCallable(() => {
		});
		this.m_game = p_game;
		this.parseFile("UIData/StoreRevealAnimation");
		this._setupLocal();
	}

	private void _setupLocal()
	{
		// Shift by the fixed screen offset, scaled back into layout units.
		this.x = this.x + UIElement.s_fixedX / UIElement.s_screenXFactor;
		// Timing values come from a bundled JSON resource and are read as strings and parsed to
		// floats when used; a missing key fails at the first use.
		object obj = MiniJSON.MiniJSON.jsonDecode((UnityEngine.Resources.Load("MockData/storeAnimateTiming") as TextAsset).text);
		object obj1 = (!(obj is Hashtable) ? RuntimeServices.Coerce(obj, typeof(Hashtable)) : obj);
		Hashtable hashtables = (Hashtable)obj1;
		this.m_timingData = hashtables;
		UIButton item = this.getView("darkener") as UIButton;
		item.addClickCallback(new ActionCallable(this.dispose));
		this.m_cardBack = this.getView("cardBack") as UIImage;
		this.m_cardLayer = this.getView("cardLayer") as UIContainer;
		this.m_particleTable = this.getView("particles") as UIPageTable;
		// Six entries produce six particles; each index i needs a matching "particle<i>Delay"
		// timing key.
		this.m_particleTable.data = new int[] { 1, 1, 1, 1, 1, 1 };
		this.m_particleTable.callback = new PageCellCallable(this.drawParticles);
		this.m_bottomCards = new UnityScript.Lang.Array();
		this.m_spinner = this.getView("spinner") as UISpinner;
		UISprite view = this.getView("explosion") as UISprite;
		view.stop();
		view.loop = false;
		view.visible = false;
		this.m_sprite = view;
		// Doubles are collected before any card is shown; showNextCard then asks the deck which
		// revealed cards are doubles.
		this.m_game.user.deck.collectDoubles(true);
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		base.fromJSON(p_obj, p_isChild);
		// Templates for each revealed card and each bonus tile, cloned through fromJSON for every
		// item.
		this.m_cardHash = p_obj["cardHash"] as Hashtable;
		this.m_otherHash = p_obj["otherHash"] as Hashtable;
	}

	public virtual void startAnimation(UnityScript.Lang.Array p_array, int p_boosts, int p_clocks, int p_energyUnlock, bool p_hasBoosts, bool p_hasClocks, bool p_hasEnergyUnlock)
	{
		this.m_array = p_array;
		// The difference from the user's current count gives the amount gained, for example 7
		// boosts after purchase against 5 held shows "+2".
		int num = p_boosts - this.m_game.user.boosts;
		if (num > 0)
		{
			this.m_hasBoosts = true;
			this.m_boostNum = num;
		}
		int num1 = p_clocks - this.m_game.user.clockResets;
		if (num1 > 0)
		{
			this.m_hasClocks = true;
			this.m_clockNum = num1;
		}
		this.m_energyNum = p_energyUnlock;
		// The passed flags replace the flags set above, so only the counts from the difference
		// survive and whether a bonus tile appears follows the caller's flags.
		this.m_hasBoosts = p_hasBoosts;
		this.m_hasClocks = p_hasClocks;
		this.m_hasEnergyUnlock = p_hasEnergyUnlock;
		this.startShineSequence();
	}

	public virtual void startAnimation(UnityScript.Lang.Array p_array, int p_boosts, int p_energyUnlock, bool p_hasBoosts, bool p_hasEnergyUnlock)
	{
		this.m_array = p_array;
		int num = p_boosts - this.m_game.user.boosts;
		if (num > 0)
		{
			this.m_hasBoosts = true;
			this.m_boostNum = num;
		}
		this.m_energyNum = p_energyUnlock;
		this.m_hasBoosts = p_hasBoosts;
		this.m_hasEnergyUnlock = p_hasEnergyUnlock;
		this.startShineSequence();
	}

	public virtual void startAnimation(UnityScript.Lang.Array p_array, int p_renamings, int p_boosts, int p_clocks, int p_energyUnlock, bool p_hasBoosts, bool p_hasClocks, bool p_hasEnergyUnlock)
	{
		this.m_array = p_array;
		// When renamings are not gained, m_hasRenaming is cleared explicitly, unlike boosts and
		// clocks, which keep any earlier value.
		int num = p_renamings - this.m_game.user.renaming;
		if (num <= 0)
		{
			this.m_hasRenaming = false;
		}
		else
		{
			this.m_hasRenaming = true;
			this.m_renaming = num;
		}
		int num1 = p_boosts - this.m_game.user.boosts;
		if (num1 > 0)
		{
			this.m_hasBoosts = true;
			this.m_boostNum = num1;
		}
		int num2 = p_clocks - this.m_game.user.clockResets;
		if (num2 > 0)
		{
			this.m_hasClocks = true;
			this.m_clockNum = num2;
		}
		this.m_energyNum = p_energyUnlock;
		this.m_hasBoosts = p_hasBoosts;
		this.m_hasClocks = p_hasClocks;
		this.m_hasEnergyUnlock = p_hasEnergyUnlock;
		this.startShineSequence();
	}

	/// <summary>
	/// Drives the reveal loop: startShineSequence, then showNextReward, then a show method, then
	/// sortBottom, and back to startShineSequence until nothing remains.
	/// </summary>
	private void startShineSequence()
	{
		// With nothing left to reveal, the shine is skipped and the card back is hidden before the
		// final step.
		if (!this.m_hasRenaming && !this.m_hasBoosts && !this.m_hasClocks && !RuntimeServices.ToBool(this.m_hasEnergyUnlock) && (object.ReferenceEquals(null, this.m_array) || this.m_array.length == 0))
		{
			this.m_cardBack.visible = false;
			this.showNextReward();
		}
		else
		{
			this.m_particleTable.draw();
			float single = this.startShine();
			// The next reward appears at 85% of the spinner's rise time, so it overlaps the end of
			// the shine.
			base.tweenTo(0.01f, single * 0.85f, new UnityScript.Lang.Array(), new ActionCallable(this.showNextReward), 0);
		}
	}

	private void showNextReward()
	{
		if (!object.ReferenceEquals(null, this.m_array) && this.m_array.length > 0)
		{
			this.showNextCard();
		}
		else
		{
			// Order is all cards first, then energy, boosts, clocks and renamings; each flag is
			// cleared before its show call so the loop cannot show the same item twice.
			if (!this.m_hasRenaming && !this.m_hasBoosts && !this.m_hasClocks && !RuntimeServices.ToBool(this.m_hasEnergyUnlock))
			{
				this.m_cardBack.visible = false;
			}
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
				// This is reached only when every card and bonus is shown, which makes it the
				// single exit into the final layout.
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
		this.m_sprite.visible = true;
		this.m_sprite.play();
		this.m_sprite.loop = false;
	}

	private void showBoosts()
	{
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
		// Label reads "+" followed by the count, for example "+3".
		label.text = RuntimeServices.op_Addition("+", this.m_boostNum);
		ICallable r = new ActionCallable(this.sortBottom);
		base.tweenTo(0.75f, (float)0, new UnityScript.Lang.Array(), r, 0);
	}

	private void showClocks()
	{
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
		// Taking the card from the front consumes m_array; the reveal loop ends when it is empty.
		object obj = this.m_array.Shift();
		Card card = obj as Card;
		bool flag = this.m_game.user.deck.hasDoubles(card, true);
		UIRotateContainer uIRotateContainer = new UIRotateContainer();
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
		// The second argument marks whether this card is a double of one already in the deck.
		this.m_uiCard.assignCard(card, flag);
		this.m_uiCard.addClickCallback(new ActionCallable(this.dispose));
		ICallable r = new ActionCallable(this.sortBottom);
		base.tweenTo(0.75f, (float)0, new UnityScript.Lang.Array(), r, 0);
	}

	/// <summary>
	/// Moves every revealed item into one bottom strip at scale 0.35, then starts the next shine.
	/// </summary>
	private void sortBottom()
	{
		if (object.ReferenceEquals(null, this.m_bottomCards) || this.m_bottomCards.length == 0)
		{
			return;
		}
		if (object.ReferenceEquals(null, this.m_array) || this.m_array.length == 0)
		{
			if (!this.m_hasBoosts && !this.m_hasRenaming && !this.m_hasClocks)
			{
				this.m_cardBack.visible = false;
			}
		}
		int length = this.m_bottomCards.length;
		float single = 0.35f;
		// Evenly spaced slots, for example width 960 with 3 items gives a spacing of 240 and
		// centres at 240, 480 and 720.
		float single1 = this.simulatedWidth * 1f / ((float)(length + 1) * 1f);
		for (int i = 0; i < this.m_bottomCards.length; i++)
		{
			object item = this.m_bottomCards[i];
			UIRotateContainer rot = item as UIRotateContainer;
			float width = single1 * (float)(i + 1) - rot.width * 0.5f;
			// Items sit above the bottom edge by 0.7 of their height, which is 1 minus 0.35 plus
			// 0.05.
			float simulatedScreenHeight = UIElement.simulatedScreenHeight - rot.height * ((1f - single) + 0.05f);
			UIRotateContainer uIRotateContainer = rot;
			Hashtable[] hashtableArray = new Hashtable[] { new Hashtable()
			{
				{ "target", TargetVar.X },
				{ "value", width }
			}, null, null };
			hashtableArray[1] = new Hashtable()
			{
				{ "target", TargetVar.Y },
				{ "value", simulatedScreenHeight }
			};
			hashtableArray[2] = new Hashtable()
			{
				{ "target", TargetVar.scale },
				{ "value", single }
			};
			uIRotateContainer.tweenTo(0.75f, (float)0, new UnityScript.Lang.Array(hashtableArray), null, 2);
		}
		this.startShineSequence();
	}

	private void sortFinalRows()
	{
		if (object.ReferenceEquals(null, this.m_bottomCards) || this.m_bottomCards.length == 0)
		{
			return;
		}
		int num = 5;
		// Row count is one more than the full rows, plus one more for a partial row. For example,
		// 7 items gives 7/5+1+1 = 3, so there is always at least one spare row of spacing.
		int length = this.m_bottomCards.length / num + 1;
		if (this.m_bottomCards.length % num > 0)
		{
			length++;
		}
		for (int i = 0; i < this.m_bottomCards.length; i++)
		{
			object item = this.m_bottomCards[i];
			UIRotateContainer rot = item as UIRotateContainer;
			int num1 = i / num + 1;
			// Items in this row: 5 except in the last partial row, for example item 6 of 7 is in
			// row 2, which holds 2 items.
			int num2 = Mathf.Min(num, this.m_bottomCards.length - (num1 - 1) * num);
			// Scale that fits the card back into the height of a row with 45% spare space.
			float single = UIElement.simulatedScreenHeight * 1f / ((float)length * 1.45f) / this.m_cardBack.height;
			float single1 = this.simulatedWidth * 1f / ((float)(num2 + 1) * 1f);
			float simulatedScreenHeight = UIElement.simulatedScreenHeight * 1f / ((float)length * 1f);
			float num3 = single1 * (float)(i % num + 1) - rot.width * 0.5f;
			float num4 = simulatedScreenHeight * (float)num1 - rot.height * 0.5f;
			UIRotateContainer uIRotateContainer = rot;
			Hashtable[] hashtableArray = new Hashtable[] { new Hashtable()
			{
				{ "target", TargetVar.X },
				{ "value", num3 }
			}, null, null };
			hashtableArray[1] = new Hashtable()
			{
				{ "target", TargetVar.Y },
				{ "value", num4 }
			};
			hashtableArray[2] = new Hashtable()
			{
				{ "target", TargetVar.scale },
				{ "value", single }
			};
			uIRotateContainer.tweenTo(0.75f, (float)0, new UnityScript.Lang.Array(hashtableArray), null, 2);
		}
	}

	/// <summary>
	/// Schedules the spinner grow then shrink, the burst grow then shrink, and the explosion
	/// sprite, and returns how long the spinner takes to reach full size.
	/// </summary>
	private float startShine()
	{
		Hashtable hashtables = this.m_timingData;
		float single = UnityBuiltins.parseFloat(hashtables["spinnerStartScale"].ToString());
		float single1 = UnityBuiltins.parseFloat(hashtables["spinnerStartAlpha"].ToString());
		float single2 = UnityBuiltins.parseFloat(hashtables["spinnerStartDelay"].ToString());
		float single3 = UnityBuiltins.parseFloat(hashtables["spinnerEndScale"].ToString());
		float single4 = UnityBuiltins.parseFloat(hashtables["spinnerEndAlpha"].ToString());
		float single5 = UnityBuiltins.parseFloat(hashtables["spinnerAnimateTime"].ToString());
		float single6 = UnityBuiltins.parseFloat(hashtables["spinnerDownTime"].ToString());
		float single7 = UnityBuiltins.parseFloat(hashtables["burstStartAlpha"].ToString());
		float single8 = UnityBuiltins.parseFloat(hashtables["burstStartScale"].ToString());
		float single9 = UnityBuiltins.parseFloat(hashtables["burstStartDelay"].ToString());
		float single10 = UnityBuiltins.parseFloat(hashtables["burstEndAlpha"].ToString());
		float single11 = UnityBuiltins.parseFloat(hashtables["burstEndScale"].ToString());
		float single12 = UnityBuiltins.parseFloat(hashtables["burstAnimateTime"].ToString());
		float single13 = UnityBuiltins.parseFloat(hashtables["burstDownTime"].ToString());
		UISpinner uISpinner = this.m_spinner;
		uISpinner.wipeTweens();
		// Each tween is queued from the start values, the object is then set to the end values so
		// the next tween is queued from them, and finally set back to the start values so the
		// shine begins from there.
		uISpinner.scale = single;
		uISpinner.alpha = single1;
		UISpinner uISpinner1 = uISpinner;
		float single14 = single5;
		float single15 = single2;
		Hashtable[] hashtableArray = new Hashtable[] { new Hashtable()
		{
			{ "target", TargetVar.scale },
			{ "value", single3 }
		}, null };
		hashtableArray[1] = new Hashtable()
		{
			{ "target", TargetVar.alpha },
			{ "value", single4 }
		};
		uISpinner1.tweenTo(single14, single15, new UnityScript.Lang.Array(hashtableArray), null, 0);
		uISpinner.scale = single3;
		uISpinner.alpha = single4;
		UISpinner uISpinner2 = uISpinner;
		float single16 = single6;
		float single17 = single2 + single5;
		Hashtable[] hashtableArray1 = new Hashtable[] { new Hashtable()
		{
			{ "target", TargetVar.scale },
			{ "value", 0.05f }
		}, null };
		hashtableArray1[1] = new Hashtable()
		{
			{ "target", TargetVar.alpha },
			{ "value", 0.01f }
		};
		// The shrink starts when the grow ends, which is at startDelay plus animateTime.
		uISpinner2.tweenTo(single16, single17, new UnityScript.Lang.Array(hashtableArray1), null, 2);
		uISpinner.scale = single;
		uISpinner.alpha = single1;
		UIRotateContainer itemInstance = this.getView("burstRotator") as UIRotateContainer;
		itemInstance.wipeTweens();
		itemInstance.alpha = single7;
		itemInstance.scale = single8;
		UIRotateContainer uIRotateContainer = itemInstance;
		float single18 = single12;
		float single19 = single9;
		Hashtable[] hashtableArray2 = new Hashtable[] { new Hashtable()
		{
			{ "target", TargetVar.scale },
			{ "value", single11 }
		}, null };
		hashtableArray2[1] = new Hashtable()
		{
			{ "target", TargetVar.alpha },
			{ "value", single10 }
		};
		uIRotateContainer.tweenTo(single18, single19, new UnityScript.Lang.Array(hashtableArray2), null, 0);
		itemInstance.scale = single11;
		itemInstance.alpha = single10;
		UIRotateContainer singleSingle = itemInstance;
		float single20 = single13;
		float single21 = single9 + single12;
		Hashtable[] hashtableArray3 = new Hashtable[] { new Hashtable()
		{
			{ "target", TargetVar.scale },
			{ "value", 0.05f }
		}, null };
		hashtableArray3[1] = new Hashtable()
		{
			{ "target", TargetVar.alpha },
			{ "value", 0.01f }
		};
		singleSingle.tweenTo(single20, single21, new UnityScript.Lang.Array(hashtableArray3), null, 2);
		itemInstance.scale = single8;
		itemInstance.alpha = single7;
		// The explosion sprite plays when the burst reaches full size.
		base.tweenTo(0, single9 + single12, new UnityScript.Lang.Array(), new ActionCallable(this.playSprite), 0);
		// The caller times the next reward from this value, so it must cover the spinner's delay
		// plus its grow time.
		return single2 + single5;
	}

	private void drawParticles(object p_data, int p_index)
	{
		UIImage view = this.m_particleTable.getView(RuntimeServices.op_Addition("particle.", p_index)) as UIImage;
		Hashtable hashtables = this.m_timingData;
		Vector2 item = (Vector2)this.m_particleTable.drawPoints[p_index];
		view.x = item.x;
		view.y = item.y;
		view.alpha = UnityBuiltins.parseFloat(this.m_timingData["particleStartAlpha"].ToString());
		view.scale = UnityBuiltins.parseFloat(this.m_timingData["particleStartScale"].ToString());
		float single = UnityBuiltins.parseFloat(this.m_timingData["particleEndAlpha"].ToString());
		float single1 = UnityBuiltins.parseFloat(this.m_timingData[RuntimeServices.op_Addition(RuntimeServices.op_Addition("particle", p_index), "Delay")].ToString());
		float single2 = UnityBuiltins.parseFloat(this.m_timingData["particleAnimateTime"].ToString());
		float width = this.m_cardBack.x + this.m_cardBack.width * 0.5f;
		float simulatedScreenHeight = this.m_cardBack.y + this.m_cardBack.height * 0.5f;
		UIImage uIImage = view;
		float single3 = single2;
		float single4 = single1;
		Hashtable[] hashtableArray = new Hashtable[] { new Hashtable()
		{
			{ "target", TargetVar.alpha },
			{ "value", single }
		}, null, null };
		hashtableArray[1] = new Hashtable()
		{
			{ "target", TargetVar.X },
			{ "value", width }
		};
		hashtableArray[2] = new Hashtable()
		{
			{ "target", TargetVar.Y },
			{ "value", simulatedScreenHeight }
		};
		uIImage.tweenTo(single3, single4, new UnityScript.Lang.Array(hashtableArray), null, 1);
		// Each particle is hidden at first and fades in while moving from its draw point to the
		// centre of the card back.
		view.alpha = 0f;
	}

	public virtual void addDisposeFunction(ICallable callback)
	{
		this.m_disposeFunc = callback;
	}

	public override void dispose()
	{
		// The dispose callback runs before the fields are cleared, so it can still read this
		// popup's state.
		this.m_disposeFunc.Call(new object[0]);
		base.wipeTweens();
		base.dispose(false);
		this.m_disposed = true;
		this.m_particleTable = null;
		this.m_cardLayer = null;
		this.m_cardHash = null;
		this.m_otherHash = null;
		// m_array is dereferenced here, so dispose expects startAnimation to have supplied an
		// array first.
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
		get
		{
			return this.m_disposed;
		}
	}
}
