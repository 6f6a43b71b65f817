/*
 * Reward screen entry kinds with explicit values; UNDEFINED is zero.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum RewardScreenEntryType
{
    UNDEFINED = 0,
    LEVEL_UP = 1,
    CARD_PRIZE = 2,
}
