/*
 * Shows a player card's seven skill values with their boosts, its level and experience meter, and
 * three equipment slots. The layout comes from a file whose named views are cached into fields
 * when the panel is built. setCard fills those views from a PlayerCard, while highlightCard,
 * highlightStat and resetColors recolor the skill rows. tweenMeter starts an experience animation
 * that goes through checkUpgradeLevel once per level gained and ends in showLevelupStats, which
 * schedules staggered popups for each increased skill and finally sets animationFinished. The
 * chain shares m_currTweenLevel, m_exp and the old and new cards, and it stops early when
 * stopAnimation or setCard clears m_continueAnimation.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class AttributePanel : UIWindow {
    private object m_game;

    /// <summary>
    /// Card last passed to setCard. tweenMeter and checkUpgradeLevel read its maxLevel, so setCard
    /// must run before tweenMeter or the level label line fails on null.
    /// </summary>
    private PlayerCard m_card;
    /// <summary>
    /// Cards before and after the experience gain, kept by tweenMeter so the last step of
    /// checkUpgradeLevel can compare their skills.
    /// </summary>
    private PlayerCard m_oldCard;
    private PlayerCard m_newCard;

    private UILabel m_shoot;
    private UILabel m_dunk;
    private UILabel m_pass;
    private UILabel m_defense;
    private UILabel m_rebound;
    private UILabel m_vision;
    private UILabel m_speed;

    // Stat Boost Labels

    private UILabel m_shootBoost;
    private UILabel m_dunkBoost;
    private UILabel m_passBoost;
    private UILabel m_defenseBoost;
    private UILabel m_reboundBoost;
    private UILabel m_visionBoost;
    private UILabel m_speedBoost;

    // Equipment Icons and Holders

    private UIImage m_headHolder;
    private UIImage m_headImage;
    private UIImage m_armHolder;
    private UIImage m_armImage;
    private UIImage m_footHolder;
    private UIImage m_footImage;

    // EXP 

    private UILabel m_level;
    private UILabel m_maxLevel;
    private UIMeterFill m_expMeter;
    private UIImage m_meterOut;
    private UIImage m_expIcon;
    private UIContainer m_expHolder;
    /// <summary>
    /// Level whose range the meter is currently animating within; checkUpgradeLevel advances it
    /// after each level-up.
    /// </summary>
    private int m_currTweenLevel;
    /// <summary>
    /// Experience total the animation is heading for, taken from the new card.
    /// </summary>
    private int m_exp;

    private bool m_hasLevelup;

    private bool m_animationFinished;
    /// <summary>
    /// Gate for the tween chain: tweenMeter sets it, stopAnimation and setCard clear it, and each
    /// checkUpgradeLevel callback checks it.
    /// </summary>
    private bool m_continueAnimation;
    /// <summary>
    /// Level-up barks currently on screen, kept so stopLevelUpAnimation can dispose them; each bark
    /// removes itself through removeBark when its animation ends.
    /// </summary>
    private Array m_barks;

    public AttributePanel()
        : base() {
        // The layout must be parsed before _setupLocal, because _setupLocal looks up views by name
        // in the parsed tree.
        base.parseFile("UIData/AttributePanel250x350");
        this._setupLocal();
        return;
    }

    public AttributePanel(Game p_game)
        : this() {
        this.m_game = p_game;
        return;
    }

    public AttributePanel(System.String p_string)
        : this() {
        return;
    }
    /// <summary>
    /// Tier names that setGear indexes by a gear card's tier to build the slot background path; for
    /// example tier 3 picks "Red".
    /// </summary>
    [System.NonSerialized]
    private static Array s_colors = (Array)(new System.String[] { "",
                "Green",
                "Blue",
                "Red",
                "Bronze",
                "Silver",
                "Gold"});

    /// <summary>
    /// The flags choose which sections to refresh. A null card returns before anything changes,
    /// including m_card. Otherwise m_card is replaced even when every flag is false, and clearing
    /// m_continueAnimation halts a running meter chain at its next callback.
    /// </summary>
    public virtual void setCard(PlayerCard p_card, bool p_attr, bool p_exp, bool p_gear) {
        if (null == p_card) {
            return;
        }
        if (p_attr) {
            this.setAttributes(p_card);
        }
        if (p_exp) {
            this.setExp(p_card);
        }
        if (p_gear) {
            this.setGear(p_card);
        }
        this.m_card = p_card;
        this.m_continueAnimation = false;
        return;
    }

    private void setAttributes(PlayerCard p_card) {
        // Concatenating with an empty string turns each numeric value into label text.
        this.m_shoot.text = RuntimeServices.op_Addition(string.Empty, p_card.shoot);
        this.m_dunk.text = RuntimeServices.op_Addition(string.Empty, p_card.dunk);
        this.m_pass.text = RuntimeServices.op_Addition(string.Empty, p_card.pass);
        this.m_defense.text = RuntimeServices.op_Addition(string.Empty, p_card.defense);
        this.m_rebound.text = RuntimeServices.op_Addition(string.Empty, p_card.rebound);
        this.m_vision.text = RuntimeServices.op_Addition(string.Empty, p_card.awareness);
        this.m_speed.text = RuntimeServices.op_Addition(string.Empty, p_card.speed);
        // A boost label shows "+n" only for a positive boost; a zero or negative boost leaves it
        // blank. For example, bShoot 3 gives "+3" and bShoot 0 gives an empty label.
        this.m_shootBoost.text = (p_card.bShoot <= 0) ? string.Empty : RuntimeServices.op_Addition("+", p_card.bShoot);
        this.m_dunkBoost.text = (p_card.bDunk <= 0) ? string.Empty : RuntimeServices.op_Addition("+", p_card.bDunk);
        this.m_passBoost.text = (p_card.bPass <= 0) ? string.Empty : RuntimeServices.op_Addition("+", p_card.bPass);
        this.m_reboundBoost.text = (p_card.bRebound <= 0) ? string.Empty : RuntimeServices.op_Addition("+", p_card.bRebound);
        this.m_defenseBoost.text = (p_card.bDefense <= 0) ? string.Empty : RuntimeServices.op_Addition("+", p_card.bDefense);
        this.m_visionBoost.text = (p_card.bAwareness <= 0) ? string.Empty : RuntimeServices.op_Addition("+", p_card.bAwareness);
        this.m_speedBoost.text = (p_card.bSpeed <= 0) ? string.Empty : RuntimeServices.op_Addition("+", p_card.bSpeed);
        return;
    }

    private void setExp(PlayerCard p_card) {
        this.m_level.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString(Localization.TXT_LABEL_PLAYERLEVEL), ": "), p_card.level), "/"), p_card.maxLevel);
        // At max level the meter parts are hidden and the max-level label is shown instead.
        if (p_card.level == p_card.maxLevel) {
            this.m_expHolder.visible = false;
            this.m_expIcon.visible = false;
            this.m_meterOut.visible = false;
            this.m_maxLevel.visible = true;
        }
        else {
            var p_levelExp = CardConstants.instance().getPlayerTotalExpToReach(p_card.level);
            var p_exp = CardConstants.instance().getPlayerExpToReach(p_card.level + 1);
            // The fill is the progress within the current level: experience above the total needed
            // for this level, divided by the value returned for the next level. For example, a
            // total of 1000 to reach level 5, a next-level value of 300 and exp 1150 give 150 /
            // 300 = 0.5. Multiplying by 1f avoids integer division.
            var p_value = (p_card.exp - p_levelExp) * 1f / (p_exp * 1f);

            this.m_expMeter.percent = p_value;
            this.m_maxLevel.visible = false;
            this.m_expHolder.visible = true;
            this.m_meterOut.visible = true;
            this.m_expIcon.visible = true;
        }
        return;
    }

    private void setGear(PlayerCard p_card) {
        var p_headGear = p_card.headCard;
        var p_armGear = p_card.armsCard;
        var p_footGear = p_card.shoesCard;

        // A filled slot gets a background path made of the prefix, the tier name, "_E" and the
        // generation, so tier 3 generation 2 gives "Card Pieces/Back/CardBack_Red_E2", and its
        // icon comes from CardConstants. An empty slot clears the background and shows that slot's
        // placeholder icon.
        if (null != p_headGear) {
            this.m_headHolder.image = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Card Pieces/Back/CardBack_", s_colors[p_headGear.tier].ToString()), "_E"), p_headGear.generation);
            this.m_headImage.image = CardConstants.instance().getCardIcon(p_headGear);
        }
        else {
            this.m_headHolder.image = string.Empty;
            this.m_headImage.image = "Card Pieces/Back/CardBack_Icon_ItemHead";
        }
        if (null != p_armGear) {
            this.m_armHolder.image = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Card Pieces/Back/CardBack_", s_colors[p_armGear.tier].ToString()), "_E"), p_armGear.generation);
            this.m_armImage.image = CardConstants.instance().getCardIcon(p_armGear);
        }
        else {
            this.m_armHolder.image = string.Empty;
            this.m_armImage.image = "Card Pieces/Back/CardBack_Icon_ItemArm";
        }
        if (null != p_footGear) {
            this.m_footHolder.image = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Card Pieces/Back/CardBack_", s_colors[p_footGear.tier].ToString()), "_E"), p_footGear.generation);
            this.m_footImage.image = CardConstants.instance().getCardIcon(p_footGear);
        }
        else {
            this.m_footHolder.image = string.Empty;
            this.m_footImage.image = "Card Pieces/Back/CardBack_Icon_ItemShoe";
        }
        return;
    }

    public virtual void setCard(PlayerCard p_card) {
        this.setCard(p_card, true, true, true);
        return;
    }

    /// <summary>
    /// Picks the rows to tint by card type. Type 4 tints all seven rows. Type 2 is read as a
    /// SkillBoostCard and tints its skillTarget. Type 3 is read as a GearCard and tints each row
    /// whose gear value is positive. Other types change nothing, and tints stay until resetColors.
    /// </summary>
    public virtual void highlightCard(Card p_card) {
        switch (p_card.type) {
            case 4:
                this.highlightStat(0);
                this.highlightStat(1);
                this.highlightStat(4);
                this.highlightStat(2);
                this.highlightStat(3);
                this.highlightStat(5);
                this.highlightStat(6);
                break;
            case 2:
                var p_boost = p_card as SkillBoostCard;
                this.highlightStat(p_boost.skillTarget);
                break;
            case 3:
                var p_gear = p_card as GearCard;
                if (p_gear.shoot > 0) {
                    this.highlightStat(0);
                }
                if (p_gear.dunk > 0) {
                    this.highlightStat(1);
                }
                if (p_gear.defense > 0) {
                    this.highlightStat(2);
                }
                if (p_gear.pass > 0) {
                    this.highlightStat(4);
                }
                if (p_gear.rebound > 0) {
                    this.highlightStat(3);
                }
                if (p_gear.vision > 0) {
                    this.highlightStat(5);
                }
                if (p_gear.speed > 0) {
                    this.highlightStat(6);
                }
                break;
        }
    }

    /// <summary>
    /// Index mapping follows the case comments: 0 shoot, 1 dunk, 2 defense, 3 rebound, 4 pass, 5
    /// vision, 6 speed. Both the caption view and the value label turn green; any other index does
    /// nothing.
    /// </summary>
    public virtual void highlightStat(int p_stat) {
        var p_color = ColorUtility.HexToRGB("0x00FF00");
        switch (p_stat) {
            case 0:            // shoot
                (this.getView("shoot") as UILabel).color = p_color;
                this.m_shoot.color = p_color;
                break;
            case 1:            // dunk
                (this.getView("dunk") as UILabel).color = p_color;
                this.m_dunk.color = p_color;
                break;
            case 2:            // defense
                (this.getView("defense") as UILabel).color = p_color;
                this.m_defense.color = p_color;
                break;
            case 4:            // pass
                (this.getView("pass") as UILabel).color = p_color;
                this.m_pass.color = p_color;
                break;
            case 3:            // rebound
                (this.getView("rebound") as UILabel).color = p_color;
                this.m_rebound.color = p_color;
                break;
            case 5:            // vision
                (this.getView("vision") as UILabel).color = p_color;
                this.m_vision.color = p_color;
                break;
            case 6:            // speed
                (this.getView("speed") as UILabel).color = p_color;
                this.m_speed.color = p_color;
                break;
        }
        return;
    }

    public virtual void highlightGear(int p_gear) {
        return;
    }
    /// <summary>
    /// The font scale follows the window scale so text resizes with the panel.
    /// </summary>
    public override System.Single scale {
        set {
            base.scale = value;
            this.fontScale = value;
            return;
        }
    }

    /// <summary>
    /// Undoes highlightStat by setting every value label and caption back to white.
    /// </summary>
    public virtual void resetColors() {
        var p_color = ColorUtility.HexToRGB("0xFFFFFF");
        this.m_shoot.color = p_color;
        this.m_dunk.color = p_color;
        this.m_defense.color = p_color;
        this.m_pass.color = p_color;
        this.m_rebound.color = p_color;
        this.m_vision.color = p_color;
        this.m_speed.color = p_color;

        (this.getView("shoot") as UILabel).color = p_color;
        (this.getView("dunk") as UILabel).color = p_color;
        (this.getView("defense") as UILabel).color = p_color;
        (this.getView("pass") as UILabel).color = p_color;
        (this.getView("rebound") as UILabel).color = p_color;
        (this.getView("vision") as UILabel).color = p_color;
        (this.getView("speed") as UILabel).color = p_color;
        return;
    }

    /// <summary>
    /// Caches views from the parsed layout by name. An "as" cast leaves a field null if its view is
    /// missing or of another type, and that field then fails at first use.
    /// </summary>
    private void _setupLocal() {
        this.m_barks = new Array();

        this.m_shoot = (this.getView("shootBase") as UILabel);
        this.m_dunk = (this.getView("dunkBase") as UILabel);
        this.m_pass = (this.getView("passBase") as UILabel);
        this.m_defense = (this.getView("defenseBase") as UILabel);
        this.m_rebound = (this.getView("reboundBase") as UILabel);
        this.m_vision = (this.getView("visionBase") as UILabel);
        this.m_speed = (this.getView("speedBase") as UILabel);

        this.m_shootBoost = (this.getView("shootBoost") as UILabel);
        this.m_dunkBoost = (this.getView("dunkBoost") as UILabel);
        this.m_passBoost = (this.getView("passBoost") as UILabel);
        this.m_defenseBoost = (this.getView("defenseBoost") as UILabel);
        this.m_reboundBoost = (this.getView("reboundBoost") as UILabel);
        this.m_visionBoost = (this.getView("visionBoost") as UILabel);
        this.m_speedBoost = (this.getView("speedBoost") as UILabel);

        this.m_headHolder = (this.getView("headHolder") as UIImage);
        this.m_headImage = (this.getView("headGear") as UIImage);
        this.m_armHolder = (this.getView("armHolder") as UIImage);
        this.m_armImage = (this.getView("armGear") as UIImage);
        this.m_footHolder = (this.getView("footHolder") as UIImage);
        this.m_footImage = (this.getView("footGear") as UIImage);

        this.m_level = (this.getView("playerLevel") as UILabel);
        this.m_maxLevel = (this.getView("maxLevel") as UILabel);
        this.m_expMeter = (this.getView("meterIn") as UIMeterFill);
        this.m_expHolder = (this.getView("expHolder") as UIContainer);
        this.m_expIcon = (this.getView("expIcon") as UIImage);
        this.m_meterOut = (this.getView("meterOut") as UIImage);
        return;
    }

    /// <summary>
    /// Both fractions are measured within p_startLevel as the difference of cumulative totals. For
    /// example, totals of 600 and 900 with old exp 700 give 100 / 300 ≈ 0.33, shown at once. New
    /// exp 1000 gives 400 / 300, clamped to 1, so the bar fills fully and the callback handles the
    /// overflow.
    /// </summary>
    public virtual void tweenMeter(PlayerCard p_old, PlayerCard p_new, System.Int32 p_startLevel) {
        var p_startLvl = p_startLevel;
        var p_startExp = CardConstants.instance().getPlayerTotalExpToReach(p_startLvl);
        var p_endExp = CardConstants.instance().getPlayerTotalExpToReach(p_startLvl + 1);
        var p_value = (p_old.exp - p_startExp) * 1f / ((p_endExp - p_startExp) * 1f);

        this.m_level.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString(Localization.TXT_LABEL_PLAYERLEVEL), ": "), p_startLvl), "/"), this.m_card.maxLevel);
        
        this.m_expMeter.percent = p_value;
        this.m_exp = p_new.exp;
        this.m_currTweenLevel = p_startLvl;
        this.m_oldCard = p_old;
        this.m_newCard = p_new;
        this.m_hasLevelup = false;

        var p_newValue = (p_new.exp - p_startExp) * 1f / ((p_endExp - p_startExp) * 1f);
        p_newValue = Mathf.Min(p_newValue, 1.0f);

        // When the fill tween ends it calls checkUpgradeLevel, which carries on the chain.
        this.m_expMeter.tweenFillTo(p_newValue, 0.45f, new PanelCallback(this.checkUpgradeLevel), 0.5f);

        this.m_animationFinished = false;
        this.m_continueAnimation = true;
        return;
    }

    /// <summary>
    /// Runs after each fill tween. If the target exp reaches the next level's cumulative total, it
    /// advances one level, resets the bar to zero and tweens to the progress within the new level,
    /// naming itself as the callback again; otherwise it starts the stat popups. Continuing the
    /// tweenMeter example: exp 1000 ≥ 900 moves to level 4. With totals of 900 and 1300 the bar
    /// tweens to 100 / 400 = 0.25, and the next call finds 1000 &lt; 1300 and shows the stats.
    /// </summary>
    private void checkUpgradeLevel() {

        var p_currLevel = this.m_currTweenLevel;
        var p_startExp = CardConstants.instance().getPlayerTotalExpToReach(p_currLevel);
        var p_endExp = CardConstants.instance().getPlayerTotalExpToReach(p_currLevel + 1);

        int p_exp = this.m_exp;

        // Returning here skips the m_currTweenLevel update, and neither another tween nor the stat
        // popups start.
        if (!(this.m_continueAnimation)) {
            return;
        }
        if (p_exp >= p_endExp) {
            this.m_hasLevelup = true;
            p_currLevel++;
            p_startExp = CardConstants.instance().getPlayerTotalExpToReach(p_currLevel);
            p_endExp = CardConstants.instance().getPlayerTotalExpToReach(p_currLevel + 1);

            var p_value = (p_exp - p_startExp) * 1f / ((p_endExp - p_startExp) * 1f);
            p_value = Mathf.Min(p_value, 1.0f);

            this.m_level.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString(Localization.TXT_LABEL_PLAYERLEVEL), ": "), p_currLevel), "/"), m_card.maxLevel);
            this.m_expMeter.percent = 0;
            this.m_expMeter.tweenFillTo(p_value, 0.45f, new PanelCallback(this.checkUpgradeLevel), 0.4f);

            var p_delay = 0.25f;

            // Pulses the experience icon: one tween to scale 1.25, then a second one, starting
            // 0.05 beyond p_delay, back to 1.
            var p_icon = this.getView("expIcon") as UIImage;
            p_icon.tweenTo(p_delay, 0, new Hash[]{new Hash {
                    {"target", TargetVar.scale},
                    {"value", 1.25f}}}, null, 0);
            p_icon.scale = 1.25f;
            p_icon.tweenTo(p_delay, p_delay + 0.05f, new Hash[]{new Hash {
                    {"target", TargetVar.scale},
                    {"value", 1f}}}, null, 0);

            p_icon.scale = 1f;

            // A bark with the localized level-up text, centered horizontally in the panel.
            var p_bark = new LevelUpBark();
            p_bark.text = Localization.getString("TXT_LABEL_LVLUP");
            this.addElement(p_bark);

            p_bark.x = (this.width - p_bark.width) * 0.5f;

            p_bark.startAnimation();
        }
        // finally show stats
        else {
            this.showLevelupStats(this.m_newCard, this.m_oldCard);
        }
        // Saves the level, possibly advanced, so the next callback measures against it.
        this.m_currTweenLevel = p_currLevel;
    }

    /// <summary>
    /// Barks are staggered 0.4 seconds per position in the skill list, not per increased skill, so
    /// a rise only in speed (position 6) appears after 2.4 seconds. p_total keeps the delay of the
    /// last increased skill. The finished flag is set 0.95 seconds after that, or after 0.95
    /// seconds when nothing rose.
    /// </summary>
    public virtual void showLevelupStats(PlayerCard p_card, PlayerCard p_oldCard) {
        var p_delay = 0.4f;
        var p_total = 0f;
        var p_stats = new PlayerSkill[]{PlayerSkill.Shoot,
                                PlayerSkill.Dunk,
                                PlayerSkill.Pass,
                                PlayerSkill.Defense,
                                PlayerSkill.Rebound,
                                PlayerSkill.Awareness,
                                PlayerSkill.Speed};
        var p_containers = new UILabel[]{this.m_shoot,
                                    this.m_dunk,
                                    this.m_pass,
                                    this.m_defense,
                                    this.m_rebound,
                                    this.m_vision,
                                    this.m_speed
                        };
        for (var p_counter = 0; p_counter < p_stats.Length; p_counter++) {
            // The skill's int value is both the key for getSkill and the index passed on to
            // highlightStat.
            var p_stat = (int)(p_stats[p_counter]);
            var p_oldValue = p_oldCard.getSkill(p_stat);
            var p_newValue = p_card.getSkill(p_stat);
            if (p_newValue > p_oldValue) {
                this.spawnBark(p_oldValue, p_newValue, p_containers[p_counter], p_stat, p_delay * p_counter);
                p_total = p_delay * p_counter;
            }
        }
        this.tweenTo(0, p_total + 0.95f, new object[]{}, new PanelCallback(() => { m_animationFinished = true; } )
                , 0);
        return;
    }

    public virtual void stopLevelUpAnimation() {
        // Walks backward because removeBark shrinks m_barks during the loop. wipeTweens then drops
        // pending timers, including spawnBark callbacks not yet fired.
        for (var p_counter = this.m_barks.length - 1; p_counter >= 0; p_counter--) {
            var p_bark = this.m_barks[p_counter] as UIContainer;
            p_bark.dispose();
            this.removeBark(p_bark);
        }
        this.wipeTweens();
        return;
    }

    private void removeBark(UIContainer p_bark) {
        this.m_barks.Remove(p_bark);
        return;
    }

    /// <summary>
    /// Schedules a popup as a tween with no targets, whose callback does the work at p_delay.
    /// Nothing is scheduled when the value did not rise.
    /// </summary>
    private void spawnBark(System.Int32 p_oldValue, System.Int32 p_newValue, UIContainer p_container, System.Int32 p_skillIndex, System.Single p_delay) {
        ICallable p_c ;
        if (p_oldValue >= p_newValue) {
            return;
        }
        p_c = new PanelCallback(()=>{
            var p_bark = new LevelUpBark();
            // The bark shows the gain, sits at x 200 level with the row's parent, and removes
            // itself from m_barks through its callback.
            p_bark.value = p_newValue - p_oldValue;
            this.addElement(p_bark);
            this.m_barks.push(p_bark);

            p_bark.x = 200;
            p_bark.y = (p_container.parent as UIElement).y;

            p_bark.callback = new PanelCallback(removeBark);
            p_bark.startAnimation();

            this.highlightStat(p_skillIndex);

            // The label is raised from its current text rather than set to p_newValue. It must
            // therefore hold a plain integer, as setAttributes writes, and each call adds the gain
            // once more.
            var p_label = p_container as UILabel;
            var p_baseValue = int.Parse(p_label.text);
            int p_finalNumber = (p_baseValue + (p_newValue - p_oldValue));
            p_label.text = p_finalNumber.ToString();
        });

        this.tweenTo(0, p_delay, new object[]{}, p_c, 0);
        return;
    }

    /// <summary>
    /// Uses the card from the last setCard as the new card.
    /// </summary>
    public virtual void showLevelupStats(PlayerCard p_oldCard) {
        this.showLevelupStats(this.m_card, p_oldCard);
        return;
    }

    /// <summary>
    /// Becomes true through the timer in showLevelupStats, so callers can poll it to learn that the
    /// popups are done.
    /// </summary>
    public virtual System.Boolean animationFinished {
        set {
            this.m_animationFinished = value;
            return;
        }
        get {
            return this.m_animationFinished;
        }
    }

    /// <summary>
    /// Only halts the chain at its next checkUpgradeLevel; it does not touch tweens or barks
    /// already running.
    /// </summary>
    public virtual void stopAnimation() {
        this.m_continueAnimation = false;
        return;
    }

    /// <summary>
    /// Adapts C# delegates to the ICallable interface that tween and bark callbacks take. The
    /// Action form ignores the arguments. The Action&lt;UIContainer&gt; form passes the first
    /// argument cast to UIContainer, or null when there is none or it is of another type. Call
    /// always returns null.
    /// </summary>
    private class PanelCallback : ICallable {
        private Action<object[]> m_action;

        public PanelCallback(Action p_action) {
            this.m_action = p_args => p_action();
        }

        public PanelCallback(Action<UIContainer> p_action) {
            this.m_action = p_args => p_action((p_args != null && p_args.Length > 0) ? p_args[0] as UIContainer : null);
        }

        public object Call(object[] p_args) {
            this.m_action(p_args);
            return null;
        }
    }
}
