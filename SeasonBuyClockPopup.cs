/*
 * Reuses the match boost purchase screen to sell clock resets. Setup swaps the icon and the title
 * and hides the paused label. A finished purchase call reads the user's new clock resets from the
 * response.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SeasonBuyClockPopup : MatchBuyBoostScreen
{
    public SeasonBuyClockPopup(Game p_game) : base(p_game)
    {
        // Makes CLOCK_RESET the store item id used by this screen.
        this.m_storeItemId = (int) StoreItemId.CLOCK_RESET;
    }

    protected override void _setupLocal()
    {
        base._setupLocal();
        UIImage image = (UIImage) this.getView("icon");
        image.image = "Store/Store_Icon_ClockReset_Small";
        UILabel label = (UILabel) this.getView("title");
        label.text = Localization.getString("TXT_STORE_NAME_8");
        UIButton button = (UIButton) this.getView("cardBack");
        button.x = button.x;
        UILabel label2 = (UILabel) this.getView("paused");
        label2.visible = false;
    }

    /// <summary>
    /// The response is read as jsonResponse, then response, then purchase. If any level is missing,
    /// the loading spinner is closed and nothing is parsed. When all levels are present, clock
    /// resets are read from the purchase hash and this method leaves the spinner alone.
    /// </summary>
    protected override void onCallFinish(Hashtable p_hash)
    {
        base.onCallFinish(p_hash);
        Hashtable table = p_hash;
        Hashtable table2 = table["jsonResponse"] as Hashtable;
        if (RuntimeServices.EqualityOperator(null, table2))
        {
            this.closeLoadingSpinner();
        }
        else
        {
            Hashtable table3 = table2["response"] as Hashtable;
            if (RuntimeServices.EqualityOperator(null, table3))
            {
                this.closeLoadingSpinner();
            }
            else
            {
                Hashtable p_purchaseHash = table3["purchase"] as Hashtable;
                if (RuntimeServices.EqualityOperator(null, p_purchaseHash))
                {
                    this.closeLoadingSpinner();
                }
                else
                {
                    ((User) this.m_game.user).parseClockResets(p_purchaseHash);
                }
            }
        }
    }
}
