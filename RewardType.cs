/*
 * Reward kinds numbered zero to nine in declared order, Cards first.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum RewardType
{
    Cards,
    Boosts,
    Clocks,
    EnergyUnlock,
    HasBoosts,
    HasClocks,
    HasEnergyUnlock,
    RewardBoosts,
    RewardDiamond,
    RewardCoins,
}
