/*
 * Shows a popup that spends a clock reset to refill energy, or offers to buy clock resets when
 * none are left. The constructor loads the layout, shows the clock count, wires four buttons and
 * fades in. A refill posts ADD_ENERGY to the game. The parseResponse override reads clock resets
 * from the hash it is given and refreshes the count and the refill button. Done and store both end
 * in a fade-out that disposes the popup.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EnergyRefillPopup : InlinePurchaseScreen
{
    public EnergyRefillPopup(Game p_game) : base(p_game)
    {
        this.parseFile("UIData/EnergyRefillPopup");
        this.name = "energyRefillRoot";
        this._setupLocal();
        this._addListener();
        this.fadeIn();
        this.m_storeItemId = (int) StoreItemId.CLOCK_RESET;
    }

    private void _setupLocal()
    {
        ((UILabel) this.getView("clocksNum")).text = "x" + ((User) this.m_game.user).clockResets;
    }

    private void _addListener()
    {
        UIButton button = (UIButton) this.getView("background");
        // The backdrop gets a handler that does nothing and has its sound removed, so clicks on it
        // have no effect and make no sound.
        button.addClickCallback(Callables.From(this.doNothing));
        button.sound = null;
        ((UIButton) this.getView("storeButton")).addClickCallback(Callables.From(this.toStore));
        ((UIButton) this.getView("refillButton")).addClickCallback(Callables.From(this.refillEnergy));
        ((UIButton) this.getView("doneButton")).addClickCallback(Callables.From(this.onDone));
    }

    private void toStore(UIButton p_button)
    {
        // The category goes into the shared apiData table before GOTO_STORE is posted, so it is
        // already set when the state change is handled.
        BaseService.apiData["storeCategory"] = (int) StoreCategory.ENERGY;
        this.m_game.handleMessage((int) MessageType.STATE, GameState.GOTO_STORE);
        this.onDone(p_button);
    }

    private void refillEnergy(UIButton p_button)
    {
        int clockResets = ((User) this.m_game.user).clockResets;
        if (clockResets > 0)
        {
            // A refill that would go past maxEnergy disables the button instead of adding energy.
            // For example, if RECOVER_ENERGY were 5, then currEnergy 8 with maxEnergy 10 gives 13
            // > 10, and the button is disabled.
            if ((((User) this.m_game.user).currEnergy + GameSettings.RECOVER_ENERGY) > ((User) this.m_game.user).maxEnergy)
            {
                ((UIButton) this.getView("refillButton")).enabled = false;
            }
            else
            {
                this.m_game.handleMessage((int) MessageType.STATE, GameState.ADD_ENERGY);
            }
        }
        else
        {
            // With zero clock resets, the same button starts a purchase instead.
            this.buyClocks(p_button);
        }
    }

    private void buyClocks(UIButton p_button)
    {
        this.purchase(p_button);
    }

    private void onDone(UIButton p_button)
    {
        this.fadeOut(Callables.From(this.dispose));
    }

    protected override void parseResponse(Hashtable p_hash)
    {
        base.parseResponse(p_hash);
        ((User) this.m_game.user).parseClockResets(p_hash);
        this.refreshNumbers();
    }

    public virtual void refreshNumbers()
    {
        ((UILabel) this.getView("clocksNum")).text = "x" + ((User) this.m_game.user).clockResets;
        // This check only ever disables the refill button. No code in this class enables it again.
        if ((((User) this.m_game.user).currEnergy + GameSettings.RECOVER_ENERGY) > ((User) this.m_game.user).maxEnergy)
        {
            ((UIButton) this.getView("refillButton")).enabled = false;
        }
    }

    private void doNothing(UIButton p_button)
    {
    }

    public override void dispose()
    {
        base.dispose();
    }
}
