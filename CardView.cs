/// <summary>
/// A card detail window, loaded from a UI layout, shows one or two cards, up to two labelled action
/// buttons, main text and a coin cost over a translucent background. By default a click on that
/// background hides the window. Swiping a card back flips it when the card's type is 4, and halfway
/// through the flip an attribute panel, built on first use, is toggled. animate() fades the texts
/// and buttons out, slides the cards to the centre, then starts the glow and a 0.75 second timer. A
/// queued unflash call is carried out by update() only after that timer ends; the glow then plays,
/// and when it finishes the card scales up and flips.
/// </summary>
[System.Serializable]
public class CardView : UIWindow {
		/// <summary>
		/// Lets a parameterless action or a button action be passed where the UI expects an
		/// ICallable. Equality compares the wrapped delegates, so autoHide can recognise a hide
		/// callback that was created separately.
		/// </summary>
		private class Callback : Boo.Lang.ICallable {
			private System.Action m_action;
			private System.Action<UIButton> m_buttonAction;
			
			public Callback(System.Action p_action){
				m_action = p_action;
			}
			public Callback(System.Action<UIButton> p_action){
				m_buttonAction = p_action;
			}
			
			/// <summary>
			/// Each instance holds just one of the two delegates. The button action gets the first
			/// argument cast to UIButton, or null when there are no arguments or that argument is
			/// not a button.
			/// </summary>
			public object Call(object[] p_args){
				if(null != m_action)
					m_action();
				else if(null != m_buttonAction)
					m_buttonAction(null != p_args && p_args.Length > 0 ? p_args[0] as UIButton : null);
				return null;
			}
			
			/// <summary>
			/// Delegates with the same target and method compare equal, so two separate new
			/// Callback(hide) instances from the same view are equal.
			/// </summary>
			public override bool Equals(object p_other){
				Callback l_other = p_other as Callback;
				if(null == l_other)
					return false;
				return System.Object.Equals(m_action, l_other.m_action)
					&& System.Object.Equals(m_buttonAction, l_other.m_buttonAction);
			}
			/// <summary>
			/// Hashes the delegate that is set, so equal callbacks get the same hash.
			/// </summary>
			public override int GetHashCode(){
				if(null != m_action)
					return m_action.GetHashCode();
				if(null != m_buttonAction)
					return m_buttonAction.GetHashCode();
				return 0;
			}
		}
		
		private UIButton m_button1;
		private UIButton m_button2;
		
		private UILabel m_button1Name;
		private UILabel m_button2Name;
		private bool m_showing2Buttons;
		
		private bool m_showing2Cards;
		
		private UIRotateContainer m_cardScaler;
		
		private UIButton m_cardback;
		private UIButton m_cardButton;
		private Card m_card;
		private Card m_oldCard;
		private Card m_newCard;
		private AttributePanel m_attribute;
		
		private UILabel m_mainText;
		private UILabel m_coinCost;
		
		private UIButton m_cardback2;
		private UIButton m_cardButton2;
		private Card m_card2;
		private AttributePanel m_attribute2;
		
		/// <summary>
		/// update() needs both flags: m_canFlash is set 0.75 s after startAnimation, and
		/// m_queueFlash is set by unflash.
		/// </summary>
		private bool m_canFlash;
		private bool m_queueFlash;
		
		private bool m_showStats;
		
		private UISprite m_glow;
		private UIImage m_flash;
		private UIImage m_flash2;
		private UISpinner m_spinner;
		
		/// <summary>
		/// The layout must be parsed before _setupLocal looks up views, and showTwoCards needs
		/// m_cardScaler and m_cardback2, which _setupLocal assigns.
		/// </summary>
		public CardView(Game p_game){
			parseFile("UIData/CardView");
			
			_setupLocal();
			_addListener();
			
			showTwoCards(false);
			
			fadeIn();
		}
		
		public override void render(){
			base.render();
		}
		
		/// <summary>
		/// Packs one target/value pair into the argument array that tweenTo takes; for example,
		/// tweenValue(TargetVar.alpha, 0) fades to zero.
		/// </summary>
		private static UnityScript.Lang.Array tweenValue(TargetVar p_target, float p_value){
			Boo.Lang.Hash l_value = new Boo.Lang.Hash();
			l_value.Add("target", p_target);
			l_value.Add("value", p_value);
			return new UnityScript.Lang.Array(new object[]{l_value});
		}
		
		private void _setupLocal(){
			m_glow = getView("glow") as UISprite;
			m_glow.visible = false;
			// When the glow animation that update() plays ends, delayFlip scales the card up and
			// flips it.
			m_glow.onFinish = new Callback(delayFlip);
			
			m_cardScaler = getView("rotator") as UIRotateContainer;
			m_cardback = getView("cardBack1") as UIButton;
			(m_cardback as CardFlip).midFlip = new Callback(showAttributes);
			m_cardback2 = getView("cardBack2") as UIButton;
			(m_cardback2 as CardFlip).midFlip = new Callback(showAttributes2);
			
			m_cardback2.visible = false;
			
			(getView("cardViewBackground") as UIContainer).alpha = .75f;
			
			m_button1 = getView("button1") as UIButton;
			m_button2 = getView("button2") as UIButton;
			
			m_button1Name = getView("buttonLabel1") as UILabel;
			m_button2Name = getView("buttonLabel2") as UILabel;
			
			// Moves the two buttons 250 apart from their layout positions before the first
			// refresh.
			m_button1.x -= 125;
			m_button2.x += 125;
			
			refreshPosition();
			
			m_mainText = getView("mainText") as UILabel;
			m_coinCost = getView("coinCost") as UILabel;
			
			m_flash = getView("flash") as UIImage;
			m_flash.visible = false;
			
			m_flash2 = getView("flash2") as UIImage;
			m_flash2.visible = false;
			
			m_spinner = getView("spinner") as UISpinner;
			m_spinner.visible = false;
			
			name = "cardView";
		}
		
		/// <summary>
		/// Background clicks hide the window without a click sound; swiping either card back flips
		/// it.
		/// </summary>
		private void _addListener(){
			UIButton l_background = (getView("cardViewBackground") as UIButton);
			l_background.addClickCallback(new Callback(hide));
			l_background.sound = null;
			
			UIButton l_cardback = getView("cardBack1") as UIButton;
			l_cardback.addSwipeCallback(new Callback(flip));
			UIButton l_cardback2 = getView("cardBack2") as UIButton;
			l_cardback2.addSwipeCallback(new Callback(flip2));
		}
		
		/// <summary>
		/// Setting true puts a hide callback at the front of the background's callbacks, and each
		/// further true adds another one. Setting false removes the first callback only if
		/// Callback.Equals matches it to hide.
		/// </summary>
		public virtual object autoHide{
			set{
				UnityScript.Lang.Array l_callbacks = (getView("cardViewBackground") as UIButton).getCallbacks();
				if(Boo.Lang.Runtime.RuntimeServices.ToBool(value)){
					l_callbacks.Unshift(new Callback(hide));
				}else if(System.Object.Equals(l_callbacks[0], new Callback(hide))){
					l_callbacks.Shift();
				}
			}
		}
		
		public virtual void addBackCallback(Boo.Lang.ICallable p_function){
			(getView("cardViewBackground") as UIButton).addClickCallback(p_function);
		}
		/// <summary>
		/// Changes only the first card and leaves the one-card or two-card layout as it is;
		/// changeCard2 also switches that layout.
		/// </summary>
		public virtual void changeCard(Card p_card){
			m_card = p_card;
			(getView("cardBack1") as UICard).assignCard(p_card);
		}
		public virtual void changeCard2(Card p_card){
			m_card2 = p_card;
			if(null != m_card2){
				showTwoCards(true);
				(getView("cardBack2") as UICard).assignCard(m_card2);
			}else{
				showTwoCards(false);
			}
		}
		
		/// <summary>
		/// Replaces every existing click callback. Entries that are not ICallable are passed on as
		/// null.
		/// </summary>
		public virtual void setButton1(string p_label, UnityScript.Lang.Array p_callbacks){
			m_button1Name.text = p_label;
			m_button1.wipeCallbacks();
			for(int i = 0; i < p_callbacks.length; ++i)
				m_button1.addClickCallback(p_callbacks[i] as Boo.Lang.ICallable);
		}
		public virtual void setButton2(string p_label, UnityScript.Lang.Array p_callbacks){
			m_button2Name.text = p_label;
			m_button2.wipeCallbacks();
			for(int i = 0; i < p_callbacks.length; ++i)
				m_button2.addClickCallback(p_callbacks[i] as Boo.Lang.ICallable);
		}
		/// <summary>
		/// p_enable is written straight to enabled, so false disables the button. Numbers other
		/// than 1 and 2 are ignored.
		/// </summary>
		public virtual void disableButton(int p_button, bool p_enable){
			switch(p_button){
				case 1:
					m_button1.enabled = p_enable;
					break;
				case 2:
					m_button2.enabled = p_enable;
					break;
			}
		}
		
		public virtual void showTwoButtons(bool p_value){
			m_button2.visible = p_value;
			m_showing2Buttons = p_value;
			if(p_value){
				// The buttons sit 25 either side of the centre at 480. With width 200, button1.x =
				// 255 and button2.x = 505; because of the 0 * width term, button2 stays at 505
				// whatever its width.
				m_button1.x = 480 - m_button1.width - 25;
				m_button2.x = 480 + 0 * m_button2.width + 25;
			}else{
				// Centres a single button: width 200 gives (960 - 200) * 0.5 = 380.
				m_button1.x = (960 - m_button1.width) * .5f;
				m_button2.x = 480;
			}
			refreshPosition();
		}
		public virtual void showTwoCards(bool p_value){
			m_showing2Cards = p_value;
			// Asking for two cards when there is no second card falls back to the one-card layout
			// and clears the flag.
			if(p_value && null != m_card2){
				m_cardback2.visible = true;
				if(null != m_attribute2)
					m_attribute2.visible = false;
				// With width 250, the scaler goes to 480 - 375 = 105 and the second back to 480 +
				// 125 = 605.
				m_cardScaler.x = 480 - m_cardScaler.width * 1.5f;	
				m_cardback2.x = 480 + m_cardback.width * .5f;
			}else{
				m_cardback2.visible = false;
				m_cardScaler.x = (960 - m_cardScaler.width) * .5f;
				m_showing2Cards = false;
			}
			refreshPosition();
		}
		/// <summary>
		/// 1 and 2 show one or two buttons; 0 hides both buttons; any other value does nothing.
		/// </summary>
		public virtual void showButtons(int p_num){
			if(p_num == 1 || p_num == 2){
				m_button1.visible = true;
				showTwoButtons(p_num == 2);
			}else if(p_num == 0){
				m_button1.visible = false;
				m_button2.visible = false;
			}
		}
		
		public virtual Card card{
			get{
				return m_card;
			}
		}
		
		/// <summary>
		/// Runs at the flip midpoint and from unflash. Only type 4 cards toggle the panel. When
		/// stats are pending, the old-card path compares the current card with the old one, and the
		/// new-card path compares the new card with the current one. Clearing m_showStats keeps the
		/// comparison to a single showing.
		/// </summary>
		private void showAttributes(){
			if(null == m_attribute){
				m_attribute = new AttributePanel("UIData/AttributePanel250x350");
				m_attribute.visible = false;
				if(null != m_cardback)
					m_cardback.addElement(m_attribute);
				refreshPosition();
			}
			if(m_card.type == 4){
				m_attribute.visible = !m_attribute.visible;
				m_attribute.setCard(m_card as PlayerCard);
				if(m_attribute.visible && m_showStats){
					if(null != m_oldCard){
						if(m_oldCard.type == 4){
							m_attribute.showLevelupStats(m_card as PlayerCard, m_oldCard as PlayerCard);
							m_showStats = false;
						}
					}else if(null != m_newCard && m_newCard.type == 4){
						m_attribute.setCard(m_newCard as PlayerCard, false, true, true);
						m_attribute.setCard(m_card as PlayerCard, true, false, false);
						m_attribute.showLevelupStats(m_newCard as PlayerCard, m_card as PlayerCard);
						m_showStats = false;
					}
				}
			}
		}
		
		private void showAttributes2(UIButton p_button){
			if(null == m_attribute2){
				m_attribute2 = new AttributePanel("UIData/AttributePanel250x350");
				m_attribute2.visible = false;
				if(null != m_cardback2)
					m_cardback2.addElement(m_attribute2);
				refreshPosition();
			}
			// Unlike the first card, a second card of any type other than 4 forces its panel
			// hidden.
			if(m_card2.type == 4){
				m_attribute2.visible = !m_attribute2.visible;
				m_attribute2.setCard(m_card2 as PlayerCard);
			}else
				m_attribute2.visible = false;
		}
		
		private void hide(UIButton p_button){
			visible = false;
		}
		
		public override bool visible{
			set{
				// Showing the window fades it in and hides both attribute panels, so it reopens
				// with the card faces showing.
				if(value){
					base.visible = value;
					fadeIn(null);
					if(null != m_attribute)
						m_attribute.visible = false;
					if(null != m_attribute2)
						m_attribute2.visible = false;
				}else{
					base.visible = value;
				}
			}
		}
		
		public virtual void setMainText(string p_text){
			m_mainText.text = p_text;
		}
		public virtual void setCost(int p_cost){
			// For example, 150 becomes "150".
			m_coinCost.text = ""+p_cost;
		}
		
		/// <summary>
		/// Undoes animate(): texts and buttons are visible again at alpha 1, the effects are
		/// hidden, and the cards return to the two-card positions. The second back is shown only
		/// when there is a second card.
		/// </summary>
		public virtual void resetPosition(){
			UIContainer[] l_containers = new UIContainer[]{m_button1, m_button2, m_mainText, m_coinCost};
			for(int i = 0; i < l_containers.Length; ++i){
				UIContainer l_container = l_containers[i];
				l_container.alpha = 1;
				l_container.visible = true;
			}
			m_cardScaler.x = 480 - m_cardback.width * 1.5f;	
			m_cardback2.x = 480 + m_cardback.width * .5f;
			
			m_cardback2.visible = null != m_card2;
			
			m_glow.visible = false;
			m_flash.visible = false;
			m_flash2.visible = false;
			m_spinner.visible = false;
			
			if(m_attribute != null)
				m_attribute.resetColors();
			if(m_attribute2 != null)
				m_attribute2.resetColors();
		}
		
		/// <summary>
		/// Texts and buttons fade over 0.25 s and are then hidden. Both cards slide over 1 s to the
		/// centre, (960 - width) * 0.5, and the end of the second card's slide calls
		/// startAnimation. The flashes and spinner fade in over 0.5 s.
		/// </summary>
		public virtual void animate(){
			UIContainer[] l_containers = new UIContainer[]{m_button1, m_button2, m_mainText, m_coinCost};
			for(int i = 0; i < l_containers.Length; ++i){
				UIContainer l_container = l_containers[i];
				l_container.tweenTo(.25f, 0, tweenValue(TargetVar.alpha, 0),
									new Callback(hideDuringAnimation), 0);
			}
			
			float l_time = 1;
			
			m_cardScaler.tweenTo(l_time, 0, tweenValue(TargetVar.X,
											(960 - m_cardback.width) * .5f), null, 2);
			
			m_cardback2.tweenTo(l_time, 0, tweenValue(TargetVar.X,
											(960 - m_cardback.width) * .5f),
											new Callback(startAnimation), 2);
			
			m_flash.alpha = 0;
			m_flash.visible = true;
			m_flash2.alpha = 0;
			m_flash2.visible = true;
			m_flash.tweenTo(l_time * .5f, 0, tweenValue(TargetVar.alpha, 1), null, 2);
			m_flash2.tweenTo(l_time * .5f, 0, tweenValue(TargetVar.alpha, 1), null, 2);
			
			
			m_spinner.visible = true;
			m_spinner.alpha = 0;
			m_spinner.tweenTo(l_time * .5f, 0, tweenValue(TargetVar.alpha, 1), null, 2);
		}
		private void hideDuringAnimation(){
			UIContainer[] l_containers = new UIContainer[]{m_button1, m_button2, m_mainText, m_coinCost};
			for(int i = 0; i < l_containers.Length; ++i){
				UIContainer l_container = l_containers[i];
				l_container.visible = false;
			}
		}
		
		/// <summary>
		/// Centres the glow on the first card: a glow 300 wide over a card 250 wide sits 25 to its
		/// left.
		/// </summary>
		private void startAnimation(){
			m_cardback2.visible = false;
			
			float l_difWidth = (m_glow.width - m_cardback.width) * .5f;
			float l_difHeight = (m_glow.height - m_cardback.height) * .5f;
			
			m_glow.x = m_cardScaler.x - l_difWidth;
			m_glow.y = m_cardScaler.y - l_difHeight;
			
			m_glow.visible = true;
			m_glow.alpha = 0;
			
			m_glow.gotoAndStop(0);
			m_glow.tweenTo(.5f, 0, tweenValue(TargetVar.alpha, 1), null, 2);			
			flashCard();
		}
		
		private void flashCard(){
			m_canFlash = false;
			// A tween with no values works as a 0.75 s timer.
			tweenTo(.75f, 0, new UnityScript.Lang.Array(), new Callback(finishFlashIn), 0);
		}
		private void finishFlashIn(){
			m_canFlash = true;
		}
		
		public virtual void unflash(Card p_card, Card p_card2){
			unflash(p_card, p_card2, false);
		}
		
		/// <summary>
		/// Queues the reveal, with p_card2 as the old card for a level-up comparison. The panel is
		/// created now so that update() can show stats later.
		/// </summary>
		public virtual void unflash(Card p_card, Card p_card2, bool p_showStatBark){
			m_queueFlash = true;
			m_card = p_card;
			if(null == m_attribute){
				showAttributes();
				m_attribute.visible = false;
			}
			m_newCard = null;
			m_oldCard = p_card2;
			m_showStats = p_showStatBark;
		}
		
		/// <summary>
		/// Queues a reveal that compares p_newCard against p_oldCard, with no old card.
		/// </summary>
		public virtual void unflash(Card p_oldCard, Card p_newCard, 
			bool p_showStatBark, bool p_evolve){
			m_queueFlash = true;
			m_card = p_oldCard;
			if(null == m_attribute){
				m_card = p_oldCard;
				showAttributes();
				m_attribute.visible = false;
			}
			m_oldCard = null;
			m_newCard = p_newCard;
			m_showStats = p_showStatBark;
		}
		
		public override void update(){
			base.update();
			
			// Draws the new card, or m_card when there is none, on the card back, then restores
			// m_card, so showAttributes compares the new card with the previous one. The glow
			// restarts once with no loop and the spinner fades out. Clearing both flags runs this
			// block once for each unflash.
			if(m_canFlash && m_queueFlash){
				Card l_card = m_card;
				Card l_card2 = null == m_newCard ? m_card : m_newCard;
				
				changeCard(l_card2);
				m_card = l_card;
				
				m_flash.alpha = 0;
				m_flash2.alpha = 0;
				
				m_glow.alpha = 1;
				m_glow.gotoAndStop(0);
				m_glow.play();
				m_glow.loop = false;
				
				m_spinner.tweenTo(.5f, 0, tweenValue(TargetVar.alpha, 0), null, 2);
					
				m_queueFlash = false;
				m_canFlash = false;
			}
		}
		
		/// <summary>
		/// Scales to 1.25 over 1 s, then flips.
		/// </summary>
		private void delayFlip(){
			m_cardScaler.tweenTo(1, 0, tweenValue(TargetVar.scale, 1.25f),
			new Callback(flip), 2);
		}
		
		/// <summary>
		/// Only type 4 cards flip.
		/// </summary>
		private void flip(){
			if(m_card.type == 4)
				(m_cardback as CardFlip).flip();
		}
		private void flip2(){
			if(m_card2.type == 4)
				(m_cardback2 as CardFlip).flip();
		}
		
		public virtual void wipeButtonCallbacks(){
			m_button1.wipeCallbacks();
			m_button2.wipeCallbacks();
		}
		
		/// <summary>
		/// Set by dispose so callers can check it through disposed.
		/// </summary>
		private bool m_disposed = false;
		public override void dispose(){
			base.dispose();
			m_disposed = true;
			m_button1 = null;
			m_button2 = null;
			m_button1Name = null;
			m_button2Name = null;
			m_cardback = null;
			m_cardButton = null;
			m_card = null;
			m_attribute = null;
			m_mainText = null;
			m_coinCost = null;
			m_cardback2 = null;
			m_cardButton2 = null;
			m_card2 = null;
			m_attribute2 = null;
			m_glow = null;
			m_flash = null;
			m_flash2 = null;
		}
		public virtual bool disposed{
			get{
				return m_disposed;
			}
		}
		
		/// <summary>
		/// Same value as card.
		/// </summary>
		public virtual Card card1{
			get{
				return m_card;
			}
		}
		public virtual Card card2{
			get{
				return m_card2;
			}
		}
}
