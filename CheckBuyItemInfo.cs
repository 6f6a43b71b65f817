/*
 * Outcome codes of a purchase check, canBuy first at zero.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum CheckBuyItemInfo
{
    canBuy,
    otoTimeout,
    otoLimitPassed,
    lowLevel,
    buyLimitPassed,
}
