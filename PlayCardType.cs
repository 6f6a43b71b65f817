/*
 * Card colour kinds numbered one to five in declared order.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum PlayCardType
{
    GreenCard = 1,
    BlueCard,
    RedCard,
    OrangeCard,
    DiamondCard,
}
