/*
 * Two-state purchase check result; cannotBuy is zero, the default.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum CheckBuyItemStatus
{
    cannotBuy,
    canBuy,
}
